// bErrorCode 0 이 성공
public enum eCreateRoomResult
{
	CRR_SUCCESS = 0,
}
