namespace MakeRoom
{
	/// <summary>
	/// The game tabs of MakeRoomPopup. A toggle's name ends in ".N", N being the TYPE value.
	/// </summary>
	public static class GameKind
	{
		public enum TYPE
		{
			NONE = -1,

			holdem,
			omaha,
			private_,
		}

		public static void SetString_GameLabel(TYPE __type, UILabel[] __lblList)
		{
			string strName = "";
			switch (__type)
			{
				case TYPE.holdem:	strName = StringPack.GetString("STRING_HOLDEM");	break;
				case TYPE.omaha:	strName = StringPack.GetString("STRING_OMAHA");		break;
				case TYPE.private_:	strName = StringPack.GetString("STRING_PRIVATE");	break;
			}

			for (int i = 0; i < __lblList.Length; ++i)
				__lblList[i].text = strName;
		}

		/// <summary>
		/// Hold'em stakes are gold hold'em tables (24), omaha stakes gold omaha tables (25); the
		/// private tab takes no listed stake.
		/// </summary>
		public static bool IsValid_Tab(TYPE __type, byte __clientType)
		{
			switch (__type)
			{
				case TYPE.holdem:	return Define.BITGAMEKIND((uint)Define.SERVICEGAME.HOLDEM, __clientType);
				case TYPE.omaha:	return Define.BITGAMEKIND((uint)Define.SERVICEGAME.OMAHAHILO, __clientType);
			}
			return false;
		}
	}
}
