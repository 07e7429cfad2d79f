#define FIRST_BET_OMAHA
using UnityEngine;

public class HandCalculator : ClassSingleton<HandCalculator>
{
	public class HandInfo
	{
		public int iHand;		// 족보 번호
		public string strKicker;	// 응수
		public int[] arrHiCard;		// 하이딜을 위한 바닥족보

		public HandInfo()
		{
			iHand = 0;
			strKicker = "";
			arrHiCard = new int[5];
		}
	}

	private HandRanking_Calculator _calculator;
	
	protected override void Init()
	{
		_calculator = new HandRanking_Calculator();
	}
	#if FIRST_BET_OMAHA
	public byte[] Check_FreFlopOmahaHand(int[] iarrHands)
	{
		return this._calculator.Check_FreFlopOmahaHand(iarrHands);
	}
	#endif
	public HandInfo GetHandInfo( byte[] __arrbHandCard)
	{
		HandInfo tHandInfo = new HandInfo();

		int iHand = 0;												// 족보 번호
		int[] BestHand = new int[5]{ 0, 0, 0, 0, 0 };				// 족보에 사용된 5장의 카드
		int[] arrTempCard = new int[5];
		for( int n = 0; n < arrTempCard.Length; ++n )
		{
			arrTempCard[ n ] = __arrbHandCard[ n ];
		}

		if( true == _calculator.checker(arrTempCard, ref iHand, ref BestHand) )
		{
			#region Kicker로 사용할 카드없이 벡스트 카드로 세팅
			string strKicker = "";
			int iKickerCardGrade = _calculator.CardGrader( BestHand[0] );
			// 투페어는 Kicker 2개
			if( iHand == 2 )
			{
				int iKickerCradGrade2 = _calculator.CardGrader( BestHand[2] );
				strKicker = CardGradeToString( iKickerCardGrade );
				strKicker = strKicker + "," + CardGradeToString( iKickerCradGrade2 );
			}    
			// 풀하우스도 Kicker 2개
			else if( iHand == 6 )
			{
				int iKickerCradGrade2 = _calculator.CardGrader( BestHand[3] );
				strKicker = CardGradeToString( iKickerCardGrade );
				strKicker = strKicker + "," + CardGradeToString( iKickerCradGrade2 );
			}  
			else
			{
				strKicker = CardGradeToString( iKickerCardGrade );
			}
			#endregion

			tHandInfo.iHand = iHand;
			tHandInfo.strKicker = strKicker;
			tHandInfo.arrHiCard = BestHand;
		}

		return tHandInfo;
	}

	


	private string CardGradeToString(int cardGrade)
	{
		string str = "";

		// A인 경우
		if (cardGrade == 14)
		{
			str = "A";
		}
		else if (cardGrade == 11)
		{ // Jack 인경우.
			str = "J";
		}
		else if (cardGrade == 12)
		{ // Queen 인경우.
			str = "Q";
		}
		else if (cardGrade == 13)
		{ // King 인경우.
			str = "K";
		}
		else
		{
			str = cardGrade.ToString();
		}
		return str;
	}


}
