/*
 * Lets the player choose a buy-in amount before taking a seat. Init takes the server's buy-in
 * info, the game kind number, the small blind, the currency and the option bits, then derives the
 * allowed min, max and default and starts the amount at the default. The slider, the plus/minus
 * buttons and the keypad all route through Reset_CurrentBuyin, which clamps to the limits and
 * refreshes the label and slider. OK sends an account request with the chosen amount and flags it,
 * so the close that follows skips the zero-valued sit-down request that any other ClosePopup sends
 * for the stored seat. Handlers are wired in Start and removed in OnDestroy, and Init must run
 * before input because it sets the keypad callback and the limits.
 */
using UnityEngine;

public class BuyinPopup : PopupBase, IPopupOption_CloseOnCurtainClick
{
    /// <summary>
    /// Step kinds for SetCurrentStep: NORMAL restores _lDefaultSliderStep, ONE_GOLD sets 1000 and
    /// ONE_CHIP sets 1.
    /// </summary>
    private enum E_STEP
    {
        STEP_NORMAL,
        STEP_ONE_GOLD,
        STEP_ONE_CHIP
    }

    [Header(" **   Only Buyin   **")]
    [Header(" -- Key Pad")]
    [SerializeField]
    private Buyin_KeyPad _keypad;

    [Header(" -- Label")]
    [SerializeField]
    private UILabel _label_Static_MyAccount;
    [SerializeField]
    private UISprite _sprite_ChipType;
    [SerializeField]
    private UILabel _label_MyAccount;

    [SerializeField]
    private UILabel _label_Buyin_Manual;

    [Header(" -- Slider")]
    [SerializeField]
    private UIButton _btn_Slider_Minus;
    [SerializeField]
    private UIButton _btn_Slider_Plus;

    [SerializeField]
    private UILabel _label_Slier_MinBuyin;
    [SerializeField]
    private UILabel _label_Slier_MaxBuyin;

    [SerializeField]
    private GameObject _spr_Slider_Thumb;
    [SerializeField]
    public UISlider _SliderUI;

    [Header(" -- Default")]
    [SerializeField]
    private UIButton _btn_OK;
    [SerializeField]
    private UIButton _btn_Close;

    /// <summary>
    /// Stays -1 until Init; it is sent with both the account request and the sit-down request.
    /// </summary>
    private int _serverID = -1;
    /// <summary>
    /// Holds the adjusted limits built by GetBuyinInfo in Init; every Get_Buyin* helper reads from
    /// it, and its cSeat is the seat sent on cancel.
    /// </summary>
    private MPSC_BuyinInfo _buyinInfo = new MPSC_BuyinInfo();
    private byte _bSINo;

    private long _SB;
    private long _CurrentBuyin;
    private Define.eMoneyType _moneyType;
    /// <summary>
    /// Amount the plus and minus buttons add or subtract; it starts as the small blind and may
    /// become 100000 in OnChange_SliderUI.
    /// </summary>
    private long _lDefaultSliderStep;
    /// <summary>
    /// Snapping step passed to GetStepSlider when the slider moves.
    /// </summary>
    private long _lCurrentSliderStep;
    /// <summary>
    /// Option bit flags tested with Define.BITCOMPARE against 2, 32 and 128.
    /// </summary>
    private byte _bGameOption;

    private long Get_BB()
    {
        return _SB * 2;
    }

    private long Get_BuyinMin()
    {
        return _buyinInfo.n64Min;
    }

    private long Get_BuyinMax()
    {
        return _buyinInfo.n64Max;
    }

    private long Get_BuyinDefault()
    {
        return _buyinInfo.n64DefaultBuyinAccount;
    }
    private float Calc_SliderValue(long __buyin)
    {
        // Maps an amount into the slider's 0..1 range; with min 1000, max 5000 and an amount of
        // 2000 the result is 1000 / 4000 = 0.25.
        return (float)(__buyin - Get_BuyinMin()) / (float)(Get_BuyinMax() - Get_BuyinMin());
    }

    private void Awake()
    {
    }

