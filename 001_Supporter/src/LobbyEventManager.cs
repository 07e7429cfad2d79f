/// <summary>
/// Lobby event state: whether the arena step of the event list is showing.
/// </summary>
public class LobbyEventManager : ClassSingleton<LobbyEventManager>
{
	private bool _isShowArenaStep = false;

	public bool isShowArenaStep
	{
		get { return _isShowArenaStep; }
	}

	public void OnMoveEventOption_Arena(bool iShowStep)
	{
		_isShowArenaStep = iShowStep;
	}
}
