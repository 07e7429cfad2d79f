/*
 * An on-screen number pad that builds a digit string, shows it with group separators and hands it
 * to a registered callback as a long when Enter is pressed. Number buttons append a digit taken
 * from their own name, and the special buttons handle back, clear and double zero. The string is
 * parsed with long.Parse each time it is shown or submitted.
 */
using UnityEngine;

public class Buyin_KeyPad : MonoBehaviour
{
    enum E_SPECIAL_KEY
    {
        KEY_BACK,
        KEY_CLEAR,
        KEY_DZERO,
        MAX_COUNT,
    };

    public UIInput_Event input_code;
    public UIButton btnEnter;
    public UIButton[] btnNumber = null;
    /// <summary>
    /// This array must follow the order of E_SPECIAL_KEY, because OnClick_Special turns a button's
    /// position in it into the key.
    /// </summary>
    public UIButton[] btnSpecial = new UIButton[(int)E_SPECIAL_KEY.MAX_COUNT];

    string _strValue = "0";
    private long _lDefaultValue = 0;
    private System.Action<long> _cbResult;
    /// <summary>
    /// Appending is allowed while the string has at most 9 characters, so one digit can bring it to
    /// 10 characters and a double zero to 11.
    /// </summary>
    const int MAX_OUTPUT_UNIT = 9;

    void Start()
    {
        InitData();
    }

    public void SetCallbackMethod(System.Action<long> __cb, long __lValue = 0)
    {
        _cbResult = __cb;
        _lDefaultValue = __lValue;
    }

    void InitData()
    {
        for (int i = 0; i < btnNumber.Length; i++)
        {
            EventDelegate.Add(btnNumber[i].onClick, OnClick_Number);
        }
        for (int i = 0; i < btnSpecial.Length; i++)
        {
            EventDelegate.Add(btnSpecial[i].onClick, OnClick_Special);
        }

        EventDelegate.Add(btnEnter.onClick, OnClick_Enter);
    }

    void OnClick_Enter()
    {
        _cbResult(GetValue());
    }

    void OnClick_Number()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON); //Sound
        // The digit is the third underscore-separated part of the button name; a name such as
        // num_btn_7 yields 7.
        string strBtnName = UIButton.current.name.Split('_')[2];

        AddValue(strBtnName);
        OutputValue();
    }

    void OutputValue()
    {
        long lValue =  GetValue();
        input_code.value = string.Format("{0:N0}", lValue);
    }
        
    void AddValue(string __strValue)
    {
        // A leading zero is kept as 0 only for the 0 and 00 presses; any other digit is appended,
        // so pressing 0 then 5 stores 05, which parses and displays as 5.
        if (_strValue.Equals("0"))
        {
            if (__strValue.Equals("0") || __strValue.Equals("00"))
            {
                SetValue("0");
                return;
            }
        }

        if (_strValue.Length <= MAX_OUTPUT_UNIT)
        {
            SetValue(_strValue + __strValue);
        }
    }

    void SetValue(string __strValue)
    {
        _strValue = __strValue;
    }

    long GetValue()
    {
        return long.Parse(_strValue);
    }

    void DefaultValue()
    {
        _strValue = "0";
        OutputValue();
    }

    void OnClick_Special()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON); //Sound

        // If the button is not found in btnSpecial, i ends at the array length, which matches no
        // case.
        int i = 0;
        foreach (var button in btnSpecial)
        {
            if (button == UIButton.current)
                break;
            ++i;
        }

        switch ((E_SPECIAL_KEY)i)
        {
            case E_SPECIAL_KEY.KEY_BACK:
                // Back on a zero value or on a single character resets to 0; otherwise the last
                // character is dropped, so 1205 becomes 120.
                if (GetValue() == 0 || _strValue.Length == 1)
                {
                    DefaultValue();
                }
                else
                {
                    SetValue(_strValue.Remove(_strValue.Length - 1));
                    OutputValue();
                }
                break;
            case E_SPECIAL_KEY.KEY_CLEAR:
                DefaultValue();
                break;
            case E_SPECIAL_KEY.KEY_DZERO:
                AddValue("00");
                OutputValue();
                break;
        }
    }

}
