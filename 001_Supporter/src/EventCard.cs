/*
 * Animates one event card. It starts invisible with a normal or special back, and SelectCard picks
 * a face and starts a chain of iTween completion callbacks. OnDownScale squashes the card to zero
 * width, then OnUpScale swaps in the sprite and grows it back, and OnCompleteScale in Select state
 * runs OnSelectEffect. That sets Result and bounce-scales the card, whose completion runs
 * OnUpScale again and then OnMove. OnCompleteMove in Result enlarges the sprite and shows the
 * border. A coroutine started in Start shakes the card at random intervals while it is in Waiting.
 */
using UnityEngine;
using System.Collections;

public class EventCard : MonoBehaviour {

	public enum State
	{
		Ready = 0,
		Distribute,
		Waiting,
		Select,
		Result,
	}

	private int _CardKind = 0;
	public UISprite _spr = null;
	public GameObject _objBorder = null;

	/// <summary>
	/// Each half of a flip takes 0.1 seconds, so a full turn takes 0.2 seconds.
	/// </summary>
	private readonly float TURN_CARD_TIME = 0.1f;
	private readonly float MOVE_CARD_TIME = 0.2f;

	State _eState = State.Ready;
	/// <summary>
	/// Sprite name that OnUpScale applies next; only the back setters apply it immediately.
	/// </summary>
	string _strCurrent = string.Empty;
	Transform _trMove = null;

	void Start () 
	{
		StartCoroutine("IEShake");
	}

	public void Init(Transform tr, byte bCardType)
	{
		transform.parent = tr;
		transform.localPosition = Vector3.zero;
		// A zero scale keeps the card invisible until a tween or OnMove sets its scale.
		transform.localScale = Vector3.zero;

		// Type 0 gives the normal back; any other value gives the special back.
		if (bCardType == (byte)0)
		{
			OnNormalCard();
		}
		else
		{
			OnSpecailCard();
		}

		SetState(State.Ready);
	}

	public void OnSpecailCard()
	{
		_strCurrent = "chr_event_card_back_p";
		_spr.spriteName = _strCurrent;
	}

	public void OnNormalCard()
	{
		_strCurrent = "chr_event_card_back";
		_spr.spriteName = _strCurrent;
	}

	public State GetState()
	{
		return _eState;
	}

	public void SetState(State state)
	{
		_eState = state;

		switch(_eState)
		{
		case State.Ready:
			// Ready restores the size, depth and border that the Select and Result paths change.
			_spr.SetDimensions(88, 120);
			_spr.depth = 50;
			_objBorder.SetActive(false);
			break;
		case State.Distribute:
		case State.Waiting:
		case State.Result:
			break;
		case State.Select:
			// Raises the depth above the value of 50 set by Ready, so the selected card draws over
			// the others.
			_spr.depth = 55;
			break;
		}
	}

	public void SelectCard(int iCardKind, Transform trMove)
	{
		_CardKind = iCardKind;
		_trMove = trMove;
		
		SetState(State.Select);
		
		OnCardKind(_CardKind);
	}

	public void OnCardKind(int iCardKind)
	{
		// Only kinds 0 to 3 pick a face; any other kind leaves _strCurrent unchanged, so the flip
		// shows the previous sprite again.
		switch (iCardKind)
		{
		case 0:
			_strCurrent = "chr_event_card_santa";
			break;
		case 1:
			_strCurrent = "chr_event_card_snow";
			break;
		case 2:
			_strCurrent = "chr_event_card_rudolph";
			break;
		case 3:
			_strCurrent = "chr_event_card_tree";
			break;
		}
		OnDownScale();
	}

	public void OnMove(Transform trans)
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.CARD_DEALING, 0);
		gameObject.transform.parent = trans;
		transform.localScale = Vector3.one;
		iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", 0, "time", MOVE_CARD_TIME, "islocal", true , "easeType", iTween.EaseType.linear, "oncomplete", "OnCompleteMove", "oncompletetarget", gameObject));
	}

	void OnCompleteMove()
	{
		switch(_eState)
		{
		case State.Ready:
		case State.Distribute:
		case State.Waiting:
		case State.Select:
			break;
		case State.Result:
			_spr.SetDimensions(128, 174);
			_objBorder.SetActive(true);
			break;
		}
	}

	void OnShake()
	{
		iTween.ShakePosition(gameObject, new Vector3(0.01f ,0.01f, 0), 1f);
	}

	void OnSelectEffect()
	{
		SetState(State.Result);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.2f , 1.2f , 1f), "time", 0.5f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "OnUpScale", "oncompletetarget", gameObject));
	}

	void OnDownScale()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.CARD_TURN , 0);
		// Shrinking x to zero lets OnUpScale swap the sprite while the card is edge-on.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0 , 1 , 1), "time", TURN_CARD_TIME, "easeType", iTween.EaseType.linear, "oncomplete", "OnUpScale", "oncompletetarget", gameObject));
	}

	void OnUpScale()
	{
		_spr.spriteName = _strCurrent;
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1 , 1), "time", TURN_CARD_TIME, "easeType", iTween.EaseType.linear, "oncomplete", "OnCompleteScale", "oncompletetarget", gameObject));
	}

	void OnCompleteScale()
	{
		// The state picks the next step: Select leads to the bounce effect, Result leads to the
		// move, and any other state ends the chain.
		if(State.Select == _eState)
		{
			OnSelectEffect();
		}
		else if(State.Result == _eState)
		{
			OnMove(_trMove);
		}
	}

	IEnumerator IEShake()
	{
		while(true)
		{
			if(State.Waiting == _eState)
			{
				OnShake();
			}

			// Waits 10 to 30 seconds between checks, so a card may sit in Waiting for up to 30
			// seconds before its first shake.
			yield return new WaitForSeconds(Random.Range(10f , 30f));
		}
	}
}
