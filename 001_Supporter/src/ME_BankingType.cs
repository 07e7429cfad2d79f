// 금고 입출금 유형(bBankingType): 내역의 Define.eBankingType 과 같은 값
public enum ME_BankingType
{
	eDeposit = (int)Define.eBankingType.IN,
	eWithdraw = (int)Define.eBankingType.OUT,
}
