/// <summary>
/// The OFC card being dragged: set when the press starts, read and cleared when it ends.
/// </summary>
public class CursorDragItem
{
	private static CursorDragItem _instance = new CursorDragItem();

	private OFCCard _card;

	public static CursorDragItem Instance
	{
		get { return _instance; }
	}

	public void Set(OFCCard __card)
	{
		_card = __card;
	}

	/// <summary>
	/// The dragged card's number, 0 when nothing is dragged.
	/// </summary>
	public byte GetCardNum()
	{
		if (_card == null)
		{
			return 0;
		}
		return _card._bCardNum;
	}

	public void Clear()
	{
		_card = null;
	}
}
