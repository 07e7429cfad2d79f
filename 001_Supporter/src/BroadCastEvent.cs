/// <summary>
/// Runs the lobby's broadcast coroutines; StopBroadCast stops one by its name.
/// </summary>
public class BroadCastEvent : SingletonInitialize
{
	public void StopBroadCast(string __strName)
	{
		StopCoroutine(__strName);
	}
}
