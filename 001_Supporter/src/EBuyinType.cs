/// <summary>
/// Enum whose only member, infi, is set explicitly to 0x04.
/// </summary>
public enum EBuyinType
{
	infi = 0x04,
}
