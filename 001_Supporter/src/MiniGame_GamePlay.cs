/*
 * Defines the serializable request and response for one roulette play. The request names the user
 * and ticket type, and the response returns the roll number, distances and two item type and count
 * pairs.
 */
using SimpleJSON;

// 미니게임 룰렛 플레이 요청 및 응답

[System.Serializable]
public class API_MiniGame_GamePlay_Req : API_BASE_REQ<API_MiniGame_GamePlay_Req> 
{
    public int USN;
    public int TicketType;

    public API_MiniGame_GamePlay_Req() { }
}

[System.Serializable]
public class API_MiniGame_GamePlay_Res : API_HEADER_RES
{
    public int      Result          = 0;
    public string   RtnMsg;

    public int      RollNumber      = 0;
    public int      TotalDistance   = 0;
    public int      NowDistance     = 0;
    public int      ItemType1       = 0;
    public int      ItemCount1      = 0;
    public int      ItemType2       = 0;
    public int      ItemCount2      = 0;

    public void PrintLog() { 
    }
}
