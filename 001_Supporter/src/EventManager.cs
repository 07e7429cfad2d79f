/*
 * Lazily created broadcaster: EventBase objects register themselves, and OnEvtPut passes the event
 * type and string to every registered object in registration order.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventManager
{
	private static EventManager _instance = null;
	public static EventManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new EventManager();
			}
			return _instance;
		}
	}
	List<IEventProcess> _listIEvtProcess = new List<IEventProcess>();

	public void RegistEvtObject(IEventProcess __eventProcess)
	{
		if (_listIEvtProcess.Contains(__eventProcess) == false)
		{
			_listIEvtProcess.Add(__eventProcess);
		}
	}

	public void DeleteEvtObject(IEventProcess __eventProcess)
	{
		foreach (IEventProcess evt in _listIEvtProcess)
		{
			if (evt == __eventProcess)
			{
				_listIEvtProcess.Remove(evt);
				// The break right after Remove is needed, because continuing a foreach over a list
				// that has just changed would throw.
				break;
			}
		}
	}

	public void OnEvtPut(EParam eventType, string strParam0 = null)
	{
		foreach (IEventProcess evt in _listIEvtProcess)
		{
			evt.OnEventProcess(eventType, strParam0);
		}
	}
}
