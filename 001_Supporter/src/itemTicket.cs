/*
 * Fills one ticket row with the ticket name, count, remaining days and buy-in.
 */
using UnityEngine;

public class itemTicket : cUIScrollListBase {

    public UILabel _lblKind;
    public UILabel _lblExpiration;
    public UILabel _lblBuyin;
    public UILabel _lblCount;

    public void SetInfo(MS_TicketInfo info) {
        _lblKind.text = GameManager.Instance.ToStringTournament(info.wszTicketName, Define.eMoneyType.MONEY_DEFAULT);
        _lblCount.text = info.nTicketCnt.ToString();
        // A value of 0 shows a dash instead of days.
        if (info.tRemainTime == 0) {          
            _lblExpiration.text = "-";

        }
        else {
            // tRemainTime is read as Unix-epoch seconds, an expiry moment, and compared with local
            // now. For example, an expiry 36 hours ahead passes 1.5 days to the format string.
            System.DateTime time = new System.DateTime(1970,1,1,0,0,0);
            time = time.AddSeconds(info.tRemainTime);
            System.TimeSpan span = time.Subtract(System.DateTime.Now);
            _lblExpiration.text = string.Format(StringPack.GetString("STRING_TICKET_LATE_DAY"), span.TotalDays);
        }
        _lblBuyin.text = GameManager.Instance.ToStringMoney(info.n64RegisterMoney, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
  }
}
