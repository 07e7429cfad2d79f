/*
 * Drives the Royal Holdem lobby channel item's stakes, buy-in and play button from the
 * ranking-list API response and from event-game notices. Awake subscribes to both. Each response
 * stores the minimum and maximum stake as the two blinds and redraws, and each event refresh
 * redraws with the stored stakes. The button stays disabled and shows the upcoming sprite until
 * both stakes are positive and, in addition, a game table exists and the event is running.
 * OnDestroy unsubscribes from whichever managers still exist.
 */
using UnityEngine;
public class RoyalHoldem_Item_Chanel_DefaultSetter : MonoBehaviour
{
	[SerializeField] private UILabel _lblStakes;
	[SerializeField] private UILabel _lblBuyIn;
	[SerializeField] private GameObject _goBtn;
	[SerializeField] private GameObject _goBtnText;

	private long _lSB = 0;
	private long _lBB = 0;
	private bool _hasGameTable = false;
	/// <summary>
	/// Both blinds must be positive. Before the first API response both are 0, so UIRefresh shows
	/// the closed state.
	/// </summary>
	private bool _isInit => _lSB > 0 && _lBB > 0;

	public void SetHasGameTable(bool __hasGameTable)
	{
		_hasGameTable = __hasGameTable;
	}

	private void Awake()
	{
		AddCallbackLisner();
	}

	private void AddCallbackLisner()
	{
		Singleton<APIManager>.Instance.AddCallbackListener<APINewGameRankingListRes>(OnAPINewGameRankingListRes);
		Singleton<EventGameManager>.Instance.AddOverwriteCallback(EventGameDefine.E_GameType.ROYAL_HOLDEM, OnEventGameNoticeRefreshCallback_ItemChanel);
	}

	private void OnEventGameNoticeRefreshCallback_ItemChanel()
	{
		UIRefresh();
	}

	private void OnAPINewGameRankingListRes(APINewGameRankingListRes __res)
	{
		// Listeners are added again on every response, as well as once in Awake.
		AddCallbackLisner();

		_lSB = __res.MinStake;
		_lBB = __res.MaxStake;
		UIRefresh();
	}

	public void UIRefresh()
	{
		if (!_isInit)
		{
			SetEventClose();
			return;
		}

		bool isEventTime;
		EventGameNotice royalHo = Singleton<EventGameManager>.Instance.TryGetEventGame(EventGameDefine.E_GameType.ROYAL_HOLDEM, out isEventTime);

		// Buy-in is twice the small stake times 40; for example, a stake of 50 gives 50 × 2 × 40 =
		// 4000.
		long buyIn = _lSB * 2L * 40L;
		_lblBuyIn.text = string.Format(StringPack.GetString("STRING_LOBBY_TABLE_BUYIN"), GameManager.Instance.ToStringMoney(buyIn));
		_lblStakes.text = string.Format("{0} / {1}", GameManager.Instance.ToStringMoney(_lSB), GameManager.Instance.ToStringMoney(_lBB));

		Debug.Log("RoyalHoldem Event _hasGameTable:" + _hasGameTable
					+ " __isEventTime:" + isEventTime
					+ " royalHo.bGameStatus:" + (royalHo != null ? royalHo.bGameStatus.ToString() : "null"));

		if (_hasGameTable)
		{
			// The button is enabled only with a game table, event time and a RUNNING notice. Its
			// sprite asks for chips when account plus play money falls below the buy-in.
			if (isEventTime && royalHo.bGameStatus == (int)EventDefine.EEventNoticeState.RUNNING)
			{
				if (GlobalData.GetDBLoginInfo().n64TotalAccount + GlobalData.GetDBLoginInfo().n64TotalPlayMoney < buyIn)
				{
					_goBtnText.GetComponent<UISprite>().spriteName = "Lobby_TX_GetChips";
				}
				else
				{
					_goBtnText.GetComponent<UISprite>().spriteName = "Lobby_TX_Play";
				}
				_goBtn.GetComponent<BoxCollider>().enabled = true;
				return;
			}
		}

		SetEventClose();
	}

	private void SetEventClose()
	{
		//버튼 작동하지 않도록 처리.
		if (_goBtn != null)
		{
			_goBtn.GetComponent<BoxCollider>().enabled = false;
		}

		//버튼 텍스트 처리.
		if (_goBtnText != null)
		{
			_goBtnText.GetComponent<UISprite>().spriteName = "Lobby_TX_Upcoming";
		}
	}

	private void OnDestroy()
	{
		if (Singleton<APIManager>.Instance != null)
		{
			Singleton<APIManager>.Instance.RemoveCallbackListener<APINewGameRankingListRes>(OnAPINewGameRankingListRes);
		}
		if (Singleton<EventGameManager>.Instance != null)
		{
			Singleton<EventGameManager>.Instance.RemoveOverwriteCallback(EventGameDefine.E_GameType.ROYAL_HOLDEM, OnEventGameNoticeRefreshCallback_ItemChanel);
		}
	}
}
