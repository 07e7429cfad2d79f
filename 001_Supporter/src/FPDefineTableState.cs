// 테이블 상태(dwTableState): 진행 순서대로 커진다(HoldemGame 이 이전 값과 크기를 비교),
// 0x200 은 토너먼트 핸드 기록을 시작하는 앤티 단계, 0x04 는 셔플 소리를 내는 첫 베팅
public enum FPDefineTableState
{
	HO_STATE_NONE = 0,
	HO_STATE_START_TIME = 0x01,
	HO_STATE_BLIND = 0x02,
	HO_STATE_BET_FIRST = 0x04,
	HO_STATE_BET_SECOND = 0x08,
	HO_STATE_BET_THIRD = 0x10,
	HO_STATE_SHOW = 0x40,
	HO_STATE_ANTE = 0x200,
}
