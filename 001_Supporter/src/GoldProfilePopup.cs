using System;
using System.Collections;
using SafeBox.Module;
using SimpleJSON;
using UnityEngine;

public class GoldProfilePopup : PopupBase, IEventProcess, IPopupOption_CloseOnCurtainClick
{
    [Header("Chagne NickName")]
    public ChangeNickName changeNickName;

    [SerializeField] private BonusGold bonusGold;

    [Header("Change Info")]
    public ProfileConfigPanel profileConfigPanel;

    public UIWidget con_ConfigWindow;
    public UIButton btnConfig;

    private bool isOpen;

    [Header("Profile Info")] [SerializeField]
    private UITexture _tex_Profile;

    [SerializeField] private UILabel _lbl_ScreenName;
    [SerializeField] private UILabel _lbl_OneDaySay;
    [SerializeField] private UISprite _spr_Grade;
    [SerializeField] private UILabel _lbl_Grade;
    [SerializeField] private UISlider _slider_ExpGuage;
    [SerializeField] private UILabel _lbl_ExpPercent;
    [SerializeField] private UILabel _lbl_Chip;
    [SerializeField] private UILabel _lbl_Chip_SafeBox;
    [SerializeField] private UILabel _lbl_Gold;
    [SerializeField] private UISprite _sprLeagueTrophy;
    [SerializeField] private UISprite _sprLeagueGrade;

    [SerializeField] private UILabel _lbl_Like;
    [SerializeField] private UILabel _lbl_TournaRank;

    [SerializeField] private UILabel _lbl_LimitMoney;

    [SerializeField] private UIButton _btn_tooltip;
    [SerializeField] private UIButton _btn_Profile;

    [Header("GameTapInfo")]
    [SerializeField] private UILabel _lbl_AllPlayCount;
    [SerializeField] private UILabel _lbl_HoldemPlayCount;
    [SerializeField] private UILabel _lbl_OmahaPlayCount;
    [SerializeField] private UILabel _lbl_TournaPlayCount;

    [Header("RefResource")]
    public GameObject _refProfileRadarGraph;
    public Transform _Root_RadarGraph;
    private ProfileRadar _ProfileRadar;
    public UIScrollView scr_Statistics;
    public UIGrid grid_Statistics;
    public Item_Profile_DetailInfo[] item_Profile_DetailInfo;
    public Item_Profile_DetailInfoAll item_Profile_DetailInfoAll;
    private int currentIndex = 0;

    private MS_GoldUserProfile _profielInfo;

    private void Awake()
    {
        Init();
    }

    protected override void Start()
    {
        base.Start();

        EventDelegate.Add(btnConfig.onClick, OnClick_ConfigBtn);
        EventDelegate.Add(_btn_Profile.onClick, OnClick_ConfigBtn);
        EventDelegate.Add(_btn_tooltip.onClick, OnClick_ToolTip);
    }

    public void Init()
    {
        _tex_Profile.mainTexture = null;
        _lbl_ScreenName.text = "";
        _lbl_OneDaySay.text = "";
        _lbl_Grade.text = "";
        _slider_ExpGuage.value = 0.0f;
        _lbl_ExpPercent.text = "";
        _lbl_Chip.text = "";
        _lbl_Gold.text = "";
        _lbl_AllPlayCount.text = "";
        _lbl_HoldemPlayCount.text = "";
        _lbl_OmahaPlayCount.text = "";
    }

    public void SetProfile(MS_GoldUserProfile profileInfo)
    {
        var t = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.OPTION_POPUP);
        if (t != null)
            t.ClosePopup();

        var accountInfo = GlobalData.GetDBLoginInfo();

        _lbl_Grade.text = GameManager.Instance.getUserGradeByString(profileInfo.bUserLevel);
        _spr_Grade.spriteName = GameManager.Instance.getUserGradeImgFileName(profileInfo.bUserLevel);
        _lbl_ScreenName.text = profileInfo.osNickName;
        SetAvatar(GlobalData.GetDBLoginInfo().nUserNo);
        SetMoney();
        SetGem(GlobalData.GetDBLoginInfo().n64Diamond);
        SetExpGuage(accountInfo);

