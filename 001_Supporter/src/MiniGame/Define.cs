namespace MiniGame
{
	/// <summary>
	/// Board constants of the mini board game; DAY_MAX_CNT (plays a day) comes from the game's Define.
	/// </summary>
	public class Define : global::Define
	{
		public const int BLOCK_CNT = 20;			// 보드 한 바퀴 칸 수
		public const int MAX_ITEM_COUNT = 14;		// 화면에 깔리는 칸 수
		public const float fAniBlockTime = 0.3f;	// 한 칸 이동 시간(초)
	}
}
