using UnityEngine;

/// <summary>
/// Empty table component.
/// </summary>
public class SubTable : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
