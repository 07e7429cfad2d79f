using UnityEngine;

/// <summary>
/// Called when an invite row's animation has finished, with the object that flew.
/// </summary>
public delegate void OnComplete_InviteAction(GameObject __goTarget);
