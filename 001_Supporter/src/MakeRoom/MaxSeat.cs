namespace MakeRoom
{
	/// <summary>
	/// Seat counts of the seat toggles. Omaha seats at most six (FPDefine.MD_OH_MAX_SEAT), so it
	/// cannot take the last one; a private room has only the first.
	/// </summary>
	public static class MaxSeat
	{
		private static readonly byte[] _arrCount = { 2, 6, 9 };

		public static byte Get_Count(int __index, bool __isPrivate)
		{
			if (__isPrivate || __index < 0 || __index >= _arrCount.Length)
				__index = 0;
			return _arrCount[__index];
		}

		public static void SetString_LabelList(int __index, UILabel[] __lblList, UILabel[] __lblList_Selected, bool __isPrivate)
		{
			string strCount = Get_Count(__index, __isPrivate).ToString();
			if (__index < __lblList.Length)
				__lblList[__index].text = strCount;
			if (__index < __lblList_Selected.Length)
				__lblList_Selected[__index].text = strCount;
		}
	}
}
