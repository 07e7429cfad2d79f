public static class GameDefine
{
	// 좌석 상태 비트(dwSeatState): FPDefine.MD_STG_PLAYER 와 같은 값
	public enum UserState_Mask
	{
		ON_PLAYING_MASK = FPDefine.MD_STG_PLAYER,
	}
}
