/*
 * Shows a player's tournament break-time summary: a behaviour radar, a grid of counts, current
 * rank with its prize, and the best hand with its cards. Init must run first. It caches the
 * transform, fills any serialized arrays left empty by looking up children by path, wires the two
 * help icons and hides the panel. InitDetail blanks the changing values. UpdateDetail reads the
 * break-time info from GameManager, shows the panel and redraws radar, counts and best hand. The
 * rank and prize column is refreshed separately, whenever an entrants-info notice arrives.
 */
using UnityEngine;

public class Tourna_UserInfo : MonoBehaviour
{

    /// <summary>
    /// Set only by Init; OnOffTourna_UserInfo uses it, so showing or hiding the panel, including
    /// through UpdateDetail, needs Init first.
    /// </summary>
    private Transform myTF;
    /// <summary>
    /// Nine labels, by index as RefreshCenterCount fills them: 0 chip count, 1 biggest chip count,
    /// 2 rebuys, 3 re-entries, 4 add-ons, 5 hands played, 6 win rate, 7 raise rate, 8 fold rate.
    /// </summary>
    public UILabel[] _ArrCenterLabels;
    /// <summary>
    /// Two labels: index 0 holds the rank text and index 1 the prize for that rank.
    /// </summary>
    public UILabel[] _ArrRightLabels;
    public UISprite _sprBestHand;
    public UISprite[] _sprCards;

    public GameObject _refProfileRadarGraph;
    public Transform _Root_RadarGraph;
    /// <summary>
    /// Created by CreateProfileRadar from _refProfileRadarGraph under _Root_RadarGraph unless
    /// already assigned in the inspector.
    /// </summary>
    public ProfileRadar _ProfileRadar;

    private void Awake()
    {
        // Subscribes for the object's whole life to the observer instance obtained with -999;
        // OnDestroy detaches the same handler so the shared observer keeps no reference to a
        // destroyed object.
        ClassSingletonInDictionary<ObserverParam_LMSC_TLEntrantsInfo>.Instance(-999).Attach(OnResLMSC_TLEntrantsInfo);
    }

    private void OnDestroy()
    {
        ClassSingletonInDictionary<ObserverParam_LMSC_TLEntrantsInfo>.Instance(-999).Detach(OnResLMSC_TLEntrantsInfo);
    }

    private void OnResLMSC_TLEntrantsInfo(LMSC_TLEntrantsInfo _param)
    {
        // The notice's content is not read; it only triggers a rank and prize refresh from the
        // stored data.
        RefreshRightCount();
    }

    private void CreateProfileRadar()
    {
        // Instantiates only once, so later UpdateDetail calls reuse the same radar.
        if (null == _ProfileRadar)
        {
            GameObject go = Instantiate(_refProfileRadarGraph);
            go.transform.parent = _Root_RadarGraph;

            _ProfileRadar = go.GetComponent<ProfileRadar>();
        }
    }

    public void Init()
    {
        if (null == myTF) myTF = this.transform;

        myTF.localPosition = Vector3.zero;
        myTF.localScale = Vector3.one;

        // Inspector-assigned arrays are kept; the lookup runs only for a null or empty array.
        // Paths are numbered from 01 with two digits, e.g. index 0 finds
        // Center/lbl_Counts/lbl_Count01 and index 8 finds lbl_Count09, and each path must exist
        // under this transform.
        if (null == _ArrCenterLabels || _ArrCenterLabels.Length == 0)
        {
            _ArrCenterLabels = new UILabel[9];
            for (int i = 0; i < _ArrCenterLabels.Length; i++)
            {
                string centerName = string.Format("{0}{1}", "Center/lbl_Counts/lbl_Count", (i + 1).ToString("00"));
                _ArrCenterLabels[i] = myTF.Find(centerName).GetComponent<UILabel>();
            }
        }

        if (null == _ArrRightLabels || _ArrRightLabels.Length == 0)
        {
            _ArrRightLabels = new UILabel[2];
            for (int i = 0; i < _ArrRightLabels.Length; i++)
            {
                string centerName = string.Format("{0}{1}", "Right/lbl_Counts/lbl_Count", (i + 1).ToString("00"));
                _ArrRightLabels[i] = myTF.Find(centerName).GetComponent<UILabel>();
            }
        }

        if (null == _sprBestHand)
        {
            Util.SafeFindComponent<UISprite>(ref _sprBestHand, myTF, "Right/Group_Best/spr_BestHand_Bg");
        }

        // Card paths use unpadded indices 0 to 4, unlike the label paths, e.g.
        // Right/Group_Best/spr_BestHand_Card_0.
        if (null == _sprCards || _sprCards.Length == 0)
        {
            _sprCards = new UISprite[5];
            for (int i = 0; i < _sprCards.Length; i++)
            {
                string cardsPath = string.Format("{0}{1}", "Right/Group_Best/spr_BestHand_Card_", i.ToString());
                Util.SafeFindComponent<UISprite>(ref _sprCards[i], myTF, cardsPath);
            }
        }

        // Both help icons need a UIEventListener; each click opens its own tooltip.
        myTF.Find("Left/Spr_Help").GetComponent<UIEventListener>().onClick = OnClickHelpRadar;
        myTF.Find("Right/Spr_Help").GetComponent<UIEventListener>().onClick = OnClickHelpBestHand;

        // Ends hidden; if the object was active, OnOffTourna_UserInfo also sends the view-change
        // request.
        OnOffTourna_UserInfo(false);
    }

