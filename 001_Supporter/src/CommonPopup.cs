/*
 * Configurable OK/Cancel popup built on PopupBase. SetPopup applies a PopupType (message, font
 * size, colour, panel depth, button layout). The button handlers play a click sound, run the
 * matching callback, record which button was pressed and close. ClosePopup runs a default callback
 * only when no button was pressed, then clears both callbacks on the PopupType before the base
 * close. SetLocalPopup is a separate path: it rewires the button click lists to local handlers,
 * which pass this GameObject to their callbacks or just deactivate it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CommonPopup : PopupBase 
{
	/// <summary>
	/// Records which button closed the popup, so ClosePopup can tell whether a callback has already
	/// run.
	/// </summary>
	protected enum E_ClickedButton
	{
		NONE,
		OK,
		CANCEL,
	}

	public UILabel lblTitle;
	public UILabel lblMessage;
	public GameObject[] goButtons;
	protected PopupType _PopupType;
	protected E_ClickedButton _eClickedButton = E_ClickedButton.NONE;

    public void SetTitle(string __strMessage)
	{
		lblTitle.text = __strMessage;
	}

    public void SetMessage(string __strMessage)
	{
		lblMessage.text = __strMessage;
	}

	public void SetPopup( PopupType pType ) 
	{
		_PopupType = pType;
		// Only the non-default case changes colour; otherwise the label keeps its prefab colour.
		if(_PopupType.isFontColorDefault == false)
			lblMessage.color = Color.white;

		lblMessage.text = pType.txtMsg;
		lblMessage.fontSize = pType.txtSize;

		// Requires a UIPanel on this GameObject; the depth decides which popup draws on top.
		this.gameObject.GetComponent<UIPanel>().depth = pType.panelDepth;

		// goButtons[0] is the OK button and goButtons[1] is cancel. An OK-only popup centres OK at
		// x 0; an OK/Cancel popup puts OK at x 153 and cancel at x -153. Other flag values, such
		// as ENTER, leave the buttons untouched.
		switch( pType.flagButton )
		{
            case PopupType.ePopupButton.POPUP_BUTTON_OK:
			    goButtons[0].SetActive( true );
				goButtons[0].transform.localPosition = new Vector3(0, -196.0f, 0);
			    goButtons[1].SetActive( false );
			    break;			
            case PopupType.ePopupButton.POPUP_BUTTON_OKCANCEL:
			    goButtons[0].SetActive( true );
				goButtons[0].transform.localPosition = new Vector3(153.0f, -196.0f, 0);
			    goButtons[1].SetActive( true );
				goButtons[1].transform.localPosition = new Vector3(-153.0f, -196.0f, 0);
			    break;			
		}
	}

	public void OnOkButton()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		// The callback runs before _eClickedButton is set to OK, and ClosePopup then sees OK and
		// skips its default dispatch, so the callback fires once.
		if(null != _PopupType.eventMethodOk)
			_PopupType.eventMethodOk();
		_eClickedButton = E_ClickedButton.OK;

		ClosePopup();
	}

    public void OnCancelButton()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		if(null != _PopupType.eventMethodCancel)
			_PopupType.eventMethodCancel();
		_eClickedButton = E_ClickedButton.CANCEL;
		
		ClosePopup();
	}

	public override void ClosePopup()
	{
		// Closing without a button press still resolves the popup. An OK or ENTER popup runs its
		// OK callback; any other type, such as OKCANCEL, runs its cancel callback.
		if(_eClickedButton == E_ClickedButton.NONE && _PopupType != null)
		{		
			switch(_PopupType.flagButton)
			{
				case PopupType.ePopupButton.POPUP_BUTTON_OK: 
				case PopupType.ePopupButton.POPUP_BUTTON_ENTER: 
					if(null != _PopupType.eventMethodOk)
						_PopupType.eventMethodOk();
					break;
			
				default: 
					if(null != _PopupType.eventMethodCancel)
						_PopupType.eventMethodCancel();
					break;
			}
		}

		// Nulling the callbacks on the shared PopupType object stops a repeat close from firing
		// them again.
		if(_PopupType != null)
		{
			_PopupType.eventMethodOk = null;
			_PopupType.eventMethodCancel = null;
		}

		base.ClosePopup();
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		if( _PopupType != null )
		{
			_PopupType = null;
		}
	}

	protected override void Start ()
	{
		base.Start();
	}

    private System.Action<GameObject> callBack_BtnOK_Local;
    private System.Action<GameObject> callBack_BtnCancel_Local;
    /// <summary>
    /// Needs at least two entries in goButtons, each with a UIButton. Removing OnOkButton and
    /// OnCancelButton keeps clicks away from the PopupType path, which expects _PopupType to be
    /// set.
    /// </summary>
    public void SetLocalPopup(string __strTitle, string __strMessage, System.Action<GameObject> __callBack_BtnOK_Local = null, System.Action<GameObject> __callBack_BtnCancel_Local = null ,bool isSingleButton = false)
    {
        this.callBack_BtnOK_Local = __callBack_BtnOK_Local;
        this.callBack_BtnCancel_Local = __callBack_BtnCancel_Local;
        SetTitle(__strTitle);
        SetMessage(__strMessage);

        EventDelegate.Remove(goButtons[0].GetComponent<UIButton>().onClick, OnOkButton);
        EventDelegate.Remove(goButtons[1].GetComponent<UIButton>().onClick, OnCancelButton);
        EventDelegate.Add(goButtons[0].GetComponent<UIButton>().onClick, OnClick_BtnOk_Local);
        EventDelegate.Add(goButtons[1].GetComponent<UIButton>().onClick, OnClick_BtnCancel_Local);

		if (isSingleButton)
        {
            goButtons[0].SetActive(true);
            goButtons[0].transform.localPosition = new Vector3(0, -196.0f, 0);
            goButtons[1].SetActive(false);
        }
        else
        {
            goButtons[0].SetActive(true);
            goButtons[0].transform.localPosition = new Vector3(153.0f, -196.0f, 0);
            goButtons[1].SetActive(true);
            goButtons[1].transform.localPosition = new Vector3(-153.0f, -196.0f, 0);
        }
    }

    /// <summary>
    /// 로컬 팝업 전용 / OK버튼
    /// </summary>
    public void OnClick_BtnOk_Local()
    {
        // With no callback, OK just deactivates the popup instead of calling ClosePopup, so the
        // base close logic doesn't run.
        if (null != callBack_BtnOK_Local)
            callBack_BtnOK_Local(this.gameObject);
        else
            this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 로컬 팝업 전용 / Cancel버튼
    /// </summary>
    public void OnClick_BtnCancel_Local()
    {
        // Mirrors the OK handler for the second button.
        if (null != callBack_BtnCancel_Local)
            callBack_BtnCancel_Local(this.gameObject);
        else
            this.gameObject.SetActive(false);
    }
}
