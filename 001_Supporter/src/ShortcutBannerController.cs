/*
 * Turns a banner's numeric link type and content string into an action: opening a URL, opening a
 * popup, loading a shop product list, sending a reward API request, or forwarding the type to a
 * lobby receiver callback. The banner info is kept in _info so that the asynchronous reward
 * response can open that banner's URL afterwards. A tournament-registration chain also runs
 * through a stored tournamentInfo. It first sends a lobby-info request, then a ticket request from
 * that response's handler, and finally fills a recommendation popup with a ticket toggle.
 */
using System;
using UnityEngine;

public class ShortcutBannerController : ClassSingleton<ShortcutBannerController>
{
    /// <summary>
    /// 링크 타입은 LinkTypeTable.TXT 파일 참조 
    /// </summary>
    public enum E_LinkType
    {
        NONE = 0,
        WEBLINK = 1,
        TAB_TOURNAMENT = 2,  //TAB_TOURNAMENT 로비 상단에 이벤트 탭이 라있는 이벤트 탭임
        SHOP_DIAMOND = 3,
        SHOP_AVATAR = 4,
        OPENBANNER = 5,
        INVITE_FIREND = 6,
        SHOP_NORMAL = 7,
        SHOP_SPECIAL = 8,
        INBOX = 9,
        EVALUATION = 10,
        REWARD_WEBLINK = 11,
        TAB_EVENTGAME = 12,
        TAB_HODLEM = 13,
        TAB_OMAHA = 14,
        TICKET = 15,
        QUEST = 16,
        TAB_SITANDGO = 17,
        BONUS_PACKAGE = 18,
        TICKET_MAKING = 19,
        SECOND_CURRENCY_LOBBY = 20,
        REGISTER_TOURNA_2CURRENCY_POPUP = 21 //콘텐츠 번호로 넘어온 이 토너먼트에 2중 재화 토너먼트를 등록할 것 인지 체크하는 팝업이 나옴.
    }

    /// <summary>
    /// The receiver gets the link type and, for some types, the banner's content string.
    /// </summary>
    public delegate void Receiver(E_LinkType __tType, string __strContent = null);


    /// <summary>
    /// This field is overwritten by every ProcessBannerLink call. A reward response that arrives
    /// after a newer banner was processed will therefore open the newer banner's URL.
    /// </summary>
    EventPopInfo        _info;

    /// <summary>
    /// This must be registered before any TAB_TOURNAMENT, TAB_HODLEM, TAB_OMAHA, TAB_SITANDGO or
    /// REGISTER_TOURNA_2CURRENCY_POPUP link is processed, because those branches call it directly.
    /// </summary>
    Receiver            _cbLobbyReceiver;

    // 2중 재화 토너먼트 바로 입장할 때만 사용
    TournamentInfo      tournamentInfo;
    public void RegistShortcutLobbyCallback(Receiver __cbRec)
    {
        // Only one receiver is held, and each registration replaces the previous one.
        _cbLobbyReceiver = __cbRec;
    }

