/// <summary>
/// Enum with a single member, ER_NO_SERVER_MOVE, fixed at 1.
/// </summary>
public enum emQuarevanRegistration
{
	ER_NO_SERVER_MOVE = 1,
}
