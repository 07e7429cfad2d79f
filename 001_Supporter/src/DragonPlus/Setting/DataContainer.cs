namespace DragonPlus.Setting
{
	public static class DataContainer
	{
		// 토너먼트 종류(bTournamentType): FPDefineMC.ME_TourType 과 같은 값, 0 은 전체
		public enum eTournamentType
		{
			GAME_TYPE_ALL = 0,
			GAME_TYPE_BIG_SLAM = (int)FPDefineMC.ME_TourType.TT_BIG,
			GAME_TYPE_GUARANTEE = (int)FPDefineMC.ME_TourType.TT_GUARANTED,
			GAME_TYPE_SIT_N_GO = (int)FPDefineMC.ME_TourType.TT_SIT_AND_GO,
		}
	}
}