    /// <summary>
    /// LinkType include folder - LinkTypeTable.TXT or LinkType.cs 
    /// </summary>
    /// <param name="__info"></param>
    public void ProcessBannerLink( EventPopInfo __info )
    {
        _info = __info;

        // NONE, SHOP_DIAMOND, SHOP_AVATAR, EVALUATION, TAB_EVENTGAME and any integer outside the
        // enum have no case, so they do nothing.
        switch( ( E_LinkType )__info.iType )
        {
            case E_LinkType.WEBLINK:        // 웹링크
                Application.OpenURL( __info.strContent );
                break;

            case E_LinkType.TAB_TOURNAMENT: // 특정토너(기존 탭토너먼트)
                _cbLobbyReceiver( ( E_LinkType )__info.iType, __info.strContent );
                break;

            case E_LinkType.TAB_HODLEM:     // 특정토너(기존 탭토너먼트)
            case E_LinkType.TAB_OMAHA:
            case E_LinkType.TAB_SITANDGO:
                // These three types send null content, so the receiver gets only the type.
                _cbLobbyReceiver( ( E_LinkType )__info.iType, null );
                break;

            case E_LinkType.OPENBANNER://배너 이벤트팝업
                // A non-numeric content string makes int.Parse throw a FormatException, which
                // leaves this method.
                int iBannerNo = int.Parse( __info.strContent );
                EventPopInfo eventPopInfo = LobbyManager.Instance.FindEventPopInfo( iBannerNo );
                // If the banner number is not found, nothing happens.
                if( null != eventPopInfo )
                {
                    PopupManager.Instance.AddOrderOpenBannerPopup( eventPopInfo.iNo, eventPopInfo.strImg, eventPopInfo.iType, eventPopInfo.strContent, true, eventPopInfo.iSortNum );
                    // The banner is added to the ordered popup queue and then dequeued from it
                    // right away.
                    ClassSingleton<PopupOrderManager>.Instance.PopupOrderDequeue();
                }
                break;

            case E_LinkType.INVITE_FIREND:          // 친구 초대 팝업
                SocialPopup friendPopup = PopupManager.Instance.CreatePopup<SocialPopup>( PopupManager.Popup_Type.SOCIAL_POPUP, PopupManager.Popup_ActionType.ScaleAction );
                // Both the button state and the page selection are set to the Facebook page.
                friendPopup.ButtonState( SocialPopup.ePageIndex.Facebook );
                friendPopup.SelectedPage( SocialPopup.ePageIndex.Facebook );
                break;

            case E_LinkType.SHOP_NORMAL:            // 골드 상점 ( 탭프로모션 X )
                ShopPopup shopPopup_Normal = PopupManager.Instance.CreatePopup<ShopPopup>( PopupManager.Popup_Type.SHOP_POPUP, PopupManager.Popup_ActionType.ScaleAction );
                shopPopup_Normal.NormalShop();
                break;

            case E_LinkType.SHOP_SPECIAL:            // 이벤틑 상점 ( 탭 프로모션)

                // The product list arrives asynchronously, so this case returns before any popup
                // appears.
                Singleton<PurchaseManager>.Instance.ReqProductList_ByShopType(PurchaseManager.eSHOP_TYPE.EVENT_TAP, (list, isSpecial, __isSuccess) =>
                {
                    if (!__isSuccess)
                        return;

                    // A failed request or an empty list shows nothing at all.
                    if (list.Count == 0)
                        return;

                    Info_Product eventtapProd = list[0];

                    bool isAllBuy = true;

                    // The flag stays true only if no product is buyAble. For example, with three
                    // products that are all not buyAble, the all-bought toast is shown instead of
                    // the popup.
                    for(int i=0; i<list.Count; i++)
                    {
                        if(list[i].buyAble == true)
                        {
                            isAllBuy = false;
                            break;
                        }
                    }

                    if (isAllBuy)
                    {
                        Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_BONUSBOOSTPOPUP_ALLBUY"), ToastPopup.ePos.ePos_Center);
                        return;
                    }

                    BonusBoosterPopup popup = PopupManager.Instance.CreatePopup<BonusBoosterPopup>(PopupManager.Popup_Type.BONUS_BOOSTER_POPUP, PopupManager.Popup_ActionType.ScaleAction);
                    popup.SetInfos(list);
                    // Only the first product gets this handler, and it replaces any handler that
                    // product already had.
                    eventtapProd.onPurchaseComplete = () => { popup.ClosePopup(); };

                }, "");
                break;

            case E_LinkType.INBOX:          // 인박스            
                PopupManager.Instance.CreatePopup<InBoxPopup>( PopupManager.Popup_Type.INBOX_POPUP, PopupManager.Popup_ActionType.ScaleAction );
                break;

            case E_LinkType.REWARD_WEBLINK:     // 보상형 웹링크
                // The request carries the user number and the banner number as Seq. It is sent as
                // a query string, and OnAPIOpenRewardLink handles the response.
                APIRewardWebLinkSetReq webLink = new APIRewardWebLinkSetReq();
                webLink.USN = GlobalData.g_iMyUserNo;
                webLink.Seq = __info.iNo;

                Singleton<APIManager>.Instance.SendAPI<APIRewardWebLinkSetRes>( webLink, OnAPIOpenRewardLink, APIManager.eParamType.QueryString );
                break;

            case E_LinkType.TICKET:     // 토너먼트 참가권
                PopupManager.Instance.CreatePopup( PopupManager.Popup_Type.TOURNAMENT_TICKETLIST, PopupManager.Popup_ActionType.ScaleAction );
                break;
            case E_LinkType.QUEST:      // 퀘스트
                PopupManager.Instance.CreatePopup( PopupManager.Popup_Type.QUEST_POPUP, PopupManager.Popup_ActionType.ScaleAction );
                break;

            case E_LinkType.BONUS_PACKAGE:      // 보너스 패키지
                PopupManager.Instance.CreatePopup( PopupManager.Popup_Type.BONUS_PACKAGE_POPUP, PopupManager.Popup_ActionType.ScaleAction );
                break;
            case E_LinkType.TICKET_MAKING:      // 부스터
                PopupManager.Instance.CreatePopup<TicketListPopup>( PopupManager.Popup_Type.TOURNAMENT_TICKETLIST, PopupManager.Popup_ActionType.ScaleAction ).changeTicketProd();
                break;

            case E_LinkType.SECOND_CURRENCY_LOBBY:
                // This behaves as if the lobby's bottom land button were clicked.
                SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>().GetController<BottomController>().OnClick_btnLand();

                break;
            case E_LinkType.REGISTER_TOURNA_2CURRENCY_POPUP:
                // Like TAB_TOURNAMENT, the content string is passed to the receiver unchanged.
                _cbLobbyReceiver( ( E_LinkType )__info.iType, __info.strContent );
                break;

        }
    }

