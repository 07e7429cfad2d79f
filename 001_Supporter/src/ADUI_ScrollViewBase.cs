using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ADUI ScrollView의 기본을 담당
/// </summary>
abstract public class ADUI_ScrollViewBase<TScrollItem, TData> : MonoBehaviour 
    where TScrollItem : ADUI_ScrollItemBase<TData>
    where TData : class
{
    [Header("Have to Link(Binding) or Setting.")]
    [SerializeField]
    protected float _fItemSize;
    [SerializeField]
    protected TScrollItem _refScrItem;

    [SerializeField]
    protected Transform _trsUniqueItemParentTop;
    [SerializeField]
    protected Transform _trsUniqueItemParentBot;

    [SerializeField]
    protected bool _isAutoFocusUniqueItem_OnStart;

    [SerializeField]
    protected GameObject _goUniqueItemTop;
    [SerializeField]
    protected GameObject _goUniqueItemBot;

    [SerializeField]
    protected Vector3 _vec3AddPosStartingPoint; // 스팟 시작 이후의 위치를 +- 해서 구간을 잡을 수 있게 해주는 변수

    [SerializeField]
    protected Vector3 _vec3AddPosStartingPoint_DebugModeOnly; // 스팟 시작 이후의 위치를 +- 해서 구간을 잡을 수 있게 해주는 변수 ( [디버그 모드에서만 사용] )
    [SerializeField]
    protected float _fAddPosLength_DebugModeOnly;

    [SerializeField]
    protected List<TData> _listTData;
    [HeaderAttribute("Set OnRuntime : Show Only. Never Edit.")]
    [SerializeField]
    protected int _iUniqueItemIndex = -1;
    /// <summary>
    /// Marks "no unique item". getUniqueItemIndex maps it to 0 for position and data lookups.
    /// </summary>
    public readonly int NONE_UNIQUE_INDEX = -1;

    [SerializeField]
    protected E_ScrollViewState _eScrollViewStateCurrent;

    [SerializeField]
    protected bool _isInitialized;

    [SerializeField]
    protected float _fEndCutline;
    [SerializeField]
    protected float _fBeginCutline;

    [SerializeField]
    protected bool _isHorizontalScroll;

    public abstract UIScrollView getScrollView();

    /// <summary>
    /// ScrollView의 아이템들 생성
    /// </summary>
    public abstract void CreateScrollViewItems();

    /// <summary>
    /// 스크롤 뷰 아이템 생성
    /// </summary>
    abstract protected void CreateScrollItems();

    /// <summary>
    /// Grid.Reposition() + ReadjustPosition() 호출 후 스크롤 뷰 위치 재조정용도. (뷰 속도 : onDragFinished 이벤트에서 체크 또는 SpringScrollView.cs 코드 참조)
    /// </summary>
    public abstract void ReadjustPosition();

    /// <summary>
    /// 불러오고 싶은 Data 원천의 list 적용
    /// </summary>
    abstract protected List<TData> LoadTDataList();

    /// <summary>
    /// 유니크 한 아이템 비교
    /// </summary>
    /// <param name="__tData"></param>
    abstract protected bool IsUniqueItem(TData __tData);

    /// <summary>
    /// Never returns a negative value, so it is safe to use as a list index whenever the list is
    /// non-empty.
    /// </summary>
    public int getUniqueItemIndex
    {
        get 
        {
            if (_iUniqueItemIndex != NONE_UNIQUE_INDEX)
                return _iUniqueItemIndex;
            else
                return 0;
        }
    }
    /// <summary>
    /// State is rechecked every frame. The overload below ignores calls before initialization and
    /// calls that repeat the current state.
    /// </summary>
    private void Update()
    {
        SetScrollViewState();
    }

    /// <summary>
    /// 스크롤 뷰 상태 체크
    /// </summary>
    protected void SetScrollViewState()
    {
        // -1일시 무조건 Fixing 적용
        if (NONE_UNIQUE_INDEX == _iUniqueItemIndex)
        {
           SetScrollViewState(E_ScrollViewState.UNIQUEITEM_IS_DISPLAYING);
           return;
        }

        // Horizontal lists compare the x offset, negated because it grows the way the y offset
        // shrinks as the list scrolls on; vertical lists compare the y offset.
        float fClipOffset = _isHorizontalScroll ? -getScrollView().panel.clipOffset.x : getScrollView().panel.clipOffset.y;
        if (fClipOffset > _fEndCutline)
        {
            SetScrollViewState(E_ScrollViewState.UNIQUEITEM_STAY_ON_BOTTOM);
        }
        else if (fClipOffset < _fBeginCutline)
        {
            SetScrollViewState(E_ScrollViewState.UNIQUEITEM_STAY_ON_TOP);
        }
        else
        {
            SetScrollViewState(E_ScrollViewState.UNIQUEITEM_IS_DISPLAYING);
        }
    }

    /// <summary>
    /// Activates at most one pinned copy: the top copy for STAY_ON_TOP and the bottom copy for
    /// STAY_ON_BOTTOM.
    /// </summary>
    protected void SetScrollViewState(E_ScrollViewState __eScrollViewState)
    {
        if (_isInitialized == false || _eScrollViewStateCurrent == __eScrollViewState)
            return;

        _eScrollViewStateCurrent = __eScrollViewState;
        Debug.LogWarning("changed scroll view state:" + _eScrollViewStateCurrent + ", " + getScrollView().panel.clipOffset.y);

        // Only the top parent is checked, yet both copies are toggled. The bottom copy must exist
        // whenever the top parent is set.
        if (null != _trsUniqueItemParentTop)
        {
            _goUniqueItemTop.SetActive(__eScrollViewState == E_ScrollViewState.UNIQUEITEM_STAY_ON_TOP);
            _goUniqueItemBot.SetActive(__eScrollViewState == E_ScrollViewState.UNIQUEITEM_STAY_ON_BOTTOM);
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
    /// (오버라이드 시키면없어도됨) 유니크 인덱를 체크할 수 없을 때 값을 변환하는 함수(기본값은 NONE_UNIQUE_INDEX)
    /// </summary>
    protected virtual int UniqueItemIsNone()
    {
        return NONE_UNIQUE_INDEX;
    }

    /// <summary>
    /// Makes a hidden, non-clickable copy of the unique item under the given parent. The copy is
    /// returned through the ref argument.
    /// </summary>
    protected void CreateDummyUniqueItem(Transform __trs, ref GameObject __goParent)
    {
        TScrollItem refItem = Instantiate(_refScrItem);
        refItem.transform.SetParent(__trs);
        // A SetData failure is logged with the counts and swallowed, so the copy is still created.
        try 
        {
            refItem.SetData(_listTData[getUniqueItemIndex], getUniqueItemIndex, true);
        }
        catch
        {
            Debug.Log("ADUI_ScrollViewBase::CreateDummyUniqueItem _listTData.Count:" +  _listTData.Count + " getUniqueItemIndex:" + getUniqueItemIndex);
        }

        // The collider is disabled so clicks on the pinned copy do not reach the copy itself.
        BoxCollider refBoxCollider = refItem.GetComponent<BoxCollider>();
        if (refBoxCollider)
        {
            refBoxCollider.enabled = false;
        }

        __goParent = refItem.gameObject;
        __goParent.transform.localPosition = Vector3.zero;
        __goParent.transform.localScale = Vector3.one;

        __goParent.SetActive(false);
    }

    // 스크롤 뷰 상태
    public enum E_ScrollViewState
    {
        NONE,
        UNIQUEITEM_IS_DISPLAYING,
        UNIQUEITEM_STAY_ON_TOP,
        UNIQUEITEM_STAY_ON_BOTTOM
    }
}
