// 접속 유형(__bJoinType): TargetGameTable.eJoinType 과 같은 값
public enum eBITCONNECT
{
	AUTO = (int)TargetGameTable.eJoinType.ROOM_CONNECT_JOIN,
}
