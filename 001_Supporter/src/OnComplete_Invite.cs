/// <summary>
/// Called when a Facebook invite sent from a friend row has finished.
/// </summary>
public delegate void OnComplete_Invite(Facebook.Unity.IAppRequestResult __result, Item_FBFriend __target);
