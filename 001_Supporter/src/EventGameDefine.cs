/// <summary>
/// Holds two enums, E_GameStatus and E_GameType, both starting at NONE = 0.
/// </summary>
public static class EventGameDefine
{
	public enum E_GameStatus
	{
		NONE,
	}

	// 이벤트 게임 종류(bGameType)
	public enum E_GameType
	{
		NONE,
		ROYAL_HOLDEM,
		SITANDGO,
	}
}
