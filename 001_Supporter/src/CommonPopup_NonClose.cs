/*
 * Runs the same default-callback dispatch and callback clearing as CommonPopup.ClosePopup but
 * never calls the base close, so the popup stays open after a button press or a close request.
 */
using UnityEngine;

public class CommonPopup_NonClose : CommonPopup 
{
	public override void ClosePopup()
	{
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

		if(_PopupType != null)
		{
			_PopupType.eventMethodOk = null;
			_PopupType.eventMethodCancel = null;
		}
	}
}
