/*
 * Quest popup holding a daily group and a monthly group, with one shown at a time. On Start it
 * hooks the close buttons of both groups to ClosePopup and requests the quest list from the
 * server.
 */
using UnityEngine;

public class DailyQuestPopup : PopupBase 
{
	public	GameObject		_objDaily;
	public	GameObject		_objMonthly;

	protected override void Start()
	{
		base.Start();

		UIEventTrigger		evMonthly	= transform.Find("Anchor(Center)/Popup_Container/[Group]Monthly/con_Top/btn_Close").gameObject.AddComponent<UIEventTrigger>();
		UIEventTrigger		evDaily		= transform.Find("Anchor(Center)/Popup_Container/[Group]Daily/con_Top/btn_Close").gameObject.AddComponent<UIEventTrigger>();

		// Closing is bound to onPress, so it fires on touch-down, not on release.
		EventDelegate.Add(evMonthly.onPress, this.ClosePopup);
		EventDelegate.Add(evDaily.onPress, this.ClosePopup);

		SendPacketManager.Send_LMCS_QuestListReq();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	public void OnSwitchMonthly()
	{
		this._objDaily.SetActive(false);
		this._objMonthly.SetActive(true);
	}

	public void OnSwitchDaily()
	{
		this._objDaily.SetActive(true);
		this._objMonthly.SetActive(false);
	}

	public void OnClickMonthlyAndDaily()
	{
		// The pressed button's name picks the tab; any other name changes nothing.
		if (UIButton.current.name.Equals("btnMonthly"))
		{
			OnSwitchMonthly();
		}
		else if (UIButton.current.name.Equals("btnDaily"))
		{
			OnSwitchDaily();
		}
	}
}
