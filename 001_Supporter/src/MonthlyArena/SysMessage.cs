namespace MonthlyArena
{
	/// <summary>
	/// Rolling notice text for LMSC_MonthlyArenaNoticeInfo: bStartEnd 0 announces the start and 1 the
	/// end of the arena, bRemainMin minutes ahead. Anything else has no notice (null).
	/// </summary>
	public static class SysMessage
	{
		public static string Get_Message(LMSC_MonthlyArenaNoticeInfo __packet)
		{
			if (__packet == null || DEF.IsArena(__packet.bSINo) == false)
				return null;

			switch (__packet.bStartEnd)
			{
				case 0:
					return string.Format(StringPack.GetString("STRING_DEFORMED_HOLDEM_LOBBY_STR1"), __packet.bRemainMin);
				case 1:
					return string.Format(StringPack.GetString("STRING_DEFORMED_HOLDEM_LOBBY_STR2"), __packet.bRemainMin);
			}
			return null;
		}
	}
}
