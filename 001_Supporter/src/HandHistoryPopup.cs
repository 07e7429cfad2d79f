/*
 * Shows one finished hand per page from HandHistoryData's fixed list, with arrow and page-dot
 * navigation. Clicks update _iPageIndex, set _eCreateArrow to a slide direction and call
 * DrawField. With no direction, the rows are rebuilt at once. Otherwise the old rows slide out
 * with iTween, OnPrevItemHided rebuilds them, and SetPosScrollViewItems slides the new rows in
 * from the opposite side, resets the direction and refreshes the navigation. Each page lists
 * run-it-twice boards first, then one row per remaining user, with the local user sorted to the
 * front.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HandHistoryPopup : PopupBase, IPopupOption_CloseOnCurtainClick, IPopupOption_CurtainAlphaClear_OnInGame
{
    /// <summary>
    /// Direction the old rows leave in. TO_LEFT (moving to a later page) sends them to x -400 and
    /// brings new rows in from +400; TO_RIGHT is the mirror image.
    /// </summary>
    private enum E_CreateArrow
    {
        NONE,       // 변화가 없을 때.
        TO_LEFT,
        TO_RIGHT,
    }

    [SerializeField]
    private UILabel _lblStageNo;
    [SerializeField]
    private UILabel _lblGameKindAndStakes;
    [SerializeField]
    private UILabel _lblPot;
    [SerializeField]
    private UIScrollView _scrollView;
    [SerializeField]
    private Transform _grid;
    [SerializeField]
    private itemHandHistory _refItemHandHistory;
    [SerializeField]
    private GameObject _goUpperCurtainActiveOnScrolling;
    [SerializeField]
    private GameObject _refItem_RunItTwice;

    [SerializeField]
    private GameObject _goBtnToLeft;
    [SerializeField]
    private GameObject _goBtnToRight;

    [SerializeField]
    private GameObject[] _arrGoBtnPage;
    [SerializeField]
    private GameObject _goPageGrid;

    private int _iPageIndex = 0;
    private int _iPageCount = 0;

    private E_CreateArrow _eCreateArrow = E_CreateArrow.NONE;

    /// <summary>
    /// Vertical spacing between user rows; each row sits this far below the previous one.
    /// </summary>
    private const float Height_Default_ItemCell = 126f;

    public void StartGame() { }

    /// <summary>
    /// Example: with 3 pages on index 0, the left arrow is hidden, the right arrow is shown and
    /// dots 0-2 are visible with dot 0 pressed. Pages beyond the _arrGoBtnPage entries get no dot.
    /// Reposition lays out the dots again after their visibility changes.
    /// </summary>
    private void RefreshButtonVisible()
    {
        if (0 != _iPageIndex) _goBtnToLeft.SetActive(true);
        else _goBtnToLeft.SetActive(false);

        if (_iPageIndex < _iPageCount - 1) _goBtnToRight.SetActive(true);
        else _goBtnToRight.SetActive(false);

        for (int i = 0; i < _arrGoBtnPage.Length; i++)
        {
            if (_iPageCount > i)
            {
                _arrGoBtnPage[i].SetActive(true);
                if (_iPageIndex == i)
                {
                    _arrGoBtnPage[i].GetComponent<UISprite>().spriteName = "Lobby_navi_pressed";
                }
                else
                {
                    _arrGoBtnPage[i].GetComponent<UISprite>().spriteName = "Lobby_navi_disabled";
                }
            }
            else
            {
                _arrGoBtnPage[i].SetActive(false);
            }
        }

        _goPageGrid.GetComponent<UIGrid>().Reposition();
    }

    public void OnClick_ToLeft()
    {
        // Arrows are locked for the transition. SetButtonUnlock, run from the first new row's
        // slide-in tween, enables them again.
        SetButtonLock();

        _iPageIndex--;
        // The clamp keeps the index in range at the first page, but the slide animation still
        // plays.
        _iPageIndex = Mathf.Clamp(_iPageIndex, 0, _iPageCount - 1);
        _eCreateArrow = E_CreateArrow.TO_RIGHT;

        DrawField();
    }

    public void OnClick_ToRight()
    {
        SetButtonLock();

        _iPageIndex++;
        _iPageIndex = Mathf.Clamp(_iPageIndex, 0, _iPageCount - 1);
        _eCreateArrow = E_CreateArrow.TO_LEFT;

        DrawField();
    }

    public void OnClick_Page(GameObject __go)
    {
        // Page-dot GameObjects must be named with their zero-based page number, because
        // Convert.ToInt32 throws on any other name. Clicking the current page sets NONE and
        // redraws instantly.
        int iPage = System.Convert.ToInt32(__go.name);

        if (_iPageIndex > iPage) _eCreateArrow = E_CreateArrow.TO_RIGHT;
        else if (_iPageIndex < iPage) _eCreateArrow = E_CreateArrow.TO_LEFT;
        else _eCreateArrow = E_CreateArrow.NONE;

        _iPageIndex = iPage;

        DrawField();
    }

    protected override void Start()
    {
        base.Start();

        // Draws the first page before subscribing to drag events; OnDestroy removes the same
        // handlers.
        DrawField();

        _scrollView.onDragStarted += OnScrollDragStarted;
        _scrollView.onDragFinished += OnScrollDragFinished;
    }

    protected override void OnDestroy()
    {
        _scrollView.onDragStarted -= OnScrollDragStarted;
        _scrollView.onDragFinished -= OnScrollDragFinished;

        base.OnDestroy();
    }

    public void DrawField()
    {
        // Only the entry at index 0 is checked. When it is missing or unparsed, the rows are
        // cleared and the labels and page count keep their previous values.
        if (HandHistoryData.fixedHandHistoryData == null || !HandHistoryData.fixedHandHistoryData.isDataParseCompleted)
        {
            ClearScrollViewItems_Immediate();
            return;
        }
        _iPageCount = HandHistoryData.GetFixedHandHistoryCount();

        if (_eCreateArrow == E_CreateArrow.NONE)
        {
            ClearScrollViewItems_Immediate();
            DrawCommonUI();
            DrawSlots();
            SetPosScrollViewItems();
        }
        else
        {
            ClearScrollVIewItems_OnActionEnded();
        }
    }

    /// <summary>
    /// All tweens last 0.3 s, and only the last child's tween carries the oncomplete.
    /// OnPrevItemHided therefore runs once, after every old row has moved out.
    /// </summary>
    private void ClearScrollVIewItems_OnActionEnded()
    {
        SetButtonLock();

        for (int i = 0; i < _grid.childCount; i++)
        {
            GameObject go = _grid.GetChild(i).gameObject;
            if (_grid.childCount - 1 == i)
            {
                iTween.MoveTo(go, iTween.Hash(
                "x", (_eCreateArrow == E_CreateArrow.TO_LEFT) ? -400f : 400f,
                "time", 300f * 0.001f,
                "easeType", iTween.EaseType.easeInOutCirc,
                "isLocal", true,
                "Space", Space.Self,
                "oncompletetarget", this.gameObject,
                "oncomplete", "OnPrevItemHided"
                ));
            }
            else
            {
                iTween.MoveTo(go, iTween.Hash(
                "x", (_eCreateArrow == E_CreateArrow.TO_LEFT) ? -400f : 400f,
                "time", 300f * 0.001f,
                "easeType", iTween.EaseType.easeInOutCirc,
                "isLocal", true,
                "Space", Space.Self
                ));
            }
        }
    }

    private void SetButtonUnlock()
    {
        _goBtnToLeft.GetComponent<UIButton>().enabled = true;
        _goBtnToRight.GetComponent<UIButton>().enabled = true;
    }

    private void SetButtonLock()
    {
        _goBtnToLeft.GetComponent<UIButton>().enabled = false;
        _goBtnToRight.GetComponent<UIButton>().enabled = false;
    }

    /// <summary>
    /// Invoked by name through the iTween oncomplete, so the method name must match the string.
    /// DetachChildren empties the grid in this frame, while Destroy waits for frame end, so the
    /// steps below count and move only the new rows.
    /// </summary>
    private void OnPrevItemHided()
    {
        NGUITools.DestroyChildren(_grid.transform);
        _grid.DetachChildren();

        DrawCommonUI();
        DrawSlots();
        SetPosScrollViewItems();
    }

    /// <summary>
    /// Object.Destroy takes effect at frame end, so the old rows remain children until then. This
    /// does no harm on the NONE path, where SetPosScrollViewItems doesn't move children.
    /// </summary>
    private void ClearScrollViewItems_Immediate()
    {
        for (int i = 0; i < _grid.childCount; i++)
        {
            GameObject go = _grid.GetChild(i).gameObject;
            GameObject.Destroy(go);
        }
    }
    private void DrawCommonUI()
    {
        string strStageNo;
        // A stage number of 0 shows the generic title; any other value is formatted into the
        // numbered title.
        if (HandHistoryData.GetFixedHandHIstoryData(_iPageIndex).dwStageNo == 0)
        {
            strStageNo = StringPack.GetString("STRING_POPUP_HANDHISTORY_TITLE");
        }
        else
        {
            strStageNo = string.Format(StringPack.GetString("STRING_POPUP_HANDHISTORY_NUMBER"), HandHistoryData.GetFixedHandHIstoryData(_iPageIndex).dwStageNo);
        }
        _lblStageNo.text = strStageNo;

        string strGame = GameManager.Instance.GetStringOfGameKind(HandHistoryData.GetFixedHandHIstoryData(_iPageIndex).bSINo);
        long lSBlind = HandHistoryData.GetFixedHandHIstoryData(_iPageIndex).lSBlind;
        long lBBlind = HandHistoryData.GetFixedHandHIstoryData(_iPageIndex).lBBlind;
        GameManager.Instance.ToStringMoney(HandHistoryData.GetFixedHandHIstoryData(_iPageIndex).lSBlind, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
        GameManager.Instance.ToStringMoney(HandHistoryData.GetFixedHandHIstoryData(_iPageIndex).lBBlind, Define.eMoneyType.MONEY_DEFAULT, true, false, true);

        // The tournament check uses the game of the active server, not the stored hand's bSINo.
        // Tournament stakes use MONEY_TOURNA; all others use HandHistoryData.eMoneyType, as does
        // the pot.
        if (true == Define.BITGAMETOURNA(GameManager.Instance.FindGameInfo(GameManager.Instance.ActiveServerID)._SINo))
        {
            _lblGameKindAndStakes.text = string.Format("{0} {1} / {2}", strGame,
                GameManager.Instance.ToStringMoney(lSBlind, Define.eMoneyType.MONEY_TOURNA, true, false, true),
                GameManager.Instance.ToStringMoney(lBBlind, Define.eMoneyType.MONEY_TOURNA, true, false, true));
        }
        else
        {
            _lblGameKindAndStakes.text = string.Format("{0} {1} / {2}", strGame,
                GameManager.Instance.ToStringMoney(lSBlind, HandHistoryData.eMoneyType, true, false, true),
                GameManager.Instance.ToStringMoney(lBBlind, HandHistoryData.eMoneyType, true, false, true));
        }


        string TotalPot = StringPack.GetString("GAME_POT");
        TotalPot += GameManager.Instance.ToStringMoney(HandHistoryData.GetFixedHandHIstoryData(_iPageIndex).lTotalPot,
            HandHistoryData.eMoneyType, true, false, true);

        _lblPot.text = TotalPot;
    }

    private void DrawSlots()
    {
        int iUserCount = HandHistoryData.GetFixedHandHIstoryData(_iPageIndex).arrHistoryUserInfo.Length;

        List<HandHistoryUserInfo> lstUsers_Original = new List<HandHistoryUserInfo>();
        lstUsers_Original.AddRange(HandHistoryData.GetFixedHandHIstoryData(_iPageIndex).arrHistoryUserInfo);

        List<HandHistoryUserInfo> lstUsers_Running = null;

        // Walks backwards so RemoveAt doesn't shift entries not yet visited. Users with empty
        // names are dropped. Users whose Get_Result(true) is neither NONE nor FOLD are collected
        // in reverse array order for the run-it-twice boards.
        for (int i = iUserCount - 1; i >= 0; i--)
        {
            if (lstUsers_Original[i].strName.Equals(string.Empty)) lstUsers_Original.RemoveAt(i);
            else if (HandHistoryUserInfo.E_Result.NONE != lstUsers_Original[i].Get_Result(true) &&
                HandHistoryUserInfo.E_Result.FOLD != lstUsers_Original[i].Get_Result(true))

            {
                if (null == lstUsers_Running) lstUsers_Running = new List<HandHistoryUserInfo>();
                lstUsers_Running.Add(lstUsers_Original[i]);
            }
        }

        iUserCount = lstUsers_Original.Count;
        bool isMe = false;
        int iMeIndex = 0;
        for (; iMeIndex < iUserCount; iMeIndex++)
        {
            if(lstUsers_Original[iMeIndex].IsMe)
            {
                isMe = true;
                break;
            }
        }

        // The local user is taken out before sorting and put back at index 0, so they always lead
        // no matter how they would sort.
        HandHistoryUserInfo user_me = null;
        if (isMe)
        {
            user_me = lstUsers_Original[iMeIndex];
            lstUsers_Original.Remove(user_me);
        }

        Sort_Users(lstUsers_Original);

        if (isMe)
        {
            lstUsers_Original.Insert(0, user_me);
        }
        // Writes the filtered, reordered list back into the stored hand, so later draws of this
        // page start from this order.
        HandHistoryData.GetFixedHandHIstoryData(_iPageIndex).arrHistoryUserInfo = lstUsers_Original.ToArray();

        // Boards occupy the top. The returned offset is where user rows begin, or 0 when there are
        // no boards.
        float fTransY = Make_RunItTwice(lstUsers_Running);

        iUserCount = lstUsers_Original.Count;
        for (int i = 0; i < iUserCount; i++)
        {
            HandHistoryGameInfo handInfo = HandHistoryData.GetFixedHandHIstoryData(_iPageIndex);
            HandHistoryUserInfo userInfo = handInfo.arrHistoryUserInfo[i];
            // Only named users whose Get_Result(false) isn't NONE get a row. Users already on the
            // boards, matched by usn, are skipped. The item name is the user's index in the sorted
            // array.
            if (!string.IsNullOrEmpty(userInfo.strName) &&
                userInfo.Get_Result(false) != HandHistoryUserInfo.E_Result.NONE)
            {
                if (null != lstUsers_Running)
                {
                    var userFilter = lstUsers_Running.Find(user => user.usn == userInfo.usn);
                    if (null != userFilter)
                    {
                        continue;
                    }
                }

                itemHandHistory item = GameObject.Instantiate(_refItemHandHistory, _grid) as itemHandHistory;
                item.transform.SetParent(_grid);
                item.transform.localScale = Vector3.one;
                item.name = i.ToString();
                item.transform.localPosition = new Vector3(0, fTransY);

                item.DrawField(_iPageIndex, userInfo, handInfo.bSINo, HandHistoryData.eMoneyType, HandHistoryData.is4ColorDeck, false);

                // Example: with no boards, rows land at y 0, -126 and -252.
                fTransY -= Height_Default_ItemCell;
            }
        }
    }

    private void Sort_Users(List<HandHistoryUserInfo> __Users)
    {
        // Orders users ascending by the Get_Result(false) enum value, breaking ties by ascending
        // usn, and logs each comparison.
        __Users.Sort(delegate(HandHistoryUserInfo x, HandHistoryUserInfo y)
        {
            int iRet = x.Get_Result(false).CompareTo(y.Get_Result(false));
            if (iRet != 0)
            {
                Debug.Log(string.Format("[Kestin.HandHistoryLog]iComp:{0}, x.Result:{1}, y.Result:{2}", iRet, x.Get_Result(false), y.Get_Result(false)));
                Debug.Log(string.Format("[Kestin.HandHistoryLog]x usn:{0}, name:{1}, {2}", x.usn, x.strName, "[result Compare]x유저."));
                Debug.Log(string.Format("[Kestin.HandHistoryLog]y usn:{0}, name:{1}, {2}", y.usn, y.strName, "[result Compare]y유저."));
                return iRet;
            }
            Debug.Log(string.Format("[Kestin.HandHistoryLog]x usn:{0}, name:{1}, {2}", x.usn, x.strName, "[usn Compare]x유저."));
            Debug.Log(string.Format("[Kestin.HandHistoryLog]y usn:{0}, name:{1}, {2}", y.usn, y.strName, "[usn Compare]y유저."));
            return x.usn.CompareTo(y.usn);
        });
    }

    private float Make_RunItTwice(List<HandHistoryUserInfo> __Users)
    {
        if (null == __Users)
            return 0f;

        float fTransY = 0f;

        Transform ritBoard = null;
        for (int i = 0; i < __Users.Count; i++)
        {
            // Each board gets the index as its LINE value and receives the whole running list.
            ritBoard = GameObject.Instantiate(_refItem_RunItTwice, _grid).transform;
            ritBoard.SetParent(_grid);
            ritBoard.localScale = Vector3.one;
            ritBoard.name = "RIT Board 1";
            ritBoard.localPosition = new Vector3(0, fTransY);

            ritBoard.GetComponent<itemHandHistory_RunItTwice>().Set_Data((itemHandHistory_RunItTwice.LINE)(0 + i), _iPageIndex, __Users);

            // Full widget height between boards, with only half the last board's height plus 63
            // below it. Example: two boards of height 200 give -200, then -200 - (100 + 63) =
            // -363.
            if (__Users.Count - 1 == i)
            {
                fTransY -= (ritBoard.GetComponent<UIWidget>().height * 0.5f + 63f);
            }
            else
            {
                fTransY -= ritBoard.GetComponent<UIWidget>().height;
            }
        }

        return fTransY;
    }

    private void SetPosScrollViewItems()
    {
        // Scrolls back to the top before the new rows are placed.
        _scrollView.ResetPosition();
        _scrollView.panel.clipOffset = Vector2.zero;

        if (_eCreateArrow != E_CreateArrow.NONE)
        {
            switch (_eCreateArrow)
            {
                case E_CreateArrow.TO_LEFT:
                case E_CreateArrow.TO_RIGHT:
                    for (int i = 0; i < _grid.childCount; i++)
                    {
                        Transform tf = _grid.GetChild(i);
                        // Shifts each new row 400 to the side it arrives from: +400 for TO_LEFT,
                        // -400 for TO_RIGHT.
                        tf.localPosition = new Vector3(tf.localPosition.x + ((_eCreateArrow == E_CreateArrow.TO_LEFT) ? 400f : -400f), tf.localPosition.y, tf.localPosition.z);
                    }

                    for (int i = 0; i < _grid.childCount; i++)
                    {
                        GameObject go = _grid.GetChild(i).gameObject;

                        // Row i slides to x 0 over i × 0.1 s, so lower rows arrive later. Row 0
                        // has zero duration and triggers SetButtonUnlock, so the arrows re-enable
                        // without waiting for the rest.
                        if (i == 0)
                        {
                            iTween.MoveTo(go, iTween.Hash(
                            "x", 0f,
                            "time", i * 0.1f,
                            "easeType", iTween.EaseType.easeInOutCirc,
                            "isLocal", true,
                            "Space", Space.Self,
                            "oncompletetarget", this.gameObject,
                            "oncomplete", "SetButtonUnlock"
                            ));
                        }
                        else
                        {
                            iTween.MoveTo(go, iTween.Hash(
                            "x", 0f,
                            "time", i * 0.1f,
                            "easeType", iTween.EaseType.easeInOutCirc,
                            "isLocal", true,
                            "Space", Space.Self
                            ));
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        // Resetting the direction makes any later DrawField without a click redraw instantly.
        _eCreateArrow = E_CreateArrow.NONE;

        RefreshButtonVisible();
    }

    /// <summary>
    /// The upper curtain is shown only while the list is being dragged.
    /// </summary>
    private void OnScrollDragStarted()
    {
        _goUpperCurtainActiveOnScrolling.SetActive(true);
    }

    private void OnScrollDragFinished()
    {
        _goUpperCurtainActiveOnScrolling.SetActive(false);
    }
}
