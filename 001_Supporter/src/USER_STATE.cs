// 좌석 상태 비트(dwSeatState): FPDefine.MD_ST_* 와 같은 값
public enum USER_STATE
{
	Playing = FPDefine.MD_ST_SITPLAY,
}
