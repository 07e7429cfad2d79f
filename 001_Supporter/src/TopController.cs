/*
 * Drives the lobby's top bar. InitController gets View_Top from viewBase, binds the profile, bonus
 * package, safe box, spin, store and ad buttons, finds LobbyScene from sceneManager and asks the
 * server whether an event shop is running. Button handlers play a sound and open popups or send
 * requests. Two StopWatchManager loops, one per key, count down the bonus spin and ad timers on
 * their labels, and the ad loop sets bAbleAd, which gates the ad popup. OnEventProcess passes
 * money, nickname, avatar and inbox changes on to LobbyScene and then refreshes red dots.
 * InitStart uses view_Top and _LobbyScene, so InitController must already have run.
 */
using UnityEngine;
using System;

public class TopController : ControllerBase
{
    View_Top        view_Top;

    private LobbyScene      _LobbyScene;
    private bool            bAbleAd;
    private DateTime        _dtLeagueRemainTime;

    /// <summary>
    /// Each key names one stopwatch loop so it can later be checked or removed.
    /// </summary>
    string _strStopWatchKey = "bonusSpin_lobbyButton";
    string _strStopWatchKey2 = "Advertising_lobbyButton";


    void Awake()
    {

    }

    void OnEnable()
    {

    }

    void OnDisable()
    {
    }

    // Use this for initialization
    void Start()
    {
        base.Start();
        InitStart();
    }

    public override void InitController()
    {
        //▶Top 컨트롤러 초기설정값 
        //Controller - 소유한 View 객체에 버튼 Event 달기
        if (null != viewBase)
        {
            view_Top = viewBase.GetComponent<View_Top>();
            //프로핑버튼 연결
            view_Top.Add_OnClickEvent_btnProfile(OnClick_btnProfile);
            view_Top.Add_OnClickEvent_btnBonusPackage(OnClikc_BonusPackage);
            view_Top.Add_OnClickEvent_btnSafeBox(OnClick_SafeBox);
            //스핀버튼 연결
            view_Top.Add_OnClickEvent_btnSpin(OnClick_btnSpin);
            view_Top.Add_OnClickEvent_btnStore(OnClick_btnStore);
            view_Top.Add_OnClickEvent_btnAdvertising(OnClick_btnAdvertising);
        }

        // Null 체크
        if (null != sceneManager)
        {
            _LobbyScene = sceneManager.GetComponent<LobbyScene>();
        }

        // Uses view_Top, so it needs viewBase to have been present above.
        Check_EventShop();
    }
    // Update is called once per frame
    void Update()   
    {

    }

    public void Check_EventShop()
    {
        // The store button is shown before the reply arrives; the reply only switches its event
        // animation.
        view_Top.btnStore.SetActive(true);

        API_EventDateCheck_Req req = new API_EventDateCheck_Req();
        req.USN = GlobalData.g_iMyUserNo;
        req.SiteKey = GlobalDefine.iSiteKey;

        Singleton<APIManager>.Instance.SendAPI(req, delegate (API_EventDateCheck_Res res)
        {
            // EventYN of 1 turns the event animation on; any other value turns it off.
            if (res.EventYN == 1)
            {
                UpdateStoreAnimation(true);
            }
            else
            {
                UpdateStoreAnimation(false);
            }
        }, APIManager.eParamType.QueryString);
    }

    public void Update_EventShopButton(bool isEvent, bool isOffer)
    {
        // Only isEvent changes the button; isOffer has no effect here.
        UpdateStoreAnimation(isEvent);
    }

    void UpdateStoreAnimation(bool isEvent)
    {
        view_Top.UpdateStoreAnimation(isEvent);
    }

    void EventCheck()
    {

    }

    public void GetRankingInfo()
    {
        API_RankingList_Req req = new API_RankingList_Req();
        req.USN = GlobalData.g_iMyUserNo;
        Singleton<APIManager>.Instance.SendAPI(req, delegate (API_RankingList_Res res)
        {

        }, APIManager.eParamType.QueryString);
    }

    public Transform GetNoticeParent() { return view_Top.GetNoticeParent(); }
    public Transform GetSubmenuParent() { return view_Top.GetSubmenuParent(); }
    public Transform GetProfileParent() { return view_Top.GetProfileParent(); }

