using UnityEngine;
using System.Collections.Generic;


public class TicketProdInfo 
{
	public void Init()
	{
		comTicketValue.Clear();
		matTicketValue.Clear();
		myTicketCount.Clear();
	}

	public List<long>	comTicketValue		= new List<long>();			// 4장 짜리 티켓 금액
	public List<long>	matTicketValue		= new List<long>();			// 6장 짜리 티켓 금액
	/// <summary>
	/// Holds one count per grade from 0 to 15, indexed by grade.
	/// </summary>
	public List<int>	myTicketCount		= new List<int>();			// 0 ~ 15까지의 등급 전부 가지고 있는 티켓 카운트
}
