/*
 * A component whose public OnClick handler does nothing.
 */
using UnityEngine;

public class LayerTest : MonoBehaviour {

	public void OnClick()
	{
	}
}
