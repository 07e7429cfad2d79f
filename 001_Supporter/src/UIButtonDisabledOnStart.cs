/*
 * Every time the object is enabled, turns off its UIButton component and forces the button into
 * the Disabled visual state, if a UIButton is present.
 */
using UnityEngine;

public class UIButtonDisabledOnStart : MonoBehaviour 
{
    private void OnEnable()
    {
        UIButton uiBtn = gameObject.GetComponent<UIButton>();
        if(uiBtn)
        {
            uiBtn.enabled = false;
            uiBtn.SetState(UIButtonColor.State.Disabled, true);
        }
    }
}
