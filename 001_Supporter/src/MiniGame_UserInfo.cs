/*
 * Defines the serializable request and response for minigame user info. The request adds nothing
 * to its USN-based base, and the response holds distances, three ticket counts, a daily count and
 * two item type and count pairs.
 */
using SimpleJSON;

// 미니게임 유저 정보 요청 및 응답
[System.Serializable]
public class API_MiniGame_UserInfo_Req : API_BASE_USN_REQ<API_MiniGame_UserInfo_Req> 
{
    public API_MiniGame_UserInfo_Req() { }
}

[System.Serializable]
public class API_MiniGame_UserInfo_Res : API_HEADER_RES
{
    public int      Result          = 0;
    public string   RtnMsg;

    public int      TotalDistance   = 0;
    public int      NowDistance     = 0;
    public int      Ticket1         = 0;
    public int      Ticket2         = 0;
    public int      Ticket3         = 0;
    public int      TodayCount      = 0;
    public int      ItemType1       = 0;
    public int      ItemCount1      = 0;
    public int      ItemType2       = 0;
    public int      ItemCount2      = 0;

    public void PrintLog() {
    }
}
