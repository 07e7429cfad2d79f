/// <summary>
/// Seq is sent alongside the inherited USN.
/// </summary>
public class APIRewardWebLinkSetReq : API_BASE_USN_REQ<APIRewardWebLinkSetReq>
{
    public int      Seq;          // 보상응모 Class Seq값
}
