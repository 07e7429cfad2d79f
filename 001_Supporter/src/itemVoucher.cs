/*
 * Fills one ticket row's labels from an MS_TicketInfo: name, register money plus fee, count, and
 * days until expiry.
 */
using System;
using UnityEngine;

public class itemVoucher : MonoBehaviour
{
    #region Variables (Public)
    public UILabel _lblName;
    public UILabel _lblBuyin;
    public UILabel _lblExp;
    public UILabel _lblCnt;
    #endregion Variables (Public)

    
    #region Other Methods
    public void SetItem(MS_TicketInfo __data)
    {
        _lblName.text = GameManager.Instance.ToStringTournament(__data.wszTicketName, Define.eMoneyType.MONEY_GOLD);
        _lblBuyin.text = string.Format("{0} + {1}", GameManager.Instance.ToStringMoney(__data.n64RegisterMoney, Define.eMoneyType.MONEY_GOLD, true, false, true), GameManager.Instance.ToStringMoney(__data.n64RegisterFee, Define.eMoneyType.MONEY_GOLD, true, false, true));
        
        _lblCnt.text = string.Format("{0}", __data.nTicketCnt);

        // A remaining time of zero shows "-" in place of a day count.
        if (__data.tRemainTime == 0)
        {
            _lblExp.text = "-";
        }
        else
        {

            // The base here is midnight, not the 09:00 base in the ticket list popup. The
            // fractional TotalDays is passed straight to the format string, so 1.5 days left
            // reaches it as 1.5.
            DateTime date = new DateTime(1970, 1, 1, 0, 0, 0);
            date = date.AddSeconds(__data.tRemainTime);
            TimeSpan _interval = date.Subtract(DateTime.Now);
            _lblExp.text = string.Format(StringPack.GetString("STRING_TICKET_LATE_DAY"), _interval.TotalDays);
        }
        
    }
    #endregion Other Methods
}
