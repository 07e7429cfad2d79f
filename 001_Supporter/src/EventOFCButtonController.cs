/*
 * Drives the in-game controls for one OFC table, picked by ServerID: card-placement buttons, the
 * away toggle and its reason icons, the add-on button, wait-list UI and the row of thrown cards.
 * Button visibility comes from UserManager.CheckButtonState for the local seat. Under, auto-move
 * and drag (EvtCard_MovePos) send the current hand positions tagged with the stored action ID,
 * choosing fantasy-land or normal packets by _isFantasyLand, and then refresh the buttons.
 * SetActionID must run before the player acts, because every placement or confirm packet carries
 * _dwActionID. Away status is applied from outside through SetSitout, which OnClickAway compares
 * against before sending.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventOFCButtonController : MonoBehaviour
{
	/// <summary>
	/// Used for the local seat lookup, the table lookup and as the table argument of the outgoing
	/// packets.
	/// </summary>
	protected int _iServerId;

	public int ServerID
	{
		get
		{
			return _iServerId;
		}
		set
		{
			_iServerId = value;
		}
	}

	public UserManager _UserManager;

	public UIToggle _tglAway;

	public TweenPosition _tpAway;

	public GameObject[] _goAwayIcon;

	public UIButton _btnAddOn;

	public UIButton _btnUnder;

	public UIButton _btnAutoMove;

	public UIButton _btnConfirm;

	public GameObject _objJoinWaitList;

	public UILabel _lblWaitPlayer;

	private uint _dwStageNo;

	private uint _dwActionID;

	private uint _dwState;

	/// <summary>
	/// Last away state applied by SetSitout. OnClickAway never changes it, so it only moves when
	/// SetSitout is called.
	/// </summary>
	private bool _isAwayCheck;

	/// <summary>
	/// Four display slots; EvtCard_ThrowCard fills them in order from the thrown-card list.
	/// </summary>
	public OFCCard[] _arrThrowAwayCard = new OFCCard[4];

	private bool _isFantasyLand;

	public uint dwStageNo
	{
		get
		{
			return _dwStageNo;
		}
		set
		{
			_dwStageNo = value;
		}
	}

	/// <summary>
	/// Write-only; SetTableState(1) is the only place in this class that clears it.
	/// </summary>
	public bool IsFantasyLand
	{
		set
		{
			_isFantasyLand = value;
		}
	}

	private void Start()
	{
		_tglAway.gameObject.SetActive(false);
		ShowAddOn(false);
	}

	public void SetTableState(uint dwState)
	{
		_dwState = dwState;
		// Only state 1 resets fantasy land; any other state keeps the previous flag.
		if (_dwState == 1)
		{
			IsFantasyLand = false;
		}
	}

	public void SetActionID(uint dwActionID)
	{
		_dwActionID = dwActionID;
	}

	public void ResetGame()
	{
		OFCCard[] arrThrowAwayCard = _arrThrowAwayCard;
		foreach (OFCCard oFCCard in arrThrowAwayCard)
		{
			oFCCard.gameObject.SetActive(false);
		}
		ShowAddOn(false);
	}

	public void ShowAddOn(bool isShow)
	{
		_btnAddOn.gameObject.SetActive(isShow);
	}

	public void UpdateButtonCheck()
	{
		sbyte mySeatNo = GameManager.Instance.GetMySeatNo(ServerID);
		// A negative seat number means the local user is not seated, so nothing is changed.
		if (mySeatNo >= 0)
		{
			byte buttonState = _UserManager.CheckButtonState(mySeatNo);
			// The hand is hidden only in fantasy land while a button state is active. State 0, or
			// any state outside fantasy land, shows it.
			if (_isFantasyLand && buttonState != 0)
			{
				_UserManager.EvtCard_ShowHandCard(false);
			}
			else
			{
				_UserManager.EvtCard_ShowHandCard(true);
			}
			// A state outside 0 to 2 leaves the three buttons as they were.
			switch (buttonState)
			{
			case 0:
				_btnUnder.gameObject.SetActive(false);
				_btnAutoMove.gameObject.SetActive(false);
				_btnConfirm.gameObject.SetActive(false);
				break;
			case 1:
				_btnUnder.gameObject.SetActive(true);
				_btnAutoMove.gameObject.SetActive(true);
				_btnConfirm.gameObject.SetActive(false);
				break;
			case 2:
				_btnUnder.gameObject.SetActive(true);
				_btnAutoMove.gameObject.SetActive(false);
				_btnConfirm.gameObject.SetActive(true);
				break;
			}
		}
	}

	public void EvtWaitList_Show(bool isShow)
	{
		_objJoinWaitList.SetActive(isShow);
	}

	public void EvtWaitList_Count(int nPlayer)
	{
		_lblWaitPlayer.text = string.Format(StringPack.GetString("WAITING_PLAYERS"), nPlayer);
	}

	public void EvtController_SitIn()
	{
		_tglAway.gameObject.SetActive(true);
	}

	public void EvtController_SitOut()
	{
		_tglAway.gameObject.SetActive(false);
		_btnAddOn.gameObject.SetActive(false);
	}

	public void EvtNextHand_ShowButton(bool isShow)
	{
		Debug.Log("EvtNextHand_ShowButton isShow:" + isShow);
	}

	public void OnConfirm()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);
		Debug.Log("OnConfirm _isFantasyLand:" + _isFantasyLand);
		sbyte mySeatNo = GameManager.Instance.GetMySeatNo(ServerID);
		// Board card positions are reset before the board cards and remaining time are read for
		// the reply.
		_UserManager.EvtCard_ResetPosBoardCard(mySeatNo);
		DRATATIA_OFCBCard myBCard = _UserManager.GetMyBCard(mySeatNo);
		ushort remainTime = _UserManager.GetRemainTime(mySeatNo);
		// Fantasy land has its own reply packet, and the return keeps the normal one from also
		// being sent.
		if (_isFantasyLand)
		{
			SendPacketManager.Send_MPCS_OFC_FantasyMakingHandRes(ServerID, _dwActionID, remainTime, myBCard);
			return;
		}
		SendPacketManager.Send_MPCS_OFC_MakingHandRes(ServerID, _dwActionID, remainTime, myBCard);
	}

	public void OnUnder()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);
		Debug.Log("OnUnder _isFantasyLand:" + _isFantasyLand);
		sbyte mySeatNo = GameManager.Instance.GetMySeatNo(ServerID);
		// Cards are rearranged first so that the positions read next already include the move.
		_UserManager.UnderHandCard(mySeatNo);
		if (_isFantasyLand)
		{
			DRATATIA_OFCHCardFPos myHCardFPos = _UserManager.GetMyHCardFPos(mySeatNo);
			SendPacketManager.Send_OFC_FantasyMoveCardReq(ServerID, _dwActionID, myHCardFPos);
		}
		else
		{
			DRATATIA_OFCHCardPos myHCardPos = _UserManager.GetMyHCardPos(mySeatNo);
			SendPacketManager.Send_OFC_MoveCardReq(ServerID, _dwActionID, myHCardPos);
		}
		// Placing cards can change the button state, for example from 1 to 2, which shows Confirm.
		UpdateButtonCheck();
	}

	public void OnAutoMove()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);
		Debug.Log("AutoMove _isFantasyLand:" + _isFantasyLand);
		sbyte mySeatNo = GameManager.Instance.GetMySeatNo(ServerID);
		// Same flow as OnUnder, but UserManager places the cards automatically.
		_UserManager.AutoHandCard(mySeatNo);
		if (_isFantasyLand)
		{
			DRATATIA_OFCHCardFPos myHCardFPos = _UserManager.GetMyHCardFPos(mySeatNo);
			SendPacketManager.Send_OFC_FantasyMoveCardReq(ServerID, _dwActionID, myHCardFPos);
		}
		else
		{
			DRATATIA_OFCHCardPos myHCardPos = _UserManager.GetMyHCardPos(mySeatNo);
			SendPacketManager.Send_OFC_MoveCardReq(ServerID, _dwActionID, myHCardPos);
		}
		UpdateButtonCheck();
	}

	public void OnClickAway()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);
		bool value = _tglAway.value;
		Debug.Log("OnNextHand toggle.value:" + value + " _isNextHandCheck:" + _isAwayCheck);
		// Sends only when the toggle differs from the applied state, so clicks that match it
		// produce no packet.
		if (_isAwayCheck != value)
		{
			SendPacketManager.Send_MPBT_CheckOptionInfo(6, ServerID, 2, (byte)(value ? 1 : 0));
			// Leaving away also sends a status request with away type 0, the same value
			// OnClickAwayType sends when clearing a reason.
			if (!value)
			{
				SendPacketManager.Send_MPCS_R_StatusReq(ServerID, 0, 0, 0);
			}
		}
	}

	public void OnAddOn()
	{
		Debug.Log("AddOn");
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);
		SendPacketManager.Send_MPCS_AutoRebuyRes(ServerID, dwStageNo);
		ShowAddOn(false);
	}

	public void OnClickJoinWaitList()
	{
		TargetGameTable targetGameTable = GameManager.Instance.FindGameInfo(ServerID);
		List<MS_WaitInfo> list = new List<MS_WaitInfo>();
		MS_WaitInfo mS_WaitInfo = new MS_WaitInfo();
		mS_WaitInfo.bGSNo = targetGameTable._GSNo;
		mS_WaitInfo.wTableNo = targetGameTable._wTableNo;
		// Requests seat 0 in the wait-list entry.
		mS_WaitInfo.cSeat = 0;
		list.Add(mS_WaitInfo);
		SendPacketManager.Send_LMCS_WaitListReq(1, list);
	}

	/// <summary>
	/// Same send-and-refresh as OnUnder, without moving any cards first.
	/// </summary>
	public void EvtCard_MovePos(bool isShowConfirmBtn)
	{
		sbyte mySeatNo = GameManager.Instance.GetMySeatNo(ServerID);
		if (_isFantasyLand)
		{
			DRATATIA_OFCHCardFPos myHCardFPos = _UserManager.GetMyHCardFPos(mySeatNo);
			SendPacketManager.Send_OFC_FantasyMoveCardReq(ServerID, _dwActionID, myHCardFPos);
		}
		else
		{
			DRATATIA_OFCHCardPos myHCardPos = _UserManager.GetMyHCardPos(mySeatNo);
			SendPacketManager.Send_OFC_MoveCardReq(ServerID, _dwActionID, myHCardPos);
		}
		UpdateButtonCheck();
	}

	public void EvtCard_ThrowCard(List<byte> listThrowCard)
	{
		byte index = 0;
		int count = listThrowCard.Count;
		OFCCard[] arrThrowAwayCard = _arrThrowAwayCard;
		// For example, with two thrown cards slots 0 and 1 show them and slots 2 and 3 are hidden.
		// Any card beyond the fourth is not shown.
		foreach (OFCCard oFCCard in arrThrowAwayCard)
		{
			byte card = 0;
			if (count > index)
			{
				oFCCard.gameObject.SetActive(true);
				card = listThrowCard[index];
				oFCCard.SetCard(card);
			}
			else
			{
				oFCCard.gameObject.SetActive(false);
			}
			index++;
		}
	}

	public void SetSitout(bool isCheck)
	{
		// Repeated calls with an unchanged value do nothing, so the tween is not restarted.
		if (_isAwayCheck != isCheck)
		{
			_tglAway.value = isCheck;
			_isAwayCheck = isCheck;
			if (isCheck)
			{
				_tpAway.gameObject.SetActive(true);
				// Clears any previous reason icon before the tween replays from its start.
				InitAwayType();
				_tpAway.enabled = true;
				_tpAway.ResetToBeginning();
			}
			else
			{
				_tpAway.gameObject.SetActive(false);
			}
		}
	}

	public void InitAwayType()
	{
		GameObject[] goAwayIcon = _goAwayIcon;
		foreach (GameObject gameObject in goAwayIcon)
		{
			gameObject.GetComponent<UIToogleButton>().Check = false;
		}
	}

	public void OnClickAwayType()
	{
		byte awayType = 0;
		GameObject gameObject = UIEventTrigger.current.gameObject;
		// Clicking the icon that is already checked unchecks all icons and sends away type 0.
		if (gameObject.GetComponent<UIToogleButton>().Check)
		{
			InitAwayType();
			SendPacketManager.Send_MPCS_R_StatusReq(ServerID, 0, 0, 0);
			return;
		}
		GameObject[] goAwayIcon = _goAwayIcon;
		foreach (GameObject gameObject2 in goAwayIcon)
		{
			UIToogleButton component = gameObject2.GetComponent<UIToogleButton>();
			if (gameObject2.name.Equals(gameObject.name))
			{
				component.Check = true;
				// The away type comes from the GameObject name; for example, tglCall sends 2 and
				// an unknown name sends 0.
				switch (gameObject2.name)
				{
				case "tglToilet":
					awayType = 1;
					break;
				case "tglCall":
					awayType = 2;
					break;
				case "tglTea":
					awayType = 3;
					break;
				case "tglSmoke":
					awayType = 4;
					break;
				default:
					awayType = 0;
					break;
				}
				SendPacketManager.Send_MPCS_R_StatusReq(ServerID, 0, awayType, 0);
			}
			else
			{
				// Every other icon is unchecked, so at most one reason stays selected.
				component.Check = false;
			}
		}
	}
}
