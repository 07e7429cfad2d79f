/*
 * A test keypad that starts from a given amount. It toggles gold and tournament mode, shows the
 * typed value and flips a guide object when the base calls back.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyPadTest : KeyPad
{
    #region INSPECTOR_VARIABLES
    [Header("[CHILD]")]
    [SerializeField] GameObject _ObjGuide;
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
    /// All arguments, including CallBack, go to the base. The ratio label is not refreshed here.
    /// </summary>
    public override void InitKeyPad(long _startMoney, bool isGold, bool isTournament, DOT_LABEL_TYPE _label, System.Action CallBack = null)
    {
        base.InitKeyPad(_startMoney, isGold, isTournament, _label, CallBack);
        UpdateLabelType();
        UpdateLabelTournament();
    }
    /// <summary>
    /// In range only when the typed number plus floorNum is zero, for example 0 typed with floorNum
    /// 0; any other input is reported as out of range.
    /// </summary>
    public override bool IsInputRange()
    {
        return (GetInputNumber() + floorNum) == 0L;
    }

    #endregion
    #region OVERRIDE_FUNCTION
    #endregion

    #region VIRTUAL_FUNCTION

    #endregion
    #region PUBLIC_FUNCTION
    public void UpdateLbl_Guide()
    {
        Debug.Log("KeyPadTest UpdateLbl_Guide");
        // Each call flips the guide, so two calls in a row restore its original state.
        bool isActive = !_ObjGuide.activeSelf;
        _ObjGuide.SetActive(isActive);
    }
    #endregion
    #region PRIVATE_FUNCTION

    #endregion
    #region UICALLBACK

    #endregion

    public void OnClickBtnClear()
    {
        // The floor value is reset along with the text, so a cleared pad starts fully from zero.
        ClearFloorNum();
        ClearText();
    }
    public void OnClickBtnMax()
    {
        ClearStringBuilder();
        string temp = GetStringToValue(UnityEngine.Random.Range(10,10000000));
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
        _LabelType.text = "Curent: " + (isGold ? " GOLD" : "CHIP");
    }
    void UpdateLabelRatio()
    {
        _LabelRatio.text = "Ratio: " + inputRatio;
    }
    void UpdateLabelTournament()
    {
        _LabelTournament.text = "Tournament Is: " + (isTournament ? "TRUE" : "FALSE");
    }
}
