/*
 * Shows the player's league standing as an in-game icon and, on tap, an animated popup listing up
 * to five ranking rows around the player. Ranking data arrives through UpdateLeagueUI, which is
 * attached to the league observer while the object is enabled; Start and each icon tap ask the
 * observer to request the list. The popup is instantiated on first use by InitRankingPopup. One
 * AnimationState field gates taps so the open and close sequences do not overlap: None, OpenIcon,
 * OpenEffect, OpenList and Open on the way in, then CloseEffect, CloseList, CloseIcon and back to
 * None. A once-per-second coroutine keeps the remaining-time label current.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeagueRankingGameUI : MonoBehaviour
{
    private const string ANI_OPEN = "Ani_Ranking_ingame_open";
    private const string ANI_EFFECT = "Ani_Ranking_ingame";

    [Header("League Icon")]
    [SerializeField]
    private GameObject _objIcon;

    /// <summary>
    /// Shown while RankingStatus is 1 and swapped with _objReckoning for any other status.
    /// </summary>
    [SerializeField]
    private GameObject _objNormal;
    //순위 80사용자 특별 정산중 이미지
    [SerializeField]
    private GameObject _objReckoning;
    
    [SerializeField]
    private UISprite _sprIcon_League;
    [SerializeField]
    private UISprite _sprIcon_Trophy;
    [SerializeField]
    private UISprite _sprIcon_Close;
    [SerializeField]
    private UILabel _lblIcon_Rank;
    [SerializeField]
    private UILabel _lblIcon_Rank_th;
    [SerializeField]
    private GameObject _objIcon_0pts;
    [SerializeField]
    private UILabel _lblIcon_WinPoint;

    [SerializeField]
    private Animation _aniIconOpen;
    [SerializeField]
    private Animation _aniIconEffect;

    /// <summary>
    /// Rank last drawn in the popup; 0 means nothing has been drawn yet, so the first update draws
    /// the list instead of refetching it.
    /// </summary>
    private int _iRank = 0;
    /// <summary>
    /// Gates input: icon taps act only at None and collider taps only at Open, while the open and
    /// close coroutines move it along.
    /// </summary>
    private AnimationState _state;

    [Header("League Popup")]
    [SerializeField]
    private GameObject _refLeagueRankingGamePopup;
    [SerializeField]
    private GameObject _objList;
    [SerializeField]
    private UISprite _sprList_League;
    [SerializeField]
    private UISprite _sprList_Trophy;
    [SerializeField]
    private UILabel _lblList_Prize;
    [SerializeField]
    private GameObject _objList_Time;
    [SerializeField]
    private UILabel _lblList_Time;

    [SerializeField]
    private List<itemLeagueRankingGameUI> _listItem;

    private System.DateTime _dtEndTime;
    private API_RankingList_Res _apiData;
    /// <summary>
    /// Starts at 1 so the icon can open the popup before the first update arrives; any other status
    /// makes OnClickIcon do nothing.
    /// </summary>
    private int _iRankingStatus = 1;

    private enum AnimationState
    {
        None,
        OpenIcon,
        OpenList,
        OpenEffect,
        Open,

        CloseEffect,
        CloseList,
        CloseIcon,
    }

    /// <summary>
    /// The countdown loop runs for the component's whole life, and the initial request lets the
    /// icon fill in without a tap.
    /// </summary>
    void Start()
    {
        StartCoroutine(nameof(IESecondTime));

        ClassSingleton<ObserverLeagueRanking>.Instance.OnApiRankListReq();
    }

    /// <summary>
    /// Ranking updates reach this object only while it is enabled; OnDisable detaches the same
    /// method.
    /// </summary>
    private void OnEnable()
    {
        ClassSingleton<ObserverLeagueRanking>.Instance.Attach(new ObserverLeagueRanking.IReceiver(UpdateLeagueUI));
    }

    private void OnDisable()
    {
        ClassSingleton<ObserverLeagueRanking>.Instance.Detach(new ObserverLeagueRanking.IReceiver(UpdateLeagueUI));
    }

    /// <summary>
    /// Wired to the popup's background collider in InitRankingPopup; it is ignored mid-animation,
    /// so a close cannot start while the popup is still opening.
    /// </summary>
    public void OnClickListPopupCollier()
    {
        if (_state == AnimationState.Open)
        {
            AniClosePopup();
        }
    }

    public void OnClickIcon()
    {
        if (_state != AnimationState.None)
            return;

        // The popup opens only while ranking is in normal status 1. It is created before the list
        // is activated, so its rows and time label exist by the time data arrives.
        if(_iRankingStatus == 1)
        {
            InitRankingPopup();

            if (null != _objList)
            {
                _objList.SetActive(true);

                AniOpenPopup();

                // Asks for fresh data for the list that has just been opened.
                ClassSingleton<ObserverLeagueRanking>.Instance.OnApiRankListReq();
            }
        }
    }

    private void OnApiRankListReq()
    {
        Debug.Log("LeagueRankingGameUI::OnApiRankListReq");
        ClassSingleton<ObserverLeagueRanking>.Instance.OnApiRankListReq();
    }

    /// <summary>
    /// The icon is refreshed on every update, and the popup only while it is active. If the status
    /// leaves 1 while the popup is open, the popup is closed first, and IEPopupClose switches on
    /// the reckoning image at its end when the status is 2.
    /// </summary>
    public void UpdateLeagueUI(LeagueRanking.RankingInfo data)
    {
        _apiData = data;
        _iRankingStatus = data.RankingStatus;
        if (data.RankingStatus == 1)
        {
            _objNormal.SetActive(true);
            _objReckoning.SetActive(false);
        }
        else if (null != _objList && _objList.activeSelf)
        {
            OnClickListPopupCollier();
        }
        else
        {
            _objNormal.SetActive(false);
            _objReckoning.SetActive(true);
        }

        _sprIcon_League.spriteName = LeagueRanking.StringName.LeagueGradeImageName(data.RankGrade);
        _sprIcon_Trophy.spriteName = LeagueRanking.StringName.LeagueTrophyImageName(data.RankGrade);

        // With no points yet, the rank number and ordinal are hidden and "-" stands in for the
        // point count.
        if (data.MyWinPoint <= 0)
        {
            _objIcon_0pts.SetActive(true);
            _lblIcon_Rank.gameObject.SetActive(false);
            _lblIcon_Rank_th.gameObject.SetActive(false);
            _lblIcon_WinPoint.text = string.Format(StringPack.GetString("STRING_LEAGUE_POINTS"), "-");
        }
        else
        {
            _objIcon_0pts.SetActive(false);
            _lblIcon_Rank.gameObject.SetActive(true);
            _lblIcon_Rank_th.gameObject.SetActive(true);
            _lblIcon_Rank.text = data.MyRanking.ToString();
            _lblIcon_Rank_th.text = GameManager.Instance.GetOrdinalSuffix(data.MyRanking);
            _lblIcon_WinPoint.text = string.Format(StringPack.GetString("STRING_LEAGUE_POINTS"), data.MyWinPoint);
        }



        // Everything below fills the popup, so it is skipped while the popup is absent or hidden.
        if (null == _objList || !_objList.activeSelf)
            return;

        // If the player's rank moved since the last draw, the list held now may be out of date.
        // The new rank is recorded, a new list is requested after 0.1 s, and this update draws
        // nothing. For example, drawn at rank 7 and an update saying 5: _iRank becomes 5 and the
        // redraw is left to a later update.
        if(_iRank != 0 &&  _iRank != data.MyRanking) //팝업 새로고침
        {
            _iRank = data.MyRanking;
            UnityThread.WaitAction(0.1f, OnApiRankListReq);
            return;
        }
        else
            _iRank = data.MyRanking;

        _sprList_League.spriteName = LeagueRanking.StringName.LeagueGradeImageName(data.RankGrade);
        _sprList_Trophy.spriteName = LeagueRanking.StringName.LeagueTrophyImageName(data.RankGrade);

        _lblList_Prize.text = GameManager.Instance.ToStringMoney_FullExp(data.n64TotalPrizeChips, Define.eMoneyType.MONEY_DEFAULT, false);

        // Builds the same countdown text as IESecondTime and writes it at once, so the label is
        // current without waiting for the next tick.
        _dtEndTime = data.dtEndDateUTC;
        System.TimeSpan serverTime = syviTia.Singleton<TimerManager>.Instance().RemainUTCTime(_dtEndTime);
        if (serverTime.TotalSeconds < 0)
        {
            serverTime = System.TimeSpan.Zero;
        }

        // Under a day the text reads hh:mm:ss, so 5 h 3 m 9 s gives 05:03:09; from 24 h up, the
        // localized format receives days, hours and minutes instead.
        string strTime = string.Empty;
        if (serverTime.TotalHours < 24)
        {
            strTime = StringPack.GetString("STRING_LEAGUE_REMAINING_TITLE");
            strTime += string.Format("{0:00}:{1:00}:{2:00}", serverTime.Hours, serverTime.Minutes, serverTime.Seconds); ;
        }
        else
        {
            strTime = StringPack.GetString("STRING_LEAGUE_REMAINING_TITLE");
            strTime += string.Format(StringPack.GetString("STRING_LEAGUE_REMAINING_TIME"), serverTime.Days, serverTime.Hours, serverTime.Minutes);
        }
        _lblList_Time.text = strTime;


        // Copies at most ListCount entries, bounded by the length of RankingList, and orders them
        // by ListRanking ascending.
        List<API_RankingList_Res.RankingInfo> _listRanking = new List<API_RankingList_Res.RankingInfo>();

        _listRanking.Clear();
        for (int i = 0; i < data.ListCount; i++)
        {
            if (data.RankingList.Length > i)
                _listRanking.Add(data.RankingList[i]);

            _listRanking.Sort((item1, item2) =>
            {
                return item1.ListRanking.CompareTo(item2.ListRanking);
            });
        }

        List<API_RankingList_Res.RankingInfo> dIST = new List<API_RankingList_Res.RankingInfo>();

        // Chooses a five-row window around the player. With ListCount 10, rank 1 or 2 takes
        // indices 0 to 4, rank 9 or 10 takes indices 5 to 9, and rank 6 takes GetRange(3, 5),
        // indices 3 to 7, which holds the player's row at index 5 when ranks run 1 to 10 in order.
        // Lists of five or fewer are shown whole.
        if(data.ListCount  > 5)
        {
            if(_apiData.MyRanking <= 2)
            {
                dIST = _listRanking.GetRange(0, 5);
            }
            else if (_apiData.MyRanking > data.ListCount - 2)
            {
                dIST = _listRanking.GetRange(data.ListCount - 5, 5);
            }
            else
            {
                dIST =_listRanking.GetRange(_apiData.MyRanking - 3, 5);
            }
        }
        else
        {
            dIST = _listRanking;
        }
        // With no row widgets there is nothing to fill.
        if (_listItem.Count <= 0)
        {
            return;
        }

        int iCnt = 0;
        // All rows are hidden first, so rows left over from a longer earlier window do not linger.
        _listItem.ForEach(item =>
        {
            item.gameObject.SetActive(false);
        });



        foreach (API_RankingList_Res.RankingInfo iter in dIST)
        {
            itemLeagueRankingGameUI.eCoverType eType = itemLeagueRankingGameUI.eCoverType.Normal;

            // The player's own row gets its cover style from GetConver and its win point from the
            // update, overriding the value in the list entry.
            if (iter.ListRanking == _apiData.MyRanking)
            {
                eType = LeagueRanking.Process.GetConver(_apiData.RankGrade, _apiData.MyRanking, _apiData.ListCount, _apiData.MyWinPoint);
                iter.ListWinPoint = _apiData.MyWinPoint;
            }
            // Entries beyond the number of row widgets are skipped.
            if (_listItem.Count > iCnt)
            {
                _listItem[iCnt].gameObject.SetActive(true);
                _listItem[iCnt].SetItem(iter, eType);
            }
            iCnt++;
        }
    }

    /// <summary>
    /// Creates the popup once as a child of this object, then finds the time label and row widgets
    /// inside it by fixed hierarchy paths. Rows are collected in child order by exact name,
    /// "itemLeagueRankingGameUI (0)", then "(1)" and so on. Each child is compared only with the
    /// next expected name, so a gap in the numbering stops collection at the gap. The collider
    /// click handler is registered on every call.
    /// </summary>
    private void InitRankingPopup()
    {
        if (null == _objList)
        {
            _objList = NGUITools.AddChild(this.gameObject, _refLeagueRankingGamePopup);

            _objList_Time = _objList.transform.Find("Anchor/Popup_Container/spr_bgTime").gameObject;

            if (null != _objList_Time)
            {
                _lblList_Time = _objList_Time.GetComponentInChildren<UILabel>();
            }
        }

        if(_listItem == null || _listItem.Count <= 0)
        {
            _listItem = new List<itemLeagueRankingGameUI>();

            if(null != _objList)
            {
                int iCnt = 0;
                GameObject goGrp = _objList.transform.Find("Anchor/Popup_Container/scrList/Grp_rankingList").gameObject;

                if (null != goGrp)
                {
                    string strName = string.Format("itemLeagueRankingGameUI ({0})", iCnt);
                    for (int i = 0; i < goGrp.transform.childCount; i++)
                    {
                        Transform tr = goGrp.transform.GetChild(i);

                        if (tr.name.Equals(strName))
                        {
                            _listItem.Add(tr.GetComponent<itemLeagueRankingGameUI>());
                            strName = string.Format("itemLeagueRankingGameUI ({0})", ++iCnt);
                        }
                    }
                }
            }
        }
        EventDelegate.Add(_objList.transform.Find("Collider").GetComponent<UIButton>().onClick, OnClickListPopupCollier);
    }


    /// <summary>
    /// Recomputes the time remaining until _dtEndTime once per second, clamped at zero. The label
    /// is written only after the popup has supplied one.
    /// </summary>
    private IEnumerator IESecondTime()
    {
        while (true)
        {
            System.TimeSpan serverTime = syviTia.Singleton<TimerManager>.Instance().RemainUTCTime(_dtEndTime);
            if (serverTime.TotalSeconds < 0)
            {
                serverTime = System.TimeSpan.Zero;
            }

            string strTime = string.Empty;
            if (serverTime.TotalHours < 24)
            {
                strTime = StringPack.GetString("STRING_LEAGUE_REMAINING_TITLE");
                strTime += string.Format("{0:00}:{1:00}:{2:00}", serverTime.Hours, serverTime.Minutes, serverTime.Seconds); ;
            }
            else
            {
                strTime = StringPack.GetString("STRING_LEAGUE_REMAINING_TITLE");
                strTime += string.Format(StringPack.GetString("STRING_LEAGUE_REMAINING_TIME"), serverTime.Days, serverTime.Hours, serverTime.Minutes);
            }

            if(null != _lblList_Time)
            {
                _lblList_Time.text = strTime;
            }

            yield return YieldCache.WaitForSeconds(1);
        }
    }

    /// <summary>
    /// The speed is reset to 1 because IEPopupClose leaves it at -1 to play in reverse.
    /// CompleteAniPopupOpen continues the sequence only while the state is still OpenIcon.
    /// </summary>
    public void AniOpenPopup()
    {
        _state = AnimationState.OpenIcon;
        _aniIconOpen[ANI_OPEN].speed = 1;
        _aniIconOpen.Play(ANI_OPEN);
    }


    /// <summary>
    /// Acts only in OpenIcon. The coroutine changes the state before its first yield, so repeated
    /// calls start the open sequence only once, and each start logs an in-app tracking event.
    /// </summary>
    public void CompleteAniPopupOpen()
    {
        if (_state == AnimationState.OpenIcon)
        {
            Debug.Log("LeagueRankingGAmeUI::CompleteAniPopupOpen");
            StartCoroutine("IEPopupOpen");

            TrackingManager.Instance.InAppEvent("ingame_league");
        }
    }

    /// <summary>
    /// Plays the effect, animates each visible row in order with 0.1 s between rows, then slides
    /// the time bar in below the last row.
    /// </summary>
    private IEnumerator IEPopupOpen()
    {
        _state = AnimationState.OpenEffect;
        _aniIconEffect.gameObject.SetActive(true);
        _aniIconEffect[ANI_EFFECT].speed = 1;
        _aniIconEffect.Play(ANI_EFFECT);

        _state = AnimationState.OpenList;

        int iActiveItemCnt = 0;

        WaitForSeconds wfs = YieldCache.WaitForSeconds(0.1f);
        foreach (itemLeagueRankingGameUI item in _listItem)
        {
            if (item.gameObject.activeSelf)
            {
                iActiveItemCnt++;
                item.OnAniOpen();
                yield return wfs;
            }
        }

        // The time bar's y is 152 minus 80 per visible row, so five rows give 152 - 400 = -248 and
        // three give -88. The bar slides from x -300 to 0 over 0.1 s.
        int iTop = 152;
        int iViewMargin = -80;
        int pos = iTop + (iViewMargin * iActiveItemCnt);
        TweenPosition tp = _objList_Time.GetComponent<TweenPosition>();
        tp.enabled = true;
        tp.from = new Vector3(-300.0f, pos, _objList_Time.transform.localPosition.z);
        tp.to = new Vector3(0.0f, pos, _objList_Time.transform.localPosition.z);
        tp.duration = 0.1f;

        yield return wfs;

        // Only from this point can a collider tap close the popup.
        _state = AnimationState.Open;
    }


    public void AniClosePopup()
    {
        StartCoroutine("IEPopupClose");
    }

    /// <summary>
    /// Reverses the opening: hides the effect, snaps the time bar back to x -300, closes rows from
    /// last to first 0.1 s apart, then plays the icon animation backwards and hides the popup.
    /// </summary>
    private IEnumerator IEPopupClose()
    {
        WaitForSeconds wfs = YieldCache.WaitForSeconds(0.1f);

        _state = AnimationState.CloseEffect;


        //리스트팝업
        _state = AnimationState.CloseList;

        _aniIconEffect.gameObject.SetActive(false);
        _objList_Time.transform.localPosition = new Vector3(-300.0f, _objList_Time.transform.localPosition.y, _objList_Time.transform.localPosition.z);

        yield return wfs;

        for (int i = _listItem.Count - 1; i >= 0; i--)
        {
            itemLeagueRankingGameUI item = _listItem[i];
            if (item.gameObject.activeSelf)
            {
                item.OnAniClose();
                yield return wfs;
            }
        }



        _state = AnimationState.CloseIcon;
        // Setting time to the clip length with speed -1 plays the open clip backwards from its
        // last frame.
        _aniIconOpen[ANI_OPEN].time = _aniIconOpen[ANI_OPEN].length;
        _aniIconOpen[ANI_OPEN].speed = -1;
        _aniIconOpen.Play(ANI_OPEN);
        _objList.SetActive(false);

        // Taps stay blocked for 1.5 s after the popup hides.
        yield return YieldCache.WaitForSeconds(1.5f);
        _state = AnimationState.None;

        // Applies the reckoning image that UpdateLeagueUI held back while the popup was open.
        if(_apiData.RankingStatus == 2)
        {
            _objNormal.SetActive(false);
            _objReckoning.SetActive(true);
        }
    }

    /// <summary>
    /// Drops the references to the popup and its rows.
    /// </summary>
    public void OnDestroy()
    {
        _objList = null;
        _objList_Time = null;
        _lblList_Time = null;

        if(_listItem != null) {
            _listItem.Clear();
            _listItem = null;
        }
    }
}
