/// <summary>
/// An API reply as DownManager.DecodingPHPResult reads it: the result and the body text.
/// </summary>
public class CDownManagerPHPResult
{
	public EDownManagerPHPResult	eResult;
	public string					strBody = string.Empty;
}
