using UnityEngine;

/// <summary>
/// Points each button's UIButtonMessage at the AssignManager object, so clicks send messages there.
/// </summary>
public class SetPop : MonoBehaviour {

    public GameObject[] goButton;

	// Use this for initialization
	void Start () {
	    for(int i = 0; i < goButton.Length; i++)
        {
            goButton[i].GetComponent<UIButtonMessage>().target = AssignManager.Instance.gameObject;
        }
	}
}
