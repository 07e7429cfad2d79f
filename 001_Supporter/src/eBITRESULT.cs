// 시스템 메시지 종류(LMSC_SystemMessageNotice.bMessageType): LobbyScene 이 같은 값을 숫자로 처리한다
// (1, 2 본문, 3 토너먼트 시작, 4 토너먼트 우승, 22 본문, 월간 아레나 공지 23)
public enum eBITRESULT
{
	eBITRESULT_WINNER = 1,
	eBITRESULT_TOURNA_START = 3,
	eBITRESULT_TOURNA_WINNER = 4,
	eBITRESULT_CHIPMISMATCH = 22,
	eBITRESULT_MONTHLY_ARENA = 23,
}
