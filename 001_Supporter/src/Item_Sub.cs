/*
 * One row in a lobby table list: it binds a GameTable record to labels and sprites and handles row
 * selection. InitButton finds every child widget by hierarchy path, so the prefab layout must
 * match those paths. SetItem decodes the table's option bits and fills in the name, number,
 * stakes, buy-in and seat count. It colours the join button by whether the account's gold covers
 * the entry fee. It then re-marks the row if its table number equals LobbyManager's current room.
 * Selection is shared state: SetSelect writes that room number, and the center view is told which
 * row is selected.
 */
using static FPDefineMC;
using System;
using UnityEngine;
public class Item_Sub : BaseItemGold
{
    /// <summary>
    /// The table shown by this row; SetItem sets it, and the display, selection and connect methods
    /// read it, so SetItem must run before them.
    /// </summary>
    protected GameTable data;

    [SerializeField]
    protected GameObject _Btn_Join;
    [SerializeField]
    protected UILabel lbl_GameName;
    [SerializeField]
    protected UILabel lbl_GameNumber;
    [SerializeField]
    protected UILabel lbl_Stake;
    [SerializeField]
    protected UILabel lbl_TableName;
    [SerializeField]
    protected UILabel lbl_BuyIn;
    [SerializeField]
    protected UILabel lbl_BuyInDesc;
    [SerializeField]
    protected UILabel lbl_Join;
    [SerializeField]
    protected UILabel lbl_Btn;
    [SerializeField]
    protected UISprite Spr_Private;
    [SerializeField]
    protected UISprite Spr_Turbo;
    [SerializeField]
    protected UISprite Spr_Left;
    [SerializeField]
    protected UISprite Spr_Right;
    [SerializeField]
    protected UISprite Spr_Vip;                     // VIP(Spins)
    [SerializeField]
    protected GameObject GroupSubSelect;

    // 선택박스
    protected override void InitButton()
    {
        // Paths are relative to myTF; if a child is renamed, Find returns null and the chained
        // call throws.
        _Btn_Join = myTF.Find("Btn_Join").gameObject;
        lbl_GameName = myTF.Find("lbl_GameName").GetComponent<UILabel>();
        lbl_GameNumber = myTF.Find("lbl_GameNumber").GetComponent<UILabel>();
        lbl_Stake = myTF.Find("lbl_Stake").GetComponent<UILabel>();
        lbl_TableName = myTF.Find("lbl_TableName").GetComponent<UILabel>();
        lbl_BuyIn = myTF.Find("lbl_BuyIn").GetComponent<UILabel>();
        lbl_BuyInDesc = myTF.Find("lbl_BuyInDesc").GetComponent<UILabel>();
        lbl_Join = myTF.Find("lbl_Join").GetComponent<UILabel>();
        lbl_Btn = myTF.Find("Btn_Join/lbl_Btn").GetComponent<UILabel>();
        Spr_Private = myTF.Find("Btn_Join/Spr_Private").GetComponent<UISprite>();
        Spr_Turbo = myTF.Find("Turbo/Spr_Turbo").GetComponent<UISprite>();
        Spr_Left = myTF.Find("Btn_Join/Spr_Left").GetComponent<UISprite>();
        Spr_Right = myTF.Find("Btn_Join/Spr_Right").GetComponent<UISprite>();
        Spr_Vip = myTF.Find("Btn_Join/Spr_Vip").GetComponent<UISprite>();
        GroupSubSelect = myTF.Find("Spr_stroke_select/GroupSubSelect").gameObject;
        // Rows start unselected.
        OnOffSelect(false);
    }

    public override void EnableSelect()
    {
        // Writes the shared room number and turns on the highlight before the effects start.
        SetSelect();

        /// 항목 선택시 흔들기 효과.
        iTween.Stop(lbl_GameName.gameObject);
        // Resets the rotation so a stopped punch does not leave the label tilted; the integer
        // Range gives a z amount from 20 to 34.
        lbl_GameName.transform.localRotation = Quaternion.identity;
        iTween.PunchRotation(lbl_GameName.gameObject,
            iTween.Hash("z", UnityEngine.Random.Range(20, 35),
            "time", 0.8f
           )
        );

        /// 항목 선택시 Scale 키우기 효과.
        GameObject[] arrObj = new GameObject[] {
            lbl_GameName.gameObject,
            lbl_BuyIn.gameObject,
            lbl_Stake.gameObject,
            lbl_Join.gameObject
        };

        foreach (GameObject obj in arrObj)
        {
            // Each label pops from 1.3x back to 1x over 0.3 s after a 0.1 s delay;
            // ResetToBeginning restarts from 1.3 even if an earlier tween is mid-way.
            TweenScale ts = UITweener.Begin<TweenScale>(obj, 0.3f, 0.1f);
            ts.from = Vector3.one * 1.3f;
            ts.to = Vector3.one;
            ts.method = UITweener.Method.EaseInOut;
            ts.ResetToBeginning();
        }
    }
    public override void DisableSelect()
    {
        OnOffSelect(false);
    }


