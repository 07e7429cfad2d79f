/*
 * Keypad variant for the safe box that treats every amount as in range. It formats the typed
 * number as gold or regular money on every label and can prefill a maximum amount. InitKeyPad and
 * InitColor only forward to the base class.
 */
using UnityEngine;

public class SafeBox_KeyPad : KeyPad
{
    public override void InitKeyPad(bool isGold, bool isTournament, int nRatio, DOT_LABEL_TYPE _label, System.Action CallBack = null)
    {
        base.InitKeyPad(isGold, isTournament, nRatio, _label, CallBack);
    }

    /// <summary>
    /// Always true here, so UpdateText always sets the default color.
    /// </summary>
    public override bool IsInputRange()
    {
        return true;
    }

    public override void InitColor()
    {
        base.InitColor();
    }

    public override string UpdateText()
    {
        // The raw buffer string is replaced by the formatted money value. isGold selects the gold
        // money type, and otherwise the default type is used.
        string returnValue = sb.ToString();

        long inputNumber = GetInputNumber();
        if (isGold)
        {
            returnValue = GameManager.Instance.ToStringMoney(inputNumber, Define.eMoneyType.MONEY_GOLD, true, false, true);
        }
        else
        {
            returnValue = GameManager.Instance.ToStringMoney(inputNumber, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
        }

        if (IsInputRange())
        {
            SetDefaultColor();
        }
        else
        {
            SetErrorColor();
        }

        // Every label in _LabelView gets the same text, and then the guide callback runs if one
        // was given.
        for (int i = 0; i < _LabelView.Length; i++)
        {
            _LabelView[i].text = returnValue;
        }

        if (CallBackUpdateGuide != null)
            CallBackUpdateGuide();

        return returnValue;
    }

    /// <summary>
    /// Clears the input, then types the maximum amount in input units. For example, money 2500 with
    /// inputRatio 1000 gives quotient 2 and remainder 500. Since 1000 &gt; 500, the string becomes
    /// 2.5 multiplied by MD_MULTIPLY_CHIPS, and OnClickNumber receives it as if it had been typed.
    /// </summary>
    public void Set_MaxMoney(long __money)
    {
        ClearText();

        long quotient = __money / inputRatio;
        string stringValue = GetStringToValue(quotient);

        if (inputRatio > __money % inputRatio)
        {
            double temp = (double)__money / (double)(inputRatio);
            temp *= FPDefine.MD_MULTIPLY_CHIPS;
            stringValue = temp.ToString();
        }

        OnClickNumber(stringValue);
    }

    public void OnClickBtnClear()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        ClearText();
    }

    public void OnClickBtnArrow()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        ClearFloorNum();
        BackText();
    }
}
