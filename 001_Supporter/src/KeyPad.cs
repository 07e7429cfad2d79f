/*
 * Abstract base for an on-screen number pad that builds the typed amount as text and turns it into
 * a money value. InitKeyPad sets the ratio and mode flags, seeds the text, caches label colors and
 * renders once, and the first digit typed after that replaces the seed. OnClickNumber and BackText
 * edit the text, and UpdateText formats it, colors the labels by the subclass's IsInputRange and
 * calls the guide callback. GetKeyPadText converts back: gold text is scaled by the ratio and
 * 1000, chip text by the ratio and divided by MD_MULTIPLY_CHIPS, plus the remainder in floorNum.
 */
using System.Text;
using UnityEngine;

public abstract class KeyPad : MonoBehaviour
{
    public enum DOT_LABEL_TYPE
    {
        DOT,
        NUMBER_ZERO,
    }

    /// <summary>
    /// Holds the typed text, with at most one '.'; ClearStringBuilder creates it on first use.
    /// </summary>
    protected System.Text.StringBuilder sb;
    /// <summary>
    /// Low-order remainder that GetStringToValueWithGold drops from the display text; GetKeyPadText
    /// adds it back.
    /// </summary>
    protected int floorNum;
    /// <summary>
    /// Label colors captured once by InitColor and restored by SetDefaultColor, index for index
    /// with _LabelView.
    /// </summary>
    protected Color[] normalColor;
    
    [SerializeField]
    protected bool isThousandsSeparators = true;
    /// <summary>
    /// False means the text on show is a seeded value that the next digit replaces rather than
    /// extends.
    /// </summary>
    [SerializeField]
    protected bool isFirstInputNumber = false;
    [SerializeField]
    protected bool isTournament = false;
    [SerializeField]
    protected bool isGold = false;
    /// <summary>
    /// Multiplier applied to the typed number; above 1, UpdateText shows the converted value
    /// instead of the raw digits.
    /// </summary>
    [SerializeField]
    protected int inputRatio;

    [SerializeField]
    protected UILabel[] _LabelView;

    [SerializeField]
    protected UILabel _LabelDot;
    private DOT_LABEL_TYPE _DotLabelType;

    protected System.Action CallBackUpdateGuide;

    public abstract bool IsInputRange();

    public virtual void InitKeyPad(bool isGold, bool isTournament, int nRatio, DOT_LABEL_TYPE _label, System.Action CallBack = null)
    {
        // A ratio of 1 or less is logged as an error, but initialization still goes ahead,
        // starting from 0.
        if (nRatio <= 1)
        {
            Debug.LogError("Error InitKeyPad nRatio: " + nRatio + " And nRatio > 1");
        }
        
        InitKeyPad(0, isGold, isTournament, nRatio, _label, CallBack);
    }

    public virtual void InitKeyPad(long _startMoney, bool isGold, bool isTournament, DOT_LABEL_TYPE _label, System.Action CallBack = null)
    {
        InitKeyPad(_startMoney, isGold, isTournament, 1, _label, CallBack);
    }
    /// <summary>
    /// Order matters: the ratio and flags are set before the text is seeded, colors are cached
    /// before UpdateText recolors the labels, and the callback is stored before UpdateText calls
    /// it.
    /// </summary>
    public virtual void InitKeyPad(long _startMoney, bool isGold, bool isTournament, int nRatio, DOT_LABEL_TYPE _label, System.Action CallBack = null)
    {
        inputRatio = nRatio;

        SetIsGold(isGold);

        SetIsTournament(isTournament);

        ClearStringBuilder();

        // With a ratio above 1 the start amount is ignored and the pad starts from '0'.
        if (nRatio > 1)
        {
            sb.Append("0");
        }
        else
        {
            string chip = GetStringToValue(_startMoney);
            sb.Append(chip);
        }

        isFirstInputNumber = false;
        InitColor();

        SetUIDot(_label);

        CallBackUpdateGuide = CallBack;
        UpdateText();
    }

