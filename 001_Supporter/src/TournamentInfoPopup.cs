/*
 * Hosts the tournament detail popup opened from the list, with info, prize and blind tabs plus the
 * nested fee popup. CallBack_TMLobbyInfoRes must run first: it stores the lobby packet that every
 * tab, button handler and observer filter reads. While enabled, the popup listens for registration
 * and ticket count responses, ignores ones for other tournaments, and updates the info tab's
 * buttons. Register buttons open the fee popup, and unregister sends option 6 directly.
 */
using UnityEngine;

//목록에서 참가 버튼 눌렀을 때.
public class TournamentInfoPopup : PopupBase, IPopupOption_CloseOnCurtainClick
{
    public TournamentInfoPopup_InfoTab _TabInfo;
    public TournamentInfoPopup_PrizeTab _TabPrize;
    public TournamentInfoPopup_BlindTab _TabBlind;

    public RegsterGoldPopup _registerGoldPopup;

    /// <summary>
    /// Last lobby packet for this popup; the observer handlers compare against its tournament
    /// number.
    /// </summary>
    LMSC_TMLobbyInfoRes _TMLobbyInfoRes;
    long _lPrize;
    /// <summary>
    /// Observers are attached only while enabled and detached in OnDisable, so a hidden popup
    /// receives no responses.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        ClassSingleton< ObserverParam_LMSC_TLRegistrationRes> .Instance.Attach(OnResLMSC_TLRegistrationRes);
        ClassSingleton< ObserverParam_LMSC_EnabelTicketRes> .Instance.Attach(OnResLMSC_EnabelTicketRes);
    }

    protected override void OnDisable()
    {
        base.OnDisable();  
        ClassSingleton< ObserverParam_LMSC_TLRegistrationRes> .Instance.Detach(OnResLMSC_TLRegistrationRes);
        ClassSingleton< ObserverParam_LMSC_EnabelTicketRes> .Instance.Detach(OnResLMSC_EnabelTicketRes);
    }
    void OnResLMSC_EnabelTicketRes(LMSC_EnabelTicketRes __param)
    {
        int tour_number = __param.nTournamentNo;

        if (tour_number != _TMLobbyInfoRes.t_tour_info.nTournamentNo)
            return;

        _TabInfo.SetVoucherCnt(__param.nTicketCnt);
    }

    public void OnResLMSC_TLRegistrationRes(LMSC_TLRegistrationRes __param)
    {
        int tour_number = __param.nTournamentNo;

        if (tour_number != _TMLobbyInfoRes.t_tour_info.nTournamentNo)
            return;

        // Only an answer with both bit 2 and bit 4 set, as for the unregister option 6, returns
        // the buttons to REGISTER; the registration options 1 to 4 never have both, so they close
        // the fee popup and show REGISTERING.
        if (6 == (6 & __param.bRegistrationType))
        {
            _TabInfo.SetState(TournamentInfo.StateType.REGISTER);
        }
        else
        {
            _registerGoldPopup.gameObject.SetActive(false);
            _TabInfo.SetState(TournamentInfo.StateType.REGISTERING);
        }
    }

    public void CallBack_TMLobbyInfoRes(LMSC_TMLobbyInfoRes  __packet, int __iVoucherCnt)
    {
        _TMLobbyInfoRes = __packet;
        // The state and total prize come from the cached tournament list entry rather than the
        // packet.
        TournamentInfo info = DataHelper.Instance().Find<TournamentList>().Find(__packet.t_tour_info.nTournamentNo);
       
        _TabInfo.SetTournaInfo(__packet);

        _TabInfo.SetVoucherCnt(__iVoucherCnt);
        _TabInfo.SetState(info.GetTournaState());

        _lPrize = info.n64TotalPrize;
    }

    public void OnClickToggle_Tab()
    {
        if (UIToggle.current.value)
        {
            string tog_Type = UIToggle.current.name;
            Debug.Log("OnClickToggle_Tab Name:" + tog_Type + " Value:" + UIToggle.current.value.ToString());

            if(tog_Type == "Info")
            {
                return;
            }
            else if(tog_Type == "Prize")
            {
                // The stored total prize is scaled by 1000 before formatting, e.g. 25 becomes
                // 25000.
                _TabPrize.SetPrize(_TMLobbyInfoRes, GameManager.Instance.ToStringMoney(_lPrize * 1000, Define.eMoneyType.MONEY_GOLD));
            }
            else if(tog_Type == "Blind")
            {
                _TabBlind.SetBlind(_TMLobbyInfoRes);
            }
        }
    }
    #region btn_event
    public void OnClick_RegisterGold()
    {
        _registerGoldPopup.gameObject.SetActive(true);
        _registerGoldPopup.SetRegisterGold(_TMLobbyInfoRes.t_tour_info.nTournamentNo, 
                                            _TMLobbyInfoRes.t_tour_info.bOptionType, 
                                            _TMLobbyInfoRes.t_tour_info.dwBuyin,
                                            _TMLobbyInfoRes.t_semi_info.dwNormalChips);
    }

    public void OnClick_RegisterVoucher()
    {
        _registerGoldPopup.gameObject.SetActive(true);
        _registerGoldPopup.SetRegisterVoucher(_TMLobbyInfoRes.t_tour_info.nTournamentNo,
                                                _TMLobbyInfoRes.t_tour_info.bOptionType,
                                                _TMLobbyInfoRes.t_tour_info.dwBuyin,
                                                _TMLobbyInfoRes.t_semi_info.dwNormalChips);
    }

    public void OnClick_UnRegister()
    {
        // GetRemainTime returns 0 once the start has passed, so an already started tournament also
        // falls into the refusal branch.
        double temp_Remain = _TabInfo.GetRemainTime();
        if(temp_Remain <= 60)
        {
            string strContents = StringPack.GetString("STRING_LOBBY_TOURNAMENT_CANT_UNREGIST");

            PopupManager.Instance.CreatePopup_Ok(strContents, null, 30);
        }
        else
        {
            SendPacketManager.Send_LMCS_TLRegistrationReq(_TMLobbyInfoRes.t_tour_info.nTournamentNo, 6);
        }
    }

    /// <summary>
    /// A close request first dismisses only the nested fee popup if it is showing; the detail popup
    /// closes on the next request.
    /// </summary>
    public override void ClosePopup()
    {
        if(_registerGoldPopup.gameObject.activeInHierarchy)
        {
            _registerGoldPopup.OnClick_Close();
        }
        else
        {
            base.ClosePopup();
        }
    }

    #endregion
}
