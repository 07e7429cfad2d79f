/*
 * Builds the event lobby's scrolling list of table cards by cloning the template goItem.
 * InitArenaList first adds up to two arena cards when the selected arena type is active. It then
 * adds one Item_Chanel card per option from List_SortTop(byType: true) and one per option from
 * List_SortTop(), and finally hides the template. OnDespawned undoes this: it destroys the clones,
 * shows the template again, resets the scroll and sends LobbyEventManager false, the counterpart
 * of the true sent by Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ViewEventList : ViewBase
{
	[Serializable]
	public class ObjList : IDisposable
	{
		public GameObject goItem;

		/// <summary>
		/// Slot 0 holds the fast-mode arena card and slot 1 the normal-mode one.
		/// </summary>
		public GameObject[] goArrChildClone;

		/// <summary>
		/// Destroys only the arena clones stored here; OnDespawned destroys the table entries.
		/// </summary>
		public void Dispose()
		{
			if (goArrChildClone != null)
			{
				for (int i = 0; i < goArrChildClone.Length; i++)
				{
					UnityEngine.Object.Destroy(goArrChildClone[i]);
				}
				goArrChildClone = null;
			}
		}
	}

	[SerializeField]
	public ObjList _objList = new ObjList();

	public UIScrollView _scrollView;

	/// <summary>
	/// Table-option card clones, destroyed in OnDespawned.
	/// </summary>
	private List<GameObject> _listTableClone = new List<GameObject>();

	public override void Init(params object[] pArr)
	{
		base.Init(pArr);
		// The scroll view must be set before InitArenaList, because every clone's press-end event
		// is bound to its OnDragFinished.
		_scrollView = GetComponent<UIScrollView>();
		InitArenaList();
		LobbyEventManager.Instance.OnMoveEventOption_Arena(iShowStep: true);
	}

	protected override void OnDespawned()
	{
		_objList.Dispose();
		for (int i = 0; i < _listTableClone.Count; i++)
		{
			UnityEngine.Object.Destroy(_listTableClone[i]);
		}
		_listTableClone.Clear();
		_objList.goItem.SetActive(value: true);
		if ((bool)_scrollView)
		{
			_scrollView.ResetPosition();
		}
		LobbyEventManager.Instance.OnMoveEventOption_Arena(iShowStep: false);
		base.OnDespawned();
	}

	public void CallBack_AppearEnd()
	{
		// Springs the panel back to the origin with strength 13 once the view's appear animation
		// ends.
		SpringPanel.Begin(_scrollView.panel.gameObject, Vector3.zero, 13f);
	}

	private void InitArenaList()
	{
		Transform parent = _objList.goItem.transform.parent;
		if (MonthlyArena.DEF.Get_IsActive(MonthlyArena.DEF.Get_SelectedArenaType()))
		{
			// The two-slot array must exist before CreateItem_SortTop stores its clones into it.
			GameObject[] arrChildClone = new GameObject[2];
			_objList.goArrChildClone = arrChildClone;
			CreateItem_SortTop(isNormal: false);
			CreateItem_SortTop(isNormal: true);
		}
		// Clones are parented under the template's parent so they sit in the same layout; cards
		// from this list get no countOnlyNormal, so their star count does not scale with the list
		// size.
		DataHelper.Instance().FindOrCreateNew<TableOptions>().List_SortTop(byType: true).ForEach(delegate(TableOption tableOption)
		{
			GameObject gameObject2 = UnityEngine.Object.Instantiate(_objList.goItem);
			gameObject2.transform.parent = parent;
			gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
			UICustomButton component2 = gameObject2.GetComponent<UICustomButton>();
			component2.OnPressEndEvent = (UICustomButton.OnPressEnd)Delegate.Combine(component2.OnPressEndEvent, new UICustomButton.OnPressEnd(_scrollView.OnDragFinished));
			component2.iOption = tableOption.wTableOptionNo;
			Item_Chanel component3 = gameObject2.GetComponent<Item_Chanel>();
			if (component3 != null)
			{
				component3.SetItem(tableOption);
			}
			gameObject2.name = tableOption.wTableOptionNo.ToString();
			_listTableClone.Add(gameObject2);
		});
		DataHelper.Instance().FindOrCreateNew<TableOptions>().List_SortTop().ForEach(delegate(TableOption tableOption)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(_objList.goItem);
			gameObject.transform.parent = parent;
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			UICustomButton component = gameObject.GetComponent<UICustomButton>();
			component.OnPressEndEvent = (UICustomButton.OnPressEnd)Delegate.Combine(component.OnPressEndEvent, new UICustomButton.OnPressEnd(_scrollView.OnDragFinished));
			component.iOption = tableOption.wTableOptionNo;
			Item_Chanel component2 = gameObject.GetComponent<Item_Chanel>();
			if (component2 != null)
			{
				// The list's count is passed so SetStar scales stars against the number of normal
				// tables; the list is fetched again for each card.
				component2.SetItem(tableOption, DataHelper.Instance().FindOrCreateNew<TableOptions>().List_SortTop().Count);
			}
			gameObject.name = tableOption.wTableOptionNo.ToString();
			_listTableClone.Add(gameObject);
		});
		// The template is hidden only after all clones are made, since each clone copies its
		// active state.
		_objList.goItem.SetActive(value: false);
		_scrollView.ResetPosition();
	}

	public void CreateItem_SortTop(bool isNormal)
	{
		Transform parent = _objList.goItem.transform.parent;
		// Normal mode reads the normal list and otherwise the fast list; only the first entry of
		// that list becomes a card.
		List<MonthlyArena.Data.TableInfo> list = (isNormal ? ClassSingleton<MonthlyArena.Data.PacketData>.Instance.Get_ArrayList_NormalMode() : ClassSingleton<MonthlyArena.Data.PacketData>.Instance.Get_ArrayList_FastMode());
		// A null or empty list adds nothing and leaves its slot empty.
		if (list == null || list.Count == 0)
		{
			return;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(_objList.goItem);
		gameObject.transform.parent = parent;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		UICustomButton component = gameObject.GetComponent<UICustomButton>();
		component.OnPressEndEvent = (UICustomButton.OnPressEnd)Delegate.Combine(component.OnPressEndEvent, new UICustomButton.OnPressEnd(_scrollView.OnDragFinished));
		Item_Chanel_Arena component2 = gameObject.GetComponent<Item_Chanel_Arena>();
		// The option number is set only when the clone has an Item_Chanel_Arena; the name is set
		// either way.
		if ((bool)component2)
		{
			component2.Set_ArenaInfo(list[0], isNormal);
			component.iOption = list[0].wTableOptionNo;
		}
		gameObject.name = list[0].wTableOptionNo.ToString();
		gameObject.SetActive(value: true);
		if (isNormal)
		{
			_objList.goArrChildClone[1] = gameObject;
		}
		else
		{
			_objList.goArrChildClone[0] = gameObject;
		}
	}

	public void TurnOn_ArenaItem(byte __index)
	{
	}

	public void ClosePopup_Option()
	{
		OnBackButtonMng.GetInstance().OnCloseUpperPopup();
	}

	/// <summary>
	/// Resets the arena list to page 1 and rank 0 and clears the rank backup before opening the
	/// arena list viewer.
	/// </summary>
	public void ClickBtn_ArenaList()
	{
		Singleton<BroadCastEvent>.Instance.StopBroadCast("EventBroadcast");
		MonthlyArena.Data.PacketData dataPacket = ClassSingleton<MonthlyArena.Process>.Instance.GetDataPacket();
		dataPacket.PushPacket_PageNo(1);
		dataPacket.PushPacket_Rank(0);
		ClassSingleton<MonthlyArena.Process>.Instance.ClearRankBackupInfo();
		LobbyManager.Instance.GotoArenaListViewer();
	}
}
