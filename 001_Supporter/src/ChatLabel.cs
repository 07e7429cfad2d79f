/*
 * Keeps the touch keyboard's input field visible from Start. The handlers do nothing.
 */
using UnityEngine;


public class ChatLabel : MonoBehaviour {

	public UIInput _input;

	void Start () {
        TouchScreenKeyboard.hideInput = false;

	}
	
	public void OnSubmit()
	{
	}
	
	void OnClick()
	{
	}

}
