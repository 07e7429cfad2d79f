/// <summary>
/// Reports the logged-in account's total chip balance, or 0 when no login info exists, and formats
/// amounts in the default money format.
/// </summary>
public class TournamentRebuyChipProc : ITournaRebuyMoneyProc
{
    public long GetTotalAccount()
    {
        MS_DBLoginInfo Dbloginfo = GlobalData.GetDBLoginInfo();
        if (Dbloginfo == null)
        {
            return (long)0;
        }

        return Dbloginfo.n64TotalAccount;
    }

    public string GetTextMoney(long __lMoney)
    {
        return GameManager.Instance.ToStringMoney(__lMoney);
    }
}
