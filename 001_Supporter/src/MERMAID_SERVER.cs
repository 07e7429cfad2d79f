public static class MERMAID_SERVER
{
	// LMSC_TLViewChangeReq 의 화면 유형: Define.eTournaView_Type 과 같은 자리
	public enum eTournamentLoadingDataType
	{
		eType_None = (int)Define.eTournaView_Type.eBASE_VIEW,
		eType_BreakTime = 2,
	}
}
