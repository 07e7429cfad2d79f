using System;

/// <summary>
/// Result of one bonus spin. Item counts are in server units; the popup multiplies them by
/// FPDefine.MD_MULTIPLY_CHIPS.
/// </summary>
public class BonusSpin_ResultInfo : API_HEADER_RES
{
	public int ReturnCode;
	public int SpinType;
	public int UserGrade;
	public int SpinGrade;
	public int ItemGrade;
	public long ItemCount;
	public int SpinGradeBonusPercent;
	public long SpinGradeBonusItemCount;
	public int UserGradeBonusPercent;
	public long UserGradeBonusItemCount;
	public int MegaSpinBonusPercent;
	public long MegaSpinBonusItemCount;
	public long BonusItemCount;
	public long TotalItemCount;
	public ItemListInfo[] ItemList;

	[Serializable]
	public class ItemListInfo
	{
		public long ItemCount;
	}
}
