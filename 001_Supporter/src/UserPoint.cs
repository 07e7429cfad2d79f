/*
 * An empty component whose gizmo-drawing callback draws nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserPoint : MonoBehaviour {

	private void OnDrawGizmos()
	{
	}
}
