/// <summary>
/// The money a tournament rebuy is paid with (chips or gold): the balance and its text.
/// </summary>
public interface ITournaRebuyMoneyProc
{
	long GetTotalAccount();
	string GetTextMoney(long __lMoney);
}
