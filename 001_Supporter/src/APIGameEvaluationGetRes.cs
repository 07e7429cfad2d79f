/// <summary>
/// Response type whose only field is an integer ReturnCode.
/// </summary>
public class APIGameEvaluationGetRes : API_HEADER_RES
{
	public int		ReturnCode;
}