    public void SetUIDot(DOT_LABEL_TYPE _DotLabel)
    {
        switch(_DotLabel)
        {
            case DOT_LABEL_TYPE.DOT: _LabelDot.text = "."; break;
            case DOT_LABEL_TYPE.NUMBER_ZERO: _LabelDot.text = "00"; break;
            default: _LabelDot.text = "."; break;
        }
    }

    protected void BackText()
    {
        // Marks the text as user-edited, so a digit typed after a backspace extends it instead of
        // replacing it.
        isFirstInputNumber = true;
        if (sb.Length > 0)
        {
            int startIndex = sb.Length - 1;
            int length = 1;
            sb.Remove(startIndex, length);

            if (sb.Length == 1 && sb.ToString().Equals("0"))
            {
                UpdateText();
                return;
            }

            // Removing the last character leaves '0' rather than an empty text.
            if (sb.Length <= 0)
            {
                sb.Append("0");
                UpdateText();
                return;
            }

            UpdateText();
        }
    }

    protected void ClearText()
    {
        ClearFloorNum();
        ClearStringBuilder();
        sb.Append("0");
        isFirstInputNumber = true;
        UpdateText();
    }
    
    public void ClearFloorNum()
    {
        floorNum = 0;
    }
    public void ClearStringBuilder()
    {
        
        if (null == sb)
        {
            sb = new System.Text.StringBuilder();
            return;
        }
        sb.Remove(0, sb.Length);
    }

    public long GetKeyPadText()
    {
        long keyPadNum;

        // floorNum restores the digit that GetStringToValueWithGold cut from a seeded gold value.
        keyPadNum = GetInputNumber() + floorNum;

        // In tournament chip mode the value is multiplied by MD_MULTIPLY_CHIPS again, reversing
        // the division in GetInputNumberWithChip.
        if (isTournament && !isGold)
        {
            keyPadNum *= (long)FPDefine.MD_MULTIPLY_CHIPS;
        }

        return keyPadNum;
    }

    public long GetInputNumber()
    {
        if (isGold)
        {
            return GetInputNumberWithGold();
        }

        return GetInputNumberWithChip();
    }

