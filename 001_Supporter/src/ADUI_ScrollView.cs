using System;
using UnityEngine;

/// <summary>
/// Builds every item directly under a UIGrid. It also keeps two hidden copies of the unique item
/// that are shown when the real one scrolls out of view.
/// </summary>
abstract public class ADUI_ScrollView<TScrollItem, TData> : ADUI_ScrollViewBase<TScrollItem, TData>
    where TScrollItem : ADUI_ScrollItemBase<TData>
    where TData : class
{
    [SerializeField]
    UIScrollView _scrView;

    [SerializeField]
    public UIGrid _grid;

    [SerializeField]
    float _fAddPosLength;

    public override UIScrollView getScrollView()
    {
        return _scrView;
    }

    /// <summary>
    /// ScrollView의 아이템들 생성
    /// </summary>
    public override void CreateScrollViewItems() 
    {
        // The flag stays off until the list is loaded, so Update does not evaluate state when the
        // list turns out empty.
        _isInitialized = false;
        _isHorizontalScroll = getScrollView().movement == UIScrollView.Movement.Horizontal;
        _eScrollViewStateCurrent = E_ScrollViewState.NONE;

        // 유니크 아이템 및 아이템 초기화 후 셋팅
        if (_trsUniqueItemParentTop.childCount > 0)
        {
            // Clears the old pinned copies and grid items so a rebuild does not stack on the
            // previous list.
            NGUITools.DestroyChildren(_trsUniqueItemParentTop);
        }
        if (_trsUniqueItemParentBot.childCount > 0)
        {
            NGUITools.DestroyChildren(_trsUniqueItemParentBot);
        }
        if (_grid.transform.childCount > 0)
        {
            NGUITools.DestroyChildren(_grid.transform);
        }

        // A null list only logs a warning. An empty list returns quietly, leaving no pinned copies
        // and no grid items.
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

        // The index must be set before the pinned copies are made, because they read
        // getUniqueItemIndex.
        SetUniqueItemIndex();

        // 유니크 아이템 생성
        CreateDummyUniqueItem(_trsUniqueItemParentTop, ref _goUniqueItemTop);
        CreateDummyUniqueItem(_trsUniqueItemParentBot, ref _goUniqueItemBot);

        // 스크롤 뷰에 아이템 생성
        CreateScrollItems();

        // Reposition runs first so the cutlines below are measured against the laid-out grid.
        _grid.Reposition();
        ReadjustPosition();
    }

    /// <summary>
    /// Grid.Reposition() + ReadjustPosition() 호출 후 스크롤 뷰 위치 재조정용도. (뷰 속도 : onDragFinished 이벤트에서 체크 또는 SpringScrollView.cs 코드 참조)
    /// </summary>
    public override void ReadjustPosition()
    {
        if (_isHorizontalScroll == true)
        {
            // A zero item size falls back to the grid cell size. A nonzero inspector value
            // overrides it.
            _fItemSize = _fItemSize == 0 ? _grid.cellWidth : _fItemSize;
            _fBeginCutline = _fItemSize * -getUniqueItemIndex - _vec3AddPosStartingPoint.x;
            // Example, vertical: size 100, unique index 3, start offset 0, view 500, extra length
            // 0. Begin is -300 and end is -300 + 500 - 100 = 100.
            _fEndCutline = _fBeginCutline + getScrollView().panel.GetViewSize().x - _fItemSize - _fAddPosLength;
        }
        else
        {
            _fItemSize = _fItemSize == 0 ? _grid.cellHeight : _fItemSize;
            _fBeginCutline = _fItemSize * -getUniqueItemIndex - _vec3AddPosStartingPoint.y;
            _fEndCutline = _fBeginCutline + getScrollView().panel.GetViewSize().y - _fItemSize + _fAddPosLength; // 스크롤 뷰 높이를 구하는것, 스페이스를 포함하여 합산한다.
        }

        // Jumps to the unique item only when it is out of view. When it is already displayed, the
        // position stays as it is.
        if (_isAutoFocusUniqueItem_OnStart == true) // 시작할 때 유니크 아이템위치로 자동으로 스크롤 뷰 정렬 (재사용 할 때 처음에 항상 기본 유니크 아이템를 체크하기 위한 용도)
        {
            SetScrollViewState();
            if (_eScrollViewStateCurrent != E_ScrollViewState.UNIQUEITEM_IS_DISPLAYING)
            {
                
                if (_isHorizontalScroll == true)
                {
                    getScrollView().panel.clipOffset = new Vector2(_fItemSize * getUniqueItemIndex + getScrollView().panel.baseClipRegion.x, getScrollView().panel.clipOffset.y);
                    getScrollView().transform.localPosition = new Vector3(-(_fItemSize * getUniqueItemIndex + getScrollView().panel.baseClipRegion.x), getScrollView().transform.localPosition.y, getScrollView().transform.localPosition.z); // 스크롤뷰 바련포지션 수정
                }
                else
                {
                    getScrollView().panel.clipOffset = new Vector2(getScrollView().panel.clipOffset.x, _fItemSize * -getUniqueItemIndex - getScrollView().panel.baseClipRegion.y);
                    getScrollView().transform.localPosition = new Vector3(getScrollView().transform.localPosition.x, _fItemSize * getUniqueItemIndex +  getScrollView().panel.baseClipRegion.y, getScrollView().transform.localPosition.z); // 스크롤뷰 바련포지션 수정
                    
                }

                // Pulls the content back inside the panel when the jump overshoots the list ends.
                getScrollView().RestrictWithinBounds(true); // 경계선 밖으로 나가는 컨텐츠 들여온다
            }
        }
    }

    void SetUniqueItemIndex()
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
    /// 스크롤 뷰 item 생성
    /// </summary>
    override protected void CreateScrollItems()
    {
        for (int n = 0; n < _listTData.Count; ++n)
        {
            TScrollItem refItem = Instantiate(_refScrItem);
            refItem.gameObject.transform.SetParent(_grid.transform);
            refItem.transform.localPosition = Vector3.zero;
            refItem.transform.localScale = Vector3.one;

            // Only the unique index is flagged, so each item can style itself differently.
            refItem.SetData(_listTData[n], n, (n == _iUniqueItemIndex) ? true : false); // 유니크 인덱스가 true라면 다르게 체크한다.

            refItem.name = n.ToString();
        }
    }
}
