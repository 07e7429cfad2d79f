/*
 * Queues lobby popups and shows them one after another. DoAddOrder stores orders sorted by
 * priority, and OnOrderRegistered counts reports until TOTAL_ORDER_COUNT is reached. At that
 * point, or earlier if the delayed AbsOrderPlay fallback fires first, PopupOrderDequeue creates
 * the front popup and hooks OnOrderEnd to its close callback. Each close thus opens the next
 * popup. Once the queue is empty, the end callback runs and Clear resets the counter, the playing
 * flag and the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One queued popup: the popup type to create, its sort priority and an optional callback that
/// receives the created popup. Dispose only drops the callback reference.
/// </summary>
public class IPopupOrder : IDisposable
{
    public int iOrderPriority = 0;
    public PopupManager.Popup_Type popupType = PopupManager.Popup_Type.NONE;
    public Action<PopupBase> onPopupCreatedCallback;

    public void Dispose()
    {
        if(onPopupCreatedCallback != null)
        {
            onPopupCreatedCallback = null;
        }
    }
}

public class PopupOrderManager : ClassSingleton<PopupOrderManager>
{
    public enum E_ORDER_KIND
    {
        NONE = -1,
        OPEN_BANNER,
        FIRST_LOGIN,
        REWARD_PUSH,
        DAILY_BONUS,
        CHANGENICKNAME,
        BONUS_BOOSTER,
        STARTER_PACK,
        EVENTGAME_REWARD,
        BONUS_SPIN,
        RANKING,
        MONTHLY_ARENA_REWARD,
        ORDER_COUNT,
    }

    private List<IPopupOrder> _listPopupOrder;
    private Action _onOrderEnd = null; //팝업 모두 생성후 최종 작업 종료 용도의 callback
    private const int TOTAL_ORDER_COUNT = (int)E_ORDER_KIND.ORDER_COUNT;

    private int _iRegisteredOrderCount = 0;
    public int getRegisteredOrderCount
    {
        get
        {
            return _iRegisteredOrderCount;
        }
    }

    private bool _isShowDebugLog = true;
    /// <summary>
    /// Set by the first dequeue and cleared only by Clear. While it is set, further reports and new
    /// orders cannot start a second chain.
    /// </summary>
    private bool _isOrderPlaying = false;


    protected override void Init()
    {
        base.Init();

        this.Clear();
    }

    public void AddCBOrderEnd(Action __act)
    {
        _onOrderEnd = __act;
    }

    public bool IsContains(PopupManager.Popup_Type __popupType)
    {
        if(_listPopupOrder == null)
            return false;

        for (int i = 0, iMax = _listPopupOrder.Count; i < iMax; ++i)
        {
            if(_listPopupOrder[i].popupType == __popupType)
                return true;
        }
        return false;
    }

    public void DoAddOrder(
        PopupManager.Popup_Type __ePopupType, 
        Action<PopupBase> __onPopupCreatedCallback = null, 
        int __iOrderPriority = -1)
    {
        if (__ePopupType == PopupManager.Popup_Type.NONE)
        {
            if (_isShowDebugLog)
                Debug.Log("__ePopupType is NONE.");
            return;
        }

        // The first order adds a loading overlay and schedules AbsOrderPlay, so the queue can
        // still start if not every kind reports. PopupOrderDequeue removes the overlay. An order
        // added while the queue plays waits for the close chain instead.
        if(PopupManager.Instance.LoadingCount == 0 && !_isOrderPlaying)
        {
            PopupManager.Instance.AddLoading();
            UnityThread.WaitAction(2, AbsOrderPlay);
                //타이틀에서 넘어오면서 팝업체크 아래 종료로직으로 인해 강제로 기다림
                /*무한로딩걸림 방지*/
        }

        // Without a priority, an order gets minus the queue length: on an empty queue the first
        // gets 0, the second -1 and the third -2, so later ones rank lower. Only a value of 0 or
        // more triggers the re-sort below.
        __iOrderPriority = __iOrderPriority < 0 ? -_listPopupOrder.Count : __iOrderPriority;
        _listPopupOrder.Add(new IPopupOrder {
            iOrderPriority = __iOrderPriority,
            popupType = __ePopupType,
            onPopupCreatedCallback = __onPopupCreatedCallback
        });

        if(__iOrderPriority >= 0)
        {
            _listPopupOrder.Sort(delegate (IPopupOrder x, IPopupOrder y)
            {
                // Negating the comparison sorts by descending priority, so priorities 5, 0 and -1
                // sit in that order and the popup with 5 is shown first.
                int iCompareResult = (-x.iOrderPriority.CompareTo(y.iOrderPriority));
                Debug.Log("x.popupType:" + x.popupType + ", y.popupType:" + y.popupType + ", compareTo:" + iCompareResult);
                return iCompareResult;
            });
        }
    }

    /// <summary>
    /// Fallback scheduled by DoAddOrder. Outside the lobby it does nothing. It starts the queue
    /// only while fewer than all kinds have reported, because the last report starts it from
    /// OnOrderRegistered instead.
    /// </summary>
    private void AbsOrderPlay()
    {
        if (SceneManager.Instance._eOpenScene != SceneManager.eScene.Lobby)
            return;

        if(_iRegisteredOrderCount < TOTAL_ORDER_COUNT && _listPopupOrder != null && _listPopupOrder.Count > 0)
        {
            PopupOrderDequeue();
        }
    }

    public void Clear()
    {
        _iRegisteredOrderCount = 0;
        _isOrderPlaying = false;
        
        if(_listPopupOrder != null)
        {
            for (int i = 0; i < _listPopupOrder.Count; ++i)
            {
                _listPopupOrder[i].Dispose();
                _listPopupOrder[i] = null;
            }
            _listPopupOrder.Clear();
        }
        else
        {
            _listPopupOrder = new List<IPopupOrder>();
        }

        // The scene object is asked to run ApiCheckPopup only when the lobby is open and the
        // previous scene was not the lobby. DontRequireReceiver keeps the call quiet when nothing
        // handles it.
        if (null != SceneManager.Instance
            && SceneManager.eScene.Lobby == SceneManager.Instance._eOpenScene
            && SceneManager.eScene.Lobby != SceneManager.Instance._ePrevScene)
        {
            SceneManager.Instance._goOpenScene.SendMessage("ApiCheckPopup", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void OnOrderRegistered(E_ORDER_KIND __eOrderKind)
    {
        // Counts calls without checking the kind. TOTAL_ORDER_COUNT is 11, as the kinds count from
        // 0. With three orders queued, reports 1 to 10 return early and report 11 dequeues the
        // first popup. With nothing queued, the 11th report only resets state.
        _iRegisteredOrderCount++;

        if(_listPopupOrder.Count == 0)
        {
            if (_iRegisteredOrderCount == TOTAL_ORDER_COUNT)
            {
                this.Clear();
            }
            return;
        }

        if (_iRegisteredOrderCount < TOTAL_ORDER_COUNT || _isOrderPlaying)
            return;

        PopupOrderDequeue();
    }

    public void PopupOrderDequeue()
    {
        // Index 0 is read below without a check, so the queue must hold at least one order.
        // Outside the lobby, the overlay is removed and everything is reset instead.
        if (SceneManager.Instance._eOpenScene != SceneManager.eScene.Lobby)
        {
            PopupManager.Instance.DeleteLoading();
            this.Clear();
            return;
        }

        _isOrderPlaying = true;
        PopupManager.Instance.DeleteLoading();

        IPopupOrder ipopupOrder = _listPopupOrder[0];
        var popupCreated = PopupManager.Instance.CreatePopup(ipopupOrder.popupType, PopupManager.Popup_ActionType.ScaleAction);
        if (ipopupOrder.onPopupCreatedCallback != null)
        {
            ipopupOrder.onPopupCreatedCallback.Invoke(popupCreated);
        }
        // Appended after any handler the created callback set, so closing this popup then calls
        // OnOrderEnd to show the next one.
        popupCreated.onCloseCallback += OnOrderEnd;

        _listPopupOrder.RemoveAt(0);
        Debug.Log("[Debug.Caltenix]PopupOrderDequeue:" + popupCreated + ", remain count:" + _listPopupOrder.Count);
    }

    private void OnOrderEnd(PopupBase __popupBase)
    {
        if(_listPopupOrder.Count == 0)
        {
            if(_isShowDebugLog)
                Debug.LogWarning("_listPopupOrder's count is 0. order end.");
            if(this._onOrderEnd != null)
            {
                this._onOrderEnd.Invoke();
            }
            this.Clear();
            return;
        }

        PopupOrderDequeue();
    }
}
