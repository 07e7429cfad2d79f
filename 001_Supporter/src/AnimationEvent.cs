/*
 * Lets animation events switch this GameObject on or off, or run every delegate in _listEventKey,
 * which Unity serializes as a public list.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationEvent : MonoBehaviour 
{
		
	public List<EventDelegate>		_listEventKey = new List<EventDelegate>();
	
	public void Active()
	{
		gameObject.SetActive(true);
	}

	public void Deactive()
	{
		gameObject.SetActive(false);
	}

	public void PrisarexAniEventKey()
	{		
		EventDelegate.Execute(_listEventKey);
	}
}