    public void OnAPIOpenRewardLink( APIRewardWebLinkSetRes __res )
    {
        // 성공
        if( __res.ReturnCode == 0 || __res.ReturnCode == 12 )
        {
            // The URL comes from the banner stored by ProcessBannerLink, not from the response.
            if( null != _info )
            {
                // Return code 0 adds the reward popup and then opens the link. Return code 12 only
                // opens the link.
                if( __res.ReturnCode == 0 )
                {
                    byte bItemType = __res.ItemType;
                    Int64 lItemCount = __res.ItemCount;
                    Debug.Log( string.Format( "[Debug.Dev]AddOnApplicationFocusCallback, bItemType:{0}, lItemCount:{1}", bItemType, lItemCount ) );
                    // The reward popup is deferred until the app regains focus. It is registered
                    // before the URL is opened below, so it is in place when the user comes back
                    // from the browser.
                    UnityThread.AddOnApplicationFocusCallback( () =>
                    {
                        PopupManager.Instance.CreatePopup<RewardPopup>( PopupManager.Popup_Type.REWARD_POPUP, PopupManager.Popup_ActionType.ScaleAction ).SetData
                            ( bItemType, lItemCount,
                            RewardPopup.E_TitleMessage.SPECIAL_REWARD,
                            0 );
                    } );
                }
                Application.OpenURL( _info.strContent );
            }
        }

    }

    public void OnAPIGameEvaluationCheck( APIGameEvaluationGetRes __json )
    {
        Debug.Log( "OnAPIGameEvaluationCheck ReturnCode:" + __json.ReturnCode );

        // Codes 11, 12 and 99 each show their own message, and any other nonzero code fills its
        // number into the common error string.
        switch( __json.ReturnCode )
        {
            case 0:
                PopupManager.Instance.CreatePopup( PopupManager.Popup_Type.EVALUATION_POPUP, PopupManager.Popup_ActionType.ScaleAction );
                break;
            case 11:
                PopupManager.Instance.CreatePopup_Ok( StringPack.GetString("STRING_POPUP_RATE_RETURNCODE_11"), null, 30 );
                break;
            case 12:
                PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_POPUP_RATE_RETURNCODE_12"), null, 30);
                break;
            case 99:
                PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SIGNIN_ERROR_99"), null, 30);
                break;
            default:
                PopupManager.Instance.CreatePopup_Ok( string.Format( StringPack.GetString("STRING_COMMON_ERRORCODE"), __json.ReturnCode ) , null, 30);
                break;
        }
    }

