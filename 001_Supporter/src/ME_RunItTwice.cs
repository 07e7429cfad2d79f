// HoldemGame 의 runFlag 비트: 1 첫번째 보드, 2 두번째 보드
public enum ME_RunItTwice
{
	NONE = 0,
	FIRST_TIME = 1,
	SECOND_TIME = 2,
}