        _lbl_HoldemPlayCount.text = profileInfo.nHoldemHandsCount.ToString();
        _lbl_OmahaPlayCount.text = profileInfo.nOmahaHandsCount.ToString();
        _lbl_TournaPlayCount.text = profileInfo.nGoldPlayTournament.ToString();

        SetStatistics(profileInfo);

        Req_GetApiProfile(1, GlobalData.g_iMyUserNo);
        int LeagueTeir = ClassSingleton<ObserverLeagueRanking>.Instance.RankData.RankGrade;
        _sprLeagueTrophy.spriteName = LeagueRanking.StringName.LeagueTrophyImageName(LeagueTeir);
        _sprLeagueGrade.spriteName = LeagueRanking.StringName.LeagueGradeImageName(LeagueTeir);

        var data = DataHelper.Instance().FindOrCreateNew<Data>();
        Set_SafeBox_Money(data.SafeBoxMoney);
    }

    public void SetStatistics(MS_GoldUserProfile profileInfo)
    {
        for (int i = 0; i < item_Profile_DetailInfo.Length; i++)
        {
            Item_Profile_DetailInfo.Profile_DetailInfo v = new Item_Profile_DetailInfo.Profile_DetailInfo();

            switch(i)
            {
                case 0:
                    {
                        v.iGameType = 1;
                        v.iTotalPlay = profileInfo.nHoldemHandsCount;
                        v.nPrePlopFolded = profileInfo.nHoldemPrePlopFolded;
                        v.nPlopFolded = profileInfo.nHoldemPlopFolded;
                        v.nRiverFolded = profileInfo.nHoldemRiverFolded;
                        v.nTurnFolded = profileInfo.nHoldemTurnFolded;
                        if (profileInfo.n64HoldemMaxGainMoney < 0)
                            profileInfo.n64HoldemMaxGainMoney = 0;
                        if (profileInfo.bHoldemWinRate < 0)
                            profileInfo.bHoldemWinRate = 0;
                        v.str_totalHand_orTournaTotPlay = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_HOLDEM_TOTAL_VALUE"), profileInfo.nHoldemHandsCount.ToString());
                        v.str_BigPot_orTournaBestPrize = string.Format(GameManager.Instance.ToStringMoney_FullExp(profileInfo.n64HoldemMaxGainMoney, Define.eMoneyType.MONEY_GOLD) + " " + StringPack.GetString("STRING_GRADE_GOLD"));
                        v.str_AverWinning_orRankedCnt = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_HOLDEM_WINNING_VALUE"), profileInfo.bHoldemWinRate.ToString());
                    }
                    break;

                case 1:
                    {
                        v.iGameType = 3;
                        v.iTotalPlay = profileInfo.nOmahaHandsCount;
                        v.nPrePlopFolded = profileInfo.nOmahaPrePlopFolded;
                        v.nPlopFolded = profileInfo.nOmahaPlopFolded;
                        v.nRiverFolded = profileInfo.nOmahaRiverFolded;
                        v.nTurnFolded = profileInfo.nOmahaTurnFolded;
                        if (profileInfo.n64OmahaMaxGainMoney < 0)
                            profileInfo.n64OmahaMaxGainMoney = 0;
                        if (profileInfo.bOmahaWinRate < 0)
                            profileInfo.bOmahaWinRate = 0;
                        v.str_totalHand_orTournaTotPlay = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_HOLDEM_TOTAL_VALUE"), profileInfo.nOmahaHandsCount.ToString());
                        v.str_BigPot_orTournaBestPrize = string.Format(GameManager.Instance.ToStringMoney_FullExp(profileInfo.n64OmahaMaxGainMoney, Define.eMoneyType.MONEY_GOLD) + " " + StringPack.GetString("STRING_GRADE_GOLD"));
                        v.str_AverWinning_orRankedCnt = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_HOLDEM_WINNING_VALUE"), profileInfo.bOmahaWinRate.ToString());
                    }
                    break;

                case 2:
                    {
                        v.iGameType = 101;
                        v.iTotalPlay = profileInfo.nGoldPlayTournament;
                        v.nPrePlopFolded = profileInfo.nGoldTournament_Hands_PrePlop;
                        v.nPlopFolded = profileInfo.nGoldTournament_Hands_Plop;
                        v.nRiverFolded = profileInfo.nGoldTournament_Hands_Rever;
                        v.nTurnFolded = profileInfo.nGoldTournament_Hands_Turn;
                        if (profileInfo.nGoldBigpotTournament < 0)
                            profileInfo.nGoldBigpotTournament = 0;
                        if (profileInfo.n64GoldWinningRateTournament < 0)
                            profileInfo.n64GoldWinningRateTournament = 0;
                        v.str_totalHand_orTournaTotPlay = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_TOURNA_TOTAL_VALUE"), profileInfo.nGoldPlayTournament.ToString());
                        v.str_BigPot_orTournaBestPrize = string.Format(StringPack.GetString("STRING_SECOND_CURRENCY_INGAME_STR19"), GameManager.Instance.ToStringMoney_FullExp(profileInfo.nGoldBigpotTournament, Define.eMoneyType.MONEY_GOLD));
                        v.str_AverWinning_orRankedCnt = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_TOURNA_WINNING_VALUE"), profileInfo.nGoldTournamentFirstCount, profileInfo.nGoldWinTournament.ToString());
                    }
                    break;
            }

            item_Profile_DetailInfo[i].SetDetailInfo(v);
            item_Profile_DetailInfo[i].gameObject.SetActive(true);
        }
    }

    public void SetStatisticsAll(MS_GoldUserProfile data)
    {
        _lbl_AllPlayCount.text = data.nTotalHands.ToString();

        if (null != item_Profile_DetailInfoAll)
        {
            Item_Profile_DetailInfo.Profile_DetailInfo v = new Item_Profile_DetailInfo.Profile_DetailInfo();

            int calWin = (int)(((float)data.nTotalWinCount / (float)data.nTotalHands) * 100);
            if (calWin < 0)
                calWin = 0;

            v.iGameType = 0;
            v.iTotalPlay = data.nTotalHands;
            v.nPrePlopFolded = data.nTotalPrePlopFolded;
            v.nPlopFolded = data.nTotalPlopFolded;
            v.nRiverFolded = data.nTotalRiverFolded;
            v.nTurnFolded = data.nTotalTurnFolded;

            v.str_totalHand_orTournaTotPlay = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_HOLDEM_TOTAL_VALUE"), data.nTotalHands.ToString());

            if (data.n64MaxGainMoney < 0)
                data.n64MaxGainMoney = 0;
            v.str_BigPot_orTournaBestPrize = string.Format(GameManager.Instance.ToStringMoney_FullExp(data.n64MaxGainMoney, Define.eMoneyType.MONEY_GOLD) + " " + StringPack.GetString("STRING_GRADE_GOLD"));
            v.str_AverWinning_orRankedCnt = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_HOLDEM_WINNING_VALUE"), calWin);

            item_Profile_DetailInfoAll.SetDetailInfo(v);
            item_Profile_DetailInfoAll.SetDetailInfo(data.bTotalRaiseRate, data.bTotalCallRate, data.bTotalFoldRate, data.bTotalCheckRate);

            if (item_Profile_DetailInfoAll.CheckViewTrend())
            {
                GameObject profileRadar = (GameObject)Instantiate(_refProfileRadarGraph);
                profileRadar.transform.parent = _Root_RadarGraph;
                _ProfileRadar = profileRadar.GetComponent<ProfileRadar>();
                _ProfileRadar.InitData(data.bTotalRaiseRate, data.bTotalCallRate, data.bTotalFoldRate, data.bTotalCheckRate);
                _ProfileRadar.UpdateProfileRadar(0, 0, 1f, 163);
            }
        }
    }

    public void SetAvatar(int iUsn)
    {
        if (gameObject.activeSelf)
        {
            Singleton<AvatarManager>.Instance.EnqueueReadyAvata(iUsn, _tex_Profile);
        }
    }

    public void SetMoney()
    {
        _lbl_Chip.text = GameManager.Instance.ToStringMoney_FullExp(GlobalData.lAccountMoney + GlobalData.lPlayMoney);
        _lbl_Gold.text = GameManager.Instance.ToStringMoney_FullExp(GlobalData.lAccountGold, Define.eMoneyType.MONEY_GOLD);
    }

    public void SetGem(long n64Diamond)
    {
    }

    public void SetExpGuage(MS_AccountInfo accountInfo)
    {
        float temp = 0;

        int iLevel = accountInfo.bUserLevel - 1;
        long haveExp = accountInfo.n64FP;

        if (iLevel < 99)
        {
            long needExp = AssignManager.Instance.uFp_Level[iLevel + 1] - AssignManager.Instance.uFp_Level[iLevel];
            temp = (float)(haveExp - AssignManager.Instance.uFp_Level[iLevel]) / (float)needExp;
        }
        else
        {
            temp = 1.0f;
        }

        _lbl_ExpPercent.text = string.Format("{0:N}%", temp * 100);
        _slider_ExpGuage.value = temp;
    }

    public void Set_SafeBox_Money(long __safeMoney)
    {
        _lbl_Chip_SafeBox.text = GameManager.Instance.ToStringMoney_FullExp(__safeMoney);
    }

    public void OnClick_GameKindButton()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        int clickIndex = int.Parse(UIButton.current.name.Split('_')[0]);
        if (currentIndex != clickIndex)
        {
            if (clickIndex == 0 && null != _ProfileRadar)
                _ProfileRadar.StartDirRadar();
            var move = 0f;

            if (item_Profile_DetailInfo.Length == 0)
                return;
            if (item_Profile_DetailInfo[0].GetComponent<UIWidget>() != null)
                move = item_Profile_DetailInfo[0].GetComponent<UIWidget>().width;

            SpringPanel.Begin(scr_Statistics.gameObject, new Vector3(move * -clickIndex, scr_Statistics.transform.localPosition.y, scr_Statistics.transform.localPosition.z), 8.0f);
            currentIndex = clickIndex;
        }
    }

    public void OnClick_ChangeNickName()
    {
        changeNickName.gameObject.SetActive(true);
    }

    public void OnClick_BonusGold()
    {
        bonusGold.gameObject.SetActive(true);
    }

    public void OnClickLeague()
    {
        if (ClassSingleton<ObserverLeagueRanking>.Instance.RankData.RankingStatus == (int)ME_LeagueRankingStatus.WaitingSeason)
            return;

        var scene = SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>();
        scene._curRankingStatus = LobbyScene.eRANKING_OPEN_STATE.PROFILE_POPUP_OPEN;
        SendPacketManager.Send_LMCS_LeagueRankingInfoReq();
    }

    public void OnClick_ConfigBtn()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        var _animation = btnConfig.GetComponent<Animation>();

        if (!isOpen)
        {
            isOpen = true;
            OpenAction_ConfigPanel();
            _animation["Trans_BtnConfig"].speed = 1;
        }
        else
        {
            isOpen = false;
            _animation["Trans_BtnConfig"].speed = -1;
            profileConfigPanel.SetTodaySay();
            CloseAction_ConfigPanel();
        }

        _animation.Play();
    }

    public void OnClick_ToolTip()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        GameManager.Instance.DayLimit_ReqData((lUserLimitChips, lPublicLimitChips, lLeftSecondTime) =>
        {
            string gapStr;
            string gapColorStr;
            long gap = lPublicLimitChips - lUserLimitChips;
            if (gap > 0)
            {
                gapStr = "-" + GameManager.Instance.ToStringMoney(gap, Define.eMoneyType.MONEY_DEFAULT);
                gapColorStr = "[FF0000]";
            }
            else if (gap == 0)
            {
                gapStr = GameManager.Instance.ToStringMoney(0, Define.eMoneyType.MONEY_DEFAULT);
                gapColorStr = "[FFFFFF]";
            }
            else
            {
                gap = -gap; // 마이너스의 경우 - 뽑으니 -2를 2로 만들어줍니다.
                gapStr = GameManager.Instance.ToStringMoney(gap, Define.eMoneyType.MONEY_DEFAULT);
                gapColorStr = "[00FF00]";
            }

            string LimitMoney = StringPack.GetString("STRING_TOOLTIP_PROFILE_MONEYOVER1") + "\n\n" +
                       StringPack.GetString("STRING_TOOLTIP_PROFILE_MONEYOVER2") + "\n\n" +
                       StringPack.GetString("STRING_TOOLTIP_PROFILE_MONEYOVER3") + "\n\n" +
                       StringPack.GetString("STRING_TOOLTIP_PROFILE_MONEYOVER4") + "\n\n" +
                       StringPack.GetString("STRING_TOOLTIP_PROFILE_MONEYOVER5");
            var ts = new TimeSpan(lLeftSecondTime * TimeSpan.TicksPerSecond);
#if UNITY_EDITOR
            LimitMoney = string.Format(LimitMoney
                           , "[FFFFFF]"
                           , GameManager.Instance.ToStringMoney(lPublicLimitChips, Define.eMoneyType.MONEY_DEFAULT)
                           , gapColorStr
                           , gapStr
                           , "[FFFFFF]"
                           , GameManager.Instance.ToStringMoney(lUserLimitChips, Define.eMoneyType.MONEY_DEFAULT)
                           , ("[FF0000]" + ts.Hours.ToString("00"))
                           , ts.Minutes.ToString("00")
                            );
#else
            LimitMoney = string.Format(LimitMoney
                                       , "[FFFFFF]"
                                       , GameManager.Instance.ToStringMoney(lPublicLimitChips, Define.eMoneyType.MONEY_DEFAULT)
                                       , gapColorStr
                                       , gapStr
                                       , "[FFFFFF]"
                                       , GameManager.Instance.ToStringMoney(lUserLimitChips, Define.eMoneyType.MONEY_DEFAULT)
                                       ,  ("[FF0000]" + ts.Hours.ToString("00"))
                                       , ts.Minutes.ToString("00")
                                       );
#endif

            string strLike = StringPack.GetString("STRING_TOOLTIP_PROFILE_LIKE1") + " \n\n" + StringPack.GetString("STRING_TOOLTIP_PROFILE_LIKE2");
            string strTournament = StringPack.GetString("STRING_TOOLTIP_PROFILE_TOURNAMENT1") + "\n" + StringPack.GetString("STRING_TOOLTIP_PROFILE_TOURNAMENT2");
            string strOut;
            if (GlobalDefine.isReview)
            {
                strOut = string.Format("{0}\n\n\n{1}\n\n\n{2}", LimitMoney, strLike, strTournament);
            }
            else
            {
                strOut = string.Format("{1}\n\n\n{2}", LimitMoney, strLike, strTournament);
            }
            Singleton<ToolTip>.Instance.Open(_btn_tooltip.transform, new Vector3(400, 550, 0), StringPack.GetString("STRING_TOOLTIP_PROFILE_TITLE"), strOut,UIWidget.Pivot.TopLeft);
        });
    }

    public void OnClick_SafeBox()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.SAFEBOX_POPUP, PopupManager.Popup_ActionType.ScaleAction);
        OnOff_ProfileRadarEffect(false);

        //이전에는 별도 플로우 없이 바로 상자를 오픈했지만, 지금은(20180118)
        //유저 보유칩 정보와 타충전에서 사용한 정보가 실시간 변경되기때문에 클라이언트에서 확정지을수 없는 정보까지 부가하게됨
        //해서 현재는 팝업을 여는 것처럼 속이고 서버로 요청을 보내 상자팝업 최신성을 유지해야함
        SendPacketManager.Send_LMCS_SafeBoxDataReq(ME_MoneyType.eChip);
    }

    public void OpenAction_ConfigPanel()
    {
        profileConfigPanel.EnableControllPanel();
        profileConfigPanel.init_ProfileConfig();
    }

    public void CloseAction_ConfigPanel()
    {
        profileConfigPanel.DisableControllPanel();
    }

    void Req_GetApiProfile(int __iType, int __iUsn)
    {
        string strParam = string.Format("USN_Type={0}&LoginUSN={1}&ProfileUSN={2}", __iType, GlobalData.g_iMyUserNo, __iUsn);
        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_UserProfileView_Get, strParam);
        DownManager.Add(EDownManagerType.API, url, false, gameObject, "CBApiProfileView", "CBApiFailProfileView");
    }

    void CBApiProfileView(CDownManagerItem json)
    {
        JSONNode N = JSON.Parse(json.objDownloaded as string);

        if (N["ReturnCode"].AsInt == 0)
        {
            int iProfileOpenYN  = N["ProfileOpenYN"].AsInt;      // 0:닫힘, 1:열림
            _lbl_Like.text      = N["LikeClickCount"].Value;     // 좋아요
            int iLikeClickLeftTime  = N["LikeClickLeftTime"].AsInt;  // 좋아요버튼 클릭 남은 시간 (단위: 초)
            string strTodaySay = N["Thinking"].Value;   // 오늘 하루 멘트
            _lbl_OneDaySay.text = strTodaySay;
            profileConfigPanel.strCurrentTodayThinking = strTodaySay;
        }
    }

    void CBApiFailProfileView()
    {
    }

    public void UpdateOneDaySay()
    {
        _lbl_OneDaySay.text = profileConfigPanel.strCurrentTodayThinking;
    }
    
    public void EffectGoldRakeBack(long rakeBackGold)
    {
        StartCoroutine(IEEffectGoldUp(rakeBackGold));
        StartCoroutine(IEEffectGoldPlus(GameManager.Instance.ToStringMoney_FullExp(rakeBackGold, Define.eMoneyType.MONEY_GOLD)));
    }

    IEnumerator IEEffectGoldUp(long rakeBackGold)
    {
        yield return new WaitForSeconds(0.5f);
        long temp = 0;
        long step = Math.Max(1L, rakeBackGold / 50);

        while(temp <= rakeBackGold)
        {
            _lbl_Gold.text = GameManager.Instance.ToStringMoney_FullExp(GlobalData.lAccountGold - rakeBackGold + temp, Define.eMoneyType.MONEY_GOLD);
            yield return new WaitForSeconds(0.005f);
            temp = temp + step;
        }
        _lbl_Gold.text = GameManager.Instance.ToStringMoney_FullExp(GlobalData.lAccountGold, Define.eMoneyType.MONEY_GOLD);

    }

    IEnumerator IEEffectGoldPlus(string rakeBackGold)
    {
        yield return new WaitForSeconds(0.5f);

        var targetStart = DirectionManager.Instance.GetCalculatePos(_lbl_Gold.gameObject);
        targetStart.x += (_lbl_Gold.width + 30);

        string txtStr = "[-][60FF67]+ " + rakeBackGold;
        GameObject money = DirectionManager.Instance.CreateDirObject(DirectionManager.DIR_OBJECT_TYPE.LABEL, Define.NO_POSITION, txtStr, "", false);

        Vector3 cameraPosition = targetStart;
        cameraPosition.y += 20;
        DirectionManager.Instance.Move(money, targetStart, cameraPosition, 1f, 0.3f, new PassParam(true), null, iTween.EaseType.easeOutExpo);
        DirectionManager.Instance.Scale(money, Vector3.one * 1f, Vector3.one * 1f, 1, 0.01f, null, null, iTween.EaseType.easeInSine);
        DirectionManager.Instance.Alpha(money, 1, 0, 1f, 0.3f, null, null);

    }

    public Type GetDerivedClassType()
    {
        return typeof(GoldProfilePopup);
    }

    public void OnEventProcess(EParam eventType, string strParam0 = null)
    {
        switch (eventType)
        {
            case EParam.Evt_ChangeNickName:
                _lbl_ScreenName.text = GlobalData.g_strNickName;
                break;
            case EParam.Evt_ChangeAvatar:
                SetAvatar(GlobalData.GetDBLoginInfo().nUserNo);
                break;

            case EParam.Evt_UpdateMoney:
                SetMoney();
                break;
        }
    }


    public void UpdateEffectSort(int sortingOrder, int renderQueue = 0)
    {
        if (_ProfileRadar)
        {
            _ProfileRadar.UpdateEffectSort(sortingOrder, renderQueue);
        }

    }

    public void OnOff_ProfileRadarEffect(bool __on)
    {
        int renderQueue = __on ? 2000 : -2000;
        UpdateEffectSort(163, renderQueue);
    }

    public override void ClosePopup()
    {
        if (changeNickName.gameObject.activeSelf)
        {
            changeNickName.OnClickClose();
            return;
        }

        if (bonusGold.gameObject.activeSelf)
        {
            bonusGold.OnClickClose();
            return;
        }

        if (isOpen)
        {
            OnClick_ConfigBtn();
            return;
        }

        base.ClosePopup();
    }
}
