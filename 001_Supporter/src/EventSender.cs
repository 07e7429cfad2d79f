using UnityEngine;

public class EventSender : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// The returned button is not kept.
		Singleton<InteractionManager>.Instance.GetButton (gameObject);
	}	
}
