/*
 * On Awake, reads the Royal Hold'em event entry and shows the player's rank and the points grouped
 * by thousands. It shows dashes when the lookup fails, the entry is null or the rank is not
 * positive. SetUI later replaces both with localized formatted text.
 */
using UnityEngine;

public class RoyalHoldemPlayRanking : MonoBehaviour
{
	#region Inspector
	[SerializeField] UILabel		_lblPlayRanking;
	[SerializeField] UILabel		_lblPoints;
	#endregion

	#region MonoBehaviour
	void Awake ()
	{
		bool isChecked = false;
		EventGameNotice eventGame = Singleton<EventGameManager>.Instance.TryGetEventGame(EventGameDefine.E_GameType.ROYAL_HOLDEM, out isChecked);

		if(isChecked && eventGame != null && eventGame.iMyRank > 0)
		{
			_lblPlayRanking.text = eventGame.iMyRank.ToString();
			_lblPoints.text = eventGame.lMyWinPoint.ToString("###,##0");
		}
		else
		{
			_lblPlayRanking.text = "-";
			_lblPoints.text = "-";
		}
	}
	#endregion
	
	#region public - Method
	public void SetUI(int __iRank, long __lPoints)
	{
		_lblPlayRanking.text = string.Format( StringPack.GetString("STRING_ROYALHOLDEM_IN_GAME_RANKING_INFO1"), __iRank);
		_lblPoints.text = string.Format( StringPack.GetString("STRING_ROYALHOLDEM_IN_GAME_RANKING_INFO3"), __lPoints);
	}
	#endregion
}
