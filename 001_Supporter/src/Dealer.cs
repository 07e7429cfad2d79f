/*
 * Drives the table dealer in an NGUI scene. It picks a Spine skin from the seat count, game type
 * and blind, pops chat bubbles with voice lines, and runs the action-emoticon and tip flows. Start
 * wires the heart marker, the click handler and a Spine start hook. SetTableInfo calls SetActive,
 * which builds the emoticon guide child once; clicks on that guide send a packet and reach
 * ActionDealerEmoticion, which shows a line through SetDealerMsg. The fields goChat and
 * goChatTourna let a live tournament bubble block ordinary ones, while the static _lBBlind and
 * _isDealerTip carry tip state into the tip coroutine.
 */
using System.Collections;
using UnityEngine;

public class Dealer : MonoBehaviour
{
	#region 연결 변수
	public GameObject _refLMsg;
	public GameObject _refRMsg;
	public GameObject _refCommonMsg;
	public GameObject _refSprBack;
	public GameObject _refTipMsg;
	public GameObject _refCurtain;
	public GameObject _ActionEmoticonGuide;
	public GameObject _refDealerHeart;
	public Spine.Unity.SkeletonAnimation _spineDealer;
	public UIEventListener _elclickSpoineDealer;
	#endregion

	#region 멤버 변수
	/// <summary>
	/// Set true by HandlerEvent and false by DEvtDealerEnd; the wink coroutine skips its wink while
	/// this is true.
	/// </summary>
	public bool _isDealer_ing = false;
	#endregion

	#region 정적 변수
	/// <summary>
	/// Stored by SetDealerMsgTip and compared with the account balance when the tip coroutine ends;
	/// being static, it is shared by every Dealer.
	/// </summary>
	public static long _lBBlind;
	/// <summary>
	/// Cleared by IEDealerTipButton about 8.3 real seconds after it starts (1.5 + 0.5 + 6.3).
	/// </summary>
	public static bool _isDealerTip;
	public static bool _clickDealerTip;
	#endregion

	/// <summary>
	/// Both layer indices are resolved in SetActive only while it builds the guide;
	/// OnOffActionEmoticonGuide switches the whole hierarchy between them.
	/// </summary>
	int _LayerFrontAction;
	int _LayerGame;
	/// <summary>
	/// Added to this object the first time OnOffActionEmoticonGuide runs, then reused for its depth
	/// changes.
	/// </summary>
	UIPanel _UIPanel;
	/// <summary>
	/// Computed once in Start; it places the heart marker and is what GetDealerPos returns.
	/// </summary>
	private Vector3 dirPos;
	/// <summary>
	/// Looked up in Start when not assigned, so OnFinalTable and SetEvent need Start to have run
	/// before they swap its sprite.
	/// </summary>
	UISprite _SpriteDealer;
	private bool _isFinalTable;
	/// <summary>
	/// Read by SetTableInfo for tournament games, so set it before calling SetTableInfo.
	/// </summary>
	public bool isFinalTable { get { return _isFinalTable; } set { _isFinalTable = value; } }
	private void Start()
	{
		OnInitDealer();
		// The tip curtain starts hidden.
		OnoffTipBtn(false);

		dirPos = DirectionManager.Instance.GetCalculatePos(gameObject);
		_refDealerHeart.transform.localPosition = dirPos;
		_refDealerHeart.layer = (int)GlobalDefine.ELAYER.HEART;
		_refDealerHeart.SetActive(false);

		if (null == _SpriteDealer)
			_SpriteDealer = gameObject.GetComponent<UISprite>();

		// OnClickSpineDealer is attached only when the listener has no click handler yet; if
		// another handler is already set, this one is not added.
		if (_elclickSpoineDealer.onClick == null)
			_elclickSpoineDealer.onClick += OnClickSpineDealer; 

		// Every time a track entry starts while the current animation is "main", the skeleton's
		// timeScale goes back to 1, so a speed given to a one-shot animation does not carry into
		// the idle loop.
		_spineDealer.AnimationState.Start += (Spine.TrackEntry a) => {
			if (_spineDealer.AnimationName == "main")
				_spineDealer.timeScale = 1.0f;
		};
	}
	/// <summary>
	/// 2018-12-07 교육용에서는 딜러 OFF
	/// </summary>
	public void SetActive(bool b)
	{
		if (b == true)
		{
			// The guide is built at most once: only while no guide is assigned and the
			// AssignManager prefab exists.
			if ((null == _ActionEmoticonGuide) && (null != AssignManager.Instance._refActionEmoticonGuide))
			{
				// The object stays inactive while the guide is assembled; the SetActive(b) at the
				// end turns it back on.
				gameObject.SetActive(false);

				_LayerFrontAction = LayerMask.NameToLayer("FRONT_ACTION");
				_LayerGame = LayerMask.NameToLayer("Game");

				_ActionEmoticonGuide = Instantiate(AssignManager.Instance._refActionEmoticonGuide);
				_ActionEmoticonGuide.gameObject.name = "_ActionEmoticonGuide";
				_ActionEmoticonGuide.transform.parent = this.transform;
				_ActionEmoticonGuide.transform.localPosition = Vector3.down * 9f;
				_ActionEmoticonGuide.transform.localScale = new Vector3(1f, 1.2f, 1f);


				var listSprite = _ActionEmoticonGuide.GetComponentsInChildren<UISprite>();
				// Each guide sprite goes 5 depth steps up, so it draws over sprites at the lower
				// depths.
				foreach (var sprite in listSprite)
					sprite.depth += 5;

				// The collider gives the guide a 120 by 150 click area, which NGUI needs to
				// deliver the UIEventListener click to OnClickDealer.
				_ActionEmoticonGuide.AddComponent<BoxCollider>().size = new Vector3(120f, 150f, 0f);

				UIEventListener el = _ActionEmoticonGuide.AddComponent<UIEventListener>();
				el.onClick = OnClickDealer;
			}

			// Each activation starts with the guide hidden and the dealer back on the Game layer
			// at panel depth 0.
			OnOffActionEmoticonGuide(false);
		}

		gameObject.SetActive(b);
	}

