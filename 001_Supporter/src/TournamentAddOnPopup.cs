/*
 * Runs the tournament add-on popup: it shows the cost and the player's balance, lets the player
 * pay with money or a ticket, and sends the add-on request. A caller first uses SetAddOnPopup,
 * which picks the money handler, fills the price line, sets the OK button state and requests lobby
 * info. That reply fills the cost, lays out the window by currency and asks for the ticket count,
 * whose reply updates the ticket label. The remaining-time label follows a timer whose id is
 * static, so every instance reads the same timer.
 */
using System;
using syviTia;
using Supporter;
using UnityEngine;

public class TournamentAddOnPopup : TournamentChipRefillBase, IEventProcess
{
    [SerializeField]
    protected UIRadioObject _roOkButton_AddOn_GetChip;
    [SerializeField]
    protected UILabel _lblAddOnCost;
    [SerializeField]
    protected UIRadioObject _roUseTicket;
    [SerializeField]
    protected TournamentAddOnSpecialOfferUI addOnSpecialOfferUI;

    public void OnEventProcess(EParam eventType, string strParam0 = null)
    {
        // Other events are ignored; after a first-currency purchase succeeds, the balance label is
        // redrawn.
        if (eventType == EParam.Emoney1GetSuccess) DoRefreshUI();
    }

    public Type GetDerivedClassType() { return typeof(TournamentAddOnPopup); }