    public void OnClick_btnProfile()
    {
        // Login 다음 유저 프로필 정보 요구
        PopupManager.Instance.AddLoading();

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        // Both requests use the player's own user number; the safe box request below refreshes the
        // chip vault data at the same time.
        _LobbyScene.SendPacket_LMCS_AllGameStatisticsReq(GlobalData.g_iMyUserNo);
        _LobbyScene.SendPacket_LMCS_GoldUserProfileReq(GlobalData.g_iMyUserNo);

        SendPacketManager.Send_LMCS_SafeBoxDataReq(ME_MoneyType.eChip); // 프로필을 누르면 금고 정보 갱신
    }

    public void OnClick_btnStore()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        PopupManager.Instance.CreatePopup<ShopPopup>(PopupManager.Popup_Type.SHOP_POPUP, PopupManager.Popup_ActionType.ScaleAction).NormalShop();
        TrackingManager.Instance.InAppEvent("store_lobby_icon");
    }

    public void OnClick_btnGem()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        PopupManager.Instance.CreatePopup<ShopPopup>(PopupManager.Popup_Type.SHOP_POPUP, PopupManager.Popup_ActionType.ScaleAction).NormalShop();
    }

    public void OnClikc_BonusPackage()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.BONUS_PACKAGE_POPUP, PopupManager.Popup_ActionType.ScaleAction);
    }

    public void OnClick_Arena()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        LMSC_MonthlyArenaInfoRes res = DataHelper.Instance().FindOrCreateNew<MonthlyArena.Data.PacketData>().PopPacket_ArenaInfoData();
        // While the arena info reports a compiling state, a toast is shown instead. Missing info
        // (null) opens the arena popup.
        if (res != null && MonthlyArena.DEF.IsCompilingState(res.bSINo))
        {
            Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_DEFORMED_HOLDEM_LOBBY_STR7"), ToastPopup.ePos.ePos_Center, false);
        }
        else
        {
            PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.MONTHLY_ARENA_POPUP, PopupManager.Popup_ActionType.ScaleAction);
        }
    }

    public void OnClick_btnSpin()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.BONUSSPIN_LOBBYBUTTON);
        PopupManager.Instance.CreatePopup<BonusSpinPopup>(PopupManager.Popup_Type.BONUS_SPIN_POPUP, PopupManager.Popup_ActionType.ScaleAction).init();
        TrackingManager.Instance.InAppEvent("bonus_spin_click");
    }

    /// <summary>
    /// SubMenu 커튼때문에
    /// </summary>
    public void OnClickParent()
    {
        // Unity's bool check on a component is also false for a destroyed object, not just for
        // null.
        if (_LobbyScene)
            _LobbyScene.OnOffGroup_SubMenu();
        else
            Debug.LogError(" Null _lobbyScene");
    }

    public void OnClick_SafeBox()
    {
        PopupManager.Instance.AddLoading();

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.SAFEBOX_POPUP, PopupManager.Popup_ActionType.ScaleAction);

        SendPacketManager.Send_LMCS_SafeBoxDataReq(ME_MoneyType.eChip);
    }
    public void OnClick_btnAdvertising()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        // The popup opens only after the ad countdown has reached zero. The tracking event is sent
        // on every tap.
        if (bAbleAd)
        {
            PopupManager.Instance.CreatePopup<AdvertisingPopup>(PopupManager.Popup_Type.ADVERTISING_POPUP, PopupManager.Popup_ActionType.ScaleAction);
        }

        TrackingManager.Instance.InAppEvent("ad_click");
    }

    public override void OnEventProcess(EParam eventType, string strParam0 = null)
    {
        switch(eventType)
        {
        case EParam.Evt_UpdateMoney     : _LobbyScene.UpdateMoney(GlobalData.lAccountMoney + GlobalData.lPlayMoney); break;     
        case EParam.Evt_ChangeNickName  : _LobbyScene.SetNickName(GlobalData.g_strNickName); break;
        case EParam.Evt_ChangeAvatar    : _LobbyScene.SetProfileImage(GlobalData.GetDBLoginInfo().nUserNo); break;
        case EParam.Evt_InBoxMsgReadAll : _LobbyScene.OnOffInboxRedDot(false); break;
        case EParam.Evt_InBoxMsgNew     : _LobbyScene.OnOffInboxRedDot(true); break;
        case EParam.Evt_TicketRedDot    : break;
        case EParam.Evt_TicketCheckEnd  : break;
        case EParam.Evt_MonthlyArenaReward: break;
        default: break;
        }

        // Runs after every event, including ones that only break out of the switch.
        RefreshRedDot();
    }

    private void RefreshRedDot()
    {
        _LobbyScene.RefreshRedDot();
    }

    //스핀버튼 초기화
    public void SetSpinButton(int __remainTime)
    {
        view_Top.lblSpin.gameObject.SetActive(true);

        // Converts the remaining seconds to ticks for the first display.
        TimeSpan ts = new TimeSpan(__remainTime * System.TimeSpan.TicksPerSecond);

        syviTia.Singleton<StopWatchManager>.Instance().AddLoop(_strStopWatchKey, (__f) =>
        {
            // The callback's float argument is cut to whole seconds and subtracted. Example:
            // remainTime 3725 and an argument of 25.4 leave 3700 seconds, shown as 01:01:40.
            ts = new TimeSpan((__remainTime * TimeSpan.TicksPerSecond) + (-(long)__f * TimeSpan.TicksPerSecond));

            // Once the countdown reaches zero or below, the loop removes itself and the label
            // switches to the bonus text.
            if(ts.Hours <= 0 && ts.Minutes <= 0 && ts.Seconds <= 0)
            {
                view_Top.OnOffSpinSpine(true);                                
                syviTia.Singleton<StopWatchManager>.Instance().RemoveLoop(_strStopWatchKey);
                view_Top.lblSpin.text = StringPack.GetString("STRING_SECOND_CURRENCY_LOBBY_STR31"); //보너스 스핀!
            }
            else
            {
                view_Top.OnOffSpinSpine(false);
                view_Top.lblSpin.text = String.Format("{0}:{1}:{2}", ts.Hours.ToString("00"), ts.Minutes.ToString("00"), ts.Seconds.ToString("00"));
            }
        });
    }

    void InitStart()
    {
        // The spin animation starts on; a later SetSpinButton countdown turns it off until the
        // time runs out.
        view_Top.OnOffSpinSpine(true);        
        RefreshRedDot();
    }

    public void SetAdvertisingButton(int __remainTime)
    {
        // Any running ad countdown is removed first, so only one loop runs under this key.
        if (syviTia.Singleton<StopWatchManager>.Instance().IsRunning(_strStopWatchKey2))
        {
            Debug.Log("remove stopwatch SetAdvertisingButton : " + _strStopWatchKey2);
            syviTia.Singleton<StopWatchManager>.Instance().Remove(_strStopWatchKey2);
        }

        Debug.Log("Lobby SetAdvertisingButton : " + __remainTime);

        TimeSpan ts = new TimeSpan(__remainTime * System.TimeSpan.TicksPerSecond);

        syviTia.Singleton<StopWatchManager>.Instance().AddLoop(_strStopWatchKey2, (__f) =>
        {
            ts = new TimeSpan((__remainTime * TimeSpan.TicksPerSecond) + (-(long)__f * TimeSpan.TicksPerSecond));

            if(ts.Hours <= 0 && ts.Minutes <= 0 && ts.Seconds <= 0)
            {
                // Reaching zero makes the ad button usable and shows its red dot; every earlier
                // tick keeps both off.
                bAbleAd = true;
                view_Top.lblAdvertising.text = StringPack.GetString("STRING_AD_FREECHIPS_GOLD"); //광고 보고 Gold 또는 Chip 받기
                ((Component)view_Top.sprAdRedDot).gameObject.SetActive(true);   //광고 redDot
                syviTia.Singleton<StopWatchManager>.Instance().Remove(_strStopWatchKey2);
            }
            else
            {
                bAbleAd = false;
                // Shows hours, minutes and seconds, each padded to two digits.
                view_Top.lblAdvertising.text = String.Format("{0}:{1}:{2}", ts.Hours.ToString("00"), ts.Minutes.ToString("00"), ts.Seconds.ToString("00"));
                ((Component)view_Top.sprAdRedDot).gameObject.SetActive(false);
            }
        });
    }
}
