/*
 * Fills a profile popup with the logged-in user's grade, experience, chips, safe-box money, league
 * rank and per-game statistics, and reacts to its buttons. SetProfile is the entry point: it fills
 * labels from account data and the given profile, builds one statistics card per game type, and
 * starts a web request whose callback, CBApiProfileView, fills the like count and the "today say"
 * text later. SetStatisticsAll fills the combined card and may spawn a ProfileRadar, whose
 * particle layer later handlers push in front of or behind other popups. The isOpen flag ties the
 * config button, its animation and ClosePopup together.
 */
using UnityEngine;
using SimpleJSON;
using System;

public class ProfilePopup : PopupBase, IEventProcess, IPopupOption_CloseOnCurtainClick
{
    [Header("Chagne NickName")]
    public ChangeNickName changeNickName;

    [SerializeField] private BonusGold bonusGold;

    [Header("Change Info")]
    public ProfileConfigPanel profileConfigPanel;
    public UIWidget con_ConfigWindow;
    public UIButton btnConfig;

    /// <summary>
    /// True while the config panel is expanded. Only OnClick_ConfigBtn flips it, and ClosePopup
    /// reads it to collapse the panel before closing the popup.
    /// </summary>
    private bool isOpen = false;

    [Header("Profile Info")]
    [SerializeField] private UITexture _tex_Profile;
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
    [SerializeField] private UILabel _lbl_SitAndGoPlayCount;

    [Header("RefResource")]
    public GameObject _refProfileRadarGraph;
    public Transform _Root_RadarGraph;
    /// <summary>
    /// Set only when SetStatisticsAll spawns a radar, so it can stay null, and every user checks it
    /// first.
    /// </summary>
    ProfileRadar _ProfileRadar;
    public UIScrollView scr_Statistics;
    public UIGrid grid_Statistics;
    public Item_Profile_DetailInfo[] item_Profile_DetailInfo;
    public Item_Profile_DetailInfoAll item_Profile_DetailInfoAll;

    /// <summary>
    /// Statistics page now scrolled into view, starting at 0; OnClick_GameKindButton does nothing
    /// when the pressed index equals it.
    /// </summary>
    private int currentIndex = 0;

    private MS_UserProfile _profielInfo;

    /// <summary>
    /// Clears the shown values before any data arrives, so Init runs before Start wires the
    /// buttons.
    /// </summary>
    void Awake()
    {
        Init();
    }

    protected override void Start()
    {
        base.Start();

        // The config button and the profile picture both toggle the same config panel through
        // OnClick_ConfigBtn.
        EventDelegate.Add(btnConfig.onClick, OnClick_ConfigBtn);
        EventDelegate.Add(_btn_Profile.onClick, OnClick_ConfigBtn);
        EventDelegate.Add(_btn_tooltip.onClick, OnClick_ToolTip);
    }

    /// <summary>
    /// Blanks the texture, the gauge and most labels. The safe-box, like, league and sit-and-go
    /// labels are left as they are.
    /// </summary>
    public void Init()
    {
        this._tex_Profile.mainTexture = null;
        this._lbl_ScreenName.text = "";
        this._lbl_OneDaySay.text = "";
        this._lbl_Grade.text = "";
        this._slider_ExpGuage.value = 0f;
        this._lbl_ExpPercent.text = "";
        this._lbl_Chip.text = "";
        this._lbl_Gold.text = "";

        this._lbl_AllPlayCount.text = "";
        this._lbl_HoldemPlayCount.text = "";
        this._lbl_OmahaPlayCount.text = "";
        this._lbl_TournaPlayCount.text = "";
    }

    /// <summary>
    /// Closes the option popup first, then fills the labels, statistics cards, web request, league
    /// sprites and safe-box money in that order.
    /// </summary>
    public void SetProfile(MS_UserProfile profileInfo)
    {

        PopupBase popup = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.OPTION_POPUP);
        if (popup != null)
            popup.ClosePopup();


        // Grade, money, gems and experience come from the login account data, not from
        // profileInfo. Only the nickname and play counts come from the passed profile.
        MS_AccountInfo accountInfo = GlobalData.GetDBLoginInfo();
        this._lbl_Grade.text = GameManager.Instance.getUserGradeByString(accountInfo.bUserLevel);
        this._spr_Grade.spriteName = GameManager.Instance.getUserGradeImgFileName(accountInfo.bUserLevel);

