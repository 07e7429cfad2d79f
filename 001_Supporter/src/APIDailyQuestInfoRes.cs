[System.Serializable]
public class APIDailyQuestInfoBase: API_HEADER_RES
{
	public int		ReturnCode;
	// 사용자 퀘스트 리스트 초기화 비용
	public int		ResetItemType;
	public long		ResetItemCount;
	public int		DailyQuestVersion; // 용병단 버전
}

[System.Serializable]
public class APIDailyQuestInfoRes : APIDailyQuestInfoBase
{
    public DailyQuestInfo[] DailyQuestList;

    /// <summary>
    /// Unity's serializer fills nested class fields only when the class is marked Serializable, as
    /// it is here.
    /// </summary>
    [System.Serializable]
    public class DailyQuestInfo
    {
        public ushort       ID;          // 퀘스트 ID
        public string       Kind;        // 퀘스트 종류 E_DAILY_QUEST_KIND
        public string       QuestType;	 // PC, PC_MEGA, MOBILE, MISSION, VIDEO, FRIEND, PROMOTION, ENTER_LOBBY
        public int          GameKind;    // Level (HO 9개 기준 0 ~ 8)
        public long         Param0;
        public long         Param1;
        public long         Param2;
        public long         Param3;
        public long         Param4;
        public long         Reward;      // 보상
        public byte         AccountType;
    }
}
