/*
 * Estimates a win percentage for the local hold'em hand. RegCard stores cards in a seven-slot
 * array, with slots 0 and 1 for hole cards and 2 to 6 for the board. GetPerHand turns them into
 * names such as "Ah" through CardName, passes them to HoldemHand.Hand.HandPlayerOpponentOdds, then
 * sums and scales the result by player count. Init must run before a new hand, so unused board
 * slots read -1 and are skipped.
 */
using System;
using UnityEngine;

public class HandMeter
{
	static int[] _arrCardNum = new int[7];
	/// <summary>
	/// Holds the player count minus 2, set by SetPlayerCnt. For example, 6 players gives 4. Since
	/// it is a byte, a count of 1 wraps to 255.
	/// </summary>
	static byte _bPlayUser = 9;
	static float _fResultPer = 0f;

	public static void Init()
	{
		_bPlayUser = 9;
		for (int i = 0;i<7;i++)
		{
			_arrCardNum[i] = -1;
		}
	}

	public static void SetPlayerCnt(byte iPlayer)
	{
		_bPlayUser = (byte)(iPlayer - 2);
	}

	private static float SetCard(string strHand, string strBoard = "")
	{
		Debug.Log("HandMeter _bPlayUser:" + _bPlayUser + " Hands:" + strHand + " Board:" + strBoard);

		int iTotalPlayers = 9;

		// 플레이어 승리 확률
		float fRateMagiconstance = 80f * 0.01f;

		// Both arrays hold nine entries, which the library call fills.
		double[] pwins = new double[iTotalPlayers];
		double[] oddss = new double[iTotalPlayers];
		double pOdds = 0;

		double playerWins = 0;
		double opponentWins = 0;
		double i = 0;

		HoldemHand.Hand.HandPlayerOpponentOdds(strHand, strBoard, ref pwins, ref oddss);

		// Sums all nine entries, each times 100, giving a percentage.
		for (i = 0; i < iTotalPlayers; i++)
		{
			playerWins += pwins[(int)i] * 100;
			opponentWins += oddss[(int)i] * 100;
		}

		Debug.Log("HandMeter::SetHand playerwins:" + playerWins + " opponentwins:" + opponentWins);

		pOdds = playerWins;
		// Multiplies by 0.8 once for each unit of _bPlayUser. For example, 60 with _bPlayUser 2
		// gives about 38.4.
		for (i = 0; i < _bPlayUser; i++)
		{
			pOdds *= fRateMagiconstance;
		}

		return (float)pOdds;
	}
	public static void RegCard(int index, int CardNum)
	{
		Debug.Log("[neo:g]RegCard " + index + " CardNum:" + CardNum);
		_arrCardNum[index] = CardNum;
	}

	public static void RegPCard(int index, int CardNum)
	{
		RegCard(index, CardNum);
	}

	public static float GetPerHand()
	{
		float fResultPer = 0f;
		// A first slot of 0 or -1 returns 0 without calling the odds library.
		if (_arrCardNum[0] > 0)
		{
			string strHand = CardName(_arrCardNum[0]) + " " + CardName(_arrCardNum[1]);

			string strBoard = "";
			// Each board card is added with a leading space, and empty slots are skipped.
			for (int i = 2; i < 7; i++)
			{
				if (_arrCardNum[i] != -1)
				{
					strBoard = strBoard + " " + CardName(_arrCardNum[i]);
				}
			}

			fResultPer = SetCard(strHand, strBoard);
		}
		return fResultPer;
	}

	static string CardName(int nCardNum)
	{
		string pText = "";
		if (nCardNum == -1)
			return pText;

		// Card number 0 is the Ace and 9 to 12 are T, J, Q and K. Any other number prints as its
		// value plus 1, so 4 in clubs gives "5c".
		int nSuit = CardDefine.CX_CARD_SUIT(nCardNum);
		int nNum = CardDefine.CX_CARD_NUMBER(nCardNum);
		// A suit that matches no case leaves the text empty.
		switch (nSuit)
		{
			//--------------------------------------------
			// 클로바
			//--------------------------------------------
			case (int)CardDefine.CX_CARD_SHAPE.SHAPE_CLUB:
				#region
				switch (nNum)
				{
					// Ace
					case 0:
						pText = String.Format("Ac");
						break;

					// 10
					case 9:
						pText = String.Format("Tc");
						break;

					// J
					case 10:
						pText = String.Format("Jc");
						break;

					// Q
					case 11:
						pText = String.Format("Qc");
						break;

					// K
					case 12:
						pText = String.Format("Kc");
						break;

					default:
						pText = String.Format("{0}c", nNum + 1);
						break;
				}
				#endregion
				break;

			//--------------------------------------------
			// 하트
			//--------------------------------------------
			case (int)CardDefine.CX_CARD_SHAPE.SHAPE_HEART:
				#region
				switch (nNum)
				{
					// Ace
					case 0:
						pText = String.Format("Ah");
						break;

					// 10
					case 9:
						pText = String.Format("Th");
						break;

					// J
					case 10:
						pText = String.Format("Jh");
						break;

					// Q
					case 11:
						pText = String.Format("Qh");
						break;

					// K
					case 12:
						pText = String.Format("Kh");
						break;

					default:
						pText = String.Format("{0}h", nNum + 1);

						break;
				}
				#endregion
				break;

			//--------------------------------------------
			// 다이아몬드
			//--------------------------------------------
			case (int)CardDefine.CX_CARD_SHAPE.SHAPE_DIA:
				#region
				switch (nNum)
				{
					// Ace
					case 0:
						pText = String.Format("Ad");
						break;

					// 10
					case 9:
						pText = String.Format("Td");
						break;

					// J
					case 10:
						pText = String.Format("Jd");
						break;

					// Q
					case 11:
						pText = String.Format("Qd");
						break;

					// K
					case 12:
						pText = String.Format("Kd");
						break;

					default:
						pText = String.Format("{0}d", nNum + 1);
						break;
				}
				#endregion
				break;

			//--------------------------------------------
			// 스페이드
			//--------------------------------------------
			case (int)CardDefine.CX_CARD_SHAPE.SHAPE_SPADE:
				#region
				switch (nNum)
				{
					// Ace
					case 0:
						pText = String.Format("As");
						break;

					// 10
					case 9:
						pText = String.Format("Ts");
						break;

					// J
					case 10:
						pText = String.Format("Js");
						break;

					// Q
					case 11:
						pText = String.Format("Qs");
						break;

					// K
					case 12:
						pText = String.Format("Ks");
						break;

					default:
						pText = String.Format("{0}s", nNum + 1);
						break;

				}
				#endregion
				break;
		}

		return pText;
	}
}
