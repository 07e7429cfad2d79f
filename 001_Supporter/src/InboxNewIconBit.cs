/// <summary>
/// Holds tab flags in one static int shared process-wide: AddBit ORs flags in, DelBit clears them,
/// and RemoveBit zeroes everything.
/// </summary>
public class InboxNewIconBit
{
	public enum E_TAB_BIT
	{
		TAB_MESSAGE = 1,
		TAB_GIFT = 2
	}

	private static int _bitData;

	public static int GetBit()
	{
		return _bitData;
	}

	public static void AddBit(int __bit)
	{
		_bitData |= __bit;
	}

	public static void DelBit(int __bit)
	{
		_bitData &= ~__bit;
	}

	public static void RemoveBit()
	{
		_bitData = 0;
	}
}
