/*
 * Base for tournament chip-refill popups. Derived popups implement the lobby-info and ticket reply
 * handlers, which this class attaches to shared observers in Awake and detaches in both ClosePopup
 * and OnDestroy. It also holds the common labels, the server and stage the refill is for, the
 * currency-specific money handler created by SetMoneyType, and a callback set through
 * SetOnTimeOutCallback.
 */
using UnityEngine;

/// <summary>
/// Shared base for tournament chip-refill popups. It subscribes to lobby-info and ticket replies
/// for its whole life until ClosePopup or its destruction.
/// </summary>
public abstract class TournamentChipRefillBase : PopupBase, IPopupOption_CurtainAlphaClear_OnAlways
{
    [SerializeField]
    protected GameObject _objMain;

    [SerializeField]
    protected GameObject _objSpecialWindow;

    [SerializeField]
    protected UISprite _sprIcon;
    [SerializeField]
    protected UILabel _lblStaticAvailableChips;
    [SerializeField]
    protected UILabel _lblAvailableChips;
    [SerializeField]
    protected UISprite _sprTicketIcon;
    [SerializeField]
    protected UILabel _lblStaticAvailableTickets;
    [SerializeField]
    protected UILabel _lblAvailableTickets;
    [SerializeField]
    protected UILabel _lblPayForRebuy;
    [SerializeField]
    protected UILabel _lblRemainingTime;
    [SerializeField]
    protected UIButton[] _arrBtnOkButton;

    /// <summary>
    /// Null until SetMoneyType runs; derived code that reads balances or formats prices needs that
    /// call first.
    /// </summary>
    protected ITournaRebuyMoneyProc _MoneyProc;
    protected Define.E_Currency _eMoneyType;
    protected OnTimeOut_or_Refilled _onTimeOut_or_Refilled;

    protected int _iServerID;
    protected uint _dwStageNo;

    // turn 시간 계산
    protected float _fTotalTime;
    protected float _fPlayedTime;

    public delegate void OnTimeOut_or_Refilled();
    public void SetOnTimeOutCallback(OnTimeOut_or_Refilled __onTimeOut)
    {
        _onTimeOut_or_Refilled = __onTimeOut;
    }

    protected abstract void OnResLMSC_TMLobbyInfoRes(LMSC_TMLobbyInfoRes __res);
    protected abstract void OnResLMSC_EnabelTicketRes(LMSC_EnabelTicketRes __param);

    /// <summary>
    /// Cached 0.1-second wait for coroutines; ClosePopup stops all of them.
    /// </summary>
    protected WaitForSeconds wfs = YieldCache.WaitForSeconds(0.1f);

    void Awake()
    {
        // Attaching in Awake registers the handlers as soon as the popup exists, before a caller
        // such as SetAddOnPopup sends the request whose reply they handle.
        AddObserverAttach();
    }

    void AddObserverAttach()
    {
        ClassSingleton<ObserverParam_LMSC_TMLobbyInfoRes>.Instance.Attach(OnResLMSC_TMLobbyInfoRes);
        ClassSingleton<ObserverParam_LMSC_EnabelTicketRes>.Instance.Attach(OnResLMSC_EnabelTicketRes);
    }

    void RemoveObserverAttach()
    {
        Debug.Log("TournamentChipRefillBase::RemoveObserverAttach objectName:" + gameObject.name);

        ClassSingleton<ObserverParam_LMSC_TMLobbyInfoRes>.Instance.Detach(OnResLMSC_TMLobbyInfoRes);
        ClassSingleton<ObserverParam_LMSC_EnabelTicketRes>.Instance.Detach(OnResLMSC_EnabelTicketRes);
    }

    protected override void OnDestroy()
    {
        RemoveObserverAttach();
        base.OnDestroy();
    }

    protected override void Start()
    {
        base.Start();
        Debug.LogWarning("###CaseyTest###.TournamentChipRefillBase.Start()");
    }

    /// <summary>
    /// Unsubscribes before closing.
    /// </summary>
    public override void ClosePopup()
    {
        // Detaching before the base close keeps replies from reaching a closing popup; coroutines
        // are stopped last.
        RemoveObserverAttach();
        base.ClosePopup();

        StopAllCoroutines();
    }

    protected void SetMoneyType(Define.E_Currency __eMoneyType)
    {
        // eCurrency_First gets the chip handler; any other currency gets the gold handler.
        if (__eMoneyType.Equals(Define.E_Currency.eCurrency_First))
        {
            _MoneyProc = new TournamentRebuyChipProc();
        }
        else
        {
            _MoneyProc = new TournamentRebuyGoldProc();
        }
    }

    protected void SetOkButtonEnable(bool __isEnable)
    {
        for (int iInd = 0; iInd < _arrBtnOkButton.Length; ++iInd)
        {
            // Only buttons that exist and are active in the hierarchy change; inactive ones keep
            // their enabled state.
            if ((_arrBtnOkButton[iInd] != null) &&
                (_arrBtnOkButton[iInd].gameObject.activeInHierarchy))
            {
                _arrBtnOkButton[iInd].isEnabled = __isEnable;
            }
        }
    }
}
