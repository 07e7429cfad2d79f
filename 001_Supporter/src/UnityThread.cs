using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 유니티 쓰레드 실행 객체
/// </summary>
[System.Serializable]
public class UnityThread : MonoBehaviour
{
    /// <summary>
    /// 메인 쓰레드 실행 함수
    /// </summary>
    private static Queue<System.Action> _queueUnityThread = new Queue<System.Action>();
    /// <summary>
    /// Tracks the queue length separately; Update dequeues only while this is above zero, so it
    /// must move in step with every Enqueue and Dequeue.
    /// </summary>
    private static int _iThreadCount = 0;
    private static readonly object _lockUnityThread = new object();


    /// <summary>
    /// 메인 쓰레드 만큼 계속 실행 함수
    /// </summary>
    private static List<System.Action> _listUnityThreadLoop = new List<System.Action>();
    /// <summary>
    /// Loop actions run in list order every frame; this count bounds the Update walk and must match
    /// the list size.
    /// </summary>
    private static int _iThreadLoopCount = 0;
    private static int _iThreadLoopIndex = 0;


    /// <summary>
    /// 정지 했다가  OnApplication 실행될시 다시 실행 할경우
    /// </summary>
    private static Queue<System.Action> _queueOnApplicationPause = new Queue<System.Action>();
    private static Queue<System.Action> _queueOnApplicationFocus = new Queue<System.Action>();

    /// <summary>
    /// 대기상태중 실행되어 있는 Thread 갯수
    /// </summary>
    public static int getThreadCount
    {
        // Counts both pending one-shot actions and registered loop actions, so it is zero only
        // when nothing is queued or looping.
        get { return _iThreadCount + _iThreadLoopCount; }
    }


    /// <summary>
    /// 인스턴스
    /// </summary>
    private static UnityThread _instance;


    /// <summary>
    /// Awake
    /// </summary>
    protected void Awake()
    {
        // The last instance to wake owns the static coroutine helpers; calling them before any
        // Awake has no instance to run on.
        _instance = this;
    }


    /// <summary>
    /// Clears the shared collections and replaces them with empty ones, so Add and Remove calls
    /// after this object is destroyed still work.
    /// </summary>
    protected void OnDestroy()
    {       
        lock (_lockUnityThread)
        {
            _queueUnityThread.Clear();
            _queueUnityThread = new Queue<System.Action>();
            _iThreadCount = 0;
        }

        _listUnityThreadLoop.Clear();
        _listUnityThreadLoop = new List<System.Action>();
        _iThreadLoopCount = 0;
        _iThreadLoopIndex = 0;
    }


    /// <summary>
    /// 메인 쓰레드 실행 함수
    /// </summary>
    /// <param name="__action"></param>
    public static void AddThread(System.Action __action)
    {
        lock (_lockUnityThread)
        {
            _queueUnityThread.Enqueue(__action);
            _iThreadCount++;
        }
    }


    /// <summary>
    /// 메인 쓰레드 무한 루프
    /// </summary>
    /// <param name="__tick"></param>
    public static void AddLoopThread(System.Action __tick)
    {
        _listUnityThreadLoop.Add(__tick);
        _iThreadLoopCount++;
    }


    /// <summary>
    /// Only a delegate equal to the one added is removed; a different lambda with the same body is
    /// not found and nothing changes.
    /// </summary>
    public static void RemoveLoopThread(System.Action __tick)
    {
        if(_listUnityThreadLoop.Contains(__tick))
        {
            _listUnityThreadLoop.Remove(__tick);
            _iThreadLoopCount--;
        }        
    }


    /// <summary>
    /// 코루틴 실행
    /// </summary>
    /// <param name="__ieNumerator"></param>
    public static void DoStartCoroutine(IEnumerator __ieNumerator)
    {
        _instance.StartCoroutine(__ieNumerator);
    }


    /// <summary>
    /// 코루틴 정지
    /// </summary>
    /// <param name="__ieNumerator"></param>
    public static void DoStopCoroutine(IEnumerator __ieNumerator)
    {
        _instance.StopCoroutine(__ieNumerator);
    }