    public void InitDetail()
    {
        // Blanks the changing values before any break-time data is shown.
        InitCenterCount();
        InitRightCount();
        InitBestHands();

    }

    public void UpdateDetail()
    {
        MPSC_BreakTimeUIInfoRes sumupInfo = GameManager.Instance.GetBreakTimeUIInfo();
        // Without break-time info nothing changes, and the panel keeps its current visibility.
        if (null == sumupInfo) return;

        OnOffTourna_UserInfo(true);

        CreateProfileRadar();

        // The four action counts share one total, so the four radar rates add up to at most 100.
        float totalCount = (float)(sumupInfo.dwTourRaiseCount +
            sumupInfo.dwTourCallCount +
            sumupInfo.dwTourFoldCount +
            sumupInfo.dwTourCheckCount);

        // Example: raise 3, call 5, fold 2 and check 0 give a total of 10 and rates 30, 50, 20 and
        // 0. The cast to byte truncates, so 1 of 3 becomes 33.
        byte rate_Raise = (byte)(((float)sumupInfo.dwTourRaiseCount / totalCount) * 100);
        byte rate_Call = (byte)(((float)sumupInfo.dwTourCallCount / totalCount) * 100);
        byte rate_Fold = (byte)(((float)sumupInfo.dwTourFoldCount / totalCount) * 100);
        byte rate_Check = (byte)(((float)sumupInfo.dwTourCheckCount / totalCount) * 100);

        // The radar takes the rates in raise, call, fold, check order, then its display values,
        // then starts its animation.
        _ProfileRadar.InitData(rate_Raise, rate_Call, rate_Fold, rate_Check);

        _ProfileRadar.UpdateProfileRadar(0.0f, 0.0f, 1.5f, 163, 0);
        _ProfileRadar.StartDirRadar();

        // Rank and prize are not refreshed here; they follow the entrants-info notice.
        RefreshCenterCount();
        RefreshBestHands();
    }

    public void InitCenterCount()
    {
        // Starts at index 2, so the chip count and biggest chip count labels keep their previous
        // text.
        for (int i = 2; i < _ArrCenterLabels.Length; i++)
        {
            _ArrCenterLabels[i].text = "";
        }
    }

