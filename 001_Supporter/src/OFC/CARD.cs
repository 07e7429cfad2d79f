// OFC 핸드 상태(bHandState): OFCUser 가 같은 값을 eOFC_ResultBonus 로 읽는다
public enum CARD
{
	CARD_FANTASY = (int)Define.eOFC_ResultBonus.eOFC_BONUSRESULT_FANTASY,
}
