public static class BaseSelectMoneyButton
{
	// 입장 유형(_bJoinType): 2 는 SevenGame 이 대기 목록을 숨기는 값과 같다
	public enum eJOIN_TYPE
	{
		JOIN_TOURNA = 2,
	}
}
