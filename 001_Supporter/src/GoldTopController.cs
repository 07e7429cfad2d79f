/*
 * Runs the lobby's top bar, including the profile and the free gold refill button with its
 * countdown. It passes view callbacks and requests to LobbyScene and GoldView_Top, which
 * InitWithSceneManager and InitController cache. SetFreeButton sets a target time and restarts a
 * coroutine that updates the label every second until the time passes. At that point the button
 * switches to its animated look and becomes clickable again. Every event reaching OnEventProcess
 * ends with a red dot refresh.
 */
using UnityEngine;
using System.Collections;

public class GoldTopController : ControllerBase {

	
	private LobbyScene _LobbyScene;
	private GoldView_Top _GoldView_Top;

	[SerializeField]
	private GameObject _goFreeGold	= null;
	[SerializeField]
	private GameObject _sprFreeGold	= null;
	[SerializeField]
	private GameObject _spineFreeGold	= null;

	/// <summary>
	/// Not read or written anywhere in this class.
	/// </summary>
	private int cntRedDot = 0;
	
	void Awake()
	{
		// Calls the Start defined in the base, since this class declares none.
		Start();
	}
	
	public Transform GetNoticeParent()
	{
		return _GoldView_Top.GetNoticeParent ();
	}

	public Transform GetSubmenuParent()
	{
		return _GoldView_Top.GetSubmenuParent ();
	}
	
	public Transform GetProfileParent()
	{
		return _GoldView_Top.GetProfileParent ();
	}

	public void OnClickProfile()
	{
		// Shows the loading popup before the profile request. IEResetRemainTime calls
		// DeleteLoading on each of its ticks.
		PopupManager.Instance.AddLoading ();
		Singleton<AudioManager>.Instance.EFFECT.Play (AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON); 
		_LobbyScene.SendPacket_LMCS_GoldUserProfileReq ( GlobalData.g_iMyUserNo);
	}
	
	public void OnClickFreeGold()
	{
		// Disabled at once so the refill request is sent once per click; the countdown coroutine
		// turns the collider back on when the timer ends.
		OnOffFreeGoldCollider (false);
		Singleton<AudioManager>.Instance.EFFECT.Play (AudioModelEffect.E_Effect.GAME_BONUS_COLLECT); 
		_LobbyScene.SendPacket_LMCS_GoldRefillReq ();
	}

	public void OnOffFreeGoldCollider(bool b)
	{
		// Does nothing while the free gold object is inactive, and the same holds in
		// OnOffFreeGoldSpine.
		if(_goFreeGold.activeSelf)
		{
			_goFreeGold.GetComponent<BoxCollider>().enabled = b;
		}	
	}

	public void OnOffFreeGoldSpine(bool b)
	{
		if(_goFreeGold.activeSelf)
		{
			// The animated version and the static sprite are always shown one at a time.
			if(b)
			{
				_spineFreeGold.SetActive(true);
				_sprFreeGold.SetActive(false);
			}
			else
			{
				_sprFreeGold.SetActive(true);
				_spineFreeGold.SetActive(false);
			}
		}
	}


	public void UpdateFreeGoldTime()
	{
		_LobbyScene.SendPacket_LMCS_GoldRefillTimeReq ();
	}

    // MainPage 에서 FreeGold의 EffectCall을 위한 함수입니다.
    public void EffectFreeGold_Controller(long tmpAccountGold)
    {
        _LobbyScene.EffectFreeGold_GoldViewTop(tmpAccountGold);
    }

	public override void OnEventProcess(EParam eventType, string strParam0 = null)
	{
		switch(eventType)
		{
		// Only the inbox, nickname and avatar cases act here; the other listed events do no more
		// than the red dot refresh below.
		case EParam.Evt_InBoxMsgReadAll:
			_LobbyScene.OnOffInboxRedDot(false);
			break;
		case EParam.Evt_InBoxMsgNew:
			_LobbyScene.OnOffInboxRedDot(true);
			break;
		case EParam.Evt_ChangeNickName:
			_LobbyScene.SetNickName(GlobalData.g_strNickName);
			break;
		case EParam.Evt_ChangeAvatar:
			_LobbyScene.SetProfileImage ( GlobalData.GetDBLoginInfo ().nUserNo );
			break;
		case EParam.Evt_UpdateMoney:
			break;
		case EParam.Evt_LimitTimeOfferOff:
			break;
		case EParam.Evt_Purchase:
			break;
		case EParam.Evt_TicketRedDot:
			break;
		case EParam.Evt_TicketCheckEnd:
			break;
		case EParam.Evt_MonthlyArenaReward:
			break;
		}

		RefreshRedDot ();
	}

	void RefreshRedDot()
	{
		// Unity's object comparison makes this return both when the scene was never set and when
		// it has been destroyed.
		if( false == _LobbyScene )
			return;

		_LobbyScene.RefreshRedDot ();
	}

	public override void InitController()
	{	
		// Both view callbacks are hooked only if the view carries a GoldView_Top.
		if(null != viewBase)
		{
			_GoldView_Top = viewBase.GetComponent<GoldView_Top> ();
			if(null!= _GoldView_Top)
			{
				_GoldView_Top.OnClickDelegateProfileInfo (OnClickProfile);
				_GoldView_Top.Add_OnClickEvent_btnfrrGold (OnClickFreeGold);
			}
		}

	}
	
	public override void InitWithSceneManager(GameObject __sceneManager)
	{
		// Cached before the base call so the LobbyScene reference is set before the base finishes
		// its own setup.
		_LobbyScene = __sceneManager.GetComponent<LobbyScene>();

		base.InitWithSceneManager (__sceneManager);
	}
	
	
	public override System.Type GetDerivedClassType()
	{
		return base.GetDerivedClassType();
	}


	/// <summary>
	/// Time at which the free gold becomes available again, i.e. the moment of the last
	/// SetFreeButton plus the seconds it was given.
	/// </summary>
	public System.DateTime remainFreeTime = new System.DateTime(0);

	public void SetFreeButton(int _remainTime)
	{
		// Restarting the coroutine ensures only one countdown writes to the label.
		StopCoroutine ("IEResetRemainTime");
		remainFreeTime = System.DateTime.Now;
		remainFreeTime = remainFreeTime.AddSeconds (_remainTime);

		StartCoroutine ("IEResetRemainTime");
	}

	IEnumerator IEResetRemainTime()
	{
		while (true) 
		{
			System.TimeSpan leftTime = remainFreeTime - System.DateTime.Now;
			PopupManager.Instance.DeleteLoading ();

			if (null != _GoldView_Top) {
				// Once the target time has passed, the label shows the ready text, the button
				// turns animated and clickable, and the loop ends.
				if (leftTime <= System.TimeSpan.Zero) {
					_GoldView_Top.lblFree.text = StringPack.GetString ("STRING_SECOND_CURRENCY_LOBBY_STR28");
					OnOffFreeGoldSpine (true);
					OnOffFreeGoldCollider (true);
					break;
				} else {
					// TimeSpan.Hours excludes whole days, so 25 hours left prints 01:00:00.
					_GoldView_Top.lblFree.text = string.Format ("{0:D2}:{1:D2}:{2:D2}", leftTime.Hours, leftTime.Minutes, leftTime.Seconds);
					OnOffFreeGoldSpine (false);
					OnOffFreeGoldCollider (false); 
				}
			}

			yield return new WaitForSeconds (1);
		}

	}
}
