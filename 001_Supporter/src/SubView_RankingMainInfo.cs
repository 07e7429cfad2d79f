/*
 * Fills the league header panel from one ranking info reply: season label, trophy and grade
 * sprites, the player's avatar and name, rank and points, the promotion, safe or relegation badge,
 * and a countdown to the season end. SetInfo does all of this in order and ends by turning the end
 * time into a remaining span and starting a stopwatch loop under a fixed key. OnDestroy removes
 * that loop by the same key.
 */
using UnityEngine;
public class SubView_RankingMainInfo : MonoBehaviour
{
    public UISprite spr_RankTrophy;
    public UISprite spr_RankLabel;
    public UILabel lbl_SeasonNumber;
    public UITexture tex_UserProfile;
    public UILabel lbl_UserName_value;

    public UILabel lbl_Rank;           // - n 위 표시
    public UILabel lbl_Ordinal_value;   // n위인 n 표시
    public UILabel lbl_Pts;            // 점수 라벨 = n 점

    public UISprite spr_promoInfo;      // 승격,잔류,강등 표시
    public Color[] promocolors;
    public UILabel lbl_Promo;

    public UILabel lbl_remainTime_value;

    /// <summary>
    /// Last reply passed to SetInfo; a null reply is stored but leaves the panel unchanged.
    /// </summary>
    private LMSC_LeagueRankingInfoRes _curInfo;
    public void SetInfo(LMSC_LeagueRankingInfoRes __info)
    {
        _curInfo = __info;
        if (_curInfo == null)
            return;
        string _ordinalSuffix = "";
        // English shows the season as an ordinal through GameManager, and other languages show the
        // plain number; the year in the label comes from the local clock.
        if(GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
            _ordinalSuffix = GameManager.Instance.GetOrdinalSuffix((int)(_curInfo.bSeasonNo), false, true);
        else
            _ordinalSuffix = _curInfo.bSeasonNo.ToString();
        lbl_SeasonNumber.text = string.Format(StringPack.GetString("STRING_LEAGUE_SEASON"), _ordinalSuffix, System.DateTime.Now.ToString("yyyy"));
        spr_RankTrophy.spriteName = "RankTrophy_0" + _curInfo.bRankGrade;
        // Label sprite names come from the grade's word plus "_00", and the first child sprite
        // gets the same name with "_01".
        spr_RankLabel.spriteName = "rank_txt_" + GetRankNameByGrade(_curInfo.bRankGrade) + "_00";
        Debug.Log("Spr Name : " + GetRankNameByGrade(_curInfo.bRankGrade));
        if (spr_RankLabel.transform.GetChild(0) != null)
        {
            UISprite _childSpr = spr_RankLabel.transform.GetChild(0).GetComponent<UISprite>();
            Debug.Log("Child Spr Name : " + GetRankNameByGrade(_curInfo.bRankGrade));
            _childSpr.spriteName = "rank_txt_" + GetRankNameByGrade(_curInfo.bRankGrade) + "_01";
        }
        SetAvatar(GlobalData.GetDBLoginInfo().nUserNo, tex_UserProfile);
        lbl_UserName_value.text = GlobalData.g_strNickName;
        // Zero or negative points mean no standing yet, so rank and points show "-" and the
        // ordinal is blank.
        if (_curInfo.n64WinPoint <= 0) // 점수가 없을 때 경우
        {
            lbl_Rank.text = "-";
            lbl_Ordinal_value.text = "";
            lbl_Pts.text = string.Format(StringPack.GetString("STRING_LEAGUE_POINTS"), "-") ;

        }
        else
        {
            lbl_Rank.text = _curInfo.nRankingNo.ToString();
            
            lbl_Ordinal_value.text = GameManager.Instance.GetOrdinalSuffix(_curInfo.nRankingNo, true, true);
            lbl_Pts.text = string.Format(StringPack.GetString("STRING_LEAGUE_POINTS"), _curInfo.n64WinPoint);
        }
        itemLeagueRankingGameUI.eCoverType _type = itemLeagueRankingGameUI.eCoverType.Normal;
        // This cover type uses the group's user count. Promotion and Relegation get their own text
        // and color, and every other type, Normal included, shows as safe with color 1.
        _type = LeagueRanking.Process.GetConver(_curInfo.bRankGrade, _curInfo.nRankingNo, _curInfo.nGroupUserCount, _curInfo.n64WinPoint);
        Debug.Log("itemLeagueRankingGameUI.eCoverType :" + _type.ToString());
        if (_type == itemLeagueRankingGameUI.eCoverType.Promotion)
        {
            lbl_Promo.text = StringPack.GetString("STRING_LEAGUE_PROMOTION");
            spr_promoInfo.color = promocolors[0];
        }
        else if(_type == itemLeagueRankingGameUI.eCoverType.Relegation)
        {
            lbl_Promo.text = StringPack.GetString("STRING_LEAGUE_RELEGATION");
            spr_promoInfo.color = promocolors[2];
        }
        else
        {
            lbl_Promo.text = StringPack.GetString("STRING_LEAGUE_SAFE");
            spr_promoInfo.color = promocolors[1];
        }
        // The end time is read as seconds since the 1970 epoch and compared with UTC now; a past
        // end gives a negative span, which the loop clamps to zero.
        System.TimeSpan _timeSpan = FromCtmToDateTime(_curInfo.tEndDate).Subtract(System.DateTime.UtcNow);
        StartStopWatch((long)_timeSpan.TotalSeconds);
    }
    public void SetAvatar(int iUsn, UITexture targetTexture)
    {
        Singleton<AvatarManager>.Instance.EnqueueReadyAvata(iUsn, targetTexture);
    }
    /// <summary>
    /// Maps grades 1 to 5 to sprite name words; any other grade falls back to the grade 1 word.
    /// </summary>
    private string GetRankNameByGrade(int iGrade)
    {
	    string _strReturn = "";
	    switch (iGrade)
	    {
    	    case 1:
                _strReturn = "newbie";
                break;
            case 2:
                _strReturn = "Beginer";
                break;
            case 3:
                _strReturn = "Amateur";
                break;
            case 4:
                _strReturn = "Pro";
                break;
            case 5: 
                _strReturn = "Master";
                break;
            default:
                _strReturn = "newbie";
                break;
        }
        return _strReturn;
    }
    /// <summary>
    /// Counts seconds from midnight of the 1970 epoch, so 3600 gives one hour past it; the result
    /// has unspecified kind and the caller treats it as UTC.
    /// </summary>
    public System.DateTime FromCtmToDateTime(uint dateTime)
    {
        System.DateTime sTartTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        return sTartTime.AddSeconds(System.Convert.ToDouble(dateTime));
    }
    void StartStopWatch(long __remainTime)
    {
        // Each tick rebuilds the span from the starting remainder minus the loop's value, cut to
        // whole seconds, instead of updating ts in place.
        System.TimeSpan ts = new System.TimeSpan(__remainTime * System.TimeSpan.TicksPerSecond);
        syviTia.Singleton<StopWatchManager>.Instance().AddLoop(_strStopWatchKey,
            (__f) =>
            {
                ts = new System.TimeSpan(__remainTime * System.TimeSpan.TicksPerSecond + -(long)__f * System.TimeSpan.TicksPerSecond);
                string _remainTimeString = string.Empty;

                if (ts.TotalSeconds < 0)
                    ts = System.TimeSpan.Zero;
                // Under 24 hours the text is hh:mm:ss, so 3725 seconds gives 01:02:05. From a day
                // up it uses the localized format with days, hours and minutes, so 90,000 seconds
                // gives 1, 1 and 0.
                if (ts.TotalHours < 24)
                {
                    _remainTimeString = StringPack.GetString("STRING_LEAGUE_REMAINING_TITLE");
                    _remainTimeString += string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
                }else // n일 잔여
                {
                    _remainTimeString = StringPack.GetString("STRING_LEAGUE_REMAINING_TITLE");
                    _remainTimeString += string.Format(StringPack.GetString("STRING_LEAGUE_REMAINING_TIME"), ts.Days, ts.Hours, ts.Minutes);
                }
                lbl_remainTime_value.text = _remainTimeString;
            }
        );
    }
    void OnDisable()
    {
    }
    void OnDestroy()
    {
        syviTia.Singleton<StopWatchManager>.Instance().RemoveLoop(_strStopWatchKey);
    }
    /// <summary>
    /// Key shared by AddLoop and RemoveLoop, so the loop started by SetInfo is the one removed on
    /// destroy.
    /// </summary>
    private string _strStopWatchKey = "SUBVIEW_RANKING_MAININFO_REMAINTIME";


}
