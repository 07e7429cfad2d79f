using UnityEngine;

public class DailyQuestDefine
{
    public enum E_Kind
    {
        NONE = -1,
        Normal = 0,
        Start = 1,
    }

    public enum E_QuestType
    {
        NONE = -1,

        // 일반
        Play = 0,
        /// <summary>
        /// These values run in sequence after Play = 0, so inserting an entry shifts the numbers of
        /// every later one.
        /// </summary>
        Raise,
        Allin,
        Showdown,
        GetChip,

        // 토너먼트
        Tournament_Join,
        Tournament_Rebuy,
        Tournament_Addon,
        Tournament_Win,

        OverPair, // 페어 이상 만들기
        OverPattern,// 족보 이상 만들기
        IncludeCard,// 족보 안에 해당카드가 포함되면

        Tournament_Reg, // 토너먼트 참가신청 시간
        Entrance, // 입장 시간
        Invite,
        QuestClear,
        Like,
        GameTime,
    }

    public enum E_GameKind
    {
        NONE = -1,
        Common = 0,
        Holdem = 1,
        Omaha = 3,
        AnteHoldem = 8,
        SitAndGo = 16,

        Tournament = 101,   // Count
        Spin = 201,         // Count

        LuckyChips = 202,       // Count
        ActionEmoticon = 203,   // Count
        FourCard_Hand = 204,    // [New] 홀덤, 포커 핸드
        Monthly_DailyQuest = 205,
        Daily_Final = 301, // Daily 퀘스트 모두 완료 시 보상 받는 퀘스트
        Monthly_Final = 302,
    }

    /// <summary>
    /// {0} is filled with the quest number, giving each quest its own stopwatch key.
    /// </summary>
    public const string STOP_WATCH_GAMETIME_KEY = "DailyQuestStopWatch.GameTime.{0}";
    public static string GetStopWatchGameTimeKey(ushort __wQuestNo)
    {
        return string.Format(STOP_WATCH_GAMETIME_KEY, __wQuestNo);
    }
}