    /// <summary>
    /// This parses the tournament number from the content string, looks up the tournament and
    /// starts the two-request registration chain.
    /// </summary>
    private void RegisterTournaPopup( 
        string strContent )
    {
        Int32 tournaNo = 0;
        // A null string converts to 0 without throwing, while non-numeric text throws. In that
        // case the error toast shows number 0.
        try { tournaNo = Convert.ToInt32( strContent ); }
        catch(Exception)
        {
            ErrorRegisterTournaPopup( tournaNo );
            return;
        }

        var tournamentList = DataHelper.Instance().Find<TournamentList>();
        // If the tournament list is missing, the method returns without a toast or navigation.
        if (null == tournamentList)
            return;

        // The result is kept in the field because the ticket response handler reads it later.
        tournamentInfo = tournamentList.GetRegisterTourna(tournaNo);

        if ( null != tournamentInfo )
        {
            // The request goes out before the two callbacks are assigned, so they must be in place
            // by the time its response is handled.
            SendPacketManager.Send_LMCS_TMLobbyInfoReq( tournaNo );
            tournamentInfo.callBack_TMLobbyInfoRes = CBRegisterTourna_PopupTMLobbyInfoRes;
            tournamentInfo.callBack_EnabelTicketRes = CBRegisterTourna_PopupEnabelTicketRes;
        }
        else
            ErrorRegisterTournaPopup( tournaNo );
    }

    private void ErrorRegisterTournaPopup(
        Int32 tournaNo )
    {
        // The toast shows the tournament number, and the lobby is then moved to the event tab.
        Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_SUIT_TAB_BIGTOURNEY_DESTROY") + "\n No. " + tournaNo, ToastPopup.ePos.ePos_Center);
        LobbyScene lobbyScene = SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>();
        if ( null != lobbyScene )
            lobbyScene.GoEventTapNoExplain();
    }

    public void CBRegisterTourna_PopupTMLobbyInfoRes(
        LMSC_TMLobbyInfoRes packet )
    {
        // The first response in the chain triggers the ticket request for the same tournament
        // number.
        Int32 tournaNo = packet.t_tour_info.nTournamentNo;
        NetworkManager.SendPacketToLobby( new LMCS_EnableTicketReq { nTournamentNo = tournaNo } );
    }

    public void CBRegisterTourna_PopupEnabelTicketRes(
        LMSC_EnabelTicketRes packet )
    {
        // A response that arrives when no tournament is stored is ignored.
        if ( null == tournamentInfo )
            return;

        Int32 ticketCnt = packet.nTicketCnt;
        bool isTicket = IsTicket( tournamentInfo , ticketCnt );

        RecommendTournamentPopup popup = PopupManager.Instance.CreatePopup<RecommendTournamentPopup>( PopupManager.Popup_Type.RECOMMEND_TOURNAMENT_POPUP, PopupManager.Popup_ActionType.ScaleAction );
        if( null != popup )
        {
            View_Main viewMain = SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>().GetController<MainController>().GetViewMain();
            LMSC_TMLobbyInfoRes tournamentData = ClassSingleton<TournamentController>.Instance.Data.FindTournaInfoByTournaNo( tournamentInfo.info.nTournamentNo );
            // The popup has already been created, but it is only filled when both the tournament
            // data and the main view are found.
            if( null != tournamentData && null != viewMain )
            {
                popup.SetInitTournament( viewMain, tournamentInfo.bustOutRank, ticketCnt, tournamentInfo.strName );
                popup.SetTournaInfo( tournamentData, tournamentInfo.n64TotalPrize, Item_Tournament.StateType.REGISTER );
                popup.EnableToggleTicket( isTicket );
            }
        }
    }

    public bool IsTicket(TournamentInfo tournamentInfo, int ticketCnt)
    {
        // 2중 재화 토너먼트는 매칭권 참가가 가능한가
        if ( Define.BITCOMPARE( tournamentInfo.info.bBuyinType , 2u) && ticketCnt > 0 && 0 < tournamentInfo.info.dwBuyin )
            return true;

        return false;
    }
}
