namespace Shared.Regulation
{
	public static class ItemInfoTourna
	{
		// 로비 탭 번호: LobbyManager.eLobby_Tab_Type 과 같은 값
		public enum TabEnum
		{
			MAIN_TAB_3 = (int)LobbyManager.eLobby_Tab_Type.Tab_Tourna,
			MAIN_TAB_5 = (int)LobbyManager.eLobby_Tab_Type.Tab_Special,
		}
	}
}