        this._lbl_ScreenName.text = profileInfo.osNickName;

        this.SetAvatar(GlobalData.GetDBLoginInfo().nUserNo);
        this.SetMoney(accountInfo.n64TotalAccount);
        this.SetGem(GlobalData.GetDBLoginInfo().n64Diamond);
        this.SetExpGuage(accountInfo);

        this._lbl_HoldemPlayCount.text = profileInfo.nPlayHoldem.ToString();
        this._lbl_OmahaPlayCount.text = profileInfo.nPlayOmaha.ToString();
        this._lbl_TournaPlayCount.text = profileInfo.nPlayTournament.ToString();

        // The sit-and-go count label is filled from the nPlayQuarevanHoldem field, matching card 3
        // in SetStatistics.
        this._lbl_SitAndGoPlayCount.text = profileInfo.nPlayQuarevanHoldem.ToString();

        SetStatistics(profileInfo);

        // Type 1 with the user's own number. The like count and "today say" text are filled only
        // when CBApiProfileView runs, after this method returns.
        Req_GetApiProfile(1, GlobalData.g_iMyUserNo);

        // The same rank grade picks both the trophy and the grade sprite names.
        int leagueRank = ClassSingleton<ObserverLeagueRanking>.Instance.RankData.RankGrade;

        _sprLeagueTrophy.spriteName = LeagueRanking.StringName.LeagueTrophyImageName(leagueRank);
        _sprLeagueGrade.spriteName = LeagueRanking.StringName.LeagueGradeImageName(leagueRank);

