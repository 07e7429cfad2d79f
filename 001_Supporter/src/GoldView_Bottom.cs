/*
 * Lets a controller attach press callbacks to the four bottom buttons: back, make table, best
 * player and voucher list.
 */
using UnityEngine;

public class GoldView_Bottom : ViewBase
{
	[Header("Objects")]
	[SerializeField]
	private GameObject _BtnBack;

	[SerializeField]
	public GameObject _BtnMakeTable;

	[SerializeField]
	private GameObject _BtnBestPlayer;

	[SerializeField]
	public GameObject _BtnVoucherListPopup;

	public void OnClickDelegateBack(EventDelegate.Callback callBack)
	{
		AddUIEventTrigger(_BtnBack, callBack);
	}

	public void OnClickDelegateMakeTable(EventDelegate.Callback callBack)
	{
		AddUIEventTrigger(_BtnMakeTable, callBack);
	}

	public void OnClickDelegateBestPlayer(EventDelegate.Callback callBack)
	{
		AddUIEventTrigger(_BtnBestPlayer, callBack);
	}

	public void OnClickDelegateVoucherList(EventDelegate.Callback callBack)
	{
		AddUIEventTrigger(_BtnVoucherListPopup, callBack);
	}

	private void AddUIEventTrigger(GameObject obj, EventDelegate.Callback callBack)
	{
		// The trigger goes on the button's first child, so each button needs at least one child.
		// Callbacks fire on onPress, not onClick, and every call adds another trigger.
		UIEventTrigger uIEventTrigger = (UIEventTrigger)obj.transform.GetChild(0).gameObject.AddComponent(typeof(UIEventTrigger));
		EventDelegate.Add(uIEventTrigger.onPress, callBack);
	}
}
