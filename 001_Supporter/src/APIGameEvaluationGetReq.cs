/// <summary>
/// Request with no fields of its own; it carries only the inherited USN and takes the
/// GameEvaluation_Get address from APIDefine.
/// </summary>
public class APIGameEvaluationGetReq : API_BASE_USN_REQ<APIGameEvaluationGetReq>
{
}
