public class APIRewardWebLinkSetRes : API_HEADER_RES
{
    public int          ReturnCode;
    /* 응모 성공시 결과에 대한 메시지 
    ** ex)보상받기 버튼을 클릭하셨습니다
    **  아직 개발전입니다. 일주일안에 클릭수가 N명 이상이면 보상을 지급하겠습니다.
    **  -현재 클릭수: N명
    **  -지급예정일 : N월 N일*/
    public string       ReturnMsg;

    public byte         ItemType;	// 보상 유저 아이템 타입
    public long         ItemCount;	// 보상 유저 아이템 보상량
}