	/// <summary>
	/// 2018-11-01
	/// 게임 타입 & 판돈을 전달받아 딜러 캐릭터를 확인한다. (로비의 표시 조건과 유사하다.)
	/// </summary>
	/// <param name="__bMaxUser">최대 참여인원 - 홀수일 때 딜러를 표시한다.</param>
	/// <param name="__bSINo">게임 타입</param>
	/// <param name="__lSBlind">주어진 판돈</param>
	public void SetTableInfo(byte __bMaxUser, byte __bSINo, long __lSBlind)
	{
		long max_seed_money = DataHelper.Instance().Find<TableOptions>().GetMaxSeedMoney();

		// The dealer is shown only for an odd seat limit: 5 seats shows it, 6 hides it. The skin
		// below is set either way.
		SetActive(__bMaxUser % 2 == 1);

		// Arena types are checked first. An arena type that is none of the three listed keeps its
		// current skin.
		if (MonthlyArena.DEF.IsArena(__bSINo))
		{
			if (MonthlyArena.DEF.IsArena_Turbo(__bSINo))
				SetSpineDelaerSkin("dealer_f", true);
			else if (MonthlyArena.DEF.IsArena_Ante(__bSINo))
				SetSpineDelaerSkin("dealer_e", true);
			else if (MonthlyArena.DEF.ISArena_AllInFold(__bSINo))
				SetSpineDelaerSkin("dealer_b", true);
		}
		else if (Define.BITCOMPAREEQUAL(1u, __bSINo))
		{
			// Blind thresholds: 100000 or more gives dealer_c, 10000 to 99999 gives dealer_b, and
			// less gives dealer_a. For example, a blind of 50000 selects dealer_b.
			if (__lSBlind >= 100000)
				SetSpineDelaerSkin("dealer_c", true);
			else if (__lSBlind >= 10000)
				SetSpineDelaerSkin("dealer_b", true);
			else
				SetSpineDelaerSkin("dealer_a", true);
		}
		else if (Define.BITCOMPAREEQUAL(3u, __bSINo))
		{
			// Same blind thresholds as the branch above.
			if (__lSBlind >= 100000)
				SetSpineDelaerSkin("dealer_c", true);
			else if (__lSBlind >= 10000)
				SetSpineDelaerSkin("dealer_b", true);
			else
				SetSpineDelaerSkin("dealer_a", true);
		}
		else if (Define.BITGAMETOURNA(__bSINo)) // 2018-11-01 토너먼트의 경우 최종 테이블과 그 외의 테이블로 나눈다.
		{
			// Only isFinalTable decides the tournament skin; the blind is ignored.
			if (this.isFinalTable)
				SetSpineDelaerSkin("dealer_c", true);
			else
				SetSpineDelaerSkin("dealer_d", true);
		}
		else if (Define.BITGAMEKIND(16u, __bSINo))
			SetSpineDelaerSkin("dealer_d", true);
		else
			SetSpineDelaerSkin("dealer_a", true);
	}
	/// <summary>
	/// 2018-11-09
	/// 최종 테이블이면 불러주는 함수
	/// </summary>
	public void OnFinalTable()
	{
		// Changes the flat UISprite, not the Spine skin, and resizes it to the new sprite's pixel
		// size.
		_SpriteDealer.spriteName = "Ingame_dealer_big";
		_SpriteDealer.MakePixelPerfect();
	}
	/// <summary>
	/// 2018-11-09
	/// 이벤트 중이면 이벤트 딜러 이미지로 바꾸는 함수
	/// </summary>
	/// <param name="isEvent"></param>
	public void SetEvent(bool isEvent, int eventType = 0)
	{
		// Only event types 1 and 2 map to a sprite. Any other type leaves the name empty, and the
		// check below returns without touching the sprite.
		if (isEvent == false) return;

		string spriteName = "";
		if (1 == eventType) spriteName = "Ingame_dealer_halloween";
		else if (2 == eventType) spriteName = "Ingame_dealer_christmas";

		if (spriteName.CompareTo("") == 0) return;

		_SpriteDealer.spriteName = spriteName;
		_SpriteDealer.MakePixelPerfect();
	}

