/*
 * Drives the league notice inside the ranking popup in two modes. SetResult shows the previous
 * season's grade, rank, points and prize, and routes the reward reply back to this view. Tapping
 * in that mode hides the button and requests the reward, and a successful reply calls SetPlaced
 * with the change animation, which compares the previous and new grades. SetPlaced without that
 * flag instead marks the reward as received through an action API and plays the league-start
 * animation. Tapping in placed mode opens the tutorial or closes the popup.
 */
using System;
using UnityEngine;

public class View_RankingNotice : MonoBehaviour
{
    #region UIAccess

    /// <summary>
    /// Owning popup, used to register the reward callback, to close, or to start the tutorial.
    /// </summary>
    public RankingPopup _base_RankingPopup;

    public Animation animNotice;

    [Header("Shared")]
    public UILabel lbl_Season;
    public UILabel lbl_SeasonNew;

    [Header("Placed Only")]
    public UISprite spr_RankTrophy_Placed;
    public UISprite spr_RankLabel_Placed;
    public UILabel lbl_Info;

    [Header("Result Only")]
    public UISprite spr_RankTrophy_Result;
    public UISprite spr_RankLabel_Result;
    public UILabel lbl_Rank;
    public UILabel lbl_Pts;
    public UILabel lbl_Prize;

    public UIButton btn_Tap;
    #endregion

    /// <summary>
    /// True after SetPlaced and false after SetResult. OnTap uses it to choose between claiming the
    /// reward and leaving.
    /// </summary>
    bool isPlaced;
    /// <summary>
    /// Set from outside. When true, a tap in placed mode opens the tutorial instead of closing the
    /// popup.
    /// </summary>
    public bool isTutorial;
    /// <summary>
    /// Ranking info from the last SetPlaced or SetResult call. callBack_LeagueRankingRewardRes
    /// reuses it to switch to placed mode.
    /// </summary>
    LMSC_LeagueRankingInfoRes _curInfo;

    #region Base UI Event

    // Use this for initialization
    void Start()
    {
        // The tap handler is attached in Start, so it is added once for the component's life
        // rather than on each enable.
        EventDelegate.Add(btn_Tap.onClick, OnTap);
    }

    void OnEnable()
    {
        init();
    }

    void init()
    {
        
    }

    void OnDisable()
    {

    }
    #endregion

