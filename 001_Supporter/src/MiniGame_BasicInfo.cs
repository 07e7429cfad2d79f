/*
 * Defines the serializable request and response for the minigame basic info call. The response
 * carries status, date strings, per-game blind-to-ticket tables and two prize tables. It also
 * offers helpers to clear status and to look up a ticket type.
 */
using SimpleJSON;
using UnityEngine;

// 미니게임 기본 정보 요청 및 응답
[System.Serializable]
public class API_MiniGame_BasicInfo_Req : API_BASE_REQ<API_MiniGame_BasicInfo_Req>
{
    public API_MiniGame_BasicInfo_Req() { }
}

[System.Serializable]
public class API_MiniGame_BasicInfo_Res : API_HEADER_RES
{
    public int      Result              = 0;
    public string   RtnMsg;

    public int      GameStatus          = 0;
    public string   StartDate;
    public string   GameEndDate;
    public string   EventEndDate;
    public long     NewCountingTime     = 0;

    public BlindInfo[]      HoldemBlindInfo     = null;
    public BlindInfo[]      OmahaBlindInfo      = null;
    public Distance_Prize[] Distance_PrizeInfo  = null;

    public TotalDistance_Prize[] TotalDistance_PrizeInfo  = null;

    public void PrintLog() { 
        
    }

    /// <summary>
    /// 정산시간 끝났는지 갱신
    /// </summary>
    public void UpdateCheckEndEvent(int result) {
        // Only result 11 clears Result and GameStatus to 0; any other value leaves them unchanged.
        if(result == 11) {
            Result = 0;
            GameStatus = 0;
        }
    }

    /// <summary>
    /// 티켓 타입 얻기
    /// </summary>
    public int Get_TicketType(byte bSINo, long __bb) {
        int ticketType = 0;
        BlindInfo[] blindInfo = null;

        // bSINo 1 selects the Holdem table and 3 the Omaha table. Any other value, or a null
        // table, returns 0.
        if(1 == bSINo) {
            blindInfo = HoldemBlindInfo;
        }
        else if(3 == bSINo) {
            blindInfo = OmahaBlindInfo;
        }

        if(blindInfo != null) {
            for(int i=0; i<blindInfo.Length; i++) {
                // The first entry whose BigBlind equals __bb wins. For example, __bb 200 with
                // Omaha entries {100,1},{200,2} gives 2, and no match gives 0.
                if(__bb == blindInfo[i].BigBlind) {
                    ticketType = blindInfo[i].TicketType;
                    break;
                }
            }
        }

        return ticketType;
    }

    // 홀덤 오마하 공용 BlindInfo
    [System.Serializable]
    public class BlindInfo
    {
        public int BigBlind     = 0;
        public int TicketType   = 0;
    }

    [System.Serializable]
    public class Distance_Prize 
    {
        public int  Distance        = 0;
        public int  DistanceColor   = 0;
        public int  ItemType        = 0;
        public long ItemCount       = 0;        
    }

    [System.Serializable]
    public class TotalDistance_Prize
    {
        public int  Distance        = 0;
        public int  DistanceColor   = 0;
        public int  ItemType        = 0;
        public long ItemCount       = 0;
    }
}
