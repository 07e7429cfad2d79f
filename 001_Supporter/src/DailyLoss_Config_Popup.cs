/*
 * Drives the daily loss-limit settings popup: five preset amounts are shown as buttons, with the
 * last preset (0) meaning unlimited. Set_PacketData marks the limit the server reports, and
 * OnClick_Money tracks the player's pick against it. A change goes through a confirm sub-popup and
 * is sent as a chip-type request. When the server returns a remaining wait time,
 * Lock_DailyLossSelect disables every button and starts a once-per-second coroutine. That
 * coroutine shows the countdown on the confirm label and clears _isLocked when the wait runs out.
 * Start and OnEnable both call Init, so labels and the disabled confirm button are reset on each
 * show.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class DailyLoss_Config_Popup : PopupBase

{
    [Header("-- only DailyLoss_Config_Popup")]
    [SerializeField] private UILabel _lbl_LossMoney;
    [SerializeField] private UIButton[] _buttonList_Money;
    [SerializeField] private UIButton _btn_Confirm;
    [SerializeField] private UILabel _lbl_BtnConfirm;

    [Header("** SUB Confirm Popup")]
    [SerializeField] private GameObject _obj_ConfirmPopup;
    [SerializeField] private UILabel _lbl_ConfirmMessage;

    // Money
    private readonly long[] LossMoneyList = {(long)70e6 ,(long)150e6, (long)300e6, (long)500e6, 0};
    /// <summary>
    /// _idx_Setup is the server's current limit and _idx_Selected is the player's pick; both stay
    /// -1 until a server value matches a preset.
    /// </summary>
    private int _idx_Setup = -1, _idx_Selected = -1;

    /// <summary>
    /// Absolute time at which the lock ends, computed from the server's remaining seconds so the
    /// countdown doesn't drift with frame timing.
    /// </summary>
    private DateTime _date_Reset = DateTime.Now;
    private bool _isSetup_ConfirmCurtain;
    private bool _isLocked;

    private Coroutine COR_Timer_RemainReset;

    protected override void Start ()
    {
        Init();
        base.Start();
	}
	
	protected override void OnEnable ()
    {
        Init();
        base.OnEnable();
    }

    /// <summary>
    /// Fills each button's child "lbl.Money" label and disables the confirm button; it does not
    /// touch selection state or the lock.
    /// </summary>
    private void Init()
    {
        for(int i = 0; i< _buttonList_Money.Length; i++)
        {
            var strMoney = GetStr_DialyLossMoney(LossMoneyList[i]);
            var _lbl_Money = _buttonList_Money[i].transform.Find("lbl.Money").GetComponent<UILabel>();
            _lbl_Money.text = strMoney;
        }
        _btn_Confirm.SetState(UIButtonColor.State.Disabled, true);
        _btn_Confirm.GetComponent<BoxCollider>().enabled = false;
        _lbl_BtnConfirm.text = StringPack.GetString("STRING_DAILY_LOSSMONEY_OK");
    }

    /// <summary>
    /// Marks the preset equal to the server limit as pressed and leaves its collider off so it
    /// can't be reselected; if no preset matches, the indexes keep their earlier values.
    /// </summary>
    public void Set_PacketData(LMSC_SafeBoxDataRes __data)
    {
        _lbl_LossMoney.text = GetStr_DialyLossMoney(__data.rSafeBox.n64DailyLossLimit);

        for (int i = 0; i < LossMoneyList.Length; i++)
        {
            var isSelected = LossMoneyList[i] == __data.rSafeBox.n64DailyLossLimit;
            _buttonList_Money[i].SetState(isSelected ? UIButtonColor.State.Pressed : UIButtonColor.State.Normal, true);
            _buttonList_Money[i].GetComponent<BoxCollider>().enabled = !isSelected;
            if(isSelected)
            {
                _idx_Setup = _idx_Selected = i;
            }
        }

        // Applied after the selection pass so an active lock overrides the colliders enabled just
        // above.
        Lock_DailyLossSelect(__data.todaySetLeftTime, __data.rSafeBox.n64DailyLossLimit);
    }

    public void Update_DailyLoss(LMSC_SafeBoxLossLimitRes __data)
    {
        _lbl_LossMoney.text = GetStr_DialyLossMoney(__data.n64DailyLossLimit);
        Lock_DailyLossSelect(__data.todaySetLeftTime, __data.n64DailyLossLimit);
    }

    /// <summary>
    /// A zero wait only clears _isLocked and returns, leaving the buttons as they were; any
    /// positive wait locks all buttons, including the selected one.
    /// </summary>
    public void Lock_DailyLossSelect(uint __remainTime_Reset, long __lossMoney)
    {
        if (__remainTime_Reset <= 0)
        {
            _isLocked = false;
            return;
        }
        
        // For example, 5400 seconds remaining puts _date_Reset 1.5 hours ahead, and the timer then
        // shows 1 hour 30 minutes.
        _date_Reset = DateTime.Now.AddSeconds(__remainTime_Reset);
        for (int i = 0; i < LossMoneyList.Length; i++)
        {
            var isSelected = LossMoneyList[i] == __lossMoney;
            _buttonList_Money[i].SetState(isSelected ? UIButtonColor.State.Pressed : UIButtonColor.State.Normal, true);
            _buttonList_Money[i].GetComponent<BoxCollider>().enabled = false;
            if (isSelected)
            {
                _idx_Selected = i;
            }
        }
        _lbl_BtnConfirm.text = "-";
        // Stops any running countdown first so repeated responses never run two timers on the same
        // label.
        if (null != COR_Timer_RemainReset)
            StopCoroutine(COR_Timer_RemainReset);
        COR_Timer_RemainReset = StartCoroutine(IE_Timer_RemainReset());
        _btn_Confirm.SetState(UIButtonColor.State.Disabled, true);
        _btn_Confirm.GetComponent<BoxCollider>().enabled = false;
        _isLocked = true;
    }

    /// <summary>
    /// Updates immediately and then once a second, looping until UpdateTimer_RemainReset stops it.
    /// </summary>
    private IEnumerator IE_Timer_RemainReset()
    {
        var wfs = YieldCache.WaitForSeconds(1f);
        while (true)
        {
            UpdateTimer_RemainReset();
            yield return wfs;
        }
    }

    /// <summary>
    /// Passes only the Hours and Minutes components to the format string, so the last minute shows
    /// as 0 hours 0 minutes until the time passes.
    /// </summary>
    private void UpdateTimer_RemainReset()
    {
        var timeDiff = _date_Reset.Subtract(DateTime.Now);
        // Once the reset time has passed, the label shows "--:--", the lock clears and the
        // coroutine ends itself.
        if (timeDiff.Ticks < 0)
        {
            _lbl_BtnConfirm.text = "--:--";
            _isLocked = false;
            if (null != COR_Timer_RemainReset)
                StopCoroutine(COR_Timer_RemainReset);
            return;
        }

        var strText = string.Format(StringPack.GetString("STRING_DAILY_LOSSMONEY_SETTIMER"), timeDiff.Hours, timeDiff.Minutes);
        _lbl_BtnConfirm.text = strText;
    }

    /// <summary>
    /// A value of 0 is the unlimited preset and gets its own string; any other value goes through
    /// the money formatter.
    /// </summary>
    private string GetStr_DialyLossMoney(long __money)
    {
        string strRet = "";
        if (__money == 0)
        {
            strRet = GetStr_Unlimit();
        }
        else
        {
            strRet = GameManager.Instance.ToStringMoney(__money);
        }
        return strRet;
    }

    private string GetStr_Unlimit()
    {
        return StringPack.GetString("STRING_DAILY_LOSSMONEY_UNLIMIT");
    }

    /// <summary>
    /// Presses the clicked button and releases the rest; the pressed one's collider is turned off
    /// so clicking it again does nothing.
    /// </summary>
    public void OnClick_Money(UIButton __button)
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        for (int i = 0; i < _buttonList_Money.Length; i++)
        {
            var isSelected = __button.Equals( _buttonList_Money[i]);
            _buttonList_Money[i].SetState(isSelected ? UIButtonColor.State.Pressed : UIButtonColor.State.Normal, true);
            _buttonList_Money[i].GetComponent<BoxCollider>().enabled = !isSelected;
            if(isSelected)
            {
                _idx_Selected = i;
            }
        }

        var colliderState = UIButtonColor.State.Normal;
        bool isEnableCollider = true;
        // Confirm stays disabled while locked or when the pick equals the server limit; for
        // example, with setup index 2 (300e6), picking index 2 again leaves confirm off.
        if (_isLocked || _idx_Selected == _idx_Setup)
        {
            colliderState = UIButtonColor.State.Disabled;
            isEnableCollider = false;
        }
                
        _btn_Confirm.SetState(colliderState, true);
        _btn_Confirm.GetComponent<BoxCollider>().enabled = isEnableCollider;
    }

    public void OnClick_ChangeDailyLoss()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        // Relies on _idx_Selected being a valid index, which the enabled confirm button implies
        // because it only turns on after a click sets it.
        _lbl_ConfirmMessage.text = string.Format(StringPack.GetString("STRING_DAILY_LOSSMONEY_INFORMATION"), GetStr_DialyLossMoney(LossMoneyList[_idx_Selected]));
        _obj_ConfirmPopup.SetActive(true);
    }

    public void OnClick_Close()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        ClosePopup();
    }

    public void OnClick_ConfirmPopup_OK()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        _obj_ConfirmPopup.SetActive(false);
        // Adds a loading indicator before sending; this class never removes it.
        PopupManager.Instance.AddLoading();
        SendPacketManager.Send_LMCS_SafeBoxLossLimitReq(ME_MoneyType.eChip, LossMoneyList[_idx_Selected]);
    }

    public void OnClick_ConfirmPopup_Cancel()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        _obj_ConfirmPopup.SetActive(false);
    }
}
