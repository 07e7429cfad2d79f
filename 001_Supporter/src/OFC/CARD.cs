// OFC 핸드 상태(bHandState): 다음 판 판타지랜드, DRATATIA_OFCBCard.eOFCBCard 의 값 (1 은 파울)
public enum CARD
{
	CARD_FANTASY = (int)DRATATIA_OFCBCard.eOFCBCard.eHS_NextFantasyLand,
}
