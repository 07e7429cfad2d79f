/*
 * The lobby bottom bar, holding the mini game, quick play, land, total ranking, arena, league
 * ranking and card collection buttons. Most Add_OnClickEvent methods pass their button to
 * Add_OnClickEventChild, which attaches the callback to the onPress of a new UIEventTrigger on the
 * button's first child. The arena button is shown and wired only while LobbyManager reports the
 * monthly arena as active. CheckMonthlyArenaReddot reads the arena user info and toggles the new
 * icon.
 */
using Spine.Unity;
using UnityEngine;

public class View_Bottom: ViewBase
{
		[Header("btn_QuickPlay")]
		public UILabel lbl_Name;
		
		[Header("Lobby_Renew_2020_05")]
		[SerializeField]
		private GameObject _btnMiniGame;
		
		[SerializeField]
		private GameObject _btnQuickPlay;
		
		[SerializeField]
		private GameObject _btnLand;
		
		[SerializeField]
		private GameObject _btnRankTotal;
		
		[SerializeField]
		private GameObject _btnArena;
		
		[SerializeField]
		private GameObject _btnLeagueRanking;
		
		[SerializeField]
		private GameObject _btnCardCollection;

		[SerializeField]
		private GameObject _Spr_lobby_icon_new;

		[SerializeField]
		private SkeletonAnimation _SpineGoldStadium;
	
		
		public void OnClick_LeagueRanking()
		{
			// Only sends the request packet; nothing in the view changes here.
			SendPacketManager.Send_LMCS_LeagueRankingInfoReq();
		}
		
	public GameObject btnMiniGame => _btnMiniGame;


	public GameObject btnArena => _btnArena;

	public GameObject btnLeagueRanking => _btnLeagueRanking;

	public void Add_OnClickEvent_btnMiniGame(EventDelegate.Callback callBack)
	{
		Add_OnClickEventChild(_btnMiniGame, callBack);
	}


		public void Add_OnClickEvent_btnQuickPlay(EventDelegate.Callback callBack)
		{
			Add_OnClickEventChild(_btnQuickPlay, callBack);
		}
		
		public void Add_OnClickEvent_btn_Land(EventDelegate.Callback callBack)
		{
			Add_OnClickEventChild(_btnLand, callBack);
		}
		
		public void Add_OnClickEvent_btn_RankTotal(EventDelegate.Callback callBack)
		{
			Add_OnClickEventChild(_btnRankTotal, callBack);
		}

		public void Add_OnClickEvent_btnArena(EventDelegate.Callback callBack)
		{
			// When the arena is inactive, the button keeps its current active state and gets no
			// callback.
			if (LobbyManager.Instance.isMonthlyArenaActive == false)
			{
				return;
			}
			
			_btnArena.SetActive(true);
			Add_OnClickEventChild(_btnArena, callBack);
		}
	
		public void Add_OnClickEevnet_btnLeagueRanking(EventDelegate.Callback callBack)
		{
			Add_OnClickEventChild(_btnLeagueRanking, callBack);
		}
		
		public void Add_OnClickEevnet_btnCardCollection(EventDelegate.Callback callBack)
		{
			Add_OnClickEventChild(_btnCardCollection, callBack);
		}	
		
	
		public void Add_OnClickEventChild(GameObject btnObj, EventDelegate.Callback callBack)
		{ 
			// The button needs at least one child, because the handler goes on the first one. Each
			// call adds another trigger, so registering twice stacks callbacks.
			Transform tfChild = btnObj.transform.GetChild(0); 
			if (null == tfChild)
			{
				Debug.LogError("[View_Bottom] Add_OnClickEventChild None: " + btnObj.name);
				return;
			}

			UIEventTrigger trigger = tfChild.gameObject.AddComponent<UIEventTrigger>();
			if (null != trigger)
			{
				EventDelegate.Add(trigger.onPress, callBack); 
			}
		}

		
		/// <summary>
		/// Unlike Add_OnClickEventChild, this puts the trigger on the button object itself.
		/// </summary>
		public void Add_OnClickEvent(GameObject btnObj, EventDelegate.Callback callBack)
		{ 
			UIEventTrigger trigger = btnObj.AddComponent<UIEventTrigger>();
			if (null != trigger)
			{
				EventDelegate.Add(trigger.onPress, callBack); 
			}
		}

	
	public void SetEnable_btn_LeagueRanking(bool isEnable = true)
	{
		// Only the first BoxCollider found under the button is toggled, also while the chip view is hidden.
		_btnLeagueRanking.GetComponentInChildren<BoxCollider>(true).enabled = isEnable;
	}

	
	public void InitComponent()
		{
		}

		private void CheckMonthlyArenaReddot()
		{
		LMSC_MonthlyArenaUserInfoRes info = DataHelper.Instance().FindOrCreateNew<global::MonthlyArena.Data.PacketData>().PopPacket_UserInfoData();
		if( info != null )
			{
				// Any one of the five prize step flags set to 1 shows the new icon. Otherwise, or
				// when the info is null, the icon is hidden.
				if( 
					info.bDayPointPrizeStep1 == 1 || 
					info.bDayPointPrizeStep2 == 1 || 
					info.bDayPointPrizeStep3 == 1 || 
					info.bDayPointPrizeStep4 == 1 || 
					info.bDayPointPrizeStep5 == 1 
				)
				{
					OnOff_Spr_lobby_icon_new(true);
				}
				else
				{
					OnOff_Spr_lobby_icon_new(false);
				}
			}
			else
			{
				OnOff_Spr_lobby_icon_new(false);
			}
		}

		public void OnOff_Spr_lobby_icon_new(bool b)
		{
			_Spr_lobby_icon_new.SetActive(b);
		}
}
