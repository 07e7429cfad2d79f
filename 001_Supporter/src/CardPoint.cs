/*
 * Draws a small grey wire sphere in the Scene view to mark a card position.
 */
using UnityEngine;

public class CardPoint : MonoBehaviour
{
    void OnDrawGizmos()
    {
        Gizmos.color = Color.grey;
        Gizmos.DrawWireSphere(transform.position, 0.01f);
    }
}