    /// <summary>
    /// 업데이트
    /// </summary>
    public void Update()
    {
        if (_iThreadCount > 0)
        {
            // Only one queued action runs per frame, so a burst of N actions takes N frames to
            // drain.
            System.Action __action;
            lock (_lockUnityThread)
            {
                __action = _queueUnityThread.Dequeue();
                _iThreadCount--;
            }

            // Actions with no target object (static methods) and null entries are dequeued but
            // skipped, not run.
            if (__action != null && __action.Target != null)
            {                
                __action();
                __action = null;
            }
        }


        // 루프 스레드
        if (_iThreadLoopCount > 0)
        {
            // The index is reset each frame so every loop action runs once; a loop action that
            // adds or removes entries changes the count mid-walk.
            _iThreadLoopIndex = 0;
            while (_iThreadLoopIndex < _iThreadLoopCount)
            {                
                _listUnityThreadLoop[_iThreadLoopIndex]();

                _iThreadLoopIndex++;
            }
        }
    }


    /// <summary>
    /// 시간차 실행
    /// </summary>
    /// <param name="__waitSeconds"></param>
    /// <param name="__action"></param>
    public static void WaitAction(float __waitSeconds, System.Action __action)
    {
        // Runs on the shared instance, so the delay stops if that object is disabled or destroyed.
        _instance.StartCoroutine(_instance.IEWaitAction(__waitSeconds, __action));
    }


    /// <summary>
    /// 시간차 코루틴
    /// </summary>
    /// <param name="__waitSeconds"></param>
    /// <param name="__action"></param>
    /// <returns></returns>
    IEnumerator IEWaitAction(float __waitSeconds, System.Action __action)
    {              
        yield return YieldCache.WaitForSeconds(__waitSeconds);

        if (__action != null && __action.Target != null)
        {
            __action();
        }
    }


    /// <summary>
    /// MonoBehaviour away에 있어서 StartCoroutine 을 사용 할수 없을경우 
    /// </summary>
    /// <param name="__mono"></param>
    /// <param name="__waitSeconds"></param>
    /// <param name="__action"></param>
    public static void WaitActionMono(MonoBehaviour __mono, float __waitSeconds, System.Action __action)
    {
        // The coroutine is owned by the given object, so it survives the shared instance but dies
        // with that object; the shared instance must still exist to build the enumerator.
        __mono.StartCoroutine(_instance.IEWaitActionAwayMono(__waitSeconds, __action));
    }


    IEnumerator IEWaitActionAwayMono(float __waitSeconds, System.Action __action)
    {
        yield return YieldCache.WaitForSeconds(__waitSeconds);

        if (__action != null && __action.Target != null)
        {
            __action();
        }
    }


    /// <summary>
    /// OnApplicationPause 이벤트 액션 등록
    /// </summary>
    /// <param name="__action"></param>
    public static void AddOnApplicationPauseCallback(System.Action __action)
    {
        _queueOnApplicationPause.Enqueue(__action);
    }


    /// <summary>
    /// OnApplicationFocus 이벤트 액션 등록
    /// </summary>
    /// <param name="__action"></param>
    public static void AddOnApplicationFocusCallback(System.Action __action)
    {
        _queueOnApplicationFocus.Enqueue(__action);
    }


    /// <summary>
    /// OnApplicationPause 이벤트
    /// </summary>
    /// <param name="__isPaused"></param>
    private void OnApplicationPause(bool __isPaused)
    {
        // Callbacks fire only when the app goes into pause, not on resume; each is removed after
        // one call.
        if (__isPaused == false)
        {
            return;
        }

        // The count is read first so callbacks queued during this pass wait for the next pause.
        int iCount = _queueOnApplicationPause.Count;
        for(int i = 0; i < iCount; i++)
        {
            System.Action __action = _queueOnApplicationPause.Dequeue();
            if (__action != null && __action.Target != null)
            {
                __action();
                __action = null;
            }
        }
    }


    /// <summary>
    /// OnApplicationFocus 이벤트
    /// </summary>
    /// <param name="__isFocused"></param>
    private void OnApplicationFocus(bool __isFocused)
    {
        // Only gaining focus drains the queue; each callback runs at most once.
        if (__isFocused == false)
        {
            return;
        }


        int iCount = _queueOnApplicationFocus.Count;
        for (int i = 0; i < iCount; i++)
        {
            System.Action __action = _queueOnApplicationFocus.Dequeue();
            if (__action != null && __action.Target != null)
            {
                __action();
                __action = null;
            }
        }
    }
}
