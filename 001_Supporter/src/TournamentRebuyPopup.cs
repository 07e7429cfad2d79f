/*
 * Runs the rebuy offer during a tournament stage under a countdown. SetPopUpRebuy shows the double
 * option when the button bits allow it, prints the single-rebuy cost, starts the countdown and
 * requests lobby info. That reply fills the rebuy count and window and asks for the ticket count.
 * OK sends a more-chips request to the game server for the selected single, double or ticket
 * choice. If time runs out, the timeout callback fires once, a stage-end message is sent and the
 * popup closes.
 */
using System.Collections;

using syviTia;

using UnityEngine;

public class TournamentRebuyPopup : TournamentChipRefillBase
{
    // 리바이 추가 옵션
    [SerializeField]
    protected UILabel _lblRebuyCount = null;

    [SerializeField]
    protected UILabel _lblRebuyCost = null;

    [SerializeField]
    protected UIRadioObject _roDoubleRebuy = null;
    [SerializeField]
    protected UIRadioObject _roUseTicket = null;

    [SerializeField]
    protected TournamentRebuySpecialOfferUI rebuySpecialOfferUI = null;

    private int _nTournamentAvableTicket = 0;
    /// <summary>
    /// Stop flag checked at the top of each countdown pass; it is reset to false when the countdown
    /// starts.
    /// </summary>
    private bool _isQuit;

    /// <summary>
    /// Current money cost of the selected rebuy. A rebuy price of 500 reads as 1000 while the
    /// double option is at index 1.
    /// </summary>
    private long _lTournamentRebuyMoney
    {
        get
        {
            if (_roDoubleRebuy.iActivatedObjectIndex == 1)
            {
                return GameManager.Instance.lTournamentRebuyMoney * 2;
            }
            else
            {
                return GameManager.Instance.lTournamentRebuyMoney;
            }
        }
    }

