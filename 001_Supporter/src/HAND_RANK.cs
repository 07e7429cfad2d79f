// UI_HandRankingTable 의 줄 번호: 0 하이카드, 1 원페어 ... 9 로얄 플러쉬
public enum HAND_RANK
{
	ONE_PAIR = 1,
	TWO_PAIR,
	Three_Of_A_Kind,
	Straight,
	Flush,
	Full_House,
	Four_Of_A_Kind,
	Straight_Flush,
	Royal_Flush,
}