    public void SetPlaced(LMSC_LeagueRankingInfoRes __info_Ranking, bool __isChangeAnim = false)
    {
        // The tap button is shown again because OnTap hides it when claiming the reward.
        btn_Tap.gameObject.SetActive(true);
        _curInfo = __info_Ranking;

        isPlaced = true;
        Debug.Log("SetPlaced : " + isPlaced.ToString());
        // The grade goes straight into the sprite names: grade 3 gives RankTrophy_03 and
        // rank_txt_Amateur_00, and the child label uses the _01 variant. Grades outside 1 to 5
        // leave the middle part empty, for example rank_txt__00.
        spr_RankTrophy_Placed.spriteName = string.Format("RankTrophy_0{0}", _curInfo.bRankGrade);
        spr_RankLabel_Placed.spriteName = "rank_txt_" + GetRankSpriteNameByGrade(_curInfo.bRankGrade) + "_00";
        // English shows ordinal season numbers, and other languages show the plain number. Both
        // labels use the device's current year. The previous season is bSeasonNo - 1, so for
        // season 1 the previous season shows as 0.
        if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
        {
            lbl_SeasonNew.text = string.Format(StringPack.GetString("STRING_LEAGUE_SEASON2"), GameManager.Instance.GetOrdinalSuffix(_curInfo.bSeasonNo), System.DateTime.Now.ToString("yyyy"));
            lbl_Season.text = string.Format(StringPack.GetString("STRING_LEAGUE_SEASON2"), GameManager.Instance.GetOrdinalSuffix(_curInfo.bSeasonNo - 1), System.DateTime.Now.ToString("yyyy"));
        }
        else
        {
            lbl_SeasonNew.text = string.Format(StringPack.GetString("STRING_LEAGUE_SEASON2"), _curInfo.bSeasonNo.ToString(), System.DateTime.Now.ToString("yyyy"));
            lbl_Season.text = string.Format(StringPack.GetString("STRING_LEAGUE_SEASON2"), (_curInfo.bSeasonNo - 1).ToString(), System.DateTime.Now.ToString("yyyy"));
        }

        if (spr_RankLabel_Placed.transform.GetChild(0) != null)
        {
            spr_RankLabel_Placed.transform.GetChild(0).GetComponent<UISprite>().spriteName = "rank_txt_" + GetRankSpriteNameByGrade(_curInfo.bRankGrade) + "_01";
        }
        // With the animation flag, the text and animation follow from comparing grades: a higher
        // new grade, such as 2 to 3, means promotion, a lower one means relegation, and an equal
        // one means safe.
        if (__isChangeAnim)
        {
            animNotice.Stop();
            if (_curInfo.bPreRankGrade < _curInfo.bRankGrade)
            {
                lbl_Info.text = string.Format(StringPack.GetString("STRING_LEAGUE_SEASON_NEW_PROMOTION"), GetRankNameByGrade(_curInfo.bPreRankGrade), GetRankNameByGrade(_curInfo.bRankGrade));
                animNotice.Play("Ani_Ranking_LeagueResult_Promotion");
            }
            else if (_curInfo.bPreRankGrade > _curInfo.bRankGrade)
            {
                lbl_Info.text = string.Format(StringPack.GetString("STRING_LEAGUE_SEASON_NEW_RELEGATION"), GetRankNameByGrade(_curInfo.bPreRankGrade), GetRankNameByGrade(_curInfo.bRankGrade));
                animNotice.Play("Ani_Ranking_LeagueResult_Relegation");
            }
            else
            {
                lbl_Info.text = string.Format(StringPack.GetString("STRING_LEAGUE_SEASON_NEW_SAFE"), GetRankNameByGrade(_curInfo.bPreRankGrade), GetRankNameByGrade(_curInfo.bRankGrade));
                animNotice.Play("Ani_Ranking_LeagueResult_Safe");
            }
        }
        else
        {
            // Without the flag, the league reward action is set as received on the server. The
            // start text and animation appear only when the reply arrives.
            API_ActionControll_Req pkt = new API_ActionControll_Req();
            pkt.USN = GlobalData.g_iMyUserNo;
            pkt.Mode = (int)Define.eActionMode.set;
            pkt.EventSeq = (int)Define.eActionEvent.League;
            pkt.ActionValue = (int)Define.eActionLeagueValue.ReceiveReward;
            Singleton<APIManager>.Instance.SendAPI<API_ActionControll_Res>(pkt, (API_ActionControll_Res res) =>
             {
                 lbl_Info.text = string.Format(StringPack.GetString("STRING_LEAGUE_START_CONTENT"));
                 animNotice.Stop();
                 animNotice.Play("Ani_Ranking_LeagueStart");
             }, APIManager.eParamType.QueryString);
        }
    }

    /// <summary>
    /// Shows the previous season's grade, rank, points and prize. The reward response is then
    /// routed to callBack_LeagueRankingRewardRes through the popup's callback field.
    /// </summary>
    public void SetResult(LMSC_LeagueRankingInfoRes __info_Ranking, Action<LMSC_LeagueRankingRewardRes> callback = null)
    {
        isPlaced = false;

        _curInfo = __info_Ranking;

        // Assigning to the parameter would only change the local copy, so the handler is connected
        // through the popup's callback field.
        if (callback != null)
        {
            _base_RankingPopup.callback_LMSC_LeagueRankingRewardRes = callBack_LeagueRankingRewardRes;
            Debug.Log("Connect callback");
        }
        else
        {
            _base_RankingPopup.callback_LMSC_LeagueRankingRewardRes = callBack_LeagueRankingRewardRes;
        }

        if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
        {
            lbl_SeasonNew.text = string.Format(StringPack.GetString("STRING_LEAGUE_SEASON2"), GameManager.Instance.GetOrdinalSuffix(_curInfo.bSeasonNo), System.DateTime.Now.ToString("yyyy"));
            lbl_Season.text = string.Format(StringPack.GetString("STRING_LEAGUE_SEASON2"), GameManager.Instance.GetOrdinalSuffix(_curInfo.bSeasonNo - 1), System.DateTime.Now.ToString("yyyy"));
        }
        else
        {
            lbl_SeasonNew.text = string.Format(StringPack.GetString("STRING_LEAGUE_SEASON2"), _curInfo.bSeasonNo.ToString(), System.DateTime.Now.ToString("yyyy"));
            lbl_Season.text = string.Format(StringPack.GetString("STRING_LEAGUE_SEASON2"), (_curInfo.bSeasonNo - 1).ToString(), System.DateTime.Now.ToString("yyyy"));
        }
        // Result mode reads the previous-season fields, using bPreRankGrade for the sprites. The
        // rank is shown as an ordinal, and the prize is formatted as money.
        spr_RankTrophy_Result.spriteName = "RankTrophy_0" + _curInfo.bPreRankGrade;
        spr_RankLabel_Result.spriteName = "rank_txt_" + GetRankSpriteNameByGrade(_curInfo.bPreRankGrade) + "_00";
        Debug.Log("Spr Name : " + GetRankSpriteNameByGrade(_curInfo.bPreRankGrade));
        if (spr_RankLabel_Result.transform.GetChild(0) != null)
        {
            UISprite spr = spr_RankLabel_Result.transform.GetChild(0).GetComponent<UISprite>();
            Debug.Log("Child Spr Name : " + GetRankSpriteNameByGrade(_curInfo.bPreRankGrade));
            spr.spriteName = "rank_txt_" + GetRankSpriteNameByGrade(_curInfo.bPreRankGrade) + "_01";
        }
        lbl_Rank.text = GameManager.Instance.GetOrdinalSuffix(_curInfo.nPreRankingNo);
        lbl_Pts.text = string.Format(StringPack.GetString("STRING_LEAGUE_POINTS"), _curInfo.n64PreWinPoint);
        lbl_Prize.text = string.Format("{0}", GameManager.Instance.ToStringMoney(_curInfo.n64PrePrizeChips, Define.eMoneyType.MONEY_DEFAULT, false, true, true));
        
        // Stopping first ends any clip still running before the result clip starts.
        animNotice.Stop();
        animNotice.Play("Ani_Ranking_LeagueResult");
    }

