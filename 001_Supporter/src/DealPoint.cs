/*
 * Draws a small yellow wire sphere in the Scene view to mark a deal position.
 */
using UnityEngine;

public class DealPoint : MonoBehaviour
{
	void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, 0.01f);
    }
}
