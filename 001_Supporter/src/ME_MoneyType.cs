// 금고 머니 유형(bMoneyType): 0 칩
public enum ME_MoneyType
{
	eChip,
}
