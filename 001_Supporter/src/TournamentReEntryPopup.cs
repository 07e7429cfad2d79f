/*
 * Runs the re-entry offer shown after the player leaves a tournament. The player can choose single
 * or double re-entry and paying with a ticket, and OK sends a registration request for the same
 * tournament. SetReEntryPopup shows the double option only when the button bits allow it, then
 * requests lobby info. That reply refreshes the chip label and asks for the ticket count, and the
 * ticket reply stores the count. Each option click runs SetReEntryCost, which redraws the cost
 * labels and the OK button and sets _bRegType for OnClick_OkButton to send. ClosePopup opens the
 * tournament-end popup unless OK was pressed.
 */
using System;

using UnityEngine;

// 리엔트리 팝업
public class TournamentReEntryPopup : TournamentChipRefillBase, IEventProcess
{
    /// <summary>
    /// Registration type sent by OnClick_OkButton. SetReEntryCost overwrites it from the selected
    /// options, so this starting value stands only until an option is toggled.
    /// </summary>
    private byte _bRegType = 1;

    // 버튼
    [SerializeField]
    protected UIRadioObject _roOkButton_ReEntry_GetChip = null;

    [SerializeField]
    protected GameObject _go_ReEntry_GetChip = null;

    [SerializeField]
    protected UILabel _lblReEntry_GetChip = null;

    [SerializeField]
    protected UILabel _lblReBuyCost = null;

    [SerializeField]
    protected UILabel _lblReEntryCount = null;

    [SerializeField]
    protected TournamentRebuySpecialOfferUI rebuySpecialOfferUI = null;

    // 리바이 추가 옵션
    [SerializeField]
    protected UIRadioObject _roDoubleReEntry = null;
    [SerializeField]
    protected UIRadioObject _roUseTicket = null;

    /// <summary>
    /// Count of tickets usable for this tournament, filled by OnResLMSC_EnabelTicketRes. While it
    /// is 0, the ticket toggle does nothing and ticket-paid choices keep the OK button off.
    /// </summary>
    private int _nTournamentAvableTicket = 0;
    /// <summary>
    /// Rank, money and currency kind arrive through SetTournamentResult and are only passed on to
    /// the TournamentEnd popup that ClosePopup opens.
    /// </summary>
    private int _iRank;
    private long _lMoney;
    private bool _isGoldMoneyType;
    /// <summary>
    /// Buy-in type flags from the tournament info. IsOnlyChipRegTourna and IsOnlyTicketRegTourna
    /// test them to lock options.
    /// </summary>
    private byte _bBuyinTpye = 0;

    /// <summary>
    /// Costs set in Start. The fee is charged once even for double re-entry: with buy-in 1000 and
    /// fee 100, single costs 1100, double costs 2100, and double with a ticket costs 1000 in money.
    /// </summary>
    protected uint nBuyinMoney = 0;
    protected uint nDoubleBuyinMoney = 0;
    protected uint nBuyinFee = 0;

    /// <summary>
    /// Only the currency refresh event is handled, so the balance label follows changes made
    /// elsewhere; every other event is ignored.
    /// </summary>
    public void OnEventProcess(EParam eventType, string strParam0 = null)
    {
        if (eventType == EParam.Currency_Refresh)
        {
            RefreshAvailableChips();
        }
    }

