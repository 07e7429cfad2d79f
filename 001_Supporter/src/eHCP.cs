/// <summary>
/// Two values: eHCP_BACK is 0 and eHCP_FRONT is 1.
/// </summary>
public enum eHCP
{
	eHCP_BACK,
	eHCP_FRONT,
}
