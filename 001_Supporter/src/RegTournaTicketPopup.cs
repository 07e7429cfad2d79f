/*
 * Shows one shared confirmation panel whose message, ticket marker and button layout depend on the
 * popup type passed to OpenPopup. Start looks up the child widgets by path and wires the two
 * buttons, so OpenPopup must not run before Start has run. OK hides the panel and then invokes the
 * callback stored by the latest OpenPopup call. Cancel only hides the panel.
 */
using UnityEngine;

/// <summary>
/// Confirmation popup for ticket registration. OK hides the panel and then runs the stored
/// callback.
/// </summary>
public class RegTournaTicketPopup : MonoBehaviour
{
	public enum ePopupType
	{
		eType_SitGo_Register,
		eType_Tourna_Playing,
		eType_Register_Complete,
		eType_Register_Cancle
	}

	private UIPanel _panel;

	private UILabel _strMessage;

	private UILabel _strEtc;

	private Transform _trTicketSubtract;

	private UIButton _btnOK;

	private UIButton _btnCancel;

	/// <summary>
	/// Replaced on every OpenPopup call, so opening without a callback clears any callback left
	/// from an earlier open.
	/// </summary>
	private System.Action _cbOK;

	private void InitUI()
	{
		Util.SafeFindComponent(ref _panel, base.transform, "panel");
		Util.SafeFindComponent(ref _strMessage, base.transform, "panel/lblMessage");
		Util.SafeFindComponent(ref _strEtc, base.transform, "panel/lblEtc");
		Util.SafeFindComponent(ref _trTicketSubtract, base.transform, "panel/trTicketSub");
		Util.SafeFindComponent(ref _btnOK, base.transform, "panel/btnOK");
		Util.SafeFindComponent(ref _btnCancel, base.transform, "panel/btnCancel");
		EventDelegate.Add(_btnOK.onClick, OnClickOK);
		EventDelegate.Add(_btnCancel.onClick, OnClickCancel);
	}

	private void Start()
	{
		InitUI();
	}

	public void OpenPopup(ePopupType popup, System.Action cbOk = null)
	{
		_panel.gameObject.SetActive(value: true);
		// Cancel is hidden by default, and only the two-button types turn it back on, so the
		// completion type shows OK alone.
		_btnCancel.gameObject.SetActive(value: false);
		_cbOK = cbOk;
		switch (popup)
		{
		case ePopupType.eType_SitGo_Register:
			_strMessage.text = StringPack.GetString("STRING_TICKET_SITANDGO_REGISTER_POPUP_1_1");
			_strEtc.text = StringPack.GetString("STRING_TICKET_SITANDGO_REGISTER_POPUP_1_2");
			_trTicketSubtract.gameObject.SetActive(value: true);
			_btnCancel.gameObject.SetActive(value: true);
			// In the two-button layouts Cancel sits on the left at x = -150 and OK on the right at
			// x = 150, both at y = -170.
			_btnCancel.transform.localPosition = new Vector3(-150f, -170f, 0f);
			_btnOK.transform.localPosition = new Vector3(150f, -170f, 0f);
			break;
		case ePopupType.eType_Tourna_Playing:
			_strMessage.text = StringPack.GetString("STRING_TICKET_TOURNAMENT_PLAYING_REGISTER1_1");
			_strEtc.text = StringPack.GetString("STRING_TICKET_TOURNAMENT_PLAYING_REGISTER1_2");
			_trTicketSubtract.gameObject.SetActive(value: true);
			_btnCancel.gameObject.SetActive(value: true);
			_btnCancel.transform.localPosition = new Vector3(-150f, -170f, 0f);
			_btnOK.transform.localPosition = new Vector3(150f, -170f, 0f);
			break;
		case ePopupType.eType_Register_Complete:
			_strMessage.text = StringPack.GetString("STRING_TICKET_REGISTER_SUCCESS1_1");
			_strEtc.text = "";
			_trTicketSubtract.gameObject.SetActive(value: true);
			// With Cancel hidden, OK is centred at x = 0.
			_btnOK.transform.localPosition = new Vector3(0f, -170f, 0f);
			break;
		}
	}

	private void OnClickOK()
	{
		// The panel is hidden before the callback runs, so the callback may reopen the popup
		// through OpenPopup.
		_panel.gameObject.SetActive(value: false);
		if (_cbOK != null)
		{
			_cbOK();
		}
	}

	private void OnClickCancel()
	{
		_panel.gameObject.SetActive(value: false);
	}
}
