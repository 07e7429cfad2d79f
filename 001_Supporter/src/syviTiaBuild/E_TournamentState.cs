namespace syviTiaBuild
{
	// 토너먼트 상태(bCurrentState): FPDefineMC.MD_CTS_* 와 같은 값
	public enum E_TournamentState
	{
		GAME_START = FPDefineMC.MD_CTS_PLAY,
	}
}