	public void OnOffActionEmoticonGuide(bool b)
	{
		if (null != _ActionEmoticonGuide)
			_ActionEmoticonGuide.SetActive(b);

		// Showing the guide moves the whole dealer hierarchy to FRONT_ACTION at panel depth 301;
		// hiding it returns to Game at depth 0.
		int Layer = b ? _LayerFrontAction : _LayerGame;
		Util.ChangeLayerAll(gameObject, Layer);

		if (null == _UIPanel)
			_UIPanel = gameObject.AddComponent<UIPanel>();
		_UIPanel.depth = b ? 301 : 0;

		// The guide needs a TweenAlpha on its root and a TweenPosition in its children. The moving
		// child is placed 86 units up before both tweens restart from the beginning.
		if (b && (null != _ActionEmoticonGuide))
		{
			TweenAlpha ta = _ActionEmoticonGuide.GetComponent<TweenAlpha>();
			ta.ResetToBeginning();

			TweenPosition tp = _ActionEmoticonGuide.GetComponentInChildren<TweenPosition>();
			tp.transform.localPosition = Vector3.up * 86f;
			tp.ResetToBeginning();
		}
	}

	public void OnClickDealer(GameObject obj)
	{
		GameSceneManager gsm = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();
		if (null != gsm)
		{
			// Acts only when the scene's CheckBackActionEmoticon allows it.
			if (gsm.CheckBackActionEmoticon())
			{
				uint index = gsm.GetCurActionIndex();

				Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK, 0, 0.0f);
				Debug.Log("index : " + index);

				int iUsnSender = GlobalData.g_iMyUserNo;
				int iUsnReceiver = -1;
				sbyte sSenderSeat = ClassSingleton<ObserverUserCommunication>.Instance.GetUserSeat(iUsnSender);		//	2019-01-09
				sbyte sReceiverSeat = ClassSingleton<ObserverUserCommunication>.Instance.GetUserSeat(iUsnReceiver);

				// Packet에 Seat를 따로 추가해서, 한번에 보냄;
				if (0 <= sSenderSeat)
				{
					var serverId = GameManager.Instance.ActiveServerID;

					SendPacketManager.Send_MPBT_DefineMsg(
						serverId
						, 1
						, sSenderSeat
						, sReceiverSeat
						, index);
				}
				// The local emoticon effect runs 0.1 seconds later whether or not a packet was
				// sent.
				UnityThread.WaitAction(0.1f, () =>
				{
					ClassSingleton<ObserverUserCommunication>.Instance.Execute_ActionEmoticonFromUsn(iUsnSender, iUsnReceiver, MPBT_DefinedMsg.Type.ACTION_EMOTICON, index);
				});

				// The dealer's lines are numbered from 0, so action index 1 gives case 0. Index 0
				// wraps to uint.MaxValue, which matches no case.
				ActionDealerEmoticion(index - 1);
			}
        }
	}

	/// <summary>
	/// Indexes 0 to 11 each pick a string-key family and a bubble lifetime in seconds (_fRatio).
	/// The numeric suffix comes from Random.Range(1, 4), which returns 1, 2 or 3. Any other index
	/// passes a null message and a lifetime of 0 to SetDealerMsg.
	/// </summary>
	public void ActionDealerEmoticion(uint index)
	{
		string _strMsg = null;
		// Delay before the bubble pops in; the lifetime counts from the moment the bubble is
		// created.
		float _fTime = 1.0f;
		float _fRatio = 0;
		switch (index)
		{
			case 0:
				_fRatio = 4.6f;
				_strMsg = StringPack.GetString(string.Format("STRING_DEALER_EMOTICON_COFFEE{0}", Random.Range(1, 4)));
				break;
			case 1:
				_fRatio = 4.6f;
				_strMsg = StringPack.GetString(string.Format("STRING_DEALER_EMOTICON_GUN{0}", Random.Range(1, 4)));
				break;
			case 2:
				_fRatio = 4.5f;
				_strMsg = StringPack.GetString(string.Format("STRING_DEALER_EMOTICON_FLOWER{0}", Random.Range(1, 4)));
				break;
			case 3:
				_fRatio = 4.6f;
				_strMsg = StringPack.GetString(string.Format("STRING_DEALER_EMOTICON_FIRE{0}", Random.Range(1, 4)));
				break;
			case 4:
				_fRatio = 4.4f;
				_strMsg = StringPack.GetString(string.Format("STRING_DEALER_EMOTICON_BEER{0}", Random.Range(1, 4)));
				break;
			case 5:
				_fRatio = 2.7f;
				_strMsg = StringPack.GetString(string.Format("STRING_DEALER_EMOTICON_KISS{0}", Random.Range(1, 4)));
				break;
			case 6:
				_fRatio = 2.7f;
				_strMsg = StringPack.GetString(string.Format("STRING_DEALER_EMOTICON_BOMB{0}", Random.Range(1, 4)));
				break;
			case 7:
				_fRatio = 4.6f;
				_strMsg = StringPack.GetString(string.Format("STRING_DEALER_EMOTICON_HAMMER{0}", Random.Range(1, 4)));
				break;
			case 8:
				_fRatio = 3.0f;
				_strMsg = StringPack.GetString(string.Format("STRING_DEALER_EMOTICON_CAKE{0}", Random.Range(1, 4)));
				break;
			case 9:
				_fRatio = 4.3f;
				_strMsg = StringPack.GetString(string.Format("STRING_DEALER_EMOTICON_DUNG{0}", Random.Range(1, 4)));
				break;
			case 10:
				_fRatio = 3.0f;
				_strMsg = StringPack.GetString(string.Format("STRING_DEALER_EMOTICON_CAT{0}", Random.Range(1, 4)));
				break;
			case 11:
				_fRatio = 3.6f;
				_strMsg = StringPack.GetString(string.Format("STRING_DEALER_EMOTICON_SNOW{0}", Random.Range(1, 4)));
				break;
		}

		SetDealerMsg(_strMsg, _fTime, _fRatio);
	}

	public Vector3 GetDealerPos()
	{
		return dirPos;
	}
	#region 연출 함수
	public void OnInitDealer()
	{
	}
	/// <summary>
	/// Waits 60 seconds, winks unless a dealer event is running, then restarts itself by name.
	/// Because it is started by name, StopCoroutine with the same string can stop the loop.
	/// </summary>
	IEnumerator IEDealerAnimationWink()
	{
		Debug.Log("BaseGame::IEDealerAnimationWink");
		yield return new WaitForSeconds(60f);

		if (!_isDealer_ing)
			SetAnimation(2, "DEALER_WINK", false);

		StartCoroutine("IEDealerAnimationWink");
	}
	
	/// <summary>
	/// Every branch uses the same string key. When the prize set is 1, the ticket name fills the
	/// first slot; otherwise the first-prize amount does. The total prize, nickname, rank and
	/// prize-winner count follow in both cases.
	/// </summary>
	public void DealerTouraInfo(byte _bGold, byte _bPrizeSet, long _lTotalPrize, long _l1stPrize, string _sTicketName, long _lTicketPrize, int _iPrizeUserCnt, int _iMyRank)
	{
		string strMsg = string.Empty;
		if (_bPrizeSet == 1)
		{//입상권
			if (_bGold == 1)
				strMsg = string.Format(StringPack.GetString("STRING_TOURNAMENT_IINTHEMONEY"), _sTicketName, GameManager.Instance.ToStringMoney(_lTotalPrize, Define.eMoneyType.MONEY_INGAME), GlobalData.g_strNickName, _iMyRank, _iPrizeUserCnt);
			else
				strMsg = string.Format(StringPack.GetString("STRING_TOURNAMENT_IINTHEMONEY"), _sTicketName, GameManager.Instance.ToStringMoney(_lTotalPrize, Define.eMoneyType.MONEY_INGAME), GlobalData.g_strNickName, _iMyRank, _iPrizeUserCnt);
		}
		else
		{
			if (_bGold == 1)
				strMsg = string.Format(StringPack.GetString("STRING_TOURNAMENT_IINTHEMONEY"), GameManager.Instance.ToStringMoney(_l1stPrize, Define.eMoneyType.MONEY_INGAME), GameManager.Instance.ToStringMoney(_lTotalPrize, Define.eMoneyType.MONEY_INGAME), GlobalData.g_strNickName, _iMyRank, _iPrizeUserCnt);
			else
				strMsg = string.Format(StringPack.GetString("STRING_TOURNAMENT_IINTHEMONEY"), GameManager.Instance.ToStringMoney(_l1stPrize, Define.eMoneyType.MONEY_INGAME), GameManager.Instance.ToStringMoney(_lTotalPrize, Define.eMoneyType.MONEY_INGAME), GlobalData.g_strNickName, _iMyRank, _iPrizeUserCnt);
		}
		SetDealerMsgTourna(strMsg);
	}
	

	/// <summary>
	/// The timeline runs in real time, so Time.timeScale does not affect it. The dummy info effect
	/// shows first, a random tip line follows 1.5 seconds later, the voice plays 0.5 seconds after
	/// that, and the flag is cleared 6.3 seconds later.
	/// </summary>
	IEnumerator IEDealerTipButton(long lBBlind)
	{
		GameSceneManager gsm = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();
		if (null == gsm)
			yield break;

		// The dummy user info is created only once and is reused afterwards.
		if(!AssignManager.Instance.CheckDummyUserInfo())
			AssignManager.Instance.InitDummyUserInfo(gsm.gameUI.GetAnchorTopLeft(), Vector3.down * 32f);
		
		/// TipInfo 보여주기(effect)
		if (gsm.gameUI.GetCurBaseGame().isGoldRoom)	{
			AssignManager.Instance.OpenDummyUserInfoEffectToString(lBBlind);
		}
		else {
			AssignManager.Instance.OpenDummyUserInfoEffectToString(lBBlind);
		}

		yield return new WaitForSecondsRealtime(1.5f);
		/// 대사
		string msg = string.Empty;
		// Random.Range(1, 203) returns 1 to 202, picking one of the numbered tip strings.
		int random = Random.Range(1, 203);
		msg = StringPack.GetString(string.Format("STRING_DEALER_TIP_IDX_{0}", random));
		// The bubble pops in after 1 second and is destroyed 6.5 seconds after creation.
		SetDealerMsg(msg, 1f, 6.5f);
		yield return new WaitForSecondsRealtime(0.5f);
		Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.DEALER_GREET5, 0, 0f);
		/// dealer 숨기기
		AssignManager.Instance.HideDummyUserInfo(false);
		yield return new WaitForSecondsRealtime(6.3f);
		_isDealerTip = false;

		// The curtain is turned on when the gold (gold room) or money balance is below the stored
		// blind, and off otherwise.
		if (gsm.gameUI.GetCurBaseGame().isGoldRoom)
		{
			if (GlobalData.lAccountGold >= Dealer._lBBlind)
				OnoffTipBtn(false);
			else
				OnoffTipBtn(true);
		}
		else
		{
			if (GlobalData.lAccountMoney >= Dealer._lBBlind)
				OnoffTipBtn(false);
			else
				OnoffTipBtn(true);
		}
	}

	private WaitForSecondsRealtime wDelay(float nTime)
	{
		return new WaitForSecondsRealtime(2f);
	}
	/// <summary>
	/// 개인정보 받은 후 호출
	/// </summary>
	public void SetDealerMsgTip(long lBBlind)
	{
		// Returns early when _refCommonMsg is unassigned, before the blind is stored or the
		// coroutine starts.
		if (_refCommonMsg == null)
		{
			Debug.LogError("_refCommonMsg link is null.");
			return;
		}
		Dealer._lBBlind = lBBlind;
		// The "thanks" animation plays only if the dealer is currently on "main" (see
		// SetOnceSpineDealerAnimation).
		SetOnceSpineDealerAnimation("thanks");
		StartCoroutine(IEDealerTipButton(Dealer._lBBlind));
	}

	/// <summary>
	/// 딜러 공용 스프라이트 출력
	/// </summary>
	public void SetDealerMsgCommon()
	{
		if (_refCommonMsg == null)
		{
			Debug.LogError("_refCommonMsg link is null.");
			return;
		}

		string msg = string.Empty;
		// Random.Range(0, 6) returns 0 to 5. Value 5 falls to default alongside 0, so the first
		// greeting is picked 2 times in 6.
		switch (UnityEngine.Random.Range(0, 6))
		{
			case 0:
			default:
				msg = string.Format(StringPack.GetString("STRING_DEALER_SOUND1"), GlobalData.g_strNickName);
				Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.DEALER_GREET1, 0, 0f);
				break;
			case 1:
				msg = string.Format(StringPack.GetString("STRING_DEALER_SOUND2"), GlobalData.g_strNickName);
				Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.DEALER_GREET7, 0, 0f);
				break;
			case 2:
				msg = string.Format(StringPack.GetString("STRING_DEALER_SOUND3"), GlobalData.g_strNickName);
				Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.DEALER_GREET3, 0, 0f);
				break;
			case 3:
				msg = string.Format(StringPack.GetString("STRING_DEALER_SOUND4"), GlobalData.g_strNickName);
				Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.DEALER_GREET4, 0, 0f);
				break;
			case 4:
				msg = string.Format(StringPack.GetString("STRING_DEALER_SOUND5"), GlobalData.g_strNickName);
				Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.DEALER_GREET6, 0, 0f);
				break;
		}

		// The voice has already played by this point, so an inactive dealer still speaks but shows
		// no bubble.
		if (!this.gameObject.activeInHierarchy)
			return;

		var chat = Instantiate(_refCommonMsg, transform);
		chat.transform.localScale = Vector3.one;
		chat.transform.localPosition = new Vector3(0f, -56f, 0f);
		chat.layer = (int)GlobalDefine.ELAYER.TIP;
		chat.GetComponent<ChatBubble>().SetChat(msg);

		// The bubble grows from zero scale after a 1-second delay and is destroyed 3 seconds after
		// creation.
		iTween.ScaleFrom(chat, iTween.Hash("x", 0, "y", 0, "delay", 1f, "time", 0.3f, "easeType", iTween.EaseType.easeOutBack));
		Destroy(chat, 3.0f);
	}

	/// <summary>
	/// Same bubble as SetDealerMsgCommon, with caller-supplied text and no voice.
	/// </summary>
	public void SetDealerMsgM(string msg)
	{
		if (!this.gameObject.activeInHierarchy)
			return;

		var chat = Instantiate(_refCommonMsg, transform);
		chat.transform.localScale = Vector3.one;
		chat.transform.localPosition = new Vector3(0f, -56f, 0f);
		chat.layer = (int)GlobalDefine.ELAYER.TIP;
		chat.GetComponent<ChatBubble>().SetChat(msg);

		iTween.ScaleFrom(chat, iTween.Hash("x", 0, "y", 0, "delay", 1f, "time", 0.3f, "easeType", iTween.EaseType.easeOutBack));
		Destroy(chat, 3.0f);
	}
	/// <summary>
	/// Left bubble at (-50, 138), built with NGUITools.AddChild; it pops in after 1 second and
	/// lasts 3 seconds.
	/// </summary>
	public void SetDealerMsgL(string msg)
	{
		if (!this.gameObject.activeInHierarchy)
			return;
		var chat = NGUITools.AddChild(this.gameObject, _refLMsg);
		chat.transform.localPosition = new Vector3(-50f, 138f, 0f);
		chat.layer = (int)GlobalDefine.ELAYER.TIP;
		chat.GetComponent<ChatBubble>().SetChat(msg);

		iTween.ScaleFrom(chat, iTween.Hash("x", 0, "y", 0, "delay", 1f, "time", 0.3f, "easeType", iTween.EaseType.easeOutBack));
		Destroy(chat, 3.0f);
	}
	/// <summary>
	/// Right-hand twin of SetDealerMsgL, but it pops in at once with no delay.
	/// </summary>
	public void SetDealerMsgR(string msg)
	{
		if (!this.gameObject.activeInHierarchy)
			return;
		var chat = NGUITools.AddChild(this.gameObject, _refRMsg);
		chat.transform.localPosition = new Vector3(50f, 138f, 0f);
		chat.layer = (int)GlobalDefine.ELAYER.TIP;
		chat.GetComponent<ChatBubble>().SetChat(msg);

		iTween.ScaleFrom(chat, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easeType", iTween.EaseType.easeOutBack));
		Destroy(chat, 3.0f);
	}

	/// <summary>
	/// These hold the current ordinary bubble and the current tournament bubble, so each kind can
	/// be replaced or checked.
	/// </summary>
	GameObject goChat;
	GameObject goChatTourna;
	/// <summary>
	/// 말풍선 체인지
	/// </summary>
	public void SetDealerMsg(string msg, float startTime, float endTime)
	{
		// While a tournament bubble exists, ordinary messages are dropped. After its 15-second
		// lifetime Unity's destroyed-object check makes the field compare equal to null, and
		// messages show again.
		if (null != goChatTourna)
			return;

		// Only one ordinary bubble is kept: the previous one is destroyed before the new one is
		// made.
		if (null != goChat)
			Destroy(goChat, 0.0f);

		goChat = Instantiate(_refTipMsg, transform);
		goChat.transform.localScale = Vector3.one;
		goChat.transform.localPosition = new Vector3(0f, -56f, 0f);
		goChat.layer = (int)GlobalDefine.ELAYER.HEART;
		goChat.GetComponent<ChatBubble>().SetChat(msg);

		// For example, startTime 1 and endTime 6.5 give a 0.3-second pop-in at 1 second and
		// removal at 6.5 seconds; an endTime below startTime removes the bubble before it appears.
		iTween.ScaleFrom(goChat, iTween.Hash("x", 0, "y", 0, "delay", startTime, "time", 0.3f, "easeType", iTween.EaseType.easeOutBack));
		Destroy(goChat, endTime);
	}

	/// <summary>
	/// Removes any ordinary bubble, then shows white text for 15 seconds. For that time it blocks
	/// SetDealerMsg.
	/// </summary>
	public void SetDealerMsgTourna(string msg)
	{
		if (null != goChat)
			Destroy(goChat, 0.0f);

		goChatTourna = Instantiate(_refTipMsg, transform);
		goChatTourna.transform.localScale = Vector3.one;
		goChatTourna.transform.localPosition = new Vector3(0f, -56f, 0f);
		goChatTourna.layer = (int)GlobalDefine.ELAYER.HEART;
		ChatBubble cb = goChatTourna.GetComponent<ChatBubble>();
		cb.SetChat(msg);
		cb._lblString.color = new Color(1f, 1f, 1f, 1f);

		iTween.ScaleFrom(goChatTourna, iTween.Hash("x", 0, "y", 0, "delay", 1f, "time", 0.3f, "easeType", iTween.EaseType.easeOutBack));
		Destroy(goChatTourna, 15.0f);
	}

	public void SetAnimation(int trackIndex, string animationName, bool loop)
	{
	}

	public void HandlerEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		_isDealer_ing = true;
	}

	public void DEvtDealerEnd()
	{
		_isDealer_ing = false;
	}

	public void DEvtDealerStart()
	{
	}

	public void OnoffTipBtn(bool b)
	{
		Debug.Log("OnoffTipBtn" + b);
		// The tip curtain object is the only thing this toggles.
		_refCurtain.SetActive(b);
    }
	/// <summary>
	/// 2018-11-26
	/// 스파인 딜러 스킨 변경 메서드
	/// </summary>
	public void SetSpineDelaerSkin(string skinName, bool loop, float timeScale = 1.0f)
	{
		// Restarts track 0 on "main" with the given loop flag and sets the speed before the skin
		// is swapped.
		_spineDealer.AnimationState.SetAnimation(0, "main", loop);
		_spineDealer.AnimationState.TimeScale = timeScale;
		_spineDealer.skeleton.SetSkin(skinName);
	}
	/// <summary>
	/// 2018-11-26
	/// 스파인 딜러 애니메이션을 교체할 수 있는 함수
	/// </summary>
	/// <param name="animationName"></param>
	/// <param name="loop"></param>
	/// <param name="timeScale"></param>
	public void SetSpineDealerAnimation(string animationName, bool loop, float timeScale = 1.0f)
	{
		// Does nothing if the requested animation is already current. Otherwise it clears the
		// state so the new animation starts from its first frame.
		if (_spineDealer.AnimationName != animationName)
		{
			_spineDealer.ClearState();
			_spineDealer.timeScale = timeScale;
			_spineDealer.loop = loop;
			_spineDealer.AnimationName = animationName;
		}
	}
	/// <summary>
	/// 2018-11-28
	/// 스파인 딜러 함수 뒤에 idle가 영구적으로 출력되는 함수
	/// </summary>
	public void SetOnceSpineDealerAnimation(string animationName, float timeScale = 1.0f)
	{
		// A one-shot is accepted only while the dealer is idling on "main", so one that is already
		// playing is never cut off.
		if (_spineDealer.AnimationName == "main")
		{
			if(animationName == "shy")
			{
				// Random.Range(1, 3) returns 1 or 2, picking one of the two voice lines.
				switch (UnityEngine.Random.Range(1, 3))
				{
					case 1:
						Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.DEALER_SHAME1, 0, 0.0f);
						break;
					case 2:
						Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.DEALER_SHAME2, 0, 0.0f);
						break;
				}
			}
			_spineDealer.ClearState();
			_spineDealer.timeScale = timeScale;
			_spineDealer.loop = false;
			_spineDealer.AnimationName = animationName;
			// "main" is queued to loop right after the one-shot ends; the Start hook then resets
			// timeScale to 1.
			_spineDealer.AnimationState.AddAnimation(0, "main", true, 0.0f);
		}
	}
	/// <summary>
	/// idle to light점
	/// </summary>
	public void SetSpineDealerIdle()
	{
		// Queues the looping "main" behind whatever is on track 0 instead of replacing it.
		_spineDealer.AnimationState.AddAnimation(0, "main", true, 0.0f);
		_spineDealer.timeScale = 1.0f;
	}
	public void OnClickSpineDealer(GameObject objGame)
	{
		// A click on the Spine dealer plays "shy" if it is idling.
		SetOnceSpineDealerAnimation("shy");
	}
	#endregion
}