    public virtual long GetInputNumberWithGold()
    {
        if (null == sb || sb.Length <= 0)
            return 0;

        if (sb.ToString().Contains("."))
        {
            double tmpValue = 0;
            try
            {
                // Invariant culture makes '.' the decimal separator on every device locale; '1.5'
                // with a ratio of 1 gives 1.5 * 1000 = 1500 after truncation to long.
                tmpValue = System.Convert.ToDouble(sb.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                tmpValue *= inputRatio;
                try
                {
                    tmpValue *= 1000;
                }
                catch (System.Exception)
                {
                    tmpValue = double.MaxValue;
                    // exception -> 매우 큰 값.
                }
            }
            catch (System.Exception)
            {
                tmpValue = double.MaxValue;
                // exception -> 매우 큰 값.
            }
            return (long)tmpValue;
        }
        long tmpLongValue = 0;
        try
        {
            // Text too long for a long makes ToInt64 throw, and the outer catch then returns
            // long.MaxValue; '12' with a ratio of 1 gives 12000.
            tmpLongValue = System.Convert.ToInt64(sb.ToString());
            tmpLongValue *= inputRatio;
            try
            {
                tmpLongValue *= 1000;
            }
            catch (System.Exception)
            {
                tmpLongValue = long.MaxValue;
                // exception -> 매우 큰 값.
            }
        }
        catch (System.Exception)
        {
            tmpLongValue = long.MaxValue;
            // exception -> 매우 큰 값.
        }

        return tmpLongValue;
    }

    public virtual long GetInputNumberWithChip()
    {
        if (null == sb || sb.Length <= 0)
            return 0;

        if (sb.ToString().Contains("."))
        {
            double tmpValue = 0;
            try
            {
                // Same parsing as the gold path, but the scaled value is divided by
                // MD_MULTIPLY_CHIPS instead of multiplied by 1000.
                tmpValue = System.Convert.ToDouble(sb.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                tmpValue *= inputRatio;
                try
                {
                    tmpValue /= FPDefine.MD_MULTIPLY_CHIPS;
                }
                catch (System.Exception)
                {
                    tmpValue = 0;
                }
            }
            catch (System.Exception)
            {
                tmpValue = double.MaxValue;
                // exception -> 매우 큰 값.
            }
            return (long)tmpValue;
        }
        long tmpLongValue = 0;
        try
        {
            tmpLongValue = System.Convert.ToInt64(sb.ToString());
            tmpLongValue *= inputRatio;
            try
            {
                tmpLongValue = (long)(tmpLongValue / FPDefine.MD_MULTIPLY_CHIPS);
            }
            catch (System.Exception)
            {
                tmpLongValue = 0;
            }
        }
        catch (System.Exception)
        {
            tmpLongValue = long.MaxValue;
            // exception -> 매우 큰 값.
        }

        return tmpLongValue;
    }

    public string GetStringToValue(long _num)
    {
        if (isGold)
        {
            return GetStringToValueWithGold(_num);
        }
        else
        {
            return GetStringToValueWithChip(_num);
        }
    }

    public virtual string GetStringToValueWithGold(long _num)
    {
        string moneyText;
        // Values of 1,000,000 and above take a separate branch using FPDefine.MD_GOLD_CHIPS.
        if (_num >= 1000000)
        {
            ulong tmpValue = (ulong)(_num * FPDefine.MD_GOLD_CHIPS);
            moneyText = tmpValue.ToString();
            floorNum = (int)(_num - (long)(tmpValue * 1000));
        }
        else
        {
            // Below 1,000,000 the display is the value in thousands with two decimals, and the
            // dropped last digit goes to floorNum. For 12345: tmpDo is 1.2345, tmpFlo is 1234, the
            // text is 12.34 and floorNum is 5, so GetKeyPadText rebuilds 12340 + 5 = 12345.
            double tmpDo = (_num * 0.0001);
            float tmpFlo = Mathf.Floor((float)tmpDo * 1000);
            float tmpflaot = (float)(tmpFlo * 0.01);
            floorNum = Mathf.FloorToInt(((float)(tmpDo * 1000f) - tmpFlo) * 10);
            moneyText = tmpflaot.ToString();
        }
        
        return moneyText;
    }

    public virtual string GetStringToValueWithChip(long _num)
    {
        string moneyText;
        if (_num >= 1000000)
        {
            // Tournament values are shown as they are, and other values are multiplied by
            // MD_MULTIPLY_CHIPS; no remainder is kept for chips, so floorNum is 0.
            moneyText = (isTournament ? _num : (long)(_num * FPDefine.MD_MULTIPLY_CHIPS)).ToString();
            floorNum = 0;
            Debug.Log("OnClickNumber floorNum: " + floorNum);
        }
        else
        {
            moneyText = (isTournament ? Mathf.Floor(_num) : Mathf.Floor(_num * (float)FPDefine.MD_MULTIPLY_CHIPS)).ToString();
            floorNum = 0;
        }
        return moneyText;
    }

    public bool GetIsNumberOneDigit()
    {

        // True when the last character is not '0'; it indexes sb directly, so sb must not be
        // empty.
        return !sb[sb.Length - 1].Equals('0');
    }

    public void OnClickNumber(string inputText)
    {
        if (!isFirstInputNumber)
        {
            // The first key after InitKeyPad wipes the seeded text and the remainder.
            ClearFloorNum();
            ClearStringBuilder();
            isFirstInputNumber = true;
        }
        bool isDot = sb.ToString().Contains(".");
        // The check runs before appending, so the text can reach 20 characters, or 21 with a '.'.
        int _inputDigitMax = 19 + (isDot ? 1 : 0);
        
        if ( sb.Length > _inputDigitMax)
        {
            return;
        }


        // A '0' or '00' on an empty text becomes '0', and on a text of just '0' it is ignored, so
        // leading zeros never build up.
        if (inputText.Equals("0") || inputText.Equals("00"))
        {
            Debug.Log("OnClickNumber '0''00'  inputText : " + inputText + " sb.ToString(): " + sb.ToString());
            if (sb.Length <= 0)
            {
                sb.Append("0");
                UpdateText();
                return;
            }
            else if (sb.Length == 1 && sb.ToString().Equals("0"))
            {
                return;
            }
        }

        if (inputText.Equals("."))
        {
            if (isDot)
            {
                return;
            }
            else if (sb.Length <= 0)
            {
                // A leading '.' gets a '0' in front, so the text reads '0.5' rather than '.5'.
                sb.Append("0");
            }
            isDot = true;
        }

        if (isDot)
        {
            if (sb.ToString().Contains("."))
            {
                int index = sb.ToString().IndexOf(".");

                // Characters from the '.' to the end, counting the '.' itself; input is taken only
                // while this is below 3. With '12.3' it is 2 and '4' gives '12.34'; with '12.34'
                // it is 3 and further digits are dropped.
                index = sb.Length - index;

                Debug.Log("OnClickNumber index: " + index);
                if (index < 3)
                {
                    sb.Append(inputText);
                    UpdateText();
                }
            }
            else
            {
                sb.Append(inputText);
                UpdateText();
            }
        }
        else
        {
            // A lone '0' is replaced, so typing 7 turns '0' into '7'.
            if (sb.Length == 1 && sb.ToString().Equals("0"))
            {
                sb.Remove(0, 1);
            }
            sb.Append(inputText);
            UpdateText();
        }
    }

    //On/off function
    public void SetIsGold(bool isGold)
    {
        this.isGold = isGold;
    }
    public void SetIsThousandsSeparators(bool isThousandsSeparators)
    {
        this.isThousandsSeparators = isThousandsSeparators;
    }

    public void SetIsTournament(bool isTournament)
    {
        this.isTournament = isTournament;
    }

    public virtual string UpdateText()
    {
        string moneyText = sb.ToString();
        // With a ratio above 1 the shown text is rebuilt from the converted value, which also
        // resets floorNum. For a gold pad with ratio 10, typing '5' gives 5 * 10 * 1000 = 50000,
        // shown as '50'.
        if (inputRatio > 1)
        {
            long moneyValue = GetInputNumber();
            moneyText = GetStringToValue(moneyValue);
        }

        moneyText = (isThousandsSeparators) ? Util.GetThousandsSeparators(moneyText) : moneyText;

        // IsInputRange is left to the subclass; the labels turn red whenever it returns false.
        if (IsInputRange())
        {
            SetDefaultColor();
        }
        else
        {
            SetErrorColor();
        }

        if (_LabelView != null)
        {
            for (int idx = 0; idx < _LabelView.Length; idx++)
            {
                _LabelView[idx].text = moneyText;
            }
        }
        if (CallBackUpdateGuide != null)
        {
            CallBackUpdateGuide();
        }
        return moneyText;
    }

    public void SetKeyPadActive(bool active)
    {
        gameObject.SetActive(active);
    }

    public virtual void InitColor()
    {
        // Colors are captured only on the first call, so later changes to the label colors do not
        // become the normal color.
        if (null == normalColor)
        {
            normalColor = new Color[_LabelView.Length];
            if (_LabelView != null)
            {
                for (int idx = 0; idx < _LabelView.Length; idx++)
                {
                    normalColor[idx] = _LabelView[idx].color;
                }
            }
        }
    }

    public virtual void SetDefaultColor()
    {
        if (_LabelView != null)
        {
            for (int idx = 0; idx < _LabelView.Length; idx++)
            {
                if (null != _LabelView[idx])
                {
                    _LabelView[idx].color = normalColor[idx];
                }
            }
        }
    }

    public virtual void SetErrorColor()
    {
        if (_LabelView != null)
        {
            for (int idx = 0; idx < _LabelView.Length; idx++)
            {
                _LabelView[idx].color = Color.red;
            }
        }
    }
}
