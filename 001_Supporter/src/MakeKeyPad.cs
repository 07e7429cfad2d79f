/*
 * On Start, sets up the plain keypad with 123456 and the ratio keypad with tournament mode on and
 * a ratio of 10.
 */
using UnityEngine;
using UnityEngine.UI;

public class MakeKeyPad : MonoBehaviour
{
    public KeyPadTest _KeyPadTest;
    public KeyPadRatioTest _KeyPadRatioTest;

    private void Start()
    {
        _KeyPadTest.InitKeyPad(123456, false, false, KeyPad.DOT_LABEL_TYPE.DOT);        
        _KeyPadRatioTest.InitKeyPad(false, true, 10, KeyPad.DOT_LABEL_TYPE.NUMBER_ZERO);
    }
}
