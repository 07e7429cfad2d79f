namespace EventDefine
{
	public static class ServerConfig
	{
		// 게임 종류(SINo): FPDefine.MD_CLIENTTYPE_* 와 같은 값
		public enum eSINO
		{
			SINO_NLHOLDEM = FPDefine.MD_CLIENTTYPE_HO,
			SINO_NLOMAHA = FPDefine.MD_CLIENTTYPE_OH,
		}
	}
}