        // SafeBox Module의 전체 데이터에서 SafeBoxMoney 필드만 따로 가져와 사용하기.
        SafeBox.Module.Data moduleData = DataHelper.Instance().FindOrCreateNew<SafeBox.Module.Data>();
        Set_SafeBox_Money(moduleData.SafeBoxMoney);

    }
    
    /// <summary>
    /// Builds one card per entry of item_Profile_DetailInfo. Index 0 is game type 1, index 1 is
    /// type 3, index 2 is type 101 (tournament) and index 3 is type 16. Any index past 3 matches no
    /// case and gets a default-constructed data object.
    /// </summary>
    public void SetStatistics(MS_UserProfile profileInfo)
    {
        for (int i = 0; i < this.item_Profile_DetailInfo.Length; i++)
        {
            Item_Profile_DetailInfo.Profile_DetailInfo data = new Item_Profile_DetailInfo.Profile_DetailInfo();

            switch (i)
            {
                case 0:
                    {
                        data.iGameType = 1;
                        data.iTotalPlay = profileInfo.nPlayHoldem;
                        data.nPrePlopFolded = profileInfo.nHoldemPrePlopFolded;
                        data.nPlopFolded = profileInfo.nHoldemPlopFolded;
                        data.nRiverFolded = profileInfo.nHoldemRiverFolded;
                        data.nTurnFolded = profileInfo.nHoldemTurnFolded;

                        // Negative big-pot and win-rate values are clamped to 0 inside profileInfo
                        // itself, so the caller's object is changed too.
                        if (profileInfo.n64BigpotHoldem < 0)
                            profileInfo.n64BigpotHoldem = 0;

                        if (profileInfo.bWinningRateHoldem < 0)
                            profileInfo.bWinningRateHoldem = 0;

                        data.str_totalHand_orTournaTotPlay = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_HOLDEM_TOTAL_VALUE"), profileInfo.nPlayHoldem.ToString());
                        data.str_BigPot_orTournaBestPrize = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_HOLDEM_BIGGEST_VALUE"), GameManager.Instance.ToStringMoney_FullExp(profileInfo.n64BigpotHoldem));
                        // Holdem and Omaha use the same HOLDEM string keys. Only the numbers
                        // differ.
                        data.str_AverWinning_orRankedCnt = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_HOLDEM_WINNING_VALUE"), profileInfo.bWinningRateHoldem.ToString());
                    }
                    break;
                case 1:
                    {
                        data.iGameType = 3;
                        data.iTotalPlay = profileInfo.nPlayOmaha;
                        data.nPrePlopFolded = profileInfo.nOmahaPrePlopFolded;
                        data.nPlopFolded = profileInfo.nOmahaPlopFolded;
                        data.nRiverFolded = profileInfo.nOmahaRiverFolded;
                        data.nTurnFolded = profileInfo.nOmahaTurnFolded;

                        if (profileInfo.n64BigpotOmaha < 0)
                            profileInfo.n64BigpotOmaha = 0;

                        if (profileInfo.bWinningRateOmaha < 0)
                            profileInfo.bWinningRateOmaha = 0;


                        data.str_totalHand_orTournaTotPlay = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_HOLDEM_TOTAL_VALUE"), profileInfo.nPlayOmaha.ToString());
                        data.str_BigPot_orTournaBestPrize = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_HOLDEM_BIGGEST_VALUE"), GameManager.Instance.ToStringMoney_FullExp(profileInfo.n64BigpotOmaha));
                        data.str_AverWinning_orRankedCnt = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_HOLDEM_WINNING_VALUE"), profileInfo.bWinningRateOmaha.ToString());
                    }
                    break;
                case 2:
                    {
                        data.iGameType = 101;
                        data.iTotalPlay = profileInfo.nPlayTournament;
                        data.nPrePlopFolded = profileInfo.nTourneyPrePlopFolded;
                        data.nPlopFolded = profileInfo.nTourneyPlopFolded;
                        data.nRiverFolded = profileInfo.nTourneyRiverFolded;
                        data.nTurnFolded = profileInfo.nTourneyTurnFolded;

                        if (profileInfo.nBigpotTournament < 0)
                            profileInfo.nBigpotTournament = 0;

                        if (profileInfo.nWinTournament < 0)
                            profileInfo.nWinTournament = 0;

                        data.str_totalHand_orTournaTotPlay = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_TOURNA_TOTAL_VALUE"), profileInfo.nPlayTournament.ToString());
                        data.str_BigPot_orTournaBestPrize = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_TOURNA_BIGGEST_VALUE"), GameManager.Instance.ToStringMoney_FullExp(profileInfo.nBigpotTournament));
                        // The tournament winning string takes two arguments: the first-place count
                        // and then the win count.
                        data.str_AverWinning_orRankedCnt = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_TOURNA_WINNING_VALUE"), profileInfo.nFirstCountTournament, profileInfo.nWinTournament.ToString());

                    }
                    break;

                case 3:
                    {
                        data.iGameType = 16;
                        data.iTotalPlay = profileInfo.nPlayQuarevanHoldem;
                        data.nPrePlopFolded = profileInfo.nQuarevanHoldemPrePlopFolded;
                        data.nPlopFolded = profileInfo.nQuarevanHoldemPlopFolded;
                        data.nRiverFolded = profileInfo.nQuarevanHoldemRiverFolded;
                        data.nTurnFolded = profileInfo.nQuarevanHoldemTurnFolded;

                        if (profileInfo.n64BiggestPrizeQuarevanHoldem < 0)
                            profileInfo.n64BiggestPrizeQuarevanHoldem = 0;

                        if (profileInfo.nFirstCountQuarevanHoldem < 0)
                            profileInfo.nFirstCountQuarevanHoldem = 0;

                        data.str_totalHand_orTournaTotPlay = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_TOURNA_TOTAL_VALUE"), profileInfo.nPlayQuarevanHoldem.ToString());
                        data.str_BigPot_orTournaBestPrize = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_TOURNA_BIGGEST_VALUE"), GameManager.Instance.ToStringMoney_FullExp(profileInfo.n64BiggestPrizeQuarevanHoldem));
                        // Card 3 uses the tournament total and biggest-prize keys, but its own
                        // winning string with only the first-place count.
                        data.str_AverWinning_orRankedCnt = string.Format(StringPack.GetString("STRING_SITANDGO_TOURNA_WINNING"), profileInfo.nFirstCountQuarevanHoldem);
                    }
                    break;

            }

            this.item_Profile_DetailInfo[i].SetDetailInfo(data);
            this.item_Profile_DetailInfo[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Fills the all-games card from the combined statistics response. It may also create a new
    /// ProfileRadar under _Root_RadarGraph.
    /// </summary>
    public void SetStatisticsAll(LMSC_AllGameStatisticsRes data)
    {
        this._lbl_AllPlayCount.text = data.nTotalHands.ToString();

        if (null != item_Profile_DetailInfoAll)
        {
            Item_Profile_DetailInfo.Profile_DetailInfo datanew = new Item_Profile_DetailInfo.Profile_DetailInfo();
            // Win rate as a whole percent, truncated. For example, 37 wins over 120 hands gives
            // 30.83, which becomes 30.
            int WinningRate = (int)(((float)data.nTotalWinCount / (float)data.nTotalHands) * 100f);
            if (WinningRate < 0)
                WinningRate = 0;

            // Game type 0 marks the combined card, unlike the per-game types 1, 3, 101 and 16.
            datanew.iGameType = 0;
            datanew.iTotalPlay = data.nTotalHands;
            datanew.nPrePlopFolded = data.nPrePlopFolded;
            datanew.nPlopFolded = data.nPlopFolded;
            datanew.nRiverFolded = data.nRiverFolded;
            datanew.nTurnFolded = data.nTurnFolded;

            datanew.str_totalHand_orTournaTotPlay = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_HOLDEM_TOTAL_VALUE"), data.nTotalHands.ToString());
            datanew.str_BigPot_orTournaBestPrize = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_HOLDEM_BIGGEST_VALUE"), GameManager.Instance.ToStringMoney_FullExp(data.n64MaxGainMoney));

            datanew.str_AverWinning_orRankedCnt = string.Format(StringPack.GetString("STRING_POPUP_PROFILE_HOLDEM_WINNING_VALUE"), WinningRate);


            item_Profile_DetailInfoAll.SetDetailInfo(datanew);
            // The raise, call, fold and check rates go both to the card and, in the same order, to
            // the radar's data list.
            item_Profile_DetailInfoAll.SetDetailInfo(data.bTotalRaiseRate, data.bTotalCallRate, data.bTotalFoldRate, data.bTotalCheckRate);

            // The radar is spawned only when the card reports that a trend can be shown. Otherwise
            // _ProfileRadar keeps its earlier value.
            if (item_Profile_DetailInfoAll.CheckViewTrend())
            {
                var obj = GameObject.Instantiate(_refProfileRadarGraph) as GameObject;
                obj.transform.parent = this._Root_RadarGraph;

                _ProfileRadar = obj.GetComponent<ProfileRadar>() as ProfileRadar;
                _ProfileRadar.InitData(data.bTotalRaiseRate, data.bTotalCallRate, data.bTotalFoldRate, data.bTotalCheckRate);
                // Places the radar at the parent's origin with scale 1. Sorting order 163 is the
                // same order that OnClickLeague and OnOff_ProfileRadarEffect pass later.
                _ProfileRadar.UpdateProfileRadar(0, 0, 1f, 163);
            }
        }


    }

    public void SetAvatar(int iUsn)
    {
        // The avatar texture is queued through AvatarManager and not set here, so it may appear
        // later.
        Singleton<AvatarManager>.Instance.EnqueueReadyAvata(iUsn, this._tex_Profile);
    }

    public void SetMoney(long lMoney)
    {
        // Shows GlobalData.lAccountMoney plus GlobalData.lPlayMoney. For example, 5,000 plus 1,200
        // is shown as 6,200 in full format.
        this._lbl_Chip.text = GameManager.Instance.ToStringMoney_FullExp(GlobalData.lAccountMoney + GlobalData.lPlayMoney);
    }

    public void SetGem(long n64Diamond)
    {
    }

    /// <summary>
    /// Turns the account's FP into a fraction of the current level. uFp_Level holds cumulative
    /// thresholds indexed by level minus 1.
    /// </summary>
    public void SetExpGuage(MS_AccountInfo accountInfo)
    {
        float xp = 0f;
        
        // AssignManager의 Level에 필요한 경험치에는 이전 레벨에서 필요한 경험치(FP)를 누적한 값일 저장되어 있다.
        int iCurRankLvIdx = accountInfo.bUserLevel - 1;

        long fCurrentExp = accountInfo.n64FP;

        // For index 99 and above there is no next threshold, so the gauge is shown full.
        if (iCurRankLvIdx < 99)
        {
            // fMaxNeedExp : 현재 랭크의 경험치가 100% 됐을 때 수치
            // 현재 랭크 경험치 100% == 다음 랭크 시작 수치   
            long fMaxNeedExp = AssignManager.Instance.uFp_Level[iCurRankLvIdx + 1] - AssignManager.Instance.uFp_Level[iCurRankLvIdx];

            // current : required == percent : 1.0
            xp = (float)(fCurrentExp - AssignManager.Instance.uFp_Level[iCurRankLvIdx]) / (float)fMaxNeedExp;
        }
        else
        {
            xp = 1.0f;
        }

        // The N format adds group separators and the culture's default decimals, so 0.5 shows as
        // "50.00%".
        this._lbl_ExpPercent.text = string.Format("{0:N}%", xp * 100f);
        this._slider_ExpGuage.value = xp;
    }

    public void Set_SafeBox_Money(long __safeMoney)
    {
        this._lbl_Chip_SafeBox.text = GameManager.Instance.ToStringMoney_FullExp(__safeMoney);
    }

    #region EventListner

    /// <summary>
    /// Scrolls the statistics strip to the page named by the pressed button.
    /// </summary>
    public void OnClick_GameKindButton()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        // The page index is the part of the button's name before the first underscore. "2_Tourna"
        // gives 2, and a name without a numeric prefix makes int.Parse throw.
        int index = int.Parse(UIButton.current.name.Split('_')[0]);

        if (currentIndex != index)
        {
            // Returning to page 0 replays the radar's draw animation, if a radar exists.
            if (index == 0)
                if (null != _ProfileRadar)
                    _ProfileRadar.StartDirRadar();

            float width = 0f;
            if (item_Profile_DetailInfo.Length == 0)
                return;

            if (item_Profile_DetailInfo[0].GetComponent<UIWidget>() != null)
                width = item_Profile_DetailInfo[0].GetComponent<UIWidget>().width;

            // Pages are one card width apart. With width 600 and index 2, the strip springs to x =
            // -1200 with strength 8.
            SpringPanel.Begin(scr_Statistics.gameObject, new Vector3(width * -index, scr_Statistics.transform.localPosition.y, scr_Statistics.transform.localPosition.z), 8);

            currentIndex = index;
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

    /// <summary>
    /// Blocks entry while the season is waiting. Otherwise it pushes the radar effect behind other
    /// popups, records that the ranking was opened from this popup, and requests ranking data.
    /// </summary>
    public void OnClickLeague()
    {
        if (ClassSingleton<ObserverLeagueRanking>.Instance.RankData.RankingStatus == (int)ME_LeagueRankingStatus.WaitingSeason)
        {
            //League Setting 첫 사용자는 Ranking 진입 불가.
            string msg = string.Format(StringPack.GetString("STRING_LEAGUE_TOOLTIP3"));
            Singleton<ToastPopup>.Instance.toastMessage(msg, ToastPopup.ePos.ePos_Center, false);
            return;
        }

        // League Ranking에 진입할 경우, Profile 창을 닫더라도 ProfileRadar 그래픽을 99999 레이어에 그리기에 League Ranking 팝업에 가려질 수 있다.
        UpdateEffectSort(163, -2000);

        // The lobby scene keeps this state so the ranking flow knows it started from the profile
        // popup.
        SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>()._curRankingStatus = LobbyScene.eRANKING_OPEN_STATE.PROFILE_POPUP_OPEN;

        SendPacketManager.Send_LMCS_LeagueRankingInfoReq();
    }

    public void UpdateEffectSort(int sortingOrder, int renderQueue = 0)
    {
        if (_ProfileRadar)
            _ProfileRadar.UpdateEffectSort(sortingOrder, renderQueue);
    }

    /// <summary>
    /// Toggles the config panel and plays the button animation forwward when opening, backward when
    /// closing.
    /// </summary>
    public void OnClick_ConfigBtn()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        Animation ani = this.btnConfig.GetComponent<Animation>();

        if (!this.isOpen)
        {
            this.isOpen = true;

            this.OpenAction_ConfigPanel();
            // Speed 1 plays "Trans_BtnConfig" forward. Speed -1 below plays the same clip in
            // reverse.
            ani["Trans_BtnConfig"].speed = 1;
        }
        else
        {
            this.isOpen = false;
            ani["Trans_BtnConfig"].speed = -1;
            // Commits the "today say" text before the panel controls are disabled.
            this.profileConfigPanel.SetTodaySay();

            this.CloseAction_ConfigPanel();
        }

        ani.Play();
    }

    /// <summary>
    /// Requests the daily chip limits and builds the tooltip inside the callback, so the tooltip
    /// opens only after the data returns.
    /// </summary>
    public void OnClick_ToolTip()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        GameManager.Instance.DayLimit_ReqData((lUserLimitChips, lPublicLimitChips, lLeftSecondTime) =>
        {
            string moneyOver = "";
            string moneyColor = "";
            // The difference is the public limit minus the user limit. A positive value is shown
            // with a minus sign in red, zero in white, and a negative value as its absolute value
            // in green. For example, 1,000 minus 300 gives red "-700".
            long money = lPublicLimitChips - lUserLimitChips;
            if (money > 0)
            {
                moneyOver = "-" + GameManager.Instance.ToStringMoney(money, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
                moneyColor = "[FF0000]";
            }
            else if (money == 0)
            {
                moneyOver = GameManager.Instance.ToStringMoney(0, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
                moneyColor = "[FFFFFF]";
            }
            else
            {
                money = -money;
                moneyOver = GameManager.Instance.ToStringMoney(money, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
                moneyColor = "[00FF00]";
            }

            string strToolTip = StringPack.GetString("STRING_TOOLTIP_PROFILE_MONEYOVER1") + "\n\n" +
                StringPack.GetString("STRING_TOOLTIP_PROFILE_MONEYOVER2") + "\n\n" +
                StringPack.GetString("STRING_TOOLTIP_PROFILE_MONEYOVER3") + "\n\n" +
                StringPack.GetString("STRING_TOOLTIP_PROFILE_MONEYOVER4") + "\n\n" +
                StringPack.GetString("STRING_TOOLTIP_PROFILE_MONEYOVER5");
            // One second is 10,000,000 ticks. So 3,720 seconds gives Hours 01 and Minutes 02.
            TimeSpan timeSpan = new TimeSpan(lLeftSecondTime * 10000000);
            // Arguments 0 to 7 fill the joined MONEYOVER strings: colours, the public limit, the
            // difference text, the user limit, and the red hours followed by the minutes.
            strToolTip = string.Format(strToolTip, "[FFFFFF]", GameManager.Instance.ToStringMoney(lPublicLimitChips, Define.eMoneyType.MONEY_DEFAULT, true, false, true), moneyColor, moneyOver, "[FFFFFF]", GameManager.Instance.ToStringMoney(lUserLimitChips, Define.eMoneyType.MONEY_DEFAULT, true, false, true), "[FF0000]" + timeSpan.Hours.ToString("00"), timeSpan.Minutes.ToString("00"));

            string LikeTooltip = StringPack.GetString("STRING_TOOLTIP_PROFILE_LIKE1") + " \n\n" + StringPack.GetString("STRING_TOOLTIP_PROFILE_LIKE2");
            string TournamentTooltip = StringPack.GetString("STRING_TOOLTIP_PROFILE_TOURNAMENT1") + "\n" + StringPack.GetString("STRING_TOOLTIP_PROFILE_TOURNAMENT2");
            string ToolTipView;
            // When GlobalDefine.isReview is set, the money-limit text comes first. Otherwise the
            // format skips argument 0 and shows only the like and tournament parts.
            if (GlobalDefine.isReview)
            {
                ToolTipView = string.Format("{0}\n\n\n{1}\n\n\n{2}", strToolTip, LikeTooltip, TournamentTooltip);
            }
            else
            {
                ToolTipView = string.Format("{1}\n\n\n{2}",strToolTip, LikeTooltip, TournamentTooltip);
            }
            // The tooltip is anchored to the tooltip button, sized 400 by 550 and pivoted
            // top-left.
            Singleton<ToolTip>.Instance.Open(_btn_tooltip.transform, new Vector2(400, 550), StringPack.GetString("STRING_TOOLTIP_PROFILE_TITLE"), ToolTipView, UIWidget.Pivot.TopLeft, true, "PopUp");
        });
    }

    /// <summary>
    /// Opens the safe-box popup, pushes the radar effect behind it, and then requests chip safe-box
    /// data.
    /// </summary>
    public void OnClick_SafeBox()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.SAFEBOX_POPUP, PopupManager.Popup_ActionType.ScaleAction);

        OnOff_ProfileRadarEffect(false);
        SendPacketManager.Send_LMCS_SafeBoxDataReq(ME_MoneyType.eChip);
    }

    public void OpenAction_ConfigPanel()
    {
        this.profileConfigPanel.EnableControllPanel();
        this.profileConfigPanel.init_ProfileConfig();
    }

    public void CloseAction_ConfigPanel()
    {
        this.profileConfigPanel.DisableControllPanel();
    }

	/// <summary>
	/// Builds the profile-view query from the type, the logged-in user and the profile owner.
	/// </summary>
	private void Req_GetApiProfile(int __iType, int __iUsn)
	{
		string strParams = string.Format("USN_Type={0}&LoginUSN={1}&ProfileUSN={2}", __iType, GlobalData.g_iMyUserNo, __iUsn);
		string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_UserProfileView_Get, strParams);

		// The callbacks are named by string on this GameObject, so CBApiProfileView and
		// CBApiFailProfileView must keep these names.
		DownManager.Add(EDownManagerType.API, url, false, this.gameObject, "CBApiProfileView", "CBApiFailProfileView");
	}

	private void CBApiProfileView(CDownManagerItem json)
	{
		var aBJSONNode = JSONNode.Parse(json.objDownloaded as string);

        // Only ReturnCode 0 updates anything. Any other code leaves the like and "today say"
        // labels unchanged.
        if (aBJSONNode["ReturnCode"].AsInt == 0)
		{
			int iOpen = aBJSONNode["ProfileOpenYN"].AsInt;
            this._lbl_Like.text = aBJSONNode["LikeClickCount"].Value;
			int iLeftSecTime = aBJSONNode["LikeClickLeftTime"].AsInt;

			string strTodaySay = aBJSONNode["Thinking"].Value;
			this._lbl_OneDaySay.text = strTodaySay;
			// Keeps the config panel's text in step with the server's, which UpdateOneDaySay later
			// copies back into the label.
			profileConfigPanel.strCurrentTodayThinking = strTodaySay;
        }
    }

    private void CBApiFailProfileView()
    {
    }

    public void UpdateOneDaySay()
    {
        this._lbl_OneDaySay.text = profileConfigPanel.strCurrentTodayThinking;
    }

    public void EffectGoldRakeBack(long rakeBackGold)
    {

    }



    public Type GetDerivedClassType()
    {
        return typeof(ProfilePopup);
    }

    
    /// <summary>
    /// Refreshes single fields on global events. Nickname and money are read from GlobalData, not
    /// from strParam0.
    /// </summary>
    public void OnEventProcess(EParam eventType, string strParam0 = null)
    {

        switch (eventType)
        {
            case EParam.Evt_ChangeNickName:
                this._lbl_ScreenName.text = GlobalData.g_strNickName;
                break;
            case EParam.Evt_ChangeAvatar:
                this.SetAvatar(GlobalData.GetDBLoginInfo().nUserNo);
                break;
            case EParam.Evt_UpdateMoney:
                this.SetMoney(GlobalData.lAccountMoney);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Closes the innermost open layer first: the nickname panel, then bonus gold, then the config
    /// panel, and only then the popup itself.
    /// </summary>
    public override void ClosePopup()
    {

        if (this.changeNickName.gameObject.activeSelf)
        {
            this.changeNickName.OnClickClose();
        }
        else if (this.bonusGold.gameObject.activeSelf)
        {
            this.bonusGold.OnClickClose();
        }
        else
        {
            if (this.isOpen)
                OnClick_ConfigBtn();
            else
                base.ClosePopup();
        }
    } // public override void ClosePopup()
    #endregion EventListner

    public void OnOff_ProfileRadarEffect(bool __on)
    {
        // Sorting order stays 163. The render queue 2000 brings the effect forward, and -2000
        // sends it behind.
        int sortOrder = (__on) ? 2000 : -2000;
        UpdateEffectSort(163, sortOrder);
    }// public void OnOff_ProfileRadarEffect(bool __on)

}// public class ProfilePopup : PopupBase

/// <summary>
/// Pairs an on and off object that always show opposite states, plus a label switched on its own.
/// Any null member is skipped.
/// </summary>
[System.Serializable]
public class IconBottom
{
    public GameObject ON;
    public GameObject LABEL;
    public GameObject OFF;

    public void OnOFF(bool isShow)
    {
        if (null != ON)
        {
            ON.SetActive(isShow);
        }
        if (null != OFF)
        {
            OFF.SetActive(!isShow);
        }
    }

    public void OnOFFLabel(bool isShow)
    {
        if (null != LABEL)
        {
            LABEL.SetActive(isShow);
        }
    }
}
