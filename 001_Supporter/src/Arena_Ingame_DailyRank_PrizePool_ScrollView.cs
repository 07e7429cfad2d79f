/*
 * Rebuilds the daily prize-pool list from ranking entries. It clears the old rows, creates one row
 * per entry with a nonzero prize under the parent of the first child-prefab model, and then resets
 * the scroll and grid layout.
 */
using UnityEngine;

public class Arena_Ingame_DailyRank_PrizePool_ScrollView : MonoBehaviour
{
	public void Update_Scroll(MS_DailyRankingInfo[] __rakningInfo)
	{
		ChildPrefabSystem.ChildPrefabModel childPrefabModel = GetComponent<ChildPrefabSystem>().listChildPrefabModel[0];
	
		// 이전 프리팹 정리.
		if( 0 < childPrefabModel.trsParent.childCount )
			NGUITools.DestroyChildren( childPrefabModel.trsParent);
	
		if( null == __rakningInfo || 0 == __rakningInfo.Length )
			return;
	
		for( int i = 0; i < __rakningInfo.Length; ++i )
		{
			// Entries with no prize are skipped, but each row is still named by its array index,
			// so names can have gaps such as 0, 1, 3.
			if( 0L == __rakningInfo[i].n64WinPrize )
				continue;
		
			Arena_Ingame_DailyRank_PrizePool_Item zItem = GameObject.Instantiate(childPrefabModel.refPrefab) .GetComponent<Arena_Ingame_DailyRank_PrizePool_Item>();
			if( null == zItem )
				break;

			zItem.gameObject.name = i.ToString();
			zItem.transform.SetParent( childPrefabModel.trsParent );
			zItem.transform.localPosition = Vector3.zero;
			zItem.transform.localScale = Vector3.one;
		
			zItem.Set_Data( __rakningInfo[i].nRanking, __rakningInfo[i].n64WinPrize );
		}
	
		UIScrollView zScrollView = GetComponent<UIScrollView>();
		UIGrid zGrid = childPrefabModel.trsParent.GetComponent<UIGrid>();

		// Runs only after every row is parented, so the grid lays out the complete set.
		zScrollView.ResetPosition();
		zGrid.Reposition();
	}
}
