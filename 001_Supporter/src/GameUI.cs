/*
 * Drives the in-game table HUD: Start wires the exit, option, history, start, shop, analysis and
 * emoticon buttons, and most clicks are forwarded to the current BaseGame or to PopupManager.
 * SetCurBaseGame has to run before SetupTableOption, the click handlers and the event-shop
 * response, because they all dereference _curbaseGame. SetupTableInfo reads the option bits that
 * SetupTableOption stores, so the option call must come first for the extra info lines to appear.
 * Popups opened here swing the main camera aside, and their close callbacks swing it back.
 * PingCheckerManager pushes latency readings into OnWifiStrength, which picks the signal sprite
 * and slides in a warning banner on a weak signal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using syviTia;

using Network.Packet.ToClient;

using static HandHistoryData;
using MonthlyArena;

public class GameUI : MonoBehaviour
{
    [Header("Hand Option")]
    public UIButton _btn_HandOption;
    /// <summary>
    /// Badge on the hand-option button that mirrors the RIT toggle; OnClick_RIT turns it on and
    /// off.
    /// </summary>
    public GameObject _objBtnHandOptionBadge;
    public GameObject _objHandOption;
    public UIToggle _tglRIT;

    [Header("Wifi")]
    public UISprite _sprWifi;
    public UILabel _lblStrength;
    public UILabel _lblWifiWarnning;
    /// <summary>
    /// Last strength level pushed by PingCheckerManager, expected to be 0 to 3.
    /// </summary>
    int _iStrength;
    /// <summary>
    /// Previous strength level, used to detect a drop into level 0. It starts at 3 so that the very
    /// first reading of 0 still shows the warning banner. The banner coroutine also polls it to
    /// keep the banner up while the level stays at 0.
    /// </summary>
    int _iBeforWifiStr = 3;
    /// <summary>
    /// Cached sprite-name prefix. GetNetworkTypeFileName falls back to it when reachability is
    /// neither LAN nor carrier, so the last known prefix is reused.
    /// </summary>
    string _strNetworkType = string.Empty;
    /// <summary>
    /// Evaluates to "GameUI". It is the key removed from StopWatchManager when the daily-loss
    /// tooltip closes and when this object is destroyed.
    /// </summary>
    private readonly string _strStopwatchKey = typeof(GameUI).Name;

    /// <summary>
    /// Set by SetCurBaseGame; nearly every handler below reads it without a null check.
    /// </summary>
    BaseGame _curbaseGame;
    SceneManager.eScene _curGameKind;

    [Header("GameUI_Variable")]
    public EventBetButtonController eventBetController;
    public GameUI_Menu gameUI_menu;

    public NoticeRolling rollingMessage;

    public UIButton btn_Start;
    public UIButton btn_Exit;
    public UIButton btn_Option;
    public UIButton btn_analystic;
    public UIButton btn_HandHistory;
    public UIButton btn_Emoticon;
    public UIButton btn_Shop;

    bool isOpen = false;

    /// <summary>
    /// Assigned only through setMainCamera. The rotate methods tween it and toggle its first child.
    /// </summary>
    GameObject camera_MainCamera;

    public LeagueRankingGameUI leagueGameUI;

    public TopNotification _objTopNotification;
    public TopNotification_RoyalHoldem _objTopNotification_RoyalHoldem;

    [Header("GameInfo")]
    public GameObject obj_PrivateMatchInfo;
    public GameObject obj_PrivateMatch_Gold;
    public GameObject obj_FreeRoom;
    public UIGameInfo uiGameInfo;

    public GameObject obj_RoyalHoldemPlayRanking;
    public GameObject obj_ChangeTable;

    public UIButton btn_MiniGame;
    public UIButton btn_EventShop;
    public UITexture texEventIcon;
    public UISprite spr_OfferAble;

    public Transform trReconnect;
    public GameObject setMainCamera
    {
        set
        {
            camera_MainCamera = value;
        }
    }

    public UI_HandRankingTable ui_HandRankingTable;

    public Arena_UI_DefInfo _arenaUI_DefInfo;
    public Arena_UI_UserInfo _arenaUI_UserInfo;
    /// <summary>
    /// The hand-option panel is always collapsed here, so toggling the button's visibility never
    /// leaves the panel open on its own.
    /// </summary>
    public void ActiveHandOptionButton(bool __isAct)
    {
        _btn_HandOption.gameObject.SetActive(__isAct);
        _objHandOption.SetActive(false);
    }
    public void OnClick_HandOption()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK, 0, 0);
        _objHandOption.SetActive(!_objHandOption.activeSelf);
    }
    public void OnClick_RIT()
    {
        // UIToggle.current is only valid while a toggle callback is running, so this handler must
        // be wired to the RIT toggle's change event.
        bool isRIT = UIToggle.current.value;
        if (isRIT)
        {
            // 한번 더 실행을 켤 경우 전송
            TrackingManager.Instance.InAppEvent("gold_runittwice");
        }
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.MOUSE_OVER, 0, 0);
        _objBtnHandOptionBadge.SetActive(isRIT);
    }
    /// <summary>
    /// Maps strength 0–3 to sprite suffix 1–4 after the reachability prefix. For example, on LAN
    /// with strength 2 the sprite becomes "ingame_wifi_003", and on carrier data with strength 0 it
    /// becomes "ingame_wifi_01".
    /// </summary>
    public void OnWifiStrength(int __iStrength, int __iTime)
    {
        _iStrength = __iStrength;
        _strNetworkType = GetNetworkTypeFileName();
        string strNetworkType = "";
        switch (__iStrength)
        {
            case 0:
                strNetworkType = _strNetworkType + "1";
                // Runs before _iBeforWifiStr is updated below, so the warning compares against the
                // previous reading and fires only on a drop into 0.
                OnWifiWarnningMsg();
                break;
            case 1:
                strNetworkType = _strNetworkType + "2";
                break;
            case 2:
                strNetworkType = _strNetworkType + "3";
                break;
            case 3:
                strNetworkType = _strNetworkType + "4";
                break;
        }
        _sprWifi.spriteName = strNetworkType;
        // Must come after the switch; updating it earlier would make OnWifiWarnningMsg see 0 and
        // never show the banner.
        _iBeforWifiStr = __iStrength;
        // The second argument is shown as a latency in milliseconds, e.g. 85 gives "85ms".
        _lblStrength.text = __iTime + "ms";
    }

    /// <summary>
    /// Only LAN and carrier reachability produce a prefix. For any other state (such as not
    /// reachable), the previously cached prefix is returned unchanged.
    /// </summary>
    private string GetNetworkTypeFileName()
    {
        string strRetType = _strNetworkType;

        switch (Application.internetReachability)
        {
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                strRetType = "ingame_wifi_00";
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                strRetType = "ingame_wifi_0";
                break;
        }
        return strRetType;
    }

    public void OnWifiWarnningMsg()
    {
        // Repeated readings of 0 neither re-slide the banner nor start a second coroutine, because
        // the previous level is already 0.
        if (_iBeforWifiStr != 0)
        {
            iTween.MoveTo(_lblWifiWarnning.gameObject, iTween.Hash("x", 35, "time", .5f, "isLocal", true));
            // The coroutine is started by name, so the string must match the IEnumerator method
            // below.
            StartCoroutine("IEOffWifiWarnningMsg");
        }
    }

    /// <summary>
    /// Keeps the banner visible for at least 3.5 s. It then rechecks once per second while the
    /// strength stays at 0, and slides the label back off to x = -300 only after a non-zero reading
    /// arrives.
    /// </summary>
    IEnumerator IEOffWifiWarnningMsg()
    {
        yield return YieldCache.WaitForSeconds(3.5f);

        while (_iBeforWifiStr == 0)
            yield return YieldCache.WaitForSeconds(1.0f);

        iTween.MoveTo(_lblWifiWarnning.gameObject, iTween.Hash("x", -300, "time", .5f, "isLocal", true));
    }

    void Start()
    {
        // 버튼 초기화
        EventDelegate.Add(btn_Exit.onClick, OnClick_Exit);
        EventDelegate.Add(btn_Option.onClick, OnClick_Option);
        EventDelegate.Add(btn_HandHistory.onClick, OnClick_HandHistory);
        EventDelegate.Add(btn_Start.onClick, OnClick_Start);
        EventDelegate.Add(btn_Shop.onClick, OnClick_Shop);
        EventDelegate.Add(btn_EventShop.onClick, OnClick_Shop);
        EventDelegate.Add(btn_analystic.onClick, OnClick_DailyLoss);
        EventDelegate.Add(btn_Emoticon.onClick, OnClick_Emoticon);

        // Same shop and event-shop positions as the special-table branch of SetupTableOption.
        btn_Shop.transform.localPosition = new Vector3(-52, -184, 0);
        btn_EventShop.transform.localPosition = new Vector3(-58, -190, 0);

        // The response callback reads _curbaseGame, so SetCurBaseGame needs to have run by the
        // time the API answers.
        Check_EventShop();

        // Hooks OnWifiStrength up as the receiver of signal-strength and latency readings.
        Singleton<PingCheckerManager>.Instance.SetStrenthSignalMethod(OnWifiStrength);
    }

    public void init()
    {
        eventBetController.EvtBettingBtnClear();

        // The change-table widget is reset only while it is active. It is reached through the
        // first child prefab instance of its ChildPrefabSystem.
        if( this.obj_ChangeTable.activeInHierarchy )
        {
            this.obj_ChangeTable.GetComponent< ChildPrefabSystem >()
                .listChildPrefabModel[ 0 ]
                .prefabInstance.GetComponent< UI_ChangeTable >()
                .init();
        }
    }

    /// <summary>
    /// Builds the room label and the blind line. For example, table 12 with password "abc" gives
    /// "NO.12(abc)". Blinds format as "SB/BB", and for the BADUGI_100 kind an extra bracket
    /// follows: the ante if positive, otherwise ten times the big blind (BB 200 gives 2000).
    /// </summary>
    public void SetupTableInfo(uint __SINo, uint __wTableNo, long __lSB, long __lBB, long __lAnte = 0, string __strPW = null)
    {   
        string strRoomNo = string.Format("NO.{0}", __wTableNo);

        if (!string.IsNullOrEmpty(__strPW))
        {
            strRoomNo += string.Format("({0})", __strPW);
        }
        gameUI_menu.SetRoomNo(strRoomNo);

        // uiGameInfo may be null here, because SetupTableOption assigns it only for heads-up,
        // private and gold-match tables.
        if (uiGameInfo != null)
            uiGameInfo.SetRoomNum((int)__wTableNo);

        string tableInfoStr = string.Format("{0}/{1}", GameManager.Instance.ToStringMoney(__lSB, Define.eMoneyType.MONEY_INGAME, true), GameManager.Instance.ToStringMoney(__lBB, Define.eMoneyType.MONEY_INGAME, true));

        if( __SINo == (byte)BADUGI_GAMEKIND.BADUGI_100 )
        {
            if( __lAnte > 0 )
            {
                tableInfoStr += string.Format( "({0})", GameManager.Instance.ToStringMoney( __lAnte, Define.eMoneyType.MONEY_INGAME, true ) );
            }
            else
            {
                tableInfoStr += string.Format( "({0})", GameManager.Instance.ToStringMoney( __lBB * 10, Define.eMoneyType.MONEY_INGAME, true ) );
            }
        }

        // 가산
        string additionalInfoStr = Define.BITCOMPARE(_bOptionType, (uint)Define.BITOPTIONTYPE.BET_INC_SECOND) ? StringPack.GetString("STRING_SECOND_CURRENCY_INGAME_STR1") : string.Empty;
        // 황금
        string goldInfoStr = Define.BITCOMPARE(_bOptionType, (uint)Define.BITOPTIONTYPE.EVENT_BET_GOLD_CHANCE) ? StringPack.GetString("STRING_SECOND_CURRENCY_INGAME_STR2") : string.Empty;
        // Each enabled option bit from _bOptionType adds its own line under the blind line. If
        // SetupTableOption has not stored the bits yet, none are added.
        if (!string.IsNullOrEmpty(additionalInfoStr))
        {
            tableInfoStr += "\n" + additionalInfoStr;
        }
        if (!string.IsNullOrEmpty(goldInfoStr))
        {
            tableInfoStr += "\n" + goldInfoStr;
        }

        gameUI_menu.SetupTableInfo(tableInfoStr);
    }

    byte _bOptionType;
    /// <summary>
    /// Chooses the table layout from the seat count and option bits; the first matching branch
    /// wins. A heads-up table therefore takes the free-room panel even if the private or gold-match
    /// bit is set. Only the final plain-table branch enables change-table and the mini game.
    /// </summary>
    public void SetupTableOption(byte __bGameKind, byte __bOptionType, long __lSeedMoney,byte __bMaxSeat)
    {
        _bOptionType = __bOptionType;
        // The start button starts hidden on every table setup; it is shown elsewhere via
        // Active_StartButton.
        Active_StartButton(false);

        // Read from the current game, so SetCurBaseGame must precede this call.
        bool isGold = _curbaseGame.isGoldRoom;
        gameUI_menu.SetCurrency(isGold);

        bool isPossibleGame = false;

        if (__bMaxSeat == GlobalDefine.HeadsupTableMaxSeat)
        {
            obj_FreeRoom.SetActive(true);
            // Repointing uiGameInfo makes later SetGameInfo and SetPrivateMatchPassword calls
            // update this panel.
            uiGameInfo = obj_FreeRoom.GetComponent<UIFreeGameInfo>();

            Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_HEADSUP_WATCHING_GETOUT "), ToastPopup.ePos.ePos_Center);
        }
        else if (Define.BITCOMPARE(__bOptionType, (uint)Define.BITOPTIONTYPE.PRIVATE_MATCH))
        {
            obj_PrivateMatchInfo.SetActive(true);
            uiGameInfo = obj_PrivateMatchInfo.GetComponent<UIPrivateGameInfo>();
        }
        else if (Define.BITCOMPARE(__bOptionType, (uint)Define.BITOPTIONTYPE.GOLD_MATCH))
        {
            obj_PrivateMatch_Gold.SetActive(true);
            uiGameInfo = obj_PrivateMatch_Gold.GetComponent<UIPrivateGameInfo_Gold>();
        }
        else if (Define.BITGAMETOURNA(this._curbaseGame.bGameKind) || Define.BITGAMEKIND((byte)SceneManager.eScene.ROYAL_HOLDEM, this._curbaseGame.bGameKind) || Define.BITGAMEKIND((byte)SceneManager.eScene.COLLEGE_HOLDEM, this._curbaseGame.bGameKind) || isGold || MonthlyArena.DEF.IsArena(this._curbaseGame.bGameKind))
        {
            // Tournament, royal, college, gold-room and arena tables get no info panel and no
            // change-table; only the shop buttons are repositioned.
            btn_Shop.transform.localPosition = new Vector3(-52, -184, 0);
            btn_EventShop.transform.localPosition = new Vector3(-58, -190, 0);
        }
        else
        {
            // Only plain tables reach this branch, which is the only way InitMiniGame receives
            // true.
            obj_ChangeTable.gameObject.SetActive(true);
            isPossibleGame = true;
        }
        InitMiniGame(isPossibleGame);

        // The league panel shows only for plain tables: not private, tournament, royal, college,
        // gold, arena or heads-up. The game-kind tests here use the __bGameKind argument, while
        // the branch above uses _curbaseGame.bGameKind.
        bool isShowLeagueUI = !Define.BITCOMPARE(__bOptionType, (uint)Define.BITOPTIONTYPE.PRIVATE_MATCH) && !Define.BITGAMETOURNA(__bGameKind) && !Define.BITGAMEKIND((byte)SceneManager.eScene.ROYAL_HOLDEM, __bGameKind) && !Define.BITGAMEKIND((byte)SceneManager.eScene.COLLEGE_HOLDEM, __bGameKind) && !isGold && !MonthlyArena.DEF.IsArena(__bGameKind) && __bMaxSeat != GlobalDefine.HeadsupTableMaxSeat;
        this.leagueGameUI.gameObject.SetActive(isShowLeagueUI);

        Debug.Log("OnResTableOption RUN_IT_TWICE:" + Define.BITCOMPARE(__bOptionType, (uint)Define.BITOPTIONTYPE.RUN_IT_TWICE));
        
        // 프라이빗, 골드 매치 일경우 상점 비활성화
        if (Define.BITCOMPARE(__bOptionType, (uint)Define.BITOPTIONTYPE.PRIVATE_MATCH) || isGold)
            ShowShopButton(false);

        //프라이빗매칭일 경우 시드머니 안내팝업을 띄운다.
        if (Define.BITCOMPARE(__bOptionType, (uint)Define.BITOPTIONTYPE.PRIVATE_MATCH))
        {
            // The seed amount in the private-match notice is the fixed value 1,750,000, formatted
            // as default money.
            string strSeedTxt = string.Format(StringPack.GetString("FRIENDMATCH_ALERT"), GameManager.Instance.ToStringMoney(1750000, Define.eMoneyType.MONEY_DEFAULT, true));
            _objTopNotification.Show(strSeedTxt);

            btn_MiniGame.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the mini-game button only when the table allows it and the event observer reports a
    /// running event. Otherwise the button is hidden; a missing button reference is tolerated.
    /// </summary>
    void InitMiniGame(bool __isPossibleGame)
    {
        if (null != btn_MiniGame)
        {
            if (__isPossibleGame && ClassSingleton<ObserverMiniGame>.Instance.Is_RunningEvent())
            {
                this.btn_MiniGame.gameObject.SetActive(true);                
                EventDelegate.Add(btn_MiniGame.onClick, OnClick_MiniGame);
            }
            else
            {
                this.btn_MiniGame.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Stores the game this HUD serves. The setup methods and button handlers depend on it.
    /// </summary>
    public void SetCurBaseGame(BaseGame __baseGame, SceneManager.eScene __gameKind)
    {
        _curbaseGame = __baseGame;
        _curGameKind = __gameKind;
    }

    public BaseGame GetCurBaseGame()
    {
        return _curbaseGame;
    }

    /// <summary>
    /// No null check: uiGameInfo must already be set, which happens for private and gold-match
    /// tables.
    /// </summary>
    public void SetPrivateMatchPassword(string strPw)
    {
        uiGameInfo.SetPassword(strPw);
    }

    public void SetGameInfo(byte __bGameOption, int __recordWin, int __recordLose, long __wining)
    {
        // Silently ignored on tables without an info panel.
        if (uiGameInfo == null) return;

        uiGameInfo.SetWinLose(__recordWin, __recordLose);
        uiGameInfo.SetAccumulateChip(__wining);
    }

    public void Active_StartButton(bool isActive)
    {
        btn_Start.gameObject.SetActive(isActive);
    }

    public void Active_HandRankingTable()
    {
        this.ui_HandRankingTable.OpenTable();
    }
    public void Deactive_HandRankingTable()
    {
        this.ui_HandRankingTable.CloseTable();
    }

    /// <summary>
    /// Shows both arena panels with rank and point starting at 0, and sets the game kind and
    /// initial prize pool on the info panel.
    /// </summary>
    public void Active_ArenaUI(byte __SINo, int __rank, long __point)
    {
        this._arenaUI_UserInfo.gameObject.SetActive(true);
        this._arenaUI_UserInfo.Set_Rank(0);
        this._arenaUI_UserInfo.Set_Point(0);

        this._arenaUI_DefInfo.gameObject.SetActive(true);
        this._arenaUI_DefInfo.Set_GameKind(__SINo);
        this._arenaUI_DefInfo.Set_Init_PrizePool();
    }

    #region Button_Events
    public void OnClick_Start()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK, 0, 0);
        _curbaseGame.OnClickStartBtn();
    }
    public void OnClick_Emoticon()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK, 0, 0);
        _curbaseGame.OnClickCommunityButton();
        TrackingManager.Instance.InAppEvent("ingame_emotion");
    }
    public void OnClick_Exit()
    {
        // Clears the table-change flag before leaving, so the back action is treated as a plain
        // exit.
        GameManager.Instance.isOnChangeTable = false;
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK, 0, 0);
        _curbaseGame.OnBackButton();
    }
    public void OnClick_Option()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK, 0, 0);
        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.OPTION_POPUP, PopupManager.Popup_ActionType.ScaleAction);
    }
    public void OnClick_HandHistory()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK, 0, 0);
        // The popup opens only when parsed hand-history data exists; the tracking event is sent
        // either way.
        if (HandHistoryData.fixedHandHistoryData != null && HandHistoryData.fixedHandHistoryData.isDataParseCompleted)
        {
            // ClosedPopup rotates the camera back when this popup closes.
            PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.HANDHISTORY_POPUP, PopupManager.Popup_ActionType.ScaleAction).onCloseCallback += ClosedPopup;
            ActionStart_CameraRotateOpen();
        }
        else
        {
            Debug.Log("not have hand history data.");
        }
        TrackingManager.Instance.InAppEvent("ingame_history");
    }
    public void OnClick_DailyLoss()
    {
        // The callback receives the user's limit chips, the public limit and the seconds
        // remaining. The user is above the limit when their chips are at least the public limit
        // (green "+"), and fully lost at zero or below (red "-" of the whole limit). Otherwise the
        // "-" difference is shown in gold; for example, limit 1,000,000 with 400,000 left shows
        // "-600,000". The bracketed hex codes are NGUI colour tags.
        GameManager.Instance.DayLimit_ReqData((lUserLimitChips, lPublicLimitChips, lLeftSecondTime) =>
        {
            string strPlusMinus = "";
            string colorString = "";
            if (lUserLimitChips >= lPublicLimitChips)
            {
                strPlusMinus = "+" + GameManager.Instance.ToStringMoney(lUserLimitChips - lPublicLimitChips, Define.eMoneyType.MONEY_DEFAULT, true);
                colorString = "[08F010]";
            }
            else if (lUserLimitChips <= 0)
            {
                strPlusMinus = "-" + GameManager.Instance.ToStringMoney(lPublicLimitChips, Define.eMoneyType.MONEY_DEFAULT, true);
                colorString = "[FF0000]";
            }
            else
            {
                strPlusMinus = "-" + GameManager.Instance.ToStringMoney(lPublicLimitChips - lUserLimitChips, Define.eMoneyType.MONEY_DEFAULT, true);
                colorString = "[FFD700]";
            }
            string strDescTitle = StringPack.GetString("STRING_TOOLTIP_PROFILE_MONEYOVER2") + "\n\n" +
                                StringPack.GetString("STRING_TOOLTIP_PROFILE_MONEYOVER3") + "\n\n" +
                                StringPack.GetString("STRING_TOOLTIP_PROFILE_MONEYOVER4") + "\n\n" +
                                StringPack.GetString("STRING_TOOLTIP_PROFILE_MONEYOVER5");
            System.TimeSpan timeSpan = new System.TimeSpan(lLeftSecondTime * System.TimeSpan.TicksPerSecond);
            string strDescMsg = string.Format(strDescTitle,
                                                "[FFFFFF]", GameManager.Instance.ToStringMoney(lPublicLimitChips, Define.eMoneyType.MONEY_DEFAULT, true),
                                                colorString, strPlusMinus,
                                                colorString, GameManager.Instance.ToStringMoney(lUserLimitChips, Define.eMoneyType.MONEY_DEFAULT, true),
                                                "[08F010]" + timeSpan.Hours.ToString("00"),
                                                timeSpan.Minutes.ToString("00"),
                                                timeSpan.Seconds.ToString("00"));

            string strDescMsg2 = "";
            string strSubScribeMoney = "";
            bool isPlus = false;

            // The absolute gap between limit and user chips. A tie counts as plus, so equal values
            // show 0 with no sign.
            long n64CapMoney = lPublicLimitChips - lUserLimitChips;

            if (lPublicLimitChips <= lUserLimitChips)
            {
                n64CapMoney = lUserLimitChips - lPublicLimitChips;
                isPlus = true;
            }

            strSubScribeMoney = GameManager.Instance.ToStringMoney(n64CapMoney, Define.eMoneyType.MONEY_DEFAULT, true);

            if(isPlus)
            {
                
            }
            else
            {
                strSubScribeMoney = "-" + strSubScribeMoney; 
            }

            // The tooltip body takes the public limit and the signed gap.
            strDescMsg2 = string.Format(StringPack.GetString("STRING_DAILY_LOSSMONEY_INGAME_INFO"), GameManager.Instance.ToStringMoney(lPublicLimitChips, Define.eMoneyType.MONEY_DEFAULT, true),
                                                                                          strSubScribeMoney);

            Vector2 vInfoSize = new Vector2(300, 260);
            // Anchored at the analysis button with a fixed 300×260 size. Its close callback
            // removes the stopwatch loop registered under _strStopwatchKey.
            Singleton<ToolTip>.Instance.Open(btn_analystic.transform, vInfoSize, StringPack.GetString("STRING_TOOLTIP_PROFILE_MONEYOVER1"),
                                             strDescMsg2, UIWidget.Pivot.TopLeft, true, "UI",
                                             delegate ()
                                             {
                                                 syviTia.Singleton<StopWatchManager>.Instance().RemoveLoop(this._strStopwatchKey);
                                             });
        }
        );
    }
    public void OnClick_DailyQuest()
    {
        // Does nothing while the daily quest is locked, not even the click sound.
        if (ClassSingleton<ObserverDailyQuest>.Instance.isQuestLock) return;

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK, 0, 0);
        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.DAILYQUEST_POPUP_GAME, PopupManager.Popup_ActionType.ScaleAction).onCloseCallback += ClosedPopup;
        ActionStart_CameraRotateOpen();
    }
    public void OnClick_Shop()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK, 0, 0);
      
        // Opens the in-game shop, and hooks ShopClose so the shop buttons and offer badge are
        // refreshed after it closes.
        PopupManager.Instance.CreatePopup<ShopPopup>(PopupManager.Popup_Type.SHOP_INGAME_POPUP, PopupManager.Popup_ActionType.ScaleAction).NormalShop();
        PopupManager.Instance.CreatePopup<ShopPopup>(PopupManager.Popup_Type.SHOP_INGAME_POPUP, PopupManager.Popup_ActionType.ScaleAction).onCloseCallback += ShopClose;

        
        // Both shop buttons stay hidden while the shop is open; Check_EventShop decides their
        // visibility again when it closes.
        ShowShopButton(false);
        TrackingManager.Instance.InAppEvent("store_ingame");
    }
    public void OnClick_MiniGame()
    {
        // A toast is shown while the event is really running; otherwise an OK popup reports that
        // the event has ended.
        if (ClassSingleton<ObserverMiniGame>.Instance.Is_RealRunningEvent())
        {
            // 사운드 삽입할 곳
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_LOBBY_ICON, 0, 0);
            Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_EVENTGAME1_MAIN_MSG23"), ToastPopup.ePos.ePos_Center);
        }
        else
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_OLYMPICPOPUP_EVENTEND"),null, 30);
        }

        return;
    }

    public void OnClick_OpenRankList()
    {
        // Takes the stored arena info packet and quits quietly if there is none or the popup
        // cannot be created.
        LMSC_MonthlyArenaInfoRes arenaInfo = DataHelper.Instance().FindOrCreateNew<MonthlyArena.Data.PacketData>().PopPacket_ArenaInfoData();
        if (arenaInfo == null)
            return;

        Arena_Popup_RankList popup = PopupManager.Instance.CreatePopup<Arena_Popup_RankList>(PopupManager.Popup_Type.MONTHLY_ARENA_RANKLIST, PopupManager.Popup_ActionType.ScaleAction);
        if (null == popup)
            return;

        popup.Req_MonthlyArenaDailyRankingReq(this._curbaseGame.ServerID);

        long anteMoney = 0;
        // Ante applies only to ante-type arenas and is derived from the big blind; the header
        // itself is given the small blind.
        if (MonthlyArena.DEF.IsArena_Ante(this._curbaseGame.bGameKind))
        {
            anteMoney = MonthlyArena.DEF.Get_AnteByBB(this._curbaseGame.lBBlind);
        }

        popup.Set_HeaderInfo(this._curbaseGame.bGameKind, this._curbaseGame.lSBlind, anteMoney);

        popup.Check_RemainTime();
    }

    #endregion

    /// <summary>
    /// 팝업 닫을 때 호출
    /// </summary>
    public void ClosedPopup(PopupBase popupBase)
    {
        // Detaches itself so the handler is not left attached to the popup after it has run once.
        popupBase.onCloseCallback -= ClosedPopup;
        ActionStart_CameraRotateClose();
    }

    /// <summary>
    /// 상점 팝업 닫을 때 쿼리(이벤트 게임용)
    /// </summary>
    public void ShopClose(PopupBase popupBase)
    {
        popupBase.onCloseCallback -= ShopClose;
        // Re-queries the event state so the shop buttons hidden by OnClick_Shop come back.
        Check_EventShop();
    }

    /// <summary>
    /// 이벤트 쇼핑 버튼 Active 처리
    /// </summary>
    public void Check_EventShop()
    {
        // Sends an event-date query for this user and site. Private and gold rooms keep both shop
        // buttons hidden; other rooms show one, and load the event icon while the event is live.
        // When EventYN is 1, the offer badge is shown only if the product fetch succeeds with at
        // least one product and EventOfferYN is 1. Otherwise the badge is cleared; if EventYN is
        // not 1, the badge is left untouched.
        API_EventDateCheck_Req req = new API_EventDateCheck_Req();
        req.USN = GlobalData.g_iMyUserNo;
        req.SiteKey = GlobalDefine.iSiteKey;

        Singleton<APIManager>.Instance.SendAPI<API_EventDateCheck_Res>(req,
                            (API_EventDateCheck_Res res) =>
                            {
                                if (Define.BITCOMPARE(_curbaseGame.bGameOption, (uint)Define.BITOPTIONTYPE.PRIVATE_MATCH) ||
                                    _curbaseGame.isGoldRoom)
                                {
                                    // 프라이빗 또는 골드 게임일 경우 비활성화
                                    ShowShopButton(false);
                                }
                                else 
                                {
                                    ShowShopButton(true);

                                    if (AssignManager.Instance.eventStatus == AssignManager.EventStatus.LIVE)
                                    {
                                        Singleton<TextureManager>.Instance.WebDownloadNonCacheMemory(res.EventShopIcon_Lobby, texEventIcon);
                                    }
                                }

                                if (res.EventYN == 1)
                                {
                                    Singleton<PurchaseManager>.Instance.ReqProductList_ByShopType(PurchaseManager.eSHOP_TYPE.EVENT_SPECIAL_OFFER, (List<Info_Product> list, bool isPlusShop, bool __isSuccess) =>
                                    {
                                        if (__isSuccess && list.Count > 0)
                                        {
                                            if (res.EventOfferYN == 1)
                                            {
                                                spr_OfferAble.gameObject.SetActive(true);
                                                return;
                                            }
                                        }

                                        spr_OfferAble.gameObject.SetActive(false);
                                    }, "");
                                }

                            }, APIManager.eParamType.QueryString);
    }

    /// <summary>
    /// 상점버튼 visible 처리
    /// </summary>
    public void ShowShopButton(bool __isShow)
    {
        // When showing, exactly one button is visible: the event shop while the event is live,
        // otherwise the normal shop.
        if (__isShow)
        {
            btn_EventShop.gameObject.SetActive(AssignManager.Instance.eventStatus == AssignManager.EventStatus.LIVE);
            btn_Shop.gameObject.SetActive(AssignManager.Instance.eventStatus != AssignManager.EventStatus.LIVE);
        }
        else
        {
            btn_EventShop.gameObject.SetActive(false);
            btn_Shop.gameObject.SetActive(false);
        }
    }

    public void ActionStart_CameraRotateOpen()
    {
        // The camera's first child is shown for the duration of the popup and hidden again by
        // off_Camera.
        camera_MainCamera.transform.GetChild(0).gameObject.SetActive(true);
        // Stopping running tweens first keeps an unfinished close rotation from fighting this one.
        iTween.Stop(camera_MainCamera);
        iTween.RotateTo(camera_MainCamera.gameObject, iTween.Hash("y", -40, "time", 0.5f, "easeType", iTween.EaseType.easeOutSine));        
    }

    public void ActionStart_CameraRotateClose()
    {
        iTween.Stop(camera_MainCamera);
        // iTween invokes the oncomplete method by name on this GameObject, so off_Camera must stay
        // public with that exact name.
        iTween.RotateTo(camera_MainCamera.gameObject, iTween.Hash("y", 0, "time", 0.5f, "easeType", iTween.EaseType.easeInExpo, "oncomplete", "off_Camera", "oncompleteTarget", this.gameObject));        
    }

    public void off_Camera()
    {
        camera_MainCamera.transform.GetChild(0).gameObject.SetActive(false);
    }
    
    public void MiniGame_btnBounce()
    {
        float minBounceScale = 1.2f;
        // Starts at 1.2 (with z at 0) and bounces back to scale one over 1 s.
        btn_MiniGame.transform.localScale = new Vector3(minBounceScale,minBounceScale,0);
        iTween.ScaleTo(btn_MiniGame.gameObject, iTween.Hash("scale", Vector3.one, "time", 1.0f, "easeType", iTween.EaseType.easeOutBounce));       
    }

    #region Royal_Deduct
    public GameObject obj_DeductArea;
    public GameObject obj_DeductCurtain;

    public GameObject go_ChipMoving;
    public GameObject go_GoldMoving;

    public UILabel lbl_DeductContent;
    public UILabel lbl_DeductCapMoney;
    public GameObject obj_DeductHelp;
    public GameObject obj_DeductBg;
    /// <summary>
    /// These three amounts are used only to build the deduct help text in OnClickDeductHelp.
    /// </summary>
    public long AccountMoney;
    public long PlayMoney;
    public long CapMoney;

    /// <summary>
    /// Fills the labels for gold or chip mode first, then slides the deduct area in to x = 15;
    /// offDeductArea slides it back out to x = -1240.
    /// </summary>
    public void onDeductArea(long n64CapMoney)
    {
        OnOfftransGoldChip(n64CapMoney);

        iTween.MoveTo(obj_DeductArea, iTween.Hash("x", 15, "time", 1f, "isLocal", true, "easeType", iTween.EaseType.easeOutExpo));
    }
    public void offDeductArea()
    {
        iTween.MoveTo(obj_DeductArea, iTween.Hash("x", -1240, "time", 1f, "isLocal", true, "easeType", iTween.EaseType.easeOutExpo));
    }

    public void onDeductHelp()
    {
        obj_DeductHelp.SetActive(true);

        bool isAdd = false;
        // Scans the press handlers first, so repeated calls leave a single OnClickDeductHelp
        // entry.
        for (int i = 0; i < obj_DeductBg.GetComponent<UIEventTrigger>().onPress.Count; i++)
        {
            EventDelegate eventDegate = obj_DeductBg.GetComponent<UIEventTrigger>().onPress[i];
            if (null == eventDegate)
                continue;
            if (eventDegate.Equals(new EventDelegate.Callback(OnClickDeductHelp)))
            {
                isAdd = true;
                break;
            }
        }
        if (!isAdd)
        {
            EventDelegate.Add(obj_DeductBg.GetComponent<UIEventTrigger>().onPress, OnClickDeductHelp);
        }
    }
    public void offDeductHelp()
    {
        obj_DeductHelp.SetActive(false);

        // Removes the OnClickDeductHelp entry added by onDeductHelp, if present.
        for (int i = 0; i < obj_DeductBg.GetComponent<UIEventTrigger>().onPress.Count; i++)
        {
            EventDelegate eventDegate = obj_DeductBg.GetComponent<UIEventTrigger>().onPress[i];
            if (null == eventDegate)
                continue;
            if (eventDegate.Equals(new EventDelegate.Callback(OnClickDeductHelp)))
            {
                EventDelegate.Remove(obj_DeductBg.GetComponent<UIEventTrigger>().onPress, OnClickDeductHelp);
                break;
            }
        }
    }
    public void OnClickDeductHelp()
    {
        Debug.Log("!jdoe OnClickDeductHelp");

        // Fills the template with play + cap, cap, and account + play. For example, play 5,000,
        // cap 1,000 and account 20,000 give 6,000, 1,000 and 25,000.
        PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_DEDUCT_THE_CHIPS2")
                                            + "\n\n"
                                            + string.Format(StringPack.GetString("STRING_DEDUCT_THE_CHIPS3"), string.Format("{0:n0}", PlayMoney + CapMoney), string.Format("{0:n0}", CapMoney), string.Format("{0:n0}", AccountMoney + PlayMoney)),
                                            null, 25);
    }
    #endregion

    public Transform GetAnchorTopLeft()
    {
        // Searches direct children only and returns null if no child has this name.
        return transform.Find("Anchor_TopLeft");
    }

    void OnDestroy()
    {
        // Clears the tooltip's stopwatch loop if the HUD is destroyed while the tooltip is open.
        syviTia.Singleton<StopWatchManager>.Instance().RemoveLoop(this._strStopwatchKey);
    }

    void OnOfftransGoldChip(long n64CapMoney)
    {
        if (GetCurBaseGame().isGoldRoom)
        {
            lbl_DeductContent.text = string.Format(StringPack.GetString("STRING_SECOND_CURRENCY_INGAME_STR18"));
            // Gold amounts are shown divided by 10,000. When the small blind is at most 1,000, up
            // to two decimals are kept (12,345 shows 1.23); above that, integer division truncates
            // (12,345 shows 1).
            if (_curbaseGame.lSBlind <= 1000)
            {
                lbl_DeductCapMoney.text = string.Format(StringPack.GetString("STRING_SECOND_CURRENCY_INGAME_STR19"), string.Format("{0:#,##0.##}", (double)(n64CapMoney / 10000D)));
            }
            else
            {
                lbl_DeductCapMoney.text = string.Format(StringPack.GetString("STRING_SECOND_CURRENCY_INGAME_STR19"), string.Format("{0:n0}", n64CapMoney / 10000L));
            }
            go_ChipMoving.SetActive(false);
            go_GoldMoving.SetActive(true);
        }
        else
        {
            // Chip rooms show the full amount grouped by thousands and play the chip animation
            // instead of the gold one.
            lbl_DeductContent.text = string.Format(StringPack.GetString("STRING_DEDUCT_THE_CHIPS1"));
            lbl_DeductCapMoney.text = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_HOLDEM_BIGGEST_VALUE"), string.Format("{0:n0}", n64CapMoney));
            go_ChipMoving.SetActive(true);
            go_GoldMoving.SetActive(false);
        }
    }

    public void OnOffAnalystic()
    {
        // The daily-loss analysis button is hidden in gold rooms and shown everywhere else.
        if (GetCurBaseGame().isGoldRoom)
        {
            btn_analystic.gameObject.SetActive(false);
        }
        else
        {
            btn_analystic.gameObject.SetActive(true);
        }
    }
}
