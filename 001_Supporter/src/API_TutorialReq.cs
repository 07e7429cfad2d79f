/// <summary>
/// SetType 0 reports the tutorial as seen, 1 as completed.
/// </summary>
public class API_TutorialReq : API_BASE_REQ<API_TutorialReq>
{
	public int USN;
	public int Tutorial;
	public int SetType;
}
