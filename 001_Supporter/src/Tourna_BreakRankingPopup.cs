/*
 * Popup holding the break ranking scroll view; itemUpdate rebuilds its entries, and PopupBreakTime
 * closes it when a break ends.
 */
using syviTia;
using UnityEngine;

public class Tourna_BreakRankingPopup : PopupBase, IPopupOption_CloseOnCurtainClick
{
	public Tourna_ScrollViewRanking _scrViewRanking;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void itemUpdate()
	{
		_scrViewRanking.CreateScrollViewItems();
	}
}
