/// <summary>
/// Server choices numbered 0 to 3: REAL, DEVELOPER, SERVER_DEV and QA.
/// </summary>
public enum E_SERVER
{
	REAL,
	DEVELOPER,
	SERVER_DEV,
	QA,
}
