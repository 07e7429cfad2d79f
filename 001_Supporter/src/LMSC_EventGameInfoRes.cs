/// <summary>
/// Mirrors EventGameDefine.E_GameType.ROYAL_HOLDEM, so its value is 1 here too.
/// </summary>
public static class LMSC_EventGameInfoRes
{
	public enum EventGameType
	{
		ROYAL_HOLDEM = (int)EventGameDefine.E_GameType.ROYAL_HOLDEM,
	}
}
