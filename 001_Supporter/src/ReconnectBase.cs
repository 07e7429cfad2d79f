/*
 * Drives a reconnect overlay after a disconnect: an automatic attempt first, then counted manual
 * retries up to three, then a failure panel whose button abandons the session. Subclasses supply
 * whether to remove themselves at Start, how to reconnect and how to give up. Every attempt goes
 * through IELoginCheckAndTryReconnect, which signs in again for some login types before calling
 * TryReconnect. SetState is the one place that switches panels and starts the automatic coroutine,
 * and it ignores a repeat of the current state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class ReconnectBase : MonoBehaviour
{
    /// <summary>
    /// Attempt number shown as "current of 3"; the automatic attempt counts as 1.
    /// </summary>
    private byte _bConnectTryCountCur;
    private const byte CONNECT_TRY_COUNT_MAX = 3;
    /// <summary>
    /// Seconds the retry button stays disabled after a press, and also the wait after the automatic
    /// attempt.
    /// </summary>
    private const float CONNECT_MAX_TIME = 2;

    [SerializeField]
    private GameObject _goReconnectRetryGroup;
    [SerializeField]
    private GameObject _goReconnectFailGroup;
    [SerializeField]
    private GameObject _goReconnectTryBtn;
    [SerializeField]
    private GameObject _goReconnectTryBtnText;
    [SerializeField]
    private GameObject _goReconnectTryBtnLoading;
    [SerializeField]
    private GameObject _goReconnectFailBtn;
    [SerializeField]
    private UILabel _lblComent;

    public enum eState
    {
        None,
        AutoReconnect,
        Reconnect,
        FailReconnect
    }

    /// <summary>
    /// Set when a reconnect component survives Start; nothing in this class clears it.
    /// </summary>
    public static bool isReconnecting = false;

    eState state;

    private bool _isInit = true;

    public abstract bool IsDestroyCondition();
    abstract protected IEnumerator FoldReconnect();
    abstract protected IEnumerator TryReconnect();

    /// <summary>
    /// Removes the sibling subclass that does not fit the target scene before the buttons are
    /// wired, so only one of the two stays on the object.
    /// </summary>
    protected virtual void Awake()
    {
        DestroyComponentType();
        EventDelegate.Add(_goReconnectTryBtn.GetComponent<UIButton>().onClick, OnClick_ReconnectRetry);
        EventDelegate.Add(_goReconnectFailBtn.GetComponent<UIButton>().onClick, OnClick_ReconnectFail);
        SetState(eState.None);
    }

    void Start()
    {
        if (IsDestroyCondition())
        {
            DestroyImmediate(this);
            return;
        }

        _isInit = true;
        isReconnecting = true;
    }

    private void DestroyComponentType()
    {
        if (SceneManager.Instance._eTargetScene == SceneManager.eScene.Lobby)
            Destroy(gameObject.GetComponent<ReconnectGame>());
        else//game 
            Destroy(gameObject.GetComponent<ReconnectLobby>());
    }

    private void OnEnable()
    {
        SetState(eState.None);
    }

    /// <summary>
    /// Only a disconnect while idle starts the flow; disconnects during an attempt are ignored.
    /// </summary>
    public void OnDisconnect(int iDisconnectServerId)
    {
        if(state == eState.None)
        {
            SetState(eState.AutoReconnect);
        }
    }

    /// <summary>
    /// None has no case and only records the state, which lets a later disconnect start the flow
    /// again.
    /// </summary>
    private void SetState(eState __state)
    {
        if (state == __state)
            return;

        state = __state;
        switch (__state)
        {
            case eState.AutoReconnect:
                _goReconnectRetryGroup.SetActive(true);
                _goReconnectFailGroup.SetActive(false);
                _goReconnectTryBtn.SetActive(false);
                // The count is reset for each new disconnect, so the manual phase starts at 1 of
                // 3.
                _bConnectTryCountCur = 1; 
                _lblComent.text = StringPack.GetString("STRING_RECONNECT_SIMPLE");
                StartCoroutine("IEAutoReconnectRetry");
                break;
            case eState.Reconnect:
                PopupManager.Instance.DeleteLoading();
                _goReconnectRetryGroup.SetActive(true);
                _goReconnectFailGroup.SetActive(false);
                _goReconnectTryBtn.SetActive(true);
                StartCoroutine(IEReconnectButtonDelay());
                _goReconnectTryBtnText.GetComponent<UILabel>().text = string.Format(StringPack.GetString("STRING_RECONNECT_BTN_MSG_RETRY"), _bConnectTryCountCur, CONNECT_TRY_COUNT_MAX);
                _lblComent.text = StringPack.GetString("STRING_RECONNECT_RETRY");
                break;
            case eState.FailReconnect:
                _goReconnectRetryGroup.SetActive(false);
                _goReconnectFailGroup.SetActive(true);
                _lblComent.text = StringPack.GetString("STRING_RECONNECT_FAIL");
                break;
        }
    }

    /// <summary>
    /// Each press runs one attempt and locks the button for 2 s.
    /// </summary>
    private void OnClick_ReconnectRetry()
    {
        StartCoroutine("IEReconnectRetry");
        StartCoroutine(IEReconnectButtonDelay());
    }

    private IEnumerator IEReconnectButtonDelay()
    {
        _goReconnectTryBtn.GetComponent<UIButton>().isEnabled = false;
        _goReconnectTryBtnLoading.SetActive(true);
        yield return YieldCache.WaitForSeconds(CONNECT_MAX_TIME);
        _goReconnectTryBtn.GetComponent<UIButton>().isEnabled = true;
        _goReconnectTryBtnLoading.SetActive(false);

    }

    /// <summary>
    /// Waits 0.5 s, tries once if any network is reachable, then waits 2 s and shows the manual
    /// retry state whatever the outcome, since the attempt coroutine returns at once.
    /// </summary>
    private IEnumerator IEAutoReconnectRetry()
    {
        yield return YieldCache.WaitForSeconds(0.5f);

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            yield return IELoginCheckAndTryReconnect();
        }

        yield return YieldCache.WaitForSeconds(CONNECT_MAX_TIME);
        SetState(eState.Reconnect);
    }


    /// <summary>
    /// Counts each press. From 1 after the automatic attempt, presses raise it to 2, 3 and then 4,
    /// which exceeds 3 and shows the failure panel. Without a network it only waits 1 s and counts;
    /// with one it counts first and still attempts, even on the press that switches to failure.
    /// </summary>
    private IEnumerator IEReconnectRetry()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            yield return YieldCache.WaitForSeconds(1f);
            _bConnectTryCountCur++;
            if (_bConnectTryCountCur > CONNECT_TRY_COUNT_MAX)
            {
                SetState(eState.FailReconnect);
            }
            else
            {
                _goReconnectTryBtnText.GetComponent<UILabel>().text = string.Format(StringPack.GetString("STRING_RECONNECT_BTN_MSG_RETRY"), _bConnectTryCountCur, CONNECT_TRY_COUNT_MAX);
            }
        }
        else
        {
            _bConnectTryCountCur++;
            if (_bConnectTryCountCur > CONNECT_TRY_COUNT_MAX)
            {
                SetState(eState.FailReconnect);
            }
            else
            {
                _goReconnectTryBtnText.GetComponent<UILabel>().text = string.Format(StringPack.GetString("STRING_RECONNECT_BTN_MSG_RETRY"), _bConnectTryCountCur, CONNECT_TRY_COUNT_MAX);
            }

            yield return IELoginCheckAndTryReconnect();
        }
    }

    private void OnClick_ReconnectFail()
    {
        StartCoroutine(FoldReconnect());
    }

    /// <summary>
    /// Returns right after starting the attempt, so callers do not wait for the connection.
    /// eLoginType_Calrivia reconnects directly, Facebook and Google sign in again first, and any
    /// other type does nothing.
    /// </summary>
    protected IEnumerator IELoginCheckAndTryReconnect()
    {
        Debug.Log("ReconnectBase::IELoginCheckAndTryReconnect LoginType:" + GlobalData.g_eLoginType);
        switch (GlobalData.g_eLoginType)
        {
            case GlobalData.eLOGIN_TYPE.eLoginType_Calrivia:
                StartCoroutine(TryReconnect());
                break;
            case GlobalData.eLOGIN_TYPE.eLoginType_Facebook:
                ApiSignInReq();
                break;
            case GlobalData.eLOGIN_TYPE.eLoginType_Google:
                ApiSignInReq();
                break;
        }
        yield break;
    }

    /// <summary>
    /// Values are URL-escaped because the request is sent as a query string. The response's token
    /// replaces the stored pw before TryReconnect runs; ReturnCode is only logged.
    /// </summary>
    private void ApiSignInReq()
    {
        API_SignIn_Req _api = new API_SignIn_Req();


        _api.UserId = WWW.EscapeURL(GlobalData.g_strID);
        _api.SiteKey = GlobalDefine.iSiteKey;
        _api.MediaSource = WWW.EscapeURL(TrackingManager.Instance.MediaSource);
        _api.Campaign = WWW.EscapeURL(TrackingManager.Instance.Campaign);
        _api.AdSet = WWW.EscapeURL(TrackingManager.Instance.AdSet);
        _api.LangType = (int)GlobalDefine.eLanguage;

        Singleton<APIManager>.Instance.SendAPI<API_SignIn_Res>(_api,
            delegate (API_SignIn_Res res)
            {
                Debug.Log("ReconnectBase::ApiSignInReq ReturnCode:" + res.ReturnCode + " ReturnMsg:" + res.ReturnMsg);
                DataHelper.Instance().Find<UserID>().pw = res.Token;
                StartCoroutine(TryReconnect());
            }
        , APIManager.eParamType.QueryString);
    }
}