    public Type GetDerivedClassType()
    {
        return typeof(TournamentReEntryPopup);
    }

   
    protected override void Start()
    {
        base.Start();

       

        // Reads the tournament info already held by TournamentController for the current room, not
        // the reply to the request sent by SetReEntryPopup.
        LMSC_TMLobbyInfoRes res = ClassSingleton<TournamentController>.Instance.Data.FindTournaInfoByTournaNo(LobbyManager.Instance.iTournaRoomNo);
        nBuyinFee = res.t_tour_info.dwFee;
        // Example: dwBuyin 1000 and dwFee 100 give nBuyinMoney 1100 and nDoubleBuyinMoney 2100.
        nBuyinMoney = res.t_tour_info.dwBuyin + res.t_tour_info.dwFee;
        nDoubleBuyinMoney = (res.t_tour_info.dwBuyin * 2) + res.t_tour_info.dwFee;
        _bBuyinTpye = res.t_tour_info.bBuyinType;



        // InitWindow prints these costs, so it has to run after they are set.
        InitWindow(res);
        
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.ADD_ON, 0, 0f);
    }

    /// <summary>
    /// Colours the available-chip label as enough or not enough money for the chosen option, then
    /// prints the balance that the base class's _MoneyProc reports.
    /// </summary>
    private void RefreshAvailableChips()
    {
        if (null != _lblAvailableChips)
        {
            // 선택 조건에 맞는 보유 칩을 출력
            if (_roDoubleReEntry.iActivatedObjectIndex == 1)
            {
                if (_roUseTicket.iActivatedObjectIndex == 1)
                {
                    if (_MoneyProc.GetTotalAccount() >= nBuyinMoney)
                    {
                        _lblAvailableChips.color = Supporter.CalculateSupporter.GetColorFromHex("FFE84EFF");    // 보유금액 충분
                    }
                    else
                    {
                        _lblAvailableChips.color = Supporter.CalculateSupporter.GetColorFromHex("FF3F22FF");    // 보유금액 부족
                    }
                }
                else
                {
                    if (_MoneyProc.GetTotalAccount() >= nDoubleBuyinMoney)
                    {
                        _lblAvailableChips.color = Supporter.CalculateSupporter.GetColorFromHex("FFE84EFF");    // 보유금액 충분
                    }
                    else
                    {
                        _lblAvailableChips.color = Supporter.CalculateSupporter.GetColorFromHex("FF3F22FF");    // 보유금액 부족
                    }
                }         
            }
            else
            {
                if (_roUseTicket.iActivatedObjectIndex == 1)
                {
                    _lblAvailableChips.color = Supporter.CalculateSupporter.GetColorFromHex("FFE84EFF");    // 보유금액 충분
                }
                else
                {
                    if (_MoneyProc.GetTotalAccount() >= nBuyinMoney)
                    {
                        _lblAvailableChips.color = Supporter.CalculateSupporter.GetColorFromHex("FFE84EFF");    // 보유금액 충분
                    }
                    else
                    {
                        _lblAvailableChips.color = Supporter.CalculateSupporter.GetColorFromHex("FF3F22FF");    // 보유금액 부족
                    }
                }
            }

            
        }
        
        
        if (null != _lblAvailableChips)
        {
            if (_MoneyProc.GetTotalAccount() >= nBuyinMoney)
            {
                _lblAvailableChips.color = Supporter.CalculateSupporter.GetColorFromHex("FFE84EFF");    // 보유금액 충분
            }
            else
            {
                _lblAvailableChips.color = Supporter.CalculateSupporter.GetColorFromHex("FF3F22FF");    // 보유금액 부족
            }
            // The text is always the full balance, whichever option is selected.
            _lblAvailableChips.text = _MoneyProc.GetTextMoney(_MoneyProc.GetTotalAccount());
        }
    }

    /// <summary>
    /// A single ticket counts as enough. The label shows the count as "* n", for example "* 0"
    /// before the ticket reply arrives.
    /// </summary>
    private void RefreshAvailableTicket()
    {
        if (null != _lblAvailableTickets)
        {
            if (_nTournamentAvableTicket >= 1)
            {
                _lblAvailableTickets.color = Supporter.CalculateSupporter.GetColorFromHex("FFE84EFF");  // 보유금액 충분 
            }
            else
            {
                _lblAvailableTickets.color = Supporter.CalculateSupporter.GetColorFromHex("FF3F22FF");  // 보유금액 부족
            }
            _lblAvailableTickets.text = string.Format("* {0}", _nTournamentAvableTicket);
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    
    public void SetReEntryPopup(int __iServerID, byte __bButton, Define.E_Currency __eMoneyType)
    {
        _iServerID = __iServerID;
        _eMoneyType = __eMoneyType;
        SetMoneyType(_eMoneyType);

        // 토너먼트에 선택적으로 두배리엔트리 옵션이 있으면.
        if (Define.BITCOMPARE(__bButton, (byte)E_BitTournamentButton.ReEntry_Double))
        {
            _roDoubleReEntry.gameObject.SetActive(true);
            // Index 0 is the single re-entry state; every other method treats index 1 as double.
            _roDoubleReEntry.Set(0, true);
        }
        else
        {
            _roDoubleReEntry.gameObject.SetActive(false);
        }
        
        // The reply arrives in OnResLMSC_TMLobbyInfoRes, which chains the ticket-count request.
        SendPacketManager.Send_LMCS_TMLobbyInfoReq(LobbyManager.Instance.iTournaRoomNo);
    }

    protected override void OnResLMSC_TMLobbyInfoRes(LMSC_TMLobbyInfoRes __res)
    {
        int nTournaNo = __res.t_tour_info.nTournamentNo;

        // Redraws the balance now that fresh lobby info exists, then asks the lobby server how
        // many tickets can be used for this tournament number.
        RefreshAvailableChips();

        NetworkManager.SendPacketToLobby(new LMCS_EnableTicketReq()
        {
            nTournamentNo = nTournaNo
        });
    }

    protected override void OnResLMSC_EnabelTicketRes(LMSC_EnabelTicketRes __param)
    {
        // Looks up the tournament by room number to check that the ticket reply belongs to it.
        LMSC_TMLobbyInfoRes res = ClassSingleton<TournamentController>.Instance.Data.FindTournaInfoByTournaNo(LobbyManager.Instance.iTournaRoomNo);
        if ( res == null )
        {
            Debug.Log("Robin tournaInfo null.");
            return;
        }

        res.PrintLog();

        // Replies for another tournament number are dropped, so the count cannot come from another
        // tournament.
        if (__param.nTournamentNo != res.t_tour_info.nTournamentNo)
        {
            return;
        }
        _nTournamentAvableTicket = __param.nTicketCnt;
        RefreshAvailableTicket();
    }

    protected void InitWindow(LMSC_TMLobbyInfoRes __res)
    {
        Debug.Log("Robin InitWindow : " + __res.t_tour_info.bGold);

        // Gold tournaments switch to the second currency, shift the main panel left, hide the
        // special window and return early, so the cost, ticket and re-entry-count labels are not
        // filled.
        if (__res.t_tour_info.bGold == (byte)E_Tournament.Gold)
        {
            _eMoneyType = Define.E_Currency.eCurrency_Second;
            _sprIcon.spriteName = "Tournament_icon_002";
            _lblStaticAvailableChips.text = StringPack.GetString("STRING_SECOND_CURRENCY_TOURNAMENT41");
            _objMain.transform.localPosition = new Vector3(-240, 0, 0);
            _objSpecialWindow.SetActive(false);
            return;
        }

        _eMoneyType = Define.E_Currency.eCurrency_First;
        _lblPayForRebuy.text = string.Format("{0}({1})", _MoneyProc.GetTextMoney(nBuyinMoney), GameManager.Instance.ToStringMoney(GameManager.Instance.lTournamentRebuyChips, Define.eMoneyType.MONEY_TOURNA, true, false, true));
        _lblReBuyCost.text = _MoneyProc.GetTextMoney(nBuyinMoney);
        // The OK button state uses the option indices and the ticket count as they are at this
        // moment; the ticket count may still be 0 if its reply has not arrived.
        isGetChipSetActive(_roDoubleReEntry.iActivatedObjectIndex, _roUseTicket.iActivatedObjectIndex);

        _sprIcon.spriteName = "Tournament_icon_001";
        _lblStaticAvailableChips.text = StringPack.GetString("STRING_POPUP_TOURNAMENT_REBUY_AVAILABLECHIPS");
        // The ticket label shows the buy-in without the fee, e.g. 1100 − 100 = 1000.
        _lblStaticAvailableTickets.text = string.Format(StringPack.GetString("STRING_POPUP_TOURNAMENT_AVAILABLETIKETS"), _MoneyProc.GetTextMoney(nBuyinMoney - nBuyinFee));
        _objMain.transform.localPosition = new Vector3(0, 0, 0);
        _objSpecialWindow.SetActive(true);

        // The Infinity value means no limit and is shown as ∞; any other value is printed as the
        // allowed count.
        if (__res.t_tour_info.bReEntryLimitedCount == (byte)E_Tournament.Infinity)
            _lblReEntryCount.text = "∞";
        else
            _lblReEntryCount.text = __res.t_tour_info.bReEntryLimitedCount.ToString();

        // The special-offer part gets the raw buy-in, without the fee.
        rebuySpecialOfferUI.Request_RebuyPurchase(__res.t_tour_info.dwBuyin);
    }

    /// <summary>
    /// Picks the OK button state. State 0 is the normal OK button and state 1 is a fallback button
    /// whose action is set below. With buy-in 1000 and fee 100: double with a ticket needs a
    /// balance of at least 1000 and one ticket, double without a ticket needs 2100, single with a
    /// ticket needs only a ticket, and single needs 1100.
    /// </summary>
    private void isGetChipSetActive(int _iDoubleRebuyIndex, int _iUseTicketIndex)
    {
        bool bEnoughCost = false;

        if (_iDoubleRebuyIndex == 1)
        {
            if (_iUseTicketIndex == 1)
            {

                if (_MoneyProc.GetTotalAccount() >= (nBuyinMoney - nBuyinFee) && _nTournamentAvableTicket >= 1)
                {
                    _roOkButton_ReEntry_GetChip.Set(0, true);
                    bEnoughCost = true;
                }
            }
            else
            {
                if (_MoneyProc.GetTotalAccount() >= nDoubleBuyinMoney)
                {
                    _roOkButton_ReEntry_GetChip.Set(0, true);
                    bEnoughCost = true;
                }
            }
        }
        else
        {
            if (_iUseTicketIndex == 1)
            {
                if (_nTournamentAvableTicket >= 1)
                {
                    _roOkButton_ReEntry_GetChip.Set(0, true);
                    bEnoughCost = true;
                }
            }
            else
            {
                if (_MoneyProc.GetTotalAccount() >= nBuyinMoney)
                {
                    _roOkButton_ReEntry_GetChip.Set(0, true);
                    bEnoughCost = true;
                }
            }
        }

        // When the chosen option can't be paid, the fallback button opens the shop. The handler
        // list is cleared first so repeated toggles don't stack the same handler.
        if (!bEnoughCost)
        {
            _roOkButton_ReEntry_GetChip.Set(1, true);
            _lblReEntry_GetChip.text = StringPack.GetString("STRING_POPUP_TOURNAMENT_ADDON_GETCHIP_BUTTON");
            _go_ReEntry_GetChip.GetComponent<UIButton>().onClick.Clear();
            _go_ReEntry_GetChip.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_GetChip));
        }

        // Ticket-only tournaments override the money check. Without a ticket, or with the ticket
        // option off, the button shows the ticket-only message and returns. Otherwise OK is forced
        // on even if the money check failed.
        if (IsOnlyTicketRegTourna(_bBuyinTpye))
        {
            if (_nTournamentAvableTicket == 0 || _iUseTicketIndex == 0)
            {
                _roOkButton_ReEntry_GetChip.Set(1, true);
                _lblReEntry_GetChip.text = StringPack.GetString("STRING_LOBBY_TOURNAMENT_LIST_INFO_TICKETONLY");
                _go_ReEntry_GetChip.GetComponent<UIButton>().onClick.Clear();
                _go_ReEntry_GetChip.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick_OnlyTicket));
                return;
            }
            _roOkButton_ReEntry_GetChip.Set(0, true);            
        }
    }

    // 리엔트리 하기
    public void OnClick_OkButton()
    {
        // These flags are set before any branch. ClosePopup reads bReEntryOkButton to skip the end
        // popup, and the controller keeps the tournament number and registration type of this
        // re-entry.
        ClassSingleton<TournamentController>.Instance.bReEntryOkButton = true;
        ClassSingleton<TournamentController>.Instance.iReEntryJoinTournamentNo = LobbyManager.Instance.iTournaRoomNo;
        ClassSingleton<TournamentController>.Instance.bReEntryRegType = _bRegType;

        // When the tournament is already over, only a message is shown and no registration is
        // sent.
        if (ClassSingleton<TournamentController>.Instance.bTournamentOver)
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SYS_TOUR_DESTROY"));
        }
        else
        {
            // Leaves the current game first: clears the active server, disconnects from it and
            // drops its game info. Only then does it request registration with the tournament's
            // stored password.
            GameManager.Instance.SetActiveServerID(-1);
            NetworkManager.DisconnectFromGame(_iServerID);
            GameManager.Instance.DelGameInfo(_iServerID);

            string strPassword = ClassSingleton<TournamentController>.Instance.Data.GetPassword(LobbyManager.Instance.iTournaRoomNo);
            SendPacketManager.Send_LMCS_TLRegistrationReq(LobbyManager.Instance.iTournaRoomNo, _bRegType, strPassword);     // 서버 참가 요청
        }
                
        // Runs in both branches. Because bReEntryOkButton is already true, no tournament-end popup
        // follows.
        ClosePopup();
    }

    // 칩 받으면서 리엔트리하기
    public void OnClick_GetChip()
    {
        // Closing first means ClosePopup also opens the tournament-end popup, since the OK flag is
        // not set on this path. The shop then opens as another popup.
        ClosePopup();
        PopupManager.Instance.CreatePopup<ShopPopup>(PopupManager.Popup_Type.SHOP_POPUP, PopupManager.Popup_ActionType.ScaleAction).NormalShop();
    }

    public void OnClick_OnlyTicket()
    {
        // The popup closes only when the player confirms the message, through the OK callback.
        PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_LOBBY_TOURNAMENT_REGIZTER_POPUP3"), ClosePopup);
    }

    // 두배리엔트리 옵션
    public void OnClick_DoubleReEntry()
    {
        // Double re-entry can't be toggled in ticket-only tournaments.
        if (IsOnlyTicketRegTourna(_bBuyinTpye))
            return;

        _roDoubleReEntry.ActiveNextObject();
        SetReEntryCost(_roDoubleReEntry.iActivatedObjectIndex, _roUseTicket.iActivatedObjectIndex);       
    }

    public void OnClick_UseTicket()
    {
        // Both branches toggle the ticket option only when at least one ticket is available and
        // the tournament is not chip-only.
        if (_roDoubleReEntry.iActivatedObjectIndex == 1)
        {
            if (_nTournamentAvableTicket >= 1)
            {
                if (IsOnlyChipRegTourna(_bBuyinTpye))
                    return;

                _roUseTicket.ActiveNextObject();
                SetReEntryCost(_roDoubleReEntry.iActivatedObjectIndex, _roUseTicket.iActivatedObjectIndex);
            }
        }
        else
        {
            if (_nTournamentAvableTicket >= 1)
            {
                if (IsOnlyChipRegTourna(_bBuyinTpye))
                    return;

                _roUseTicket.ActiveNextObject();
                SetReEntryCost(_roDoubleReEntry.iActivatedObjectIndex, _roUseTicket.iActivatedObjectIndex);
            }
        }
        
    }

    public void SetTournamentResult(int iRank, long lMoney, bool isGoldMoneyType)
    {
        // Only stored here; the values are used when ClosePopup builds the tournament-end popup.
        _iRank = iRank;
        _lMoney = lMoney;
        _isGoldMoneyType = isGoldMoneyType;
    }

    public override void ClosePopup()
    {
        base.ClosePopup();

        // OK버튼을 눌러서 닫으면 TournamentEndPopup를 열지 않는다.
        if (ClassSingleton<TournamentController>.Instance.bReEntryOkButton)
            return;

        // Opens the end popup only when the popup closes without OK, and fills it only if the
        // creation returned a popup.
        TournamentEnd popup = (TournamentEnd)PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.TOURNAMENT_END, PopupManager.Popup_ActionType.ScaleAction);
        if (null != popup)
        {
            popup.SetTournamentEnd(_iServerID, _iRank, _lMoney, _isGoldMoneyType);
        }
    }

    private void SetReEntryCost(int _iDoubleRebuyIndex, int _iUseTicketIndex)
    {
        // Looks up by server ID, unlike Start, which looks up by room number. When nothing is
        // found, the pay label is left unchanged.
        LMSC_TMLobbyInfoRes res = ClassSingleton<TournamentController>.Instance.Data.FindTournaInfoByServerID(_iServerID);
        // The OK button is redrawn before the labels, from the same indices.
        isGetChipSetActive(_iDoubleRebuyIndex, _iUseTicketIndex);

        if (_iDoubleRebuyIndex == 1)
        {
            // Double shows the double cost next to twice the normal chips, e.g. 2100 for 2 ×
            // dwNormalChips.
            if (res != null)
                _lblPayForRebuy.text = string.Format("{0}({1})", _MoneyProc.GetTextMoney(nDoubleBuyinMoney), GameManager.Instance.ToStringMoney(res.t_semi_info.dwNormalChips * 2, Define.eMoneyType.MONEY_TOURNA, true, false, true));

            if (_iUseTicketIndex == 1)
            {
                // Double with a ticket shows one ticket plus the buy-in without the fee, e.g.
                // "ticket * 1 + 1000", and registers as ChipAndTicket.
                _lblReBuyCost.text = string.Format("{0} * 1 + {1}", StringPack.GetString("STRING_TICKET"), _MoneyProc.GetTextMoney(nBuyinMoney - nBuyinFee));
                _bRegType = (byte)E_TournamentRegType.ChipAndTicket;
            }
            else
            {
                _lblReBuyCost.text = _MoneyProc.GetTextMoney(nDoubleBuyinMoney);
                _bRegType = (byte)E_TournamentRegType.DoubleChip;
            }    
        }
        else
        {
            if (res != null)
                _lblPayForRebuy.text = string.Format("{0}({1})", _MoneyProc.GetTextMoney(nBuyinMoney), GameManager.Instance.ToStringMoney(res.t_semi_info.dwNormalChips, Define.eMoneyType.MONEY_TOURNA, true, false, true));

            if (_iUseTicketIndex == 1)
            {
                // Single with a ticket shows only one ticket and registers as Ticket. Single
                // without a ticket registers as Chip at 1100.
                _lblReBuyCost.text = string.Format("{0} * 1", StringPack.GetString("STRING_TICKET"));
                _bRegType = (byte)E_TournamentRegType.Ticket; 
            }
            else
            {
                _lblReBuyCost.text = _MoneyProc.GetTextMoney(nBuyinMoney);
                _bRegType = (byte)E_TournamentRegType.Chip;
            }
        }

        // In ticket-only tournaments where a ticket is held, the label and registration type
        // become Ticket whatever the double option says.
        if (IsOnlyTicketRegTourna(_bBuyinTpye) && _nTournamentAvableTicket > 0)
        {
            _lblReBuyCost.text = string.Format("{0} * 1", StringPack.GetString("STRING_TICKET"));
            _bRegType = (byte)E_TournamentRegType.Ticket;
        }
    }

    /// <summary>
    /// Blocks the ticket toggle when the buy-in flags match the chip-only registration bit through
    /// Define.BITCOMPAREEQUAL.
    /// </summary>
    public bool IsOnlyChipRegTourna(byte bBuyinType)
    {
        if (Define.BITCOMPAREEQUAL(bBuyinType, (byte)E_BITTournamentRegType.Chip))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Blocks the double toggle and forces ticket registration when the buy-in flags match the
    /// ticket-only registration bit.
    /// </summary>
    public bool IsOnlyTicketRegTourna(byte bBuyinType)
    {
        if (Define.BITCOMPAREEQUAL(bBuyinType, (byte)E_BITTournamentRegType.Ticket))
        {
            return true;
        }
        return false;
    }
}
