/*
 * Runs the sit-and-go table header and its prize-list popup: it shows the total prize and the
 * current blinds, sizes the popup for 3, 5 or 9 players and splits the pool into per-place
 * amounts. Start must fill _dicPrizeTable before SetSitAndGoInfo runs, and SetMaxUser must come
 * before SetPrizeList, because the split looks up the table by _iMaxUser. Level packets arrive
 * through an observer that is attached in OnEnable and detached in OnDisable. A disconnect while
 * the header is shown, or an Again click that passes the daily-limit check, sends the player back
 * to the table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using HoldemClasses;
using static Define;

public class UI_SitAndGo : MonoBehaviour
{
    [Header("Header")]
    [SerializeField] private GameObject _objHeader;
    [SerializeField] private UILabel _lblPrizeValue;
    [SerializeField] private UILabel _lblBlindValue;

    #region PrizePootPopup
    [Header("PrizePootPopup")]
    [SerializeField] private GameObject _objListPopup;
    [SerializeField] private UILabel _lblPrizePoolValue;
    [SerializeField] private UISprite _sprBG;                // size change
    [SerializeField] private GameObject _anothorExplainer;           // normal explainer disable
    [SerializeField] private FunctionExplain_InGame _functionExplainer;
    #endregion


    void Start()
    {
        _dicPrizeTable.Add(3, _arrPrizeTable3);
        _dicPrizeTable.Add(5, _arrPrizeTable5);
        _dicPrizeTable.Add(9, _arrPrizeTable9);
    }

    public void InitUI()
    {
        _objHeader.SetActive(true);
    }

    #region SitAndGoInitInfo / ChangeTable

    /// <summary>
    /// 다음에 넘어오는 SitAndGoTime UI를 위해 팝업 보이는걸 뒤로 넘김.
    /// </summary>
    /// <param name="iMaxUser"></param>
    public void OpenUserMessage(int iSeatCnt, int iMaxUser)
    {
        // The open scene must carry a GameSceneManager; both the scene's waiting popup and this
        // component's message get the same seat counts.
        GameSceneManager targetObj = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();
        // The raw byte from SetState is compared with 8; any other state, including one never set
        // (0), shows the waiting UI.
        if(8 != _bState)       // SIT_AND_GO_STATE_GAME_END   게임 시작했으면 패스
        {
            targetObj.onPopupWaitingQuarevan();
            targetObj.SetCurrentUserCnt(iSeatCnt, iMaxUser);

            _SitAndGoMessage.gameObject.SetActive(true);
            _SitAndGoMessage.SetCurrentUserCnt(iSeatCnt, iMaxUser);

            // A full table (for example 5 of 5) closes the scene's waiting popup and hides the
            // message one second later.
            if (iSeatCnt == iMaxUser)
            {
                targetObj.SetCurrentUserCnt(iSeatCnt, iMaxUser);
                targetObj.offPopupWaitingQuarevan();
                StartCoroutine(IEDelayMessageFadeOut());
            }
        }
    }

    /// <summary>
    /// SitAndGo Wait 팝업 fadeout 후 비활성화.ㅏ
    /// </summary>
    /// <returns></returns>
    IEnumerator IEDelayMessageFadeOut()
    {
        // Nothing is faded here; the message just stays up for one second and is then deactivated.
        yield return YieldCache.WaitForSeconds(1.0f);
        _SitAndGoMessage.gameObject.SetActive(false);
    }

    public void SetState(byte bState)                => _bState = bState;

    /// <summary>
    /// 게임이 시작 될 때 프라이스 풀을 셋팅해준다. 
    /// </summary>
    /// <param name="lBuyin"></param>
    /// <param name="iMaxUser"></param>
    public void SetSitAndGoInfo(int serverID, long lBuyin, int iMaxUser)
    {
        // SceneManager를 통한 Scene 넘겨짐.
        Singleton<SceneLoadingUI>.Instance.Force_Hide();            // SitAndGo 입장시 로딩창을 없앰.
        // Set to false on entry; ReconnectSitAndGo sets it back to true.
        GameManager.Instance.isOnChangeTable = false;               // 테이블체인지 없음.

        _iServerID = serverID;
        SetMaxUser(iMaxUser);
        // The pool is the buy-in times the seat count, for example 1000 × 5 = 5000.
        SetPrizeList(lBuyin * iMaxUser);
    }

    /// <summary>
    /// 총 상금을 정해준다. 
    /// </summary>
    /// <param name="lTotalPrize"></param>
    public void SetPrizeList(long lTotalPrize)
    {
        // 상금 구조(1위:70, 2위:30), (1위:50, 2위:30, 3위:20)
        long lTempCal = lTotalPrize / 100;
        _lblPrizePoolValue.text = GameManager.Instance.ToStringMoney(lTotalPrize, Define.eMoneyType.MONEY_DEFAULT, true, false);

        // Only 3, 5 and 9 are keys here, so any other _iMaxUser makes this lookup throw.
        int[] arrTempCalTable = _dicPrizeTable[_iMaxUser];
        long lTempCalCash = 0;

        _lblPrizeValue.text = GameManager.Instance.ToStringMoney(lTotalPrize, Define.eMoneyType.MONEY_DEFAULT, true, false);

        // Each prize table has exactly _iMaxUser entries, but _lblListPrize must also hold at
        // least that many labels. Places that pay 0 still show their row.
        for (int i = 0; i < _iMaxUser; i++)
        {
            _lblListPrize[i].transform.parent.gameObject.SetActive(true);
            lTempCalCash = lTempCal * arrTempCalTable[i];
            _lblListPrize[i].text = GameManager.Instance.ToStringMoney(lTempCalCash, Define.eMoneyType.MONEY_DEFAULT, true, false);
        }
    }

    /// <summary>
    /// SitAndGo의 최대 유저 셋팅
    /// </summary>
    /// <param name="iMaxUser"></param>
    public void SetMaxUser(int iMaxUser)
    {
        _iMaxUser = iMaxUser;

        // The three widths fit 3, 5 and 9 prize rows at a fixed height of 192. An unknown count
        // only logs an error and still sets _iMaxUser.
        switch (iMaxUser)
        {
            case 3:
                _sprBG.SetDimensions(237, 192);
                SitAndGoConvertArea(_sprBG.gameObject, 237, 192);
                break;
            case 5:
                _sprBG.SetDimensions(330, 192);
                SitAndGoConvertArea(_sprBG.gameObject, 330, 192);
                break;
            case 9:
                _sprBG.SetDimensions(513, 192);
                SitAndGoConvertArea(_sprBG.gameObject, 513, 192);
                break;
            default:
                Debug.LogError("Error SitAndGo MaxCount:" + iMaxUser);
                break;
        }
    }

    /// <summary>
    /// sitandgo 최대인원 res 팝업
    /// </summary>
    /// <param name="__param"></param>
    private void OnResMPSC_SemiInfo(MPSC_SemiInfo __param)
    {
    }

    /// <summary>
    /// sitandgo 스몰 빅블라인드 res
    /// </summary>
    /// <param name="__param"></param>
    private void OnResMPSC_LevelInfo(MPSC_LevelInfo __param)
    {
        var recvData = __param;

        if (recvData == null)
            return;

        Debug.Log("OnResMPSC_LevelInfo bLevel:" + recvData.bLevel + " n64SBlind:" + recvData.n64SBlind + " n64BBlind:" + recvData.n64BBlind + " n64Ante:" + recvData.n64Ante + " wRemainSec:" + recvData.wRemainSec);

        // Stored but not read anywhere in this class.
        _iLevel = recvData.bLevel;

        // For example, blinds of 50 and 100 show as "50/100", or "50/100(10)" when the ante is 10.
        if (recvData.n64Ante > 0)
            _lblBlindValue.text = string.Format("{0}/{1}({2})", recvData.n64SBlind, recvData.n64BBlind, recvData.n64Ante);
        else
            _lblBlindValue.text = string.Format("{0}/{1}", recvData.n64SBlind, recvData.n64BBlind);
    }
    #endregion

    #region PrizeListPopup

    /// <summary>
    /// 일정시간 팝업이 캐릭터 보드를 누르나 보이는 함수.
    /// </summary>
    #region FreezAvata
    public void OnClickSitAndGoBoard()
    {
        ToogleTooltip();
    }
    #endregion
    /// <summary>
    /// 누르면 커튼과 툴팁이 나온다
    /// </summary>
    public void ToogleTooltip()
    {
        // The flag alternates, so calls switch between showing and hiding the popup.
        _isShowTooltip = !_isShowTooltip;

        if (_isShowTooltip)
        {
            // The curtain's callback calls this method again, which flips the flag back and takes
            // the hide branch.
            AssignManager.Instance.CreateSimpleCurtain(this.gameObject, () => ToogleTooltip());
            OnPressHeader();
        }
        else
        {
            OnReleaseHeader();
        }
    }

    /// <summary>
    /// Sit and Go의 프라이즈보드의 콜라이더 생성용
    /// </summary>
    /// <param name="obj">if have collider. objetc's transform.position is center of transform collider.</param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    private void SitAndGoConvertArea(GameObject obj, float x, float y)
    {
        BoxCollider temp = obj.GetComponent<BoxCollider>();
        // The box is moved by half its size in negative x and y, so it spreads left and down from
        // the object's origin. For 330 × 192 the center is (-165, -96).
        temp.center = new Vector3(-x / 2, -y / 2, 0);
        temp.size = new Vector3(x, y, 1);
    }

    public void OnPressHeader()
    {
        ListPopup_FadeIn();

        // Both press and release hide this explainer, so it stays off while the prize popup is in
        // use.
        if (_anothorExplainer.activeSelf == true)
            _anothorExplainer.gameObject.SetActive(false);

        _functionExplainer.gameObject.SetActive(true);
    }

    public void OnReleaseHeader()
    {
        ListPopup_FadeOut();

        if (_anothorExplainer.activeSelf == true)
            _anothorExplainer.gameObject.SetActive(false);

        _functionExplainer.gameObject.SetActive(false);
    }

    void ListPopup_FadeIn()
    {
        // The popup is only faded to alpha 1 over 0.2 s; it is never activated or deactivated, so
        // it must already be active.
        TweenAlpha.Begin(_objListPopup, 0.2f, 1f);
    }

    void ListPopup_FadeOut()
    {
        TweenAlpha.Begin(_objListPopup, 0.2f, 0f);
    }

    #endregion

    private void OnDisable()
    {
        // -999 is the key both handlers were attached under in OnEnable, and detaching uses the
        // same key.
        ClassSingletonInDictionary<ObserverParam_MPSC_SemiInfo>.Instance(-999).Detach(OnResMPSC_SemiInfo);
        ClassSingletonInDictionary<ObserverParam_MPSC_LevelInfo>.Instance(-999).Detach(OnResMPSC_LevelInfo);

        // The null check lets teardown run when the SceneManager is already gone, and it keeps the
        // += and -= on the disconnect callback paired.
        if (SceneManager.Instance != null)
        {
            SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>()._cbDisconnectFun -= OnDisconnect;
        }
    }

    private void OnEnable()
    {
        ClassSingletonInDictionary<ObserverParam_MPSC_SemiInfo>.Instance(-999).Attach(OnResMPSC_SemiInfo);
        ClassSingletonInDictionary<ObserverParam_MPSC_LevelInfo>.Instance(-999).Attach(OnResMPSC_LevelInfo);

        if (SceneManager.Instance != null)
        {
            SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>()._cbDisconnectFun += OnDisconnect;
        }
    }

    public void OnDisconnect()
    {
        // A disconnect acts only while the header is showing in the hierarchy; after one second
        // the player re-registers.
        if (_objHeader.activeInHierarchy)
        {
            StartCoroutine(DealyAfterJoinTable());
        }
    }

    IEnumerator DealyAfterJoinTable()
    {
        yield return YieldCache.WaitForSeconds(1.0f);
        ReEnterSitAndGo();
    }

    #region Again
    /// <summary>
    /// HU 또는 게임 종료 팝업에서 Again 버튼을 눌렀다..
    /// </summary>
    public void OnResultPopup_OnClickAgain()
    {
        // Only the limit-exceeded branch below removes this loading popup; on the other path it
        // stays up until ReEnterSitAndGo removes it, if that runs.
        PopupManager.Instance.AddLoading();     // 로딩

        GameManager.Instance.DayLimit_ReqData((lUserLimitChips, lPublicLimitChips, lLeftSecondTime) =>
        {
            // For example, a rebuy of 100 chips against a remaining daily allowance of 70 is
            // blocked.
            if (GameManager.Instance.lTournamentRebuyMoney > lUserLimitChips)
            {    // 100개 바이인인데 데일리 리밋 70개 일경우
                Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BANKRUPTCY);
                PopupManager.Instance.DeleteLoading();     // 로딩팝업 비활성화

                DailyLoss_Notice_Popup temp_Popup = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.DAILYLOSS_NOTICE_POPUP, PopupManager.Popup_ActionType.ScaleAction) as DailyLoss_Notice_Popup;

                if (null != temp_Popup)
                    temp_Popup.Set_Data(lPublicLimitChips, lUserLimitChips, "STRING_DAILY_LOSSMONEY_TOURNAMENT1");
            }
            else
            {
                ReconnectSitAndGo();
            }
        });
    }

    private void ReconnectSitAndGo()
    {
        GameManager.Instance.isOnChangeTable = true;        // 테이블 체인지 모션 활성화.

        // A seat number of 0 or more means this player is still seated at _iServerID, so the
        // connection is closed first. Otherwise the scene is asked to change tables directly.
        if (GameManager.Instance.GetMySeatNo(_iServerID) >= 0) // 유저리스트에 살아 있는 경우.
        {
            SendPacketManager.Send_MPBT_ConnectClose(_iServerID);
        }
        else
        {
            // DontRequireReceiver keeps this from logging an error when no component in the scene
            // handles OnChangeTable.
            SceneManager.Instance.getOpenScene.SendMessage("OnChangeTable", _iServerID, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void ReEnterSitAndGo()
    {
        PopupManager.Instance.DeleteLoading();                   // LoadingPopup이 start 함수안에서 어썸 예외처리 발생.
        // The request registers again with the table option that the lobby remembers; the 1 is
        // passed as it stands.
        SendPacketManager.Send_LMCS_QuarevanRegistrationReq((ushort)LobbyManager.Instance._wGameTableOptionNo, 1);
    }
    #endregion

    #region Members

    public SitAndGoMessage _SitAndGoMessage;
    public UILabel[] _lblListPrize;

    /// <summary>
    /// Defaults to 3 so the lookup works even before SetMaxUser is called.
    /// </summary>
    private int _iMaxUser = 3;
    private bool _isShowTooltip = false;

    /// <summary>
    /// The percentages for each place add up to 100, and each array has one entry per seat of its
    /// table size.
    /// </summary>
    private int[] _arrPrizeTable3 = { 100, 0, 0 };
    private int[] _arrPrizeTable5 = { 70, 30, 0, 0, 0 };
    private int[] _arrPrizeTable9 = { 50, 30, 20, 0, 0, 0, 0, 0, 0 };

    private Dictionary<int, int[]> _dicPrizeTable = new Dictionary<int, int[]>();

    /// <summary>
    /// Raw state byte from the server, compared only with 8 in OpenUserMessage.
    /// </summary>
    private byte _bState;
    private int _iServerID;
    private int _iLevel;

    #endregion
}
