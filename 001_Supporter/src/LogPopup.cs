/*
 * Shows short-lived toast messages stacked at three anchor positions. addMessage clones the
 * _refToast prefab under the anchor picked by ePos and passes it to that position's
 * MessageUIModel. The model pushes earlier toasts up 60 units, starts the new one, and removes the
 * oldest after three seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LogPopup : Singleton<LogPopup>
{
	public class MessageUIModel
	{
		public List<UILog> listMessageUnit = new List<UILog>();

		/// <summary>
		/// Removal always takes index 0, not the unit just added. Each call schedules exactly one
		/// removal with the same delay, so toasts leave in arrival order.
		/// </summary>
		public void AddNewMessageUnit(GameObject __refMessageUnit, string __strMessage)
		{
			if (__refMessageUnit == null)
			{
				Debug.LogError("is null.");
				return;
			}
			for (int i = 0; i < listMessageUnit.Count; i++)
			{
				listMessageUnit[i].transform.localPosition = new Vector3(listMessageUnit[i].transform.localPosition.x, listMessageUnit[i].transform.localPosition.y + 60f, listMessageUnit[i].transform.localPosition.z);
			}
			UILog component = __refMessageUnit.GetComponent<UILog>();
			listMessageUnit.Add(component);
			component.Init(__strMessage);
			UnityThread.WaitAction(3f, delegate
			{
				UnityEngine.Object.Destroy(listMessageUnit[0].gameObject);
				listMessageUnit.RemoveAt(0);
			});
		}
	}

	public enum ePos
	{
		ePos_Center,
		ePos_Top,
		ePOs_Bottom
	}

	/// <summary>
	/// There is one model per ePos value, indexed by the enum's integer, so movePath needs at least
	/// three anchors in that same order.
	/// </summary>
	private MessageUIModel[] arrMessageUIModel = new MessageUIModel[3]
	{
		new MessageUIModel(),
		new MessageUIModel(),
		new MessageUIModel()
	};

	public GameObject _refToast;

	public Transform[] movePath;

	public void addMessage(string __message, ePos __pos = ePos.ePos_Center)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(_refToast);
		gameObject.gameObject.transform.parent = movePath[(int)__pos];
		gameObject.gameObject.transform.localPosition = Vector3.zero;
		gameObject.gameObject.transform.localScale = Vector3.one;
		arrMessageUIModel[(int)__pos].AddNewMessageUnit(gameObject, __message);
	}
}
