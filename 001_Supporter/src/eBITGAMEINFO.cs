/// <summary>
/// Enum with one member, BUYIN_ONLY, set explicitly to 1.
/// </summary>
public enum eBITGAMEINFO
{
	BUYIN_ONLY = 1,
}
