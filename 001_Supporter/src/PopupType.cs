/// <summary>
/// What a message popup shows: the text, its size and depth, the buttons and their callbacks.
/// PopupManager and BaseGame hand it to the popup's SetPopup.
/// </summary>
public class PopupType
{
	public enum ePopupButton
	{
		POPUP_BUTTON_OK,
		POPUP_BUTTON_OKCANCEL,
		POPUP_BUTTON_ENTER,
	}

	public enum ePopupKind
	{
		DEFAULT,
	}

	public string txtMsg;
	public int panelDepth;
	public ePopupButton flagButton;
	public bool isFontColorDefault;
	public OnCBEvent eventMethodOk;
	public OnCBEvent eventMethodCancel;
	public int txtSize = 30;
	public int userNo;

	public PopupType()
	{
	}

	public PopupType(string __txtMsg, int __popupKind, int __panelDepth, ePopupButton __flagButton, bool __isFontColorDefault, OnCBEvent __eventMethodOk, OnCBEvent __eventMethodCancel, int __txtSize)
	{
		txtMsg = __txtMsg;
		panelDepth = __panelDepth;
		flagButton = __flagButton;
		isFontColorDefault = __isFontColorDefault;
		eventMethodOk = __eventMethodOk;
		eventMethodCancel = __eventMethodCancel;
		txtSize = __txtSize;
	}
}
