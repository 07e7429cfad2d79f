// 족보 값: FPDefine.MD_PKHAND_* 와 같은 값
public enum ME_HandRanking
{
	ENUM_NO_HAND = FPDefine.MD_PKHAND_NONE,
	HIGHCARD = FPDefine.MD_PKHAND_HIGHCARD,
}