    public override void SetItem<T>(T _data)
    {
        // The cast yields null for any other type, which logs an error and leaves the labels
        // untouched.
        this.data = _data as GameTable;
        if (null == data)
        {
            Debug.LogError("Error sItem_GoldHoldem as Null");
            return;
        }

        OnOffSelect(false);

        // bOptionType is a bit set tested flag by flag, so one table can be buy-in, private and
        // turbo at once; ante is a whole-value match on the game kind.
        bool isBuyIn = Define.BITCOMPARE(data.bOptionType, (uint)TableOptionType.TABLEOPTION_BUYIN);
        bool isPrivate = Define.BITCOMPARE(data.bOptionType, (uint)TableOptionType.TABLEOPTION_PRIVATE);
        bool isTurbo = Define.BITCOMPARE(data.bOptionType, (uint)TableOptionType.TABLEOPTION_TURBO);
        bool isAnte = Define.BITCOMPAREEQUAL(data.bSINo, (uint)DailyQuestDefine.E_GameKind.AnteHoldem);
        // The VIP flag comes from the center controller's buy-in check, not from the table's
        // option bits.
        bool isVip = GetIsBuyin();

        long myMoney = GlobalData.lAccountGold;
        // The big blind, which also drives the ante text and the buy-in (100 times the big blind).
        long payment = data.BBlindMoney;

        lbl_BuyInDesc.text = isBuyIn ? StringPack.GetString("STRING_SECOND_CURRENCY_LOBBY_STR9") : "";
        Spr_Private.gameObject.SetActive(isPrivate);
        Spr_Turbo.gameObject.SetActive(isTurbo);
        lbl_GameName.text = GameManager.Instance.GetStringOfGameKind_U(data.bSINo);
        lbl_GameNumber.text = string.Format("No.{0}", (data.wTableNo).ToString());

        /// lbl_TableName : 앤티만 배팅금액 설정, 이외 아무것도 표시 하지 않음.
        SetTableName(isAnte, payment);

        /// lbl_Stake : 앤티만 다음줄로 한칸 밀기, 이외 제자리.
        SetTextStake(isAnte);

        /// lbl_BuyIn : 주머니 표시 있으면 다음줄로 한칸 밀기, 이외 제자리.
        SetTextBuyIn(isBuyIn);

        // Seats taken over the maximum, for example "3 / 6".
        lbl_Join.text = data.bSeatCount + " / " + data.bMaxSeat;

        /// 자신이 로비에 가지고 있는 머니가 입장금액보다 작은 경우 SpinBank 컬러로 변경
        if (data.EnterFee <= myMoney)
        {
            lbl_Btn.text = StringPack.GetString("STRING_SECOND_CURRENCY_LOBBY_STR7");
            lbl_Btn.color = _GoldView_Center.GetColor(0);
            Spr_Private.color = _GoldView_Center.GetColor(0);
            Spr_Left.spriteName = "Lobby_btn_05";        // Button Main Off
            Spr_Right.spriteName = "Lobby_btn_05";        // Button Main Off
        }
        else
        {
            lbl_Btn.text = StringPack.GetString("STRING_SECOND_CURRENCY_LOBBY_STR8");
            lbl_Btn.color = _GoldView_Center.GetColor(1);
            Spr_Private.color = _GoldView_Center.GetColor(1);
            Spr_Left.spriteName = "Lobby_btn_06";        // Button Sub On
            Spr_Right.spriteName = "Lobby_btn_06";        // Button Sub On
        }

        /// VIP(Spins) filter.
        Spr_Vip.gameObject.SetActive(isVip);

        // Runs last so that, if this row is the current room, it is highlighted again after the
        // OnOffSelect(false) above.
        RefreshSelect();
    }

    public override int GetTableNumber()
    {
        return data.wTableNo;
    }


