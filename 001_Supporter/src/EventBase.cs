/*
 * Base for scene objects that receive EventManager broadcasts; each instance registers in Start
 * and unregisters in OnDestroy.
 */
using UnityEngine;
using System;

public abstract class EventBase : MonoBehaviour, IEventProcess
{
	public abstract void OnEventProcess(EParam eventType, string strParam0 = null);
	public abstract Type GetDerivedClassType();

	public void Start()
	{
		EventManager.Instance.RegistEvtObject(this);
	}

	public void OnDestroy()
	{
		EventManager.Instance.DeleteEvtObject(this);
	}
}
