/*
 * On Awake, registers this event manager in the interaction manager's shared list.
 */
using UnityEngine;

public class ButtonEventManager : EventManager {
	
	void Awake () 
	{
		Singleton<InteractionManager>.Instance.listManager.Add (this);
	}
}
