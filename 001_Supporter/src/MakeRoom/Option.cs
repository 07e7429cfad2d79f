namespace MakeRoom
{
	/// <summary>
	/// Room options: turbo sets option bit 1, unloadchip (chip out) bit 2.
	/// </summary>
	public static class Option
	{
		public enum _t
		{
			turbo,
			unloadchip,
		}

		public static void SetString_OptionLabel(_t __t, UILabel[] __lblList)
		{
			string strName = (_t.turbo == __t) ? StringPack.GetString("STRING_TURBO") : StringPack.GetString("STRING_CHIP_OUT");
			for (int i = 0; i < __lblList.Length; ++i)
				__lblList[i].text = strName;
		}
	}
}