    public void RefreshCenterCount()
    {
        MPSC_BreakTimeUIInfoRes sumupInfo = GameManager.Instance.GetBreakTimeUIInfo();
        if (sumupInfo != null) {
            float totalCount = (float)(sumupInfo.dwTourRaiseCount + 
                sumupInfo.dwTourCallCount + 
                sumupInfo.dwTourFoldCount + 
                sumupInfo.dwTourCheckCount);
            
            //ChipCount
            _ArrCenterLabels[0].text = sumupInfo.n64FirstPlayerChip.ToString();
            //BiggestChipCount
            _ArrCenterLabels[1].text = sumupInfo.n64MyBiggestChip.ToString();
            //AddonCount

            //계산
            int nMaxAddOn = ClassSingleton<TournamentController>.Instance.Data.GetTournaInfoAddonCount(GameManager.Instance.ActiveServerID);
            int nMaxRebuy = ClassSingleton<TournamentController>.Instance.Data.GetTournaInfoRebuyCount(GameManager.Instance.ActiveServerID);
            int nMaxReEntry = ClassSingleton<TournamentController>.Instance.Data.GetTournaInfoReEntryCount(GameManager.Instance.ActiveServerID);

            int nCurAddOn = sumupInfo.wAddonCount;
            int nCurRebuy = sumupInfo.wRebuyCount;
            byte nCurReEntry = sumupInfo.bReEntryCount;

            // A limit of 255 is shown as unlimited. For example, 2 rebuys with limit 255 show 2/∞,
            // and with limit 3 show 2/3. Add-ons have no such case and always show current/max.
            if (nMaxRebuy == 255)
            { _ArrCenterLabels[2].text = string.Format("{0}/∞", nCurRebuy); }
            else
            { _ArrCenterLabels[2].text = string.Format("{0}/{1}", nCurRebuy, nMaxRebuy); }

            if (nMaxReEntry == 255)
            { _ArrCenterLabels[3].text = string.Format("{0}/∞", nCurReEntry); }
            else
            { _ArrCenterLabels[3].text = string.Format("{0}/{1}", nCurReEntry, nMaxReEntry); }

            _ArrCenterLabels[4].text = string.Format("{0}/{1}", nCurAddOn, nMaxAddOn);

            //Hand
            _ArrCenterLabels[5].text = sumupInfo.dwTotalHandCount.ToString();

            //Win
            float winRate = (sumupInfo.dwTotalHandCount > 0) ? ((float)sumupInfo.dwWinHandCount / (float)sumupInfo.dwTotalHandCount) * 100 : 0;
            // The win rate is 0 when no hands were played. Otherwise F0 rounds, e.g. 2 wins of 3
            // hands gives 66.67 and shows 67%, while raise and fold below truncate through the
            // byte cast.
            _ArrCenterLabels[6].text = string.Format("{0:F0}%", winRate);

            //Raise
            byte rate_Raise = (byte)(((float)sumupInfo.dwTourRaiseCount / totalCount) * 100);
            _ArrCenterLabels[7].text = string.Format("{0}%", rate_Raise);
            
            //Fold
            byte rate_Fold = (byte)(((float)sumupInfo.dwTourFoldCount / totalCount) * 100);
            _ArrCenterLabels[8].text = string.Format("{0}%", rate_Fold);
                        
        }
    }


    private void InitRightCount()
    {
        _ArrRightLabels[0].text = "";
        _ArrRightLabels[1].text = "";
    }

    public void RefreshRightCount()
    {//전체 랭킹 + 상금 비율 지표용
        // Stays 0 when no semi info is stored, and rank 0 makes the prize show 0 below.
        int myRank = 0;

        //내 랭킹 찾기
        MPSC_SemiInfo tempData = DataHelperMultiple.Instance().Find<MPSC_SemiInfo>();
        if (tempData != null)
        {
            myRank = tempData.wRank;
            // English shows the rank through GetOrdinalSuffix; other languages put it into a
            // localized format string.
            if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
            {
                _ArrRightLabels[0].text = GameManager.Instance.GetOrdinalSuffix(myRank);
            }
            else
            {
                _ArrRightLabels[0].text = string.Format(StringPack.GetString("STRING_DETAILINFO_RANK_OTHER"), myRank);
            }

        }
        else
            _ArrRightLabels[0].text = myRank.ToString();

        // Without entrants info or a known rank, no prize lookup is made.
        if( DataHelperMultiple.Instance().Find<LMSC_TLEntrantsInfo>() == null || myRank == 0)
        {
            _ArrRightLabels[1].text = "0";
            return;
        }

        //상금 뿌려준다.
        FPF_PrizeTable tableData = ClassSingleton<TournamentController>.Instance.Data.GetPrizeList(GameManager.Instance.ActiveServerID).Find(temp => temp.nRank == myRank);

        // A bGold of 0 formats the prize as chips; any other value formats it as gold.
        Define.eMoneyType money_type = ClassSingleton<TournamentController>.Instance.Data.FindTournaInfoByServerID(GameManager.Instance.ActiveServerID).t_tour_info.bGold == 0 ? Define.eMoneyType.MONEY_CHIP : Define.eMoneyType.MONEY_GOLD;
        // The prize is the first row whose nRank equals the player's rank; if no row matches, 0 is
        // shown.
        if (tableData != null)
        {
            _ArrRightLabels[1].text = GameManager.Instance.ToStringMoney_FullExp(tableData.lPrize, money_type, false);
        }
        else
            _ArrRightLabels[1].text = "0";
    }

