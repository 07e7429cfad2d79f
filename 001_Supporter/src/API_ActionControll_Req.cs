/// <summary>
/// Reads (Mode 0) or sets (Mode 1) the action flag of one event for the user.
/// </summary>
public class API_ActionControll_Req : API_BASE_REQ<API_ActionControll_Req>
{
	public int USN;
	public int Mode;
	public int EventSeq;
	public int ActionValue;
}
