/// <summary>
/// Enum with one member, SUCCESS, which takes the default value 0.
/// </summary>
public enum EDownManagerPHPResult
{
	SUCCESS,
}
