// OFC 최대 좌석 수
public enum eUser
{
	MAX_USER = FPDefine.MD_OFC_MAX_SEAT,
}
