/*
 * Draws a small cyan wire sphere in the Scene view to mark a bet position.
 */
using UnityEngine;

public class BetPoint : MonoBehaviour {

    void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(transform.position, 0.01f);
    }
}
