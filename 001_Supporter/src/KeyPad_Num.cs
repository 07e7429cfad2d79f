/*
 * Turns each button in _objNumKeyPad into a number key: pressing it passes its array index, as a
 * string, to the callback given to SetClickCBMethod.
 */
using UnityEngine;

public class KeyPad_Num : MonoBehaviour {

    [SerializeField]
    protected GameObject[] _objNumKeyPad = new GameObject[10];

    private System.Action<string> _cbClick;

    public void SetClickCBMethod(System.Action<string> __cbClick)
    {
        _cbClick = __cbClick;
        RegistClickEvent();
    }

    public void RegistClickEvent()
    {
        int i = 0;
        foreach (var obj in _objNumKeyPad)
        {
            UIButton mButton = obj.GetComponent<UIButton>();

            // Each call adds a new delegate, so calling SetClickCBMethod twice fires the callback
            // twice per press.
            EventDelegate del = new EventDelegate(this, "OnClickPad");
            del.parameters[0] = new EventDelegate.Parameter(i.ToString());
            mButton.onClick.Add(del);

            i++;
        }
    }

    public void OnClickPad(string __strIdx)
    {
        _cbClick.Invoke(__strIdx);
    }
}
