/*
 * Copies six fields of a MS_QuarevanOption into a new object that adds a ticket-use flag, which
 * starts false; item_SitAndGo later toggles that flag.
 */
using UnityEngine;

public class Client_QuarevanOption : MS_QuarevanOption
{
	public bool isTicketUse;

	public Client_QuarevanOption(MS_QuarevanOption p) 
	{
		this.wQuarevanOptionNo			= p.wQuarevanOptionNo;
		this.n64RegisterMoney		= p.n64RegisterMoney;
		this.n64RegisterFee			= p.n64RegisterFee;
		this.bTicketBuyinYn			= p.bTicketBuyinYn;
		this.bMaxSeat				= p.bMaxSeat;
		this.bUserCnt				= p.bUserCnt;
		this.isTicketUse			= false;
	}
}
