/*
 * Omaha table row with the same flow as Item_GoldHoldem, except that tracking events and refreshes
 * use the Omaha tab.
 */
using System;
using UnityEngine;

public class Item_GoldOmaha : Item_Sub
{
	protected override void InitButton()
	{
		// Item_Sub's setup runs first; then the whole row and the join button each get their own
		// click trigger.
		base.InitButton();
		SetUIEventTrigger(base.gameObject, OnClickItem);
		SetUIEventTrigger(_Btn_Join, OnClickBtnJoin);
	}

	public void OnClickItem()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);
		LobbyScene lobbyScene = SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>();
		if (null != _GoldView_Center)
		{
			_GoldView_Center.ResetUIUserList();
		}
		// Tables matching option bit 8u show the secret group instead of users, with no room list
		// request.
		if (Define.BITCOMPARE(data.bOptionType, 8u))
		{
			_GoldView_Center.SetSelect(this);
			_GoldView_Center.OnOffSecret(true);
			if ((bool)lobbyScene)
			{
				lobbyScene.GetGoldController<GoldCenterController>().SetScrollUserList(false);
			}
			return;
		}
		byte bGSNo = data.bGSNo;
		ushort wTableNo = data.wTableNo;
		SendPacketManager.Send_LMCS_RoomListReq(bGSNo, wTableNo);
		_GoldView_Center.SetSelect(this);
		if ((bool)lobbyScene)
		{
			// Overwritten by every click, so only the last clicked row reacts; a reply for another
			// table number is ignored.
			lobbyScene.CallBack_Select_Item_Refresh = delegate(ushort _wTableNo, int _bSeatCount)
			{
				if (_wTableNo.Equals(data.wTableNo))
				{
					lbl_Join.text = _bSeatCount + " / " + data.bMaxSeat;
				}
			};
		}
	}

	public void OnClickBtnJoin()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		PopupManager.Instance.AddLoading();
		ushort wTableNo = data.wTableNo;
		bool b = DataHelper.Instance().Find<GameTableList>().FindTable(wTableNo);
		// The button label color decides whether the event is logged as a view or a join.
		if (lbl_Btn.color == _GoldView_Center.GetColor(1))
		{
			TrackingManager.Instance.InAppEvent("gold_omaha_view");
		}
		else
		{
			TrackingManager.Instance.InAppEvent("gold_omaha_join");
		}
		if (b)
		{
			SendPacketManager.Send_LMCS_RoomListReq(data.bGSNo, wTableNo);
			LobbyScene lobbyScene = SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>();
			if ((bool)lobbyScene)
			{
				lobbyScene.CallBack_Check_Table = delegate(bool isLive)
				{
					// When the lobby reports the table live the row connects; otherwise the Omaha
					// tab is refreshed.
					if (isLive)
					{
						ConnectTable();
					}
					else
					{
						RefreshTable(LobbyManager.eLobby_Gold_Tab_Type.Tab_Omaha);
					}
				};
			}
		}
		else
		{
			// A table not in the local GameTableList skips the server check and refreshes
			// immediately.
			RefreshTable(LobbyManager.eLobby_Gold_Tab_Type.Tab_Omaha);
		}
	}
}
