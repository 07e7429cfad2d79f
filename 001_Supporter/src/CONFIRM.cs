/// <summary>
/// Enum with the single member RECONFIG, valued 0 by default.
/// </summary>
public enum CONFIRM
{
	RECONFIG,
}