    protected override void Start()
    {
        base.Start();
        Init_EventDelegate();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    /// <summary>
    /// Adjusts __refBuyinInfo by the option bits, using __info as the server's figures; bit 2 takes
    /// the first branch, and bits 32 and 128 are read only when bit 2 is clear, with 32 checked
    /// before 128.
    /// </summary>
    private void GetBuyinOption(ref MPSC_BuyinInfo __refBuyinInfo, MPSC_BuyinInfo __info)
    {
        bool isSpecifyBuyin = Define.BITCOMPARE(_bGameOption, 2u);
        bool isMaxBuyinOption = Define.BITCOMPARE(_bGameOption, 32u);
        bool isMaxBuyin = Define.BITCOMPARE(_bGameOption, 128u);

        long temp_Buyin_Min = __refBuyinInfo.n64Min;
        long temp_BuyinDefault = __refBuyinInfo.n64DefaultBuyinAccount;

        if (isSpecifyBuyin)
        {
            if (__refBuyinInfo.n64DefaultBuyinAccount < temp_BuyinDefault)
            {
                __refBuyinInfo.n64Min = __refBuyinInfo.n64DefaultBuyinAccount = temp_BuyinDefault;
                if (__refBuyinInfo.n64Max < temp_BuyinDefault)
                {
                    __refBuyinInfo.n64Max = temp_BuyinDefault;
                }
            }
            else if (__refBuyinInfo.n64DefaultBuyinAccount == temp_BuyinDefault)
            {
                if (__refBuyinInfo.n64Min < temp_Buyin_Min)
                {
                    __refBuyinInfo.n64Min = temp_Buyin_Min;
                }
            }
        }
        else
        {
            if (isMaxBuyinOption)
            {
                __refBuyinInfo.n64Min = __info.n64Min;
                __refBuyinInfo.n64Max = __info.n64Max;
                __refBuyinInfo.n64DefaultBuyinAccount = __info.n64DefaultBuyinAccount;
            }
            else if (isMaxBuyin)
            {
                __refBuyinInfo.n64Max = __info.n64Max;
            }
        }
    }

    private void GetBuyinGameKind(ref MPSC_BuyinInfo __refBuyinInfo, MPSC_BuyinInfo __info)
    {
        // Game kind 8 fixes the buy-in, since min and max both become the default; a default of
        // 2000 gives 2000 for all three, which later hides the range labels and locks the slider.
        int sinogRebuyin = 8;
        bool isCheckGameKind = sinogRebuyin.Equals((int)_bSINo);
        if (isCheckGameKind)
        {
            __refBuyinInfo.n64Max = __refBuyinInfo.n64Min = __refBuyinInfo.n64DefaultBuyinAccount;
        }
    }

    /// <summary>
    /// Builds a new info from the seat and the three limits of __info, then applies the option
    /// rules, then the game kind rule, then the balance cap below, in that order.
    /// </summary>
    MPSC_BuyinInfo GetBuyinInfo(MPSC_BuyinInfo __info)
    {
        MPSC_BuyinInfo result = new MPSC_BuyinInfo();
        result.cSeat = __info.cSeat;
        result.n64Min = __info.n64Min;
        result.n64DefaultBuyinAccount = __info.n64DefaultBuyinAccount;
        result.n64Max = __info.n64Max;
        GetBuyinOption(ref result, __info);
        Debug.Log("[dev]Reslt(option) n64Account" + result.n64Account + " n64DefaultBuyinAccount:" + result.n64DefaultBuyinAccount + " n64Min:" + result.n64Min + " n64Max:" + result.n64Max);
        GetBuyinGameKind(ref result, __info);
        Debug.Log("[dev]Reslt(Game) n64Account" + result.n64Account + " n64DefaultBuyinAccount:" + result.n64DefaultBuyinAccount + " n64Min:" + result.n64Min + " n64Max:" + result.n64Max);

        // The maximum never exceeds the player's own balance. This runs after the option and
        // game-kind rules, so it can pull the max below the default; a balance below the min
        // pulls the min down with it.
        if (__info.n64Account < result.n64Max)
            result.n64Max = __info.n64Account;
        // For example, with min 1000 and max 5000, a balance of 3000 leaves max at 3000, while a
        // balance of 500 sets both min and max to 500.
        if (result.n64Max < result.n64Min)
            result.n64Min = result.n64Max;
        return result;
    }

    public void Init(int __serverID, MPSC_BuyinInfo __info, byte __SINo, long __SB,Define.eMoneyType __moneyType, byte __bGameOption)
    {
        _bSINo = __SINo;
        _SB = __SB;
        _serverID = __serverID;
        _bGameOption = __bGameOption;
        
        _lDefaultSliderStep = __SB;
        _lCurrentSliderStep = __SB;
        _moneyType = __moneyType;

        // Registers the handler that the keypad calls from its Enter button.
        _keypad.SetCallbackMethod(OnKeyPadEnter);

        if (Define.eMoneyType.MONEY_GOLD.Equals(_moneyType))
        {
            _label_Static_MyAccount.text = StringPack.GetString("STRING_SECOND_CURRENCY_INGAME_STR17");
            _sprite_ChipType.spriteName = "Lobby_icon_gold";
        }
        else
        {
            _label_Static_MyAccount.text = StringPack.GetString("STRING_FRIENDMATCH_BUYIN_CHIP");
            _sprite_ChipType.spriteName = "Lobby_icon_chip";
        }

        // The limits must be computed before the Reset_CurrentBuyin call below, which clamps
        // against them; a default of 4000 against a capped max of 3000 starts at 3000.
        _buyinInfo = GetBuyinInfo(__info);

        _label_MyAccount.text = GetToStringMoney(__info.n64Account);

        Reset_CurrentBuyin(Get_BuyinDefault());

        // With a single allowed amount the min and max labels are hidden; Reset_CurrentBuyin has
        // already locked the slider in that case.
        if (Get_BuyinMin() == Get_BuyinMax())
        {
            _label_Slier_MinBuyin.gameObject.SetActive(false);
            _label_Slier_MaxBuyin.gameObject.SetActive(false);
        }
        else
        {
            _label_Slier_MinBuyin.text = GetToStringMoney(Get_BuyinMin());
            _label_Slier_MaxBuyin.text = GetToStringMoney(Get_BuyinMax());
        }
    }

    private string GetToStringMoney(long __lMoney)
    {
        if (Define.eMoneyType.MONEY_GOLD.Equals(_moneyType))
        {
            return GameManager.Instance.GoldToStringMoney(__lMoney, Define.eMoneyType.MONEY_DEFAULT, false, false);
        }
        else
        {
            return GameManager.Instance.ToStringMoney(__lMoney, Define.eMoneyType.MONEY_INGAME, false, false);
        }
    }

    void SetCurrentStep(E_STEP __eBuyinstep)
    {
        switch (__eBuyinstep)
        {
            case E_STEP.STEP_NORMAL:
                _lCurrentSliderStep = _lDefaultSliderStep;
                break;
            case E_STEP.STEP_ONE_GOLD:
                _lCurrentSliderStep = 1000;
                break;
            case E_STEP.STEP_ONE_CHIP:
                _lCurrentSliderStep = 1;
                break;
            default:
                break;
        }
    }
        
    /// <summary>
    /// Converts the keypad number into an amount. Gold multiplies by 1000, so 5 becomes 5000, and
    /// chips divide by 10 with the remainder dropped, so 1234 becomes 123. The result is clamped,
    /// and the step is set back to normal afterwards.
    /// </summary>
    void OnKeyPadEnter(long __lValue)
    {
        if(Define.eMoneyType.MONEY_GOLD.Equals(_moneyType))
        {
            SetCurrentStep(E_STEP.STEP_ONE_GOLD);
            Reset_CurrentBuyin(__lValue * 1000, false);
        }
        else
        {
            SetCurrentStep(E_STEP.STEP_ONE_CHIP);
            Reset_CurrentBuyin(__lValue / 10, false);
        }

        SetCurrentStep(E_STEP.STEP_NORMAL);
    }

    private void OnClick_Slider_Minus()
    {
        // Steps down by _lDefaultSliderStep; with a small blind of 50 and a current amount of 1000
        // the result is 950, clamped at the minimum.
        Reset_CurrentBuyin(_CurrentBuyin - _lDefaultSliderStep);
    }

    private void OnClick_Slider_Plus()
    {
        Reset_CurrentBuyin(_CurrentBuyin + _lDefaultSliderStep);
    }


    public void OnChange_SliderUI()
    {
        // Converts the slider position into an amount through GameManager.GetStepSlider, using the
        // current limits and _lCurrentSliderStep.
        long lTemp = GameManager.Instance.GetStepSlider(Get_BuyinMin(), Get_BuyinMax(), _lCurrentSliderStep, _SliderUI.value);
        Reset_CurrentBuyin(lTemp, false);

        // With option bit 128 set, the first slider change made while the button step still equals
        // the small blind switches the plus/minus step to 100000, and later changes leave it
        // there.
        if (Define.BITCOMPARE(_bGameOption, 128u) && _SB == _lDefaultSliderStep)
        {
            _lDefaultSliderStep = 100000L;
        }
    }

    /// <summary>
    /// Clamps into [min, max] before storing, so with limits of 1000..5000 an input of 7000 becomes
    /// 5000 and 200 becomes 1000. __isUpdateSlider goes to _SliderUI.Set as its second argument;
    /// the keypad and slider handlers pass false, while the buttons and Init use the default true.
    /// </summary>
    private void Reset_CurrentBuyin(long __buyin, bool __isUpdateSlider = true)
    {
        Debug.Log("Reset_CurrentBuyin( __buyin= " + __buyin + " __isUpdateSlider:" + __isUpdateSlider.ToString());

        if (Get_BuyinMin() > __buyin)
        {
            __buyin = Get_BuyinMin();
        }
        else if (Get_BuyinMax() < __buyin)
        {
            __buyin = Get_BuyinMax();
        }

        _CurrentBuyin = __buyin;
        _label_Buyin_Manual.text = GetToStringMoney(__buyin);
        _SliderUI.Set(Calc_SliderValue(__buyin), __isUpdateSlider);

        // A fixed amount pins the slider full, disables it and hides the thumb, while the buttons
        // and keypad still clamp back to that same value.
        if (Get_BuyinMin() == Get_BuyinMax())
        {
            _SliderUI.value = 1;
            _SliderUI.enabled = false;
            _spr_Slider_Thumb.SetActive(false);
        }
    }

    private void OnClick_OK()
    {
        // The flag is set before ClosePopup so that the override below does not also send the
        // sit-down request.
        SendPacketManager.Send_MPCS_AccountReq(_serverID, 0, _CurrentBuyin);        
        __isReqBuyin = true;
        ClosePopup();        
    }

    private void OnClick_Close()
    {
        ClosePopup();
    }

    public override void ClosePopup()
    {
        // This runs on every close made without a sent buy-in, including the Close button, and
        // passes zero values for the stored seat.
        if(__isReqBuyin == false)
        {
            SendPacketManager.Send_MPCS_SitDownReq(_serverID, _buyinInfo.cSeat, 0, 0);
        }

        base.ClosePopup();
    }

    public override void OnClickedCurtain()
    {
    }

    private bool __isReqBuyin = false;

    protected override void OnDestroy()
    {
        EventDelegate.Remove(_btn_Slider_Plus.onClick, OnClick_Slider_Plus);
        EventDelegate.Remove(_btn_Slider_Minus.onClick, OnClick_Slider_Minus);
        EventDelegate.Remove(_SliderUI.onChange, OnChange_SliderUI);
        EventDelegate.Remove(_btn_OK.onClick, OnClick_OK);
        EventDelegate.Remove(_btn_Close.onClick, OnClick_Close);

        base.OnDestroy();

        // Removes the loading indicator through PopupManager after the base teardown.
        PopupManager.Instance.DeleteLoading();
    }


    /// <summary>
    /// Called once from Start; each Add here is paired with a Remove in OnDestroy.
    /// </summary>
    private void Init_EventDelegate()
    {
        EventDelegate.Add(_btn_Slider_Plus.onClick, OnClick_Slider_Plus);
        EventDelegate.Add(_btn_Slider_Minus.onClick, OnClick_Slider_Minus);
        EventDelegate.Add(_SliderUI.onChange, OnChange_SliderUI);
        EventDelegate.Add(_btn_OK.onClick, OnClick_OK);
        EventDelegate.Add(_btn_Close.onClick, OnClick_Close);
    }
}
