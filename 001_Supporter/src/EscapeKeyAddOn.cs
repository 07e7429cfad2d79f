/*
 * Registers the component as an escape-key receiver while enabled and drops it when disabled; on
 * escape it runs its listed event delegates, or hides its own GameObject when the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class EscapeKeyAddOn : MonoBehaviour, IEscapeKey
{
	[HideInInspector]
	public List<EventDelegate> listOnEscapeKeyEvent = new List<EventDelegate>();

	void OnEnable()
	{
		ClassSingleton<ObserverEscapeKey>.Instance.Attach(this);		
	}

	void OnDisable()
	{
		ClassSingleton<ObserverEscapeKey>.Instance.Detach(this);
	}

	public void RunEscapeKeyEvent()
	{
		OnEscapeKeyInput();
	}

	protected virtual void OnEscapeKeyInput()
	{
		Debug.Log("EscapeKeyAddOn Execute. gameObjectName: " + this.gameObject.name);

		if(listOnEscapeKeyEvent.Count == 0)
		{
			this.gameObject.SetActive(false);
		}
		else
		{
			EventDelegate.Execute(listOnEscapeKeyEvent);
		}
	}
}