    private void SetTableName(bool isAnte, long lBB)
    {
        if (isAnte)
        {
            // A non-zero bManualAnte is cast to MANUAL_ANTE_TYPE to look up the ante value; zero
            // falls back to 10.
            if (data.bManualAnte != 0)      // 예외 처리용 0(나이트폴 일 경우 수동앤티유무 판단 변수)
            {
                float manualAnte = GameManager.Instance.GetManualAnte((MANUAL_ANTE_TYPE)data.bManualAnte);
                lbl_TableName.text = GetStringAnte(lBB, manualAnte);
            }
            else
            {
                lbl_TableName.text = GetStringAnte(lBB, 10f);
            }
        }
        else
        {
            lbl_TableName.text = "";
        }
    }
    private void SetTextStake(bool isAnte)
    {
        long lSb = data.SBlindMoney;
        long lBB = data.BBlindMoney;

        /// Label Stake : 앤티면 다음줄로 이동, 아니면 제자리.
        Vector3 stakeV3 = lbl_Stake.transform.localPosition;
        // Sets an absolute y (5 for ante, 0 otherwise) rather than an offset, so repeated SetItem
        // calls on a reused row do not drift.
        stakeV3.y = isAnte ? 5.0f : 0.0f;
        lbl_Stake.transform.localPosition = stakeV3;
        // Both blinds are formatted as gold with a leading space, as " SB / BB".
        lbl_Stake.text = string.Format(" {0} / {1}", GameManager.Instance.ToStringMoney(lSb, Define.eMoneyType.MONEY_GOLD, true), GameManager.Instance.ToStringMoney(lBB, Define.eMoneyType.MONEY_GOLD, true));
    }
    private void SetTextBuyIn(bool isUnLoadChip)
    {
        Vector3 buyinV3 = lbl_BuyIn.transform.localPosition;
        buyinV3.y = isUnLoadChip ? 5.0f : 0.0f;
        lbl_BuyIn.transform.localPosition = buyinV3;

        // Example: a big blind of 50 gives a displayed buy-in of 5000.
        long lBuyin = data.BBlindMoney * 100;
        lbl_BuyIn.text = GameManager.Instance.ToStringMoney(lBuyin, Define.eMoneyType.MONEY_GOLD, false);
    }

    bool GetIsBuyin()
    {
        // The same 100-big-blind amount as the label, checked by CheckVipBuyin.
        long lBuyin = data.BBlindMoney * 100;

        LobbyScene lobbyScene = SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>();
        // Returns false when the open scene has no LobbyScene.
        return (lobbyScene != null) ? lobbyScene.GetGoldController<GoldCenterController>().CheckVipBuyin(lBuyin) : false;
    }

    void RefreshSelect()
    {
        /// 현재 선택된 item이면 선택표시, (선택 표시된 아이템 없으면 선택안됨.)
        bool isCurSelect = (LobbyManager.Instance.CUR_ROOM_NUMBER == data.wTableNo);

        if (isCurSelect)
        {
            OnOffSelect(isCurSelect);
            _GoldView_Center.SetSelect(this);       // 순환참조 조심.
        }
    }

    void SetSelect()
    {
        // Shared state that RefreshSelect compares against in every row.
        LobbyManager.Instance.CUR_ROOM_NUMBER = data.wTableNo;

        // 항목 선택표시
        OnOffSelect(true);

    }

    public void OnOffSelect(bool b)
    {
        // The whole selection highlight is the GroupSubSelect child.
        GroupSubSelect.SetActive(b);
    }

    //액션 넘기는 부분
    protected void ConnectTable()
    {
        byte gameServerIdx = data.bGSNo;
        byte gameKind = data.bSINo;
        ushort option = data.wTableOptionNo;
        ushort tableNo = data.wTableNo;

        /// Private Table이면 입장 패스워드 확인. 
        if ((data.bOptionType & (int)TableOptionType.TABLEOPTION_PRIVATE) != 0)
        {
            SendPacketManager.Send_LMCS_TableInfoReq(gameServerIdx, tableNo);
        }
        else
        {
            // Looks up the game server by index; if none is found, nothing happens and the row is
            // not selected.
            MS_GSInfo gameServerInfo = DataHelper.Instance().Find<GameServerList>().Find(gameServerIdx);

            if (gameServerInfo != null)
            {
                ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(gameServerInfo, tableNo, gameServerIdx, gameKind, 0, 1, option, 0, null);
                // The selection is marked only after the connect call has been issued.
                _GoldView_Center.SetSelect(this);
            }
        }
    }
    protected void RefreshTable(LobbyManager.eLobby_Gold_Tab_Type typeGoldTap)
    {
        // Shows a centred toast, clears the selection, then reloads the list for the given tab
        // through the lobby scene.
        string sInfo = StringPack.GetString("STRING_SECOND_CURRENCY_LOBBY_STR46");
        Singleton<ToastPopup>.Instance.toastMessage(sInfo, ToastPopup.ePos.ePos_Center);

        /// 선택된 항목 해제
        _GoldView_Center.SetSelect(null);
        // Assumes the open scene carries a LobbyScene component.
        SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>().OnGoldTabGameKind(typeGoldTap);
    }
}
