/// <summary>
/// The class name is the key in APIDefine.GetAddress, so the two must stay in step.
/// </summary>
public class APIDailyQuestInfoReq : API_BASE_USN_REQ<APIDailyQuestInfoReq>
{
	public int QuestVersion; // 클라이언트가 가지고 있는 accountType에 해당하는 용병단 버전
	public int ClientVersion;
	public int SiteKey;
}
