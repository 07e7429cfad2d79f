/*
 * Shows a full-screen loading cover while one scene prefab is swapped for another, and performs
 * the swap itself. DoLoading is the entry point. With the cover, it starts a reachability watcher
 * and the IELoading sequence, which destroys the old instance, waits out IEFakeLoading,
 * instantiates the next prefab and passes it to the caller's callback. Without the cover, it does
 * the same swap at once. The target scene, prefab, server id and callback live in fields that
 * these coroutines share, and _isLoading marks a swap in progress. The Force_Show and Force_Hide
 * variants toggle the cover by hand without any swap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using syviTia;
using UnityEngine;
using UnityEngine.UI;

public class SceneLoadingUI : Singleton<SceneLoadingUI>
{
    #region Private Variables

    /// <summary>
    /// Holds the accumulated fake-progress seconds; only IEFakeLoading reads it, and it is reset to
    /// 0 when that wait finishes.
    /// </summary>
    private float _fProgress = 0f;

    private GameObject _goPrev = null;
    /// <summary>
    /// Holds the next scene's prefab until IELoading replaces it with the spawned instance.
    /// </summary>
    private GameObject _goOpen = null;
    private SceneManager.eScene _eOpenScene = SceneManager.eScene.Login;
    /// <summary>
    /// True while a covered swap runs or the cover was forced on; DoLoading then only overwrites
    /// the target fields instead of starting another swap.
    /// </summary>
    private bool _isLoading = false;
    private Action<SceneManager.eScene, GameObject, int> _onSceneChanged = null;
    private int _iServerID = 0;

    private float _fShowMinimumLoadingTimeCalculated = 0f;

    /// <summary>
    /// Reachability seen when the watcher started; any difference from it sends the app back to the
    /// login scene.
    /// </summary>
    private NetworkReachability _eNetworkReachability;

    #endregion Private Variables

    #region Public Variables

    [SerializeField]
    private Animator animator = null;
    public GameObject goContainer = null;

    [SerializeField]
    private GameObject _tex_bg;  //로딩 배경

    [SerializeField]
    private GameObject _Tex_Gold;  //로딩 배경
    [SerializeField]
    private UILabel lbl_Main;  //로딩시 팁정보 출력
    #endregion Public Variables

    #region Private Constants

    /// <summary>
    /// Fetched in Awake; its sorting order is raised to 3000 while the gold-view cover is shown and
    /// set back to 0 when it hides.
    /// </summary>
    private UIPanel _UIPanel = null;

    /// <summary>
    /// The same stopwatch key is used for every load, so the time measured in one load can be read
    /// back by the next.
    /// </summary>
    private readonly string STOP_WATCH_KEY = typeof(SceneLoadingUI).Name;

    private const string ANIM_NAME_LOADING_START = "CuratinShow";
    private const string ANIM_NAME_LOADING_END = "CuratinHide";

    #endregion Private Constants

    #region SerializeField Variables

    [SerializeField] private float _fShowMinimumLoadingTime = 2f;

    #endregion SerializeField Variables

    //------------------------------------------------------------
    #region MonoBehavior Methods

    private void ClearData()
    {
        // Resets every swap field, including _isLoading, and hides the cover container and the tip
        // label.
        _fProgress = 0f;
        _goPrev = null;
        _goOpen = null;
        _eOpenScene = SceneManager.eScene.Login;
        _isLoading = false;
        _onSceneChanged = null;
        _iServerID = 0;

        goContainer.SetActive(false);
        lbl_Main.gameObject.SetActive(false);
    }

    private void Awake()
    {
        // Both background textures start hidden; DoLoading turns on the one that matches the lobby
        // view.
        OffSubObjectAll();

        _fShowMinimumLoadingTimeCalculated = (1f / _fShowMinimumLoadingTime);

        ClearData();

        _UIPanel = this.GetComponent<UIPanel>();
    }

    public override void OnDestroy()
    {
        // Drops the held references and the callback before the base singleton cleanup runs.
        ClearData();

        base.OnDestroy();
    }

    public IEnumerator DoLoading(GameObject __goPrev, GameObject __goNext, SceneManager.eScene __eOpenScene, bool __isShowLoading, int __iServerID, Action<SceneManager.eScene, GameObject, int> __onSceneChanged)
    {
        // A request that arrives during a swap is folded into the running one: these fields are
        // overwritten, so IELoading instantiates this newest prefab and calls this newest
        // callback, and the earlier request is replaced.
        if (_isLoading == true)
        {
            _eOpenScene = __eOpenScene;
            _onSceneChanged = __onSceneChanged;
            _iServerID = __iServerID;
            _goOpen = __goNext;

            yield break;
        }

        // Stops any leftover coroutines on this object, including a previous watcher, before
        // ClearData wipes the fields they share.
        base.StopAllCoroutines();

        ClearData();
        PopupManager.Instance.ClearLoading();

        _fProgress = 0f;
        _goPrev = __goPrev;

        if (true == __isShowLoading)
        {
            // In the gold view the panel is raised to sorting order 3000 and the gold background
            // is used; IELoading restores the order when it hides the cover.
            if(LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.GOLD)
            {
                _UIPanel.useSortingOrder = true;
                _UIPanel.sortingOrder = 3000;

                _Tex_Gold.gameObject.SetActive(true);
                goContainer.gameObject.SetActive(true);
            }else
            {
                _tex_bg.gameObject.SetActive(true);
                goContainer.SetActive(true);
            }
            
            _eOpenScene = __eOpenScene;
            _onSceneChanged = __onSceneChanged;
            _iServerID = __iServerID;
            _goOpen = __goNext;
            _isLoading = true;

            SetTip();

            // Started by name because StopCoroutine with a string, as IELoading uses, only stops
            // coroutines started by that name.
            base.StartCoroutine("IECheckNetworkReachability");

            // DoLoading's own caller resumes only after the whole covered sequence has ended.
            yield return base.StartCoroutine(IELoading());
        }
        else
        {
            // On the uncovered path the old instance goes first, and the yielded frame lets
            // Unity's deferred Destroy finish before the new prefab is spawned.
            if (_goPrev != null)
                GameObject.Destroy(_goPrev);

            yield return null;

            // If no prefab is given, _goOpen stays null from ClearData and the callback receives
            // null.
            if (__goNext != null)
                _goOpen = GameObject.Instantiate(__goNext);

            if (null != __onSceneChanged)
                __onSceneChanged(__eOpenScene, _goOpen, __iServerID);

            ReconnectBase.isReconnecting = false;
            GameManager.Instance.isOnChangeTable = false;

            yield return null;

            // The fields are cleared first, and MemoryCleanUp runs a frame later, after the old
            // instance is gone.
            ClearData();

            yield return null;

            MemoryCleanUp();
        }
    }

    private IEnumerator IECheckNetworkReachability()
    {
        // Takes a baseline at start; the loop then compares against it every frame until a change
        // occurs or IELoading stops the watcher by name.
        _eNetworkReachability = Application.internetReachability;

        while (true)
        {
            if (Application.internetReachability != _eNetworkReachability)
            {
                _eNetworkReachability = Application.internetReachability;

                // 현재 로딩 중단
                base.StopCoroutine(IELoading());

                // 한프레임후에 일단 로비로 돌아감
                yield return null;

                // On a change the app goes to the login scene with server id 0, and the retry
                // popup is created from that scene change's callback; the break ends the watcher
                // after one trigger.
                SceneManager.Instance.SetScene(SceneManager.eScene.Login, 0, () =>
                {
                    PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_RECONNECT_RETRY"));
                });

                PopupManager.Instance.ClearLoading();

                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Shared, cached yield objects: 0.1 s between fake-progress ticks, 0.5 s before the old
    /// instance is destroyed and 0.5 s after the new scene opens.
    /// </summary>
    private static WaitForSeconds waitForSecondsPerTick = YieldCache.WaitForSeconds(0.1f);
    private static WaitForSeconds waitForSecondsOnStart = YieldCache.WaitForSeconds(0.5f);
    private static WaitForSeconds waitForSecondsOnEnd = YieldCache.WaitForSeconds(0.5f);

    public IEnumerator IELoading()
    {
        // 1. 이전 핸들 폭파 (잠시 대기후에)
        yield return waitForSecondsOnStart;

        // The old instance is destroyed after the 0.5 s wait, and one frame is yielded so the
        // destruction completes before the fake wait begins.
        if (_goPrev != null)
        {
            GameObject.Destroy(_goPrev);
            yield return null;
        }

        // 2. 로딩 시작
        yield return base.StartCoroutine(IEFakeLoading());

        // 3. 실제 리소스 로딩
        if (_goOpen != null)
        {
            // Replaces the stored prefab with its instance and publishes that instance to
            // SceneManager before the callback sees it.
            _goOpen = GameObject.Instantiate(_goOpen);
            SceneManager.Instance._goOpenScene = _goOpen;

            if (null != _onSceneChanged)
            {
                // The callback fires once and is then cleared, so no later step can repeat it.
                _onSceneChanged(_eOpenScene, _goOpen, _iServerID);
                _onSceneChanged = null;
            }

            ReconnectBase.isReconnecting = false;
            GameManager.Instance.isOnChangeTable = false;


            // Cleared here only when a prefab existed; with no prefab, _isLoading stays true until
            // ClearData at the end, so requests during the remaining waits are still absorbed.
            _isLoading = false;
        }

        // 4. 실제 씬 오픈
        yield return null;

        // Once the watcher is stopped here, a reachability change no longer sends the app to the
        // login scene.
        base.StopCoroutine("IECheckNetworkReachability");

        yield return waitForSecondsOnEnd;

        // 5. 메모리 정리
        MemoryCleanUp();

        yield return null;

        // 6. 화면에서 숨김
        if (LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.GOLD)
        {
            goContainer.gameObject.SetActive(false);
            _UIPanel.useSortingOrder = false;
            _UIPanel.sortingOrder = 0;
        }
        else
        {
            goContainer.SetActive(false);
        }

        // 7. 정리
        ClearData();

        OffSubObjectAll();
    }

    #endregion MonoBehavior Methods

    //------------------------------------------------------------
    #region Loading Task

    // 씬 로딩의 최대 시간에 따라 수식 변경
    private float _fGetMaximumLoadingTime { get { return UnityEngine.Random.Range(0.8f, 1.3f); } }

    // 가짜 로딩 UI를 위한 가짜 로딩 진행
    public IEnumerator IEFakeLoading()
    {
        // Sets the target for the fake wait. The first load gets a fresh random 0.8–1.3 s. Later
        // loads use 10% of this key's gap seconds: a 6 s gap gives 0.6 s, while a 15 s gap gives
        // 1.5, which exceeds 1 and is replaced by a new random 0.8–1.3 s.
        float _fDestProgressTime;

        // IsRunning is true once any earlier load has called StartNew with this key, since nothing
        // in this class stops that stopwatch.
        if (!syviTia.Singleton<StopWatchManager>.Instance().IsRunning(STOP_WATCH_KEY))
        {
            // 처음 로딩
            _fDestProgressTime = _fGetMaximumLoadingTime;
        }
        else
        {
            // 테이블 이동시 로딩시간 캐시
            float fPreLoadingTimeSum = syviTia.Singleton<StopWatchManager>.Instance().GetGapTimeSeconds(STOP_WATCH_KEY);
            _fDestProgressTime = fPreLoadingTimeSum * 0.1f;

            if (_fDestProgressTime > 1f)
            {
                _fDestProgressTime = _fGetMaximumLoadingTime;
            }
        }

        // Restarted here so that the gaps read in the loop, and by the next load, count from this
        // moment.
        syviTia.Singleton<StopWatchManager>.Instance().StartNew(STOP_WATCH_KEY);

        while (true)
        {
            // Update
            _fProgress += syviTia.Singleton<StopWatchManager>.Instance().GetGapTimeMilliseconds(STOP_WATCH_KEY) * 0.001f;

            if (_fProgress >= _fDestProgressTime)
            {
                // Reset so the next load starts counting from zero.
                _fProgress = 0f;
                break;
            }

            yield return waitForSecondsPerTick;
        }
    }

    #endregion Loading Task

    //------------------------------------------------------------

    private void MemoryCleanUp()
    {
        // Unloads assets nothing references any more, such as those of the destroyed scene, then
        // forces a full garbage collection; on the covered path this runs before the cover hides.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    
    public void Force_Show()
    {
        // Shows the normal cover without any scene swap and closes all popups; while _isLoading is
        // set, DoLoading calls only record their target until Force_Hide clears the flag.
        OffSubObjectAll();
        SetTip();
        PopupManager.Instance.CloseAllPopup(false);
        _tex_bg.gameObject.SetActive(true);
        goContainer.gameObject.SetActive(true);
        _isLoading = true;
    }

    public void Force_Hide()
    {
        PopupManager.Instance.CloseAllPopup(false);
        goContainer.gameObject.SetActive(false);
        OffSubObjectAll();
        _isLoading = false;
    }

    public void SetTip()
    {
        if(lbl_Main != null)
        {
            int ran;
            // Range with int arguments excludes the maximum, so 0 (a game tip) and 1 (a saying)
            // are equally likely.
            ran = UnityEngine.Random.Range(0,2);   //팁정보 양을 맞추기위해 50%로 구하여 출력
            if (ran == 0)  //팁정보
            {
                string strTmp;                
                // Tip keys run from 1 to 30; a draw of 17 gives STRING_LOADING_GAMETIP17, and the
                // label shows the text of the key ending in 0 as a header, a colon, then the
                // chosen text.
                strTmp = "STRING_LOADING_GAMETIP" + UnityEngine.Random.Range(1, 31);
                lbl_Main.text = string.Format("{0} : {1}",StringPack.GetString("STRING_LOADING_GAMETIP0"), StringPack.GetString(strTmp));
            }else  //격언
            {
                string strTmp;
                // Saying keys run from 1 to 10, with STRING_LOADING_WISESAYING0 as the header.
                strTmp = "STRING_LOADING_WISESAYING" + UnityEngine.Random.Range(1, 11);
                lbl_Main.text = string.Format("{0} : {1}", StringPack.GetString("STRING_LOADING_WISESAYING0"), StringPack.GetString(strTmp));
            }
        }
        lbl_Main.gameObject.SetActive(true);
    }

    public bool IsLoading()
    {
        return _isLoading;
    }
    public void Force_Show_Gold()
    {
        OffSubObjectAll();
        // Works like Force_Show but uses the gold background and raises the panel to sorting order
        // 3000; Force_Hide_Gold puts it back to 0.
        _UIPanel.useSortingOrder = true;
        _UIPanel.sortingOrder = 3000;
        SetTip();
        PopupManager.Instance.CloseAllPopup(false);
        _Tex_Gold.gameObject.SetActive(true);
        goContainer.gameObject.SetActive(true);
        _isLoading = true;
    }

    public void Force_Hide_Gold()
    {
        _UIPanel.useSortingOrder = false;
        _UIPanel.sortingOrder = 0;
        PopupManager.Instance.CloseAllPopup(false);
        goContainer.gameObject.SetActive(false);
        OffSubObjectAll();
        _isLoading = false;
    }

    private void OffSubObjectAll()
    {
        // Hides only the two background textures; the container is shown or hidden separately.
        _tex_bg.gameObject.SetActive(false);
        _Tex_Gold.gameObject.SetActive(false);
    }
}
