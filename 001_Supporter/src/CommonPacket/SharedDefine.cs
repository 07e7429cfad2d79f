namespace CommonPacket
{
	public static class SharedDefine
	{
		public static class SharedEnum
		{
			// 게임 종류(SINo): SI_THREE 는 오마하(FPDefine.MD_CLIENTTYPE_OH)
			public enum SI
			{
				SI_THREE = FPDefine.MD_CLIENTTYPE_OH,
			}
		}
	}
}
