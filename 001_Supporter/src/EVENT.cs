// OFCCardArea.SetEvent 의 case: 0 파울, 1 스쿱 패배, 2 스쿱 승리
public enum EVENT
{
	FOUL_EVENT = 0,
	SCORE_FAILURE_EVENT = 1,
	SCORE_SUCCES_EVENT = 2,
}
