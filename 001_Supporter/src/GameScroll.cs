/*
 * Fills a channel list from table options: one fixed main item plus sub items cloned under a grid.
 */
using UnityEngine;

public class GameScroll : MonoBehaviour
{
	[Header("Data")]
	[SerializeField]
	Item_Chanel MainItem;
	
	[SerializeField]
	Item_Chanel ref_SubItem;
	[SerializeField]
	Item_Tournament ref_TournaItem;
	[SerializeField]
	UIGrid grid_SubItem;

	public void Set_MainChanelItem( TableOption __tableoption )
	{
		if( MainItem == null ) return;

		MainItem.SetItem( __tableoption, 0 );
	}

	public void Create_ChanelItem(TableOption __tableoption)
	{
		if( ref_SubItem == null ) return;

		// Setting transform.parent keeps the world transform, so scale and local position are
		// reset afterwards to put the clone at the grid's origin.
		Item_Chanel item = GameObject.Instantiate(ref_SubItem) as Item_Chanel;

		item.SetItem( __tableoption, 0 );
		item.transform.parent = this.grid_SubItem.transform;
		item.transform.localScale = Vector3.one;
		item.transform.localPosition = Vector3.zero;
	}
	
	
	public Item_Tournament Create_TournaItem(TournamentInfo __tournaInfo)
	{
		if( ref_TournaItem == null ) return null;

		return null;
	}
}
