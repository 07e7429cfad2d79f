/*
 * Extends the event game notice packet with the local player's rank and win point. The copy
 * constructor assigns each packet field shown, while iMyRank and lMyWinPoint are not copied and
 * start at zero.
 */
using UnityEngine;

public class EventGameNotice : LMSC_EventGameNoticeRes
{
    public EventGameNotice()
    {

    }

    public EventGameNotice(LMSC_EventGameNoticeRes __copy)
    {
        bGameStatus = __copy.bGameStatus;
        bGameType = __copy.bGameType;
        nGameEndTime = __copy.nGameEndTime;
        szGameInfoImage = __copy.szGameInfoImage;
        szGameName = __copy.szGameName;
        n64TotalRankingPrizeChips = __copy.n64TotalRankingPrizeChips;
        nRankingResetTime = __copy.nRankingResetTime;
        bPrizeOpenYN = __copy.bPrizeOpenYN;
        bPrizeGameType = __copy.bPrizeGameType;
        nPrizeRankingNo = __copy.nPrizeRankingNo;
        n64PrizeChips = __copy.n64PrizeChips;
    }

    public int iMyRank;
    public long lMyWinPoint;
}
