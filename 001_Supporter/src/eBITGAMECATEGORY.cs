// 게임 종류(SINo): 싯앤고 대기 팝업을 띄우는 값
public enum eBITGAMECATEGORY
{
	eBITGAMECATEGORY_DIECIDE = FPDefine.MD_CLIENTTYPE_SITGO,
}