    protected override void Start()
    {
        base.Start();
        DoRefreshUI();
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.ADD_ON, 0, 0f);
    }

    private void DoRefreshUI()
    {
        if (_lblAvailableChips != null)
        {
            // The label color marks whether the total balance covers the add-on price.
            _lblAvailableChips.color = (_MoneyProc.GetTotalAccount() >= GameManager.Instance.lTournamentAddonMoney) ? CalculateSupporter.GetColorFromHex("FFE84EFF") : CalculateSupporter.GetColorFromHex("FF3F22FF");
            _lblAvailableChips.text = _MoneyProc.GetTextMoney(_MoneyProc.GetTotalAccount());
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    /// <summary>
    /// -1 means no timer, and Update does nothing until OnRemainTime receives a nonzero time.
    /// </summary>
    static int _iTimerID = -1;
    public static void OnRemainTime(uint dwTime)
    {
        // A zero time leaves the previous timer id in place.
        if (0 < dwTime)
        {
            _iTimerID = TimerManager.Instance().AddTimeIDNow(dwTime);
        }
    }

    void Update()
    {
        if (_iTimerID < 0)
        {
            return;
        }

        double dSeconds = TimerManager.Instance().GetRemainTotalSeconds(_iTimerID);

        // A negative remaining time is logged, and the label keeps its last text.
        if (dSeconds < 0)
        {
            Debug.Log("TournamentAddOnPopup::Update.dSeconds is lower better 0:");
            return;
        }

        _lblRemainingTime.text = GameManager.Instance.ToStringTime(dSeconds);
    }

    public void SetAddOnPopup(int __iServerID, uint __dwStageNo, byte __bButton, Define.E_Currency __eMoneyType)
    {
        _iServerID = __iServerID;
        _dwStageNo = __dwStageNo;
        _eMoneyType = __eMoneyType;

        // Must run before any _MoneyProc use below, since it creates the handler for this
        // currency.
        SetMoneyType(_eMoneyType);

        // Shows the money price followed, in brackets, by the tournament chips it buys.
        _lblPayForRebuy.text = string.Format(
            "{0}({1})",
            _MoneyProc.GetTextMoney(GameManager.Instance.lTournamentAddonMoney),
            GameManager.Instance.ToStringMoney(GameManager.Instance.lTournamentAddonChips, Define.eMoneyType.MONEY_TOURNA));

        // Radio index 0 is shown when the balance covers the add-on, and index 1 otherwise.
        if (_MoneyProc.GetTotalAccount() >= GameManager.Instance.lTournamentAddonMoney)
        {
            _roOkButton_AddOn_GetChip.Set(0, true);
        }
        else
        {
            _roOkButton_AddOn_GetChip.Set(1, true);
        }

        //업데이트 추가
        SendPacketManager.Send_LMCS_TMLobbyInfoReq(LobbyManager.Instance.iTournaRoomNo);
    }

    protected override void OnResLMSC_TMLobbyInfoRes(LMSC_TMLobbyInfoRes __res)
    {
        // Starts at the plain add-on price from the lobby info; OnClickUseTikcet may later rewrite
        // it.
        _lblAddOnCost.text = _MoneyProc.GetTextMoney(__res.t_semi_info.dwAddon);
        InitWindow(__res);

        int nTournamentNo = __res.t_tour_info.nTournamentNo;
        NetworkManager.SendPacketToLobby(new LMCS_EnableTicketReq() { nTournamentNo = nTournamentNo });
    }

    protected override void OnResLMSC_EnabelTicketRes(LMSC_EnabelTicketRes __param)
    {
        LMSC_TMLobbyInfoRes data = ClassSingleton<TournamentController>.Instance.Data.FindTournaInfoByServerID(_iServerID);
        // The ticket observer is shared, so replies for any tournament other than the one stored
        // for _iServerID are dropped.
        if (__param.nTournamentNo != data.t_tour_info.nTournamentNo)
            return;

        _nTournamentAvableTicket = __param.nTicketCnt;

        RefreshAvailableTicket();
    }

    void RefreshAvailableTicket()
    {
        if (null != _lblAvailableTickets)
        {
            // Shows the count after an asterisk, e.g. * 2, colored by whether at least one ticket
            // is available.
            _lblAvailableTickets.color = (_nTournamentAvableTicket >= 1) ? CalculateSupporter.GetColorFromHex("FFE84EFF") : CalculateSupporter.GetColorFromHex("FF3F22FF");
            _lblAvailableTickets.text = string.Format("* {0}", _nTournamentAvableTicket);
        }
    }

    int _nTournamentAvableTicket = 0;

    protected void InitWindow(LMSC_TMLobbyInfoRes __res)
    {
        Debug.Log("Robin InitWindow : " + __res.t_tour_info.bGold);
        // bGold 1 means the second currency: the special-offer window is hidden and the main panel
        // shifts left. Any other value means the first currency, which shows the offer and
        // requests it by the buy-in amount.
        if (__res.t_tour_info.bGold == 1)
        {
            _eMoneyType = Define.E_Currency.eCurrency_Second;
            _sprIcon.spriteName = "Tournament_icon_002";

            _lblStaticAvailableChips.text = StringPack.GetString("STRING_SECOND_CURRENCY_TOURNAMENT41");

            _objMain.transform.localPosition = new Vector3(-240f, 0f, 0f);
            _objSpecialWindow.SetActive(false);
        }
        else
        {
            _eMoneyType = Define.E_Currency.eCurrency_First;
            _sprIcon.spriteName = "Tournament_icon_001";

            _lblStaticAvailableChips.text = StringPack.GetString("STRING_POPUP_TOURNAMENT_REBUY_AVAILABLECHIPS");
            _lblStaticAvailableTickets.text = string.Format(StringPack.GetString("STRING_POPUP_TOURNAMENT_AVAILABLETIKETS"), _MoneyProc.GetTextMoney(GameManager.Instance.lTournamentRebuyMoney));

            _objMain.transform.localPosition = new Vector3(0f, 0f, 0f);
            _objSpecialWindow.SetActive(true);

            addOnSpecialOfferUI.Request_AddonPurchase(__res.t_tour_info.dwBuyin);
        }
    }

    public void OnClick_OkButton()
    {
        // Index 1 is the ticket option, toggled through OnClickUseTikcet. The popup closes right
        // after sending, without waiting for a reply.
        if (_roUseTicket.iActivatedObjectIndex == 1/*하나라도 있으면 되므로*/)
        {
            SendPacketManager.Send_MPCS_MoreChipsReq(_iServerID, (byte)MPCS_MoreChipsReq.AddData.e_ADDON_TICKET);
        }
        else
        {
            SendPacketManager.Send_MPCS_MoreChipsReq(_iServerID, (byte)MPCS_MoreChipsReq.AddData.e_ADDON);
        }

        ClosePopup();
    }

    public void OnClickUseTikcet()
    {
        LMSC_TMLobbyInfoRes data = ClassSingleton<TournamentController>.Instance.Data.FindTournaInfoByServerID(_iServerID);
        // The ticket option can be toggled only with at least one ticket; otherwise the cost stays
        // at the plain add-on price.
        if (_nTournamentAvableTicket >= 1)
        {
            _roUseTicket.ActiveNextObject();

            if (_roUseTicket.iActivatedObjectIndex == 1)
            {
                // Worked cases with a rebuy price of 100: add-on 300, at least double, shows
                // ticket plus 100; add-on 150 shows ticket plus the 50 difference; add-on 100 or
                // less shows the ticket alone.
                if ((GameManager.Instance.lTournamentAddonMoney) >= (GameManager.Instance.lTournamentRebuyMoney * 2))
                {
                    _lblAddOnCost.text = string.Format(
                        "{0} * 1 + {1}",
                        StringPack.GetString("STRING_TICKET"),
                        _MoneyProc.GetTextMoney(GameManager.Instance.lTournamentRebuyMoney));
                }
                else if ((GameManager.Instance.lTournamentAddonMoney) > (GameManager.Instance.lTournamentRebuyMoney))
                {
                    _lblAddOnCost.text = string.Format(
                        "{0} * 1 + {1}",
                        StringPack.GetString("STRING_TICKET"),
                        _MoneyProc.GetTextMoney(GameManager.Instance.lTournamentAddonMoney - GameManager.Instance.lTournamentRebuyMoney));
                }
                else
                {
                    _lblAddOnCost.text = string.Format(
                        "{0} * 1",
                        StringPack.GetString("STRING_TICKET"));
                }
            }
            else
            {
                // Toggling back off restores the add-on price from the stored lobby info.
                _lblAddOnCost.text = _MoneyProc.GetTextMoney(data.t_semi_info.dwAddon);
            }
        }
        else
        {
            _lblAddOnCost.text = _MoneyProc.GetTextMoney(data.t_semi_info.dwAddon);
        }
    }

    public void OnClick_GetChip()
    {
        // Closing first also detaches the reply handlers through the base ClosePopup before the
        // shop opens.
        ClosePopup();
        PopupManager.Instance.CreatePopup<ShopPopup>(PopupManager.Popup_Type.SHOP_POPUP, PopupManager.Popup_ActionType.ScaleAction).NormalShop();
    }


}
