namespace Network.Packet.ToClient
{
	// 게임 종류(SINo): 테이블 정보에 앤티를 붙이는 종목(앤티 홀덤)
	public enum BADUGI_GAMEKIND
	{
		BADUGI_100 = FPDefine.MD_CLIENTTYPE_AN_HO,
	}
}