    public void InitBestHands()
    {
        // Resets only the best-hand background to the basic sprite; the card sprites keep whatever
        // they showed.
        if( null != _sprBestHand && null != _sprBestHand )
            {
            _sprBestHand.spriteName = "Profile_besthand_basic";
        }
    }

    public void RefreshBestHands()
    {
        BestHandCached bestHands = GameManager.Instance.GetdBestHandCached();
        if (bestHands != null)
        {
            if (null != _sprBestHand)
            {
                _sprBestHand.spriteName = GetBestHandSpriteName(bestHands.dwHand);
            }

            // Each cached card goes to the card sprite with the same index, and only while the
            // sprite array has entries.
            for (int i = 0; i < bestHands.listHands.Count; i++)
            {
                if (_sprCards.Length == 0) continue;
                _sprCards[i].spriteName = GameManager.Instance.GetCardFileName(bestHands.listHands[i]);
            }

        }
        else
        {
            // With no cached best hand, the background falls back to the basic sprite and the card
            // sprites stay unchanged.
            if (null != _sprBestHand)
            { 
                _sprBestHand.spriteName = "Profile_besthand_basic";
            }
        }
    }

    /// <summary>
    /// Maps a hand value to its sprite by exact match on the single values 8 to 2048. Any other
    /// value, including 0 or a combination of them, gives the high-card sprite.
    /// </summary>
    string GetBestHandSpriteName(uint bestHand)
    {
        string fileName;

        switch (bestHand)
        {
            case 2048:
                fileName = "Profile_besthand_royalflush"; break;
            case 1024:
                fileName = "Profile_besthand_straightflush"; break;
            case 512:
                fileName = "Profile_besthand_fourofakind"; break;
            case 256:
                fileName = "Profile_besthand_fullhouse"; break;
            case 128:
                fileName = "Profile_besthand_flush"; break;
            case 64:
                fileName = "Profile_besthand_straight"; break;
            case 32:
                fileName = "Profile_besthand_threeofakind"; break;
            case 16:
                fileName = "Profile_besthand_twopair"; break;
            case 8:
                fileName = "Profile_besthand_onepair"; break;
            default:
                fileName = "Profile_besthand_highcard"; break;
        }

        return fileName;
    }

    public void OnOffTourna_UserInfo(bool b)
    {
        //ToolTip
        Singleton<ToolTip>.Instance.Close();

        // Any open tooltip is closed both when showing and when hiding. The view-change request is
        // sent only on a change from visible to hidden, not when already hidden or when showing.
        if (this.gameObject.activeSelf && !b)
            SendPacketManager.Send_LMSC_TLViewChangeReq(LobbyManager.Instance.iTournaRoomNo, 0);

        myTF.gameObject.SetActive(b);
    }

    public void OnClickHelpRadar(GameObject obj)
    {
        string strTitle;
        string strContent;

        strTitle = StringPack.GetString("STRING_PLAYER_TYPE_TOOLTIPTITLE");
        strContent = StringPack.GetString("STRING_BREAKTIME_RECORD_TOOLTIP");

        // Anchored at the clicked icon with a top-left pivot and a 320 by 200 size, whereas the
        // best-hand tooltip uses a top-right pivot and 340 width.
        Singleton<ToolTip>.Instance.Open(
            obj.transform,
            new Vector2(320f, 200f),
            strTitle,
            strContent,
            UIWidget.Pivot.TopLeft, true, "PopUp");
    }


    public void OnClickHelpBestHand(GameObject obj)
    {
        string strTitle;
        string strContent;

        strTitle = StringPack.GetString("STRING_BREAKTIME_RECORD_HIGHHANDTIP2");
        strContent = StringPack.GetString("STRING_BREAKTIME_RECORD_HIGHHANDTIP");

        Singleton<ToolTip>.Instance.Open(
            obj.transform,
            new Vector2(340f, 200f),
            strTitle,
            strContent,
            UIWidget.Pivot.TopRight, true, "PopUp");
    }
}