    public void OnTap()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        Debug.Log("isPlaced" + isPlaced.ToString());
        // In result mode, hiding the button means it cannot be tapped again until SetPlaced shows
        // it. The reply arrives at callBack_LeagueRankingRewardRes.
        if (!isPlaced)
        {
            btn_Tap.gameObject.SetActive(false);
            SendPacketManager.Send_LMCS_LeagueRankingRewardReq();
        }
        else
        {
            if (isTutorial)
            {
                _base_RankingPopup.Active_Tutorial();
            }
            else
            {
                _base_RankingPopup.ClosePopup();
            }
        }
    }

    /// <summary>
    /// A null reply or any nonzero bResult is ignored, which leaves the result view on screen with
    /// the tap button hidden. A bResult of 0 switches to placed mode with the grade-change
    /// animation.
    /// </summary>
    public void callBack_LeagueRankingRewardRes(LMSC_LeagueRankingRewardRes __res)
    {
        if (__res == null)
            return;

        if (__res.bResult == 0) // 정상처리
        {
            SetPlaced(_curInfo, true);
        }
    }

    /// <summary>
    /// Maps grades 1 to 5 to the sprite-name part, spelled the way the atlas names are spelled. Any
    /// other grade gives an empty string.
    /// </summary>
    string GetRankSpriteNameByGrade(int iGrade)
    {
        string returnRank = "";
        switch (iGrade)
        {
            case 1:
                returnRank = "newbie";
                break;
            case 2:
                returnRank = "Beginer";
                break;
            case 3:
                returnRank = "Amateur";
                break;
            case 4:
                returnRank = "Pro";
                break;
            case 5:
                returnRank = "Master";
                break;
            default:
                returnRank = "";
                break;
        }
        return returnRank;
    }
    /// <summary>
    /// Uses the same grade range but returns localized display names for the info text. Other
    /// grades give an empty string.
    /// </summary>
    string GetRankNameByGrade(int iGrade)
    {
        string returnRank = "";
        switch (iGrade)
        {
            case 1:
                returnRank = StringPack.GetString("STRING_LEAGUE_GROUP_NEWBIE");
                break;
            case 2:
                returnRank = StringPack.GetString("STRING_LEAGUE_GROUP_BEGINNER");
                break;
            case 3:
                returnRank = StringPack.GetString("STRING_LEAGUE_GROUP_AMATEUR");
                break;
            case 4:
                returnRank = StringPack.GetString("STRING_LEAGUE_GROUP_PRO");
                break;
            case 5:
                returnRank = StringPack.GetString("STRING_LEAGUE_GROUP_MASTER");
                break;
            default:
                returnRank = "";
                break;
        }
        return returnRank;
    }
}
