// 토너먼트 상태 비트(bCurrentState): FPDefineMC.MD_CTS_* 와 같은 값
public enum E_TOUR_STATE
{
	eTOUR_STATE_PLAYING = FPDefineMC.MD_CTS_PLAY,
}
