using System;
using UnityEngine;

abstract public class ADUI_Wrapper_ScrollView<TScrollItem, TData> : ADUI_ScrollViewBase<TScrollItem, TData>
    where TScrollItem : ADUI_Wrapper_ScrollItem<TData>
    where TData : class
{
    [SerializeField]
    SuperScrollListWrapper _scrWrapper;

    [SerializeField]
    float _originLocalPosAxisValue;

    public override UIScrollView getScrollView()
    {
        return _scrWrapper.ScrollView;
    }

    /// <summary>
    /// Records the starting scroll view position on the scroll axis. Recentering below is offset
    /// from this value.
    /// </summary>
    void Awake()
    {
        if (getScrollView().movement == UIScrollView.Movement.Horizontal)
        {
            _originLocalPosAxisValue = getScrollView().transform.localPosition.x;
        }
        else
        {
            _originLocalPosAxisValue = getScrollView().transform.localPosition.y;
        }
    }

    /// <summary>
    /// ScrollView의 아이템들 생성
    /// </summary>
    public override void CreateScrollViewItems()
    {
        _isInitialized = false;
        _isHorizontalScroll = getScrollView().movement == UIScrollView.Movement.Horizontal;
        _eScrollViewStateCurrent = E_ScrollViewState.NONE;

        // 유니크 아이템 및 아이템 초기화 후 셋팅
        if (null != _trsUniqueItemParentTop)
        {
            // Pinned copies are optional in the wrapper, so a missing top parent skips both
            // cleanup and creation.
            if (_trsUniqueItemParentTop.childCount > 0)
            {
                NGUITools.DestroyChildren(_trsUniqueItemParentTop);
            }
            if (_trsUniqueItemParentBot.childCount > 0)
            {
                NGUITools.DestroyChildren(_trsUniqueItemParentBot);
            }
        }

        // A null list only logs a warning. An empty list returns quietly, before the wrapper is
        // given any list.
        _listTData = LoadTDataList();
        if (_listTData == null)
        {
            Debug.LogWarning(typeof(TData).Name + " list is null.");
            return;
        }
        else if (_listTData.Count == 0)
        {
            return;
        }

        _isInitialized = true;

        SetUniqueItemIndex();

        // Wrapper_ScrollView는 더미 유니크 아이템이 없을수도있으니 체크 하여 넣어줌
        if (null != _trsUniqueItemParentTop)
        {
            // 유니크 아이템 생성
            CreateDummyUniqueItem(_trsUniqueItemParentTop, ref _goUniqueItemTop);
            CreateDummyUniqueItem(_trsUniqueItemParentBot, ref _goUniqueItemBot);
        }

        // 스크롤 뷰에 아이템 생성
        CreateScrollItems();

        // Unlike the grid version, there is no Reposition call here. The wrapper lays out its own
        // items.
        ReadjustPosition();
    }

    public override void ReadjustPosition()
    {
        if (_isHorizontalScroll == true)
        {
            _fItemSize = _fItemSize == 0 ? _scrWrapper.Grid.cellWidth : _fItemSize;
            // The start offset is added here, where the grid version subtracts it.
            _fBeginCutline = _fItemSize * -getUniqueItemIndex + _vec3AddPosStartingPoint.x;
            _fEndCutline = _fBeginCutline + getScrollView().panel.GetViewSize().x - _fItemSize;
        }
        else
        {
            _fItemSize = _fItemSize == 0 ? _scrWrapper.Grid.cellHeight : _fItemSize;
            _fBeginCutline = _fItemSize * -getUniqueItemIndex + _vec3AddPosStartingPoint.y;
            _fEndCutline = _fBeginCutline + getScrollView().panel.GetViewSize().y - _fItemSize; // 스크롤 뷰 높이를 구하는것, 스페이스를 포함하여 합산한다.
        }

        Debug.Log("ADUI_Wrapper_ScrollView::ReadjustPosition _fItemSize:" + _fItemSize + " _fBeginCutline:" + _fBeginCutline + " _fEndCutline:" + _fEndCutline + " _iUniqueItemIndex:" + getUniqueItemIndex + " _scrView.panel.y:" + getScrollView().panel.GetViewSize().y);

        // ResetPosition runs first on every call, so the auto focus below has the final say on where the view sits.
        getScrollView().ResetPosition();

        if (_isAutoFocusUniqueItem_OnStart == true) // 시작할 때 유니크 아이템위치로 자동으로 스크롤 뷰 정렬 (재사용 할 때 처음에 항상 기본 유니크 아이템를 체크하기 위한 용도)
        {
            SetScrollViewState();
            if (_eScrollViewStateCurrent != E_ScrollViewState.UNIQUEITEM_IS_DISPLAYING)
            {
                if (_isHorizontalScroll == true)
                {
                    // Centers on the midpoint of the absolute cutlines. Example: begin -300 and
                    // end 100 give 200.
                    getScrollView().panel.clipOffset = new Vector2((Mathf.Abs(_fBeginCutline) + Mathf.Abs(_fEndCutline)) * 0.5f, getScrollView().panel.clipOffset.y);
                    getScrollView().transform.localPosition = new Vector3((Mathf.Abs(_fBeginCutline) + Mathf.Abs(_fEndCutline)) * -0.5f + _originLocalPosAxisValue, getScrollView().transform.localPosition.y, getScrollView().transform.localPosition.z); // 스크롤뷰 바런포지션 수정
                }
                else
                {
                    getScrollView().panel.clipOffset = new Vector2(getScrollView().panel.clipOffset.x, (Mathf.Abs(_fBeginCutline) + Mathf.Abs(_fEndCutline)) * -0.5f);
                    getScrollView().transform.localPosition = new Vector3(getScrollView().transform.localPosition.x, (Mathf.Abs(_fBeginCutline) + Mathf.Abs(_fEndCutline)) * 0.5f + _originLocalPosAxisValue, getScrollView().transform.localPosition.z); // 스크롤뷰 바런포지션 수정
                }
            }

            // Runs whenever auto focus is on, even when no jump was needed.
            getScrollView().RestrictWithinBounds(true); // 경계선 밖으로 나가는 컨텐츠 들여온다
        }

    }

    private void SetUniqueItemIndex()
    {
        _iUniqueItemIndex = -1;
        for (int n = 0; n < _listTData.Count; ++n)
        {
            if (IsUniqueItem(_listTData[n]) == true)
            {
                _iUniqueItemIndex = n;
                break;
            }
        }

        if (_iUniqueItemIndex < 0 || _iUniqueItemIndex >= _listTData.Count)
        {
            Debug.LogWarning("_iUniqueItemIndex: " + _iUniqueItemIndex + " is wrong.");
            _iUniqueItemIndex = UniqueItemIsNone();
        }
    }

    /// <summary>
    /// SCILL_WRAPPER의 스크롤 아이템을 생성, NGUI에서 공식으로 지원하는 SuperScrollWrapper Class 인스턴스, 코드 개별적으로 수정한 곳(SuperScrollListWrapper.cs의 :  Range(0, itemNum) -> Range(0, itemNum - ((isHorizontalScroll == true) ? 1 : 0)) 으로 수정, 코드의 마지막 index 생성 결함을 방지)
    /// </summary>
    override protected void CreateScrollItems()
    {
        // 이벤트 등록후 (돌려쓰기 식 [현재화면에 표시되지 않으면 라벨 정보를 수정, 현재 화면에 표시되면 아이템을 상하 또는 좌우로 이동])
        _scrWrapper.SetRefreshCallback(new SuperScrollListWrapper.OnItemRefresh(OnItemRefresh));
        // Items are recycled: the wrapper spawns them and calls OnItemRefresh with each data index
        // as it scrolls.
        _scrWrapper.SpawnNewList(_refScrItem.gameObject, _listTData.Count, 0f, false, new System.Action<System.Collections.Generic.List<Transform>>((trList) =>
        {
            Debug.Log("san : GetList" + trList.Count);
        }));
    }

    // 이벤트 등록시 매핑 함수
    private void OnItemRefresh(GameObject __go, int __iIndex)
    {
        // The index comes from the wrapper and must be within _listTData.
        __go.GetComponent<TScrollItem>().SetData(_listTData[__iIndex], __iIndex, _iUniqueItemIndex == __iIndex);
    }
}
