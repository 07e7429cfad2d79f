/// <summary>
/// Status values 0 to 4 in declared order, FAIL first and WAITING_RETRY last.
/// </summary>
public enum EDownManagerStatus
{
	FAIL,
	UNLOADED,
	DOWNLOADING,
	SUCCESS,
	WAITING_RETRY,
}
