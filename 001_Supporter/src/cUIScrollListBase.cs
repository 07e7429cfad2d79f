using UnityEngine;

/// <summary>
/// Base of the rows that the scroll lists spawn; the rows carry their own data.
/// </summary>
public class cUIScrollListBase : MonoBehaviour
{
}