    protected override void Start()
    {
        base.Start();
        // Colours the balance against the rebuy cost under the current double option.
        RefreshAvailableChips();

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_ELIMINATED, 0, 0f);
    }

    private void RefreshAvailableChips()
    {
        if (null != _lblAvailableChips)
        {
            if (_MoneyProc.GetTotalAccount() >= _lTournamentRebuyMoney)
            {
                _lblAvailableChips.color = Supporter.CalculateSupporter.GetColorFromHex("FFE84EFF");    // 보유금액 충분
            }
            else
            {
                _lblAvailableChips.color = Supporter.CalculateSupporter.GetColorFromHex("FF3F22FF");    // 보유금액 부족
            }
            _lblAvailableChips.text = _MoneyProc.GetTextMoney(_MoneyProc.GetTotalAccount());
        }
    }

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

    private string GetStopwatchKeyString()
    {
        // The same key both starts the stopwatch and reads its elapsed time, so the two calls
        // refer to one stopwatch.
        return typeof(TournamentRebuyPopup).Name;
    }

    public virtual void SetPopUpRebuy(int __iServerID, uint __dwStageNo, byte __bButton, uint __dwWaitTime, Define.E_Currency __eMoneyType)
    {
        _iServerID = __iServerID;
        _dwStageNo = __dwStageNo;
        _eMoneyType = __eMoneyType;
        SetMoneyType(_eMoneyType);

        // 토너먼트에 선택적으로 두배리바이 옵션이 있으면.
        if (Define.BITCOMPARE(__bButton, (byte)E_BitTournamentButton.ReBuy_Double))
        {
            _roDoubleRebuy.gameObject.SetActive(true);
            // Index 0 is single rebuy; the cost property and OK handler double the price only at
            // index 1.
            _roDoubleRebuy.Set(0, true);
        }
        else
        {
            _roDoubleRebuy.gameObject.SetActive(false);
        }

        // Prints the single-rebuy price and chips before any lobby reply; SetRebuyCost replaces
        // these labels when an option changes.
        _lblPayForRebuy.text = string.Format("{0}({1})", _MoneyProc.GetTextMoney(GameManager.Instance.lTournamentRebuyMoney), GameManager.Instance.ToStringMoney(GameManager.Instance.lTournamentRebuyChips, Define.eMoneyType.MONEY_TOURNA, true, false, true));
        _lblRebuyCost.text = _MoneyProc.GetTextMoney(GameManager.Instance.lTournamentRebuyMoney);

        // A wait time of 0 starts no countdown, so the popup never times out on its own.
        DoIETimeOver(__dwWaitTime);

        SendPacketManager.Send_LMCS_TMLobbyInfoReq(LobbyManager.Instance.iTournaRoomNo);
    }

    protected override void OnResLMSC_TMLobbyInfoRes(LMSC_TMLobbyInfoRes __res)
    {
        // The Infinity value is shown as ∞; any other value is printed as the rebuy count.
        if (__res.t_semi_info.bRebuyCount == (byte)E_Tournament.Infinity)
            _lblRebuyCount.text = "∞";
        else
            _lblRebuyCount.text = __res.t_semi_info.bRebuyCount.ToString();

        InitWindow(__res);

        int nTournaNo = __res.t_tour_info.nTournamentNo;
        NetworkManager.SendPacketToLobby(new LMCS_EnableTicketReq()
        {
            nTournamentNo = nTournaNo
        });
    }

    protected override void OnResLMSC_EnabelTicketRes(LMSC_EnabelTicketRes __param)
    {
        Debug.Log("Robin Ob ReBuy OnResLMSC_EnabelTicketRes.");

        // Looks up by server ID and drops ticket replies for another tournament number.
        LMSC_TMLobbyInfoRes res = ClassSingleton<TournamentController>.Instance.Data.FindTournaInfoByServerID(_iServerID);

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

        // Gold tournaments use the second currency, shift the panel, hide the special window and
        // return before the ticket label and special offer are set.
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

        _sprIcon.spriteName = "Tournament_icon_001";
        _lblStaticAvailableChips.text = StringPack.GetString("STRING_POPUP_TOURNAMENT_REBUY_AVAILABLECHIPS");
        // The ticket label shows the single rebuy price.
        _lblStaticAvailableTickets.text = string.Format(StringPack.GetString("STRING_POPUP_TOURNAMENT_AVAILABLETIKETS"), _MoneyProc.GetTextMoney(GameManager.Instance.lTournamentRebuyMoney));

        _objMain.transform.localPosition = new Vector3(0, 0, 0);
        _objSpecialWindow.SetActive(true);
        
        rebuySpecialOfferUI.Request_RebuyPurchase(__res.t_tour_info.dwBuyin);
    }

    public void OnClickDoubleRebuy()
    {
        // Toggles the option, redraws the cost labels, and recolours the balance because the cost
        // property depends on the double index.
        _roDoubleRebuy.ActiveNextObject();
        SetRebuyCost(_roDoubleRebuy.iActivatedObjectIndex, _roUseTicket.iActivatedObjectIndex);
        RefreshAvailableChips();
    }

    public void OnClickUseTikcet()
    {
        // The ticket option can be toggled only with at least one usable ticket.
        if (_nTournamentAvableTicket >= 1)
        {
            _roUseTicket.ActiveNextObject();
            SetRebuyCost(_roDoubleRebuy.iActivatedObjectIndex, _roUseTicket.iActivatedObjectIndex);
            RefreshAvailableChips();
        }
    }

    /// <summary>
    /// Redraws only the labels; OK reads the radio indices itself. With a rebuy price of 500,
    /// double shows 1000, double with a ticket shows "ticket * 1 + 500", single with a ticket shows
    /// "ticket * 1", and single shows 500.
    /// </summary>
    private void SetRebuyCost(int _iDoubleRebuyIndex, int _iUseTicketIndex)
    {
        LMSC_TMLobbyInfoRes res = ClassSingleton<TournamentController>.Instance.Data.FindTournaInfoByServerID(_iServerID);

        if (_iDoubleRebuyIndex == 1)
        {
            // When the tournament info isn't found, the pay-for-rebuy label keeps its previous
            // text.
            if (res != null)
                _lblPayForRebuy.text = string.Format("{0}({1})", _MoneyProc.GetTextMoney(GameManager.Instance.lTournamentRebuyMoney * 2), GameManager.Instance.ToStringMoney(res.t_semi_info.dwNormalChips * 2, Define.eMoneyType.MONEY_TOURNA, true, false, true));

            if (_iUseTicketIndex == 1)
                _lblRebuyCost.text = string.Format("{0} * 1 + {1}", StringPack.GetString("STRING_TICKET"), _MoneyProc.GetTextMoney(GameManager.Instance.lTournamentRebuyMoney));
            else
                _lblRebuyCost.text = _MoneyProc.GetTextMoney(GameManager.Instance.lTournamentRebuyMoney * 2);                
        }
        else
        {
            if (res != null)
                _lblPayForRebuy.text = string.Format("{0}({1})", _MoneyProc.GetTextMoney(GameManager.Instance.lTournamentRebuyMoney), GameManager.Instance.ToStringMoney(res.t_semi_info.dwNormalChips, Define.eMoneyType.MONEY_TOURNA, true, false, true));

            if (_iUseTicketIndex == 1)
                _lblRebuyCost.text = string.Format("{0} * 1", StringPack.GetString("STRING_TICKET"));
            else
                _lblRebuyCost.text = _MoneyProc.GetTextMoney(GameManager.Instance.lTournamentRebuyMoney);
        }
    }

    protected void DoIETimeOver(uint __dwTotalTime)
    {
        if (__dwTotalTime > 0)
        {
            // The stopwatch is started before the coroutine, so the first reading of elapsed time
            // is close to 0.
            _fTotalTime = __dwTotalTime;
            _fPlayedTime = 0;
            syviTia.Singleton<StopWatchManager>.Instance().StartNew(GetStopwatchKeyString());
            StartCoroutine(IETimeOver());
        }
    }

    private IEnumerator IETimeOver()
    {
        _isQuit = false;
        while (true)
        {
            if (_isQuit == true)
            {
                yield break;
            }

            // Remaining time is the total minus the stopwatch's elapsed seconds; despite the field
            // name, it holds time left.
            _fPlayedTime = _fTotalTime - syviTia.Singleton<StopWatchManager>.Instance().GetTotalPlayedTimeSeconds(GetStopwatchKeyString());
            if (_fPlayedTime <= 0)
            {
                // The timeout callback is cleared after running, so it fires at most once.
                if (_onTimeOut_or_Refilled != null)
                {
                    _onTimeOut_or_Refilled();
                    _onTimeOut_or_Refilled = null;
                }

                // Waits one second before sending stage end and closing.
                yield return YieldCache.WaitForSeconds(1.0f);
                _lblRemainingTime.text = GameManager.Instance.ToStringTime(0);
                SendPacketManager.Send_MPCS_StageEndRes(_iServerID, _dwStageNo);
                ClosePopup();
                yield break;
            }

            // The label shows one second less than remaining, e.g. 17.6 s left shows 16.6, so it
            // reads 0 during the last second.
            if (_fPlayedTime <= 1.0f)
            {
                _lblRemainingTime.text = GameManager.Instance.ToStringTime(0);
            }
            else
            {
                _lblRemainingTime.text = GameManager.Instance.ToStringTime(_fPlayedTime - 1.0f);
            }
            // Waits the base class's wfs interval between label updates.
            yield return wfs;

        }
    }

    public void OnClick_OkButton()
    {
        // Without login info the click does nothing.
        if (GlobalData.GetDBLoginInfo() == null)
        {
            return;
        }

        // Ticket choices are sent without a balance check here; chip choices need at least the
        // single or double price, e.g. 500 or 1000.
        if (_roDoubleRebuy.iActivatedObjectIndex == 1)
        {
            // 티켓 더블
            if (_roUseTicket.iActivatedObjectIndex == 1)
            {
                SendPacketManager.Send_MPCS_MoreChipsReq(_iServerID, (byte)E_BitTournamentRegButton.ReBuy_Ticket_Double);
            }
            else
            {
                // 금액 체크
                if (_MoneyProc.GetTotalAccount() < GameManager.Instance.lTournamentRebuyMoney * 2)
                {
                    ShowNotEnoughtChipPopup();
                    return;
                }

                SendPacketManager.Send_MPCS_MoreChipsReq(_iServerID, (byte)E_BitTournamentRegButton.ReBuy_Double);
            }
        }
        else
        {
            // 티켓
            if (_roUseTicket.iActivatedObjectIndex == 1)
            {
                SendPacketManager.Send_MPCS_MoreChipsReq(_iServerID, (byte)E_BitTournamentRegButton.ReBuy_Ticket);
            }
            else
            {
                if (_MoneyProc.GetTotalAccount() < GameManager.Instance.lTournamentRebuyMoney)
                {
                    ShowNotEnoughtChipPopup();
                    return;
                }

                SendPacketManager.Send_MPCS_MoreChipsReq(_iServerID, (byte)E_BitTournamentRegButton.ReBuy);
            }
        }

        // OK is disabled only after a request was sent; the early returns leave it enabled.
        SetOkButtonEnable(false);
    }

    private void ShowNotEnoughtChipPopup()
    {
        // Closes the rebuy popup, plays the bankruptcy sound and shows the not-enough-money
        // message.
        ClosePopup();
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BANKRUPTCY, 0, 0f);
            
        // S : 리바이 칩 부족 >> OK
        PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_POPUP_TOURNAMENT_REBUY_NOTENOUGHTMONEY"));
     }
}
