/*
 * A test keypad that works on a ratio. It lets a tester switch between gold and chip, toggle
 * tournament mode, enter random amounts and show the typed value, while the KeyPad base holds the
 * input state.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyPadRatioTest : KeyPad
{
    #region INSPECTOR_VARIABLES
    [Header("[CHILD]")]
    [SerializeField] UILabel _LabelResult;

    [SerializeField] UILabel _LabelType;
    [SerializeField] UILabel _LabelRatio;
    [SerializeField] UILabel _LabelTournament;
    #endregion

    #region PRIVATE_VARIABLES
    #endregion

    #region UI_CALLBACK

    #endregion

    #region ABSTRACT_FUCTION
    /// <summary>
    /// The caller's CallBack is not passed on; UpdateLbl_Guide is registered instead, so each
    /// UpdateText logs. The three labels are refreshed only after the base has stored the flags and
    /// ratio.
    /// </summary>
    public override void InitKeyPad(bool isGold, bool isTournament, int nRatio, DOT_LABEL_TYPE _label, System.Action CallBack = null)
    {
        base.InitKeyPad(isGold, isTournament, nRatio, _label, UpdateLbl_Guide);
        UpdateLabelType();
        UpdateLabelRatio();
        UpdateLabelTournament();
    }
    /// <summary>
    /// Every input counts as in range, so UpdateText always uses the default colour.
    /// </summary>
    public override bool IsInputRange()
    {
        return true;
    }

    public override void InitColor()
    {
        base.InitColor();
    }
    #endregion
    #region OVERRIDE_FUNCTION
    /// <summary>
    /// Formats GetInputNumber with the gold or the default money type, writes the same text to
    /// every _LabelView entry, and then runs the guide callback.
    /// </summary>
    public override string UpdateText()
    {
        string str = sb.ToString();
        long num = GetInputNumber();
        if (isGold)
        {
            str = GameManager.Instance.ToStringMoney(num, Define.eMoneyType.MONEY_GOLD, true, false, true);
        }
        else
        {
            str = GameManager.Instance.ToStringMoney(num, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
        }


        if (IsInputRange())
        {
            SetDefaultColor();
        }
        else
        {
            SetErrorColor();
        }
        for (int i = 0; i < _LabelView.Length; i++)
        {
            _LabelView[i].text = str;
        }

        if (CallBackUpdateGuide != null)
        {
            CallBackUpdateGuide();
        }
        return str;
    }
    #endregion
    #region VIRTUAL_FUNCTION
    #endregion
    #region PUBLIC_FUNCTION
    public void UpdateLbl_Guide()
    {
        Debug.Log("KeyPadTest UpdateLbl_Guide");
    }
    #endregion
    #region PRIVATE_FUNCTION

    #endregion
    #region UICALLBACK

    #endregion


    public void OnClickBtnClear()
    {
        ClearText();
    }
    /// <summary>
    /// Unity's int Range excludes its maximum, so the value lies in [10, 9999999]. The builder is
    /// cleared first so the value replaces the current input instead of being appended to it.
    /// </summary>
    public void OnClickBtnMax()
    {
        ClearStringBuilder();
        string temp = GetStringToValue(UnityEngine.Random.Range(10, 10000000));
        OnClickNumber(temp);        
    }
    public void OnClickBtnArrow()
    {
        ClearFloorNum();
        BackText();
    }
    public void OnClickResult()
    {        
        _LabelResult.text = GetKeyPadText().ToString();
    }

    public void OnClickChangeType()
    {
        SetIsGold(!isGold);
        UpdateLabelType();
    }

    void UpdateLabelType()
    {
        _LabelType.color = isGold ? Color.yellow : Color.white;
        _LabelType.text = "Current: " + (isGold ? " GOLD" : "CHIP");
    }
    void UpdateLabelRatio()
    {
        _LabelRatio.text = "Ratio: " + inputRatio;
    }
    void UpdateLabelTournament()
    {
        _LabelTournament.text = "Tournament Is: " + (isTournament ? "TRUE" : "FALSE");
    }
    public void OnClickChangeTournament()
    {
        SetIsTournament(!isTournament);
        UpdateLabelTournament();
    }
}
