/// <summary>
/// Quest enums and byte constants; the status values are cast from MS_Quest.Status, so the
/// E_Quest_Status constants and the E_Status and E_Reward_Status members equal those codes, while
/// E_IsGetReward fixes Rewarded at 1.
/// </summary>
public static class Quest
{
	public enum E_Event
	{
		UpdateRes,
		ListRes,
		RewardRes,
	}

	public enum E_Quest_Type
	{
		Daily,
		Monthy,
	}

	// 퀘스트 상태(MS_Quest.bStatus): MS_Quest.Status 와 같은 값
	public static class E_Quest_Status
	{
		public const byte NotComplete = (byte)MS_Quest.Status.InProgress;
		public const byte HaveClear = (byte)MS_Quest.Status.Completed;
		public const byte RewardComplete = (byte)MS_Quest.Status.Rewarded;
	}

	public enum E_Status
	{
		Progress = (int)MS_Quest.Status.InProgress,
		Success = (int)MS_Quest.Status.Completed,
	}

	public enum E_Reward_Status
	{
		COMPLETE = (int)MS_Quest.Status.Rewarded,
	}

	// 보상 수령 여부(bClear...RewardYN): 1 수령
	public enum E_IsGetReward
	{
		Rewarded = 1,
	}
}
