/// <summary>
/// Enum with one member, FORCE_CONFIRM, equal to 0 by default.
/// </summary>
public enum OPTION
{
	FORCE_CONFIRM,
}
