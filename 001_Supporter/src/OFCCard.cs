/*
 * Drives one card sprite on a board: it can be given a value, tweened to a spot, flipped in two
 * scale steps, renamed from its suit and number, and dragged onto another card to move or swap
 * values. Drags go through CursorDragItem and are refused while IsLock is set. After a drop, the
 * object set by SetEvtObject gets EvtCard_MovePos through SendMessage, and in a swap the other
 * card also sends EvtCard_ReturnPos. Tweens are added as components and removed by their own
 * finish callbacks.
 */
using UnityEngine;

public class OFCCard : MonoBehaviour {

	protected int _iServerId = 0;	// 현재는 OFC에서만 사용되고 <<순서대로>> 지급되기 때문에 ServerID를 계산할 방법이 없음.
	public UISprite _sprCard;
	public byte _bCardNum = 0;

	private const float _fTurnTime = 0.3f;
	private string _strFrontFileName = string.Empty;
	private bool _isAutoTurn = false;

	private byte _bTargetPos = 0;
	public byte bTargetPos { get { return _bTargetPos; } set { _bTargetPos = value; } }
    private byte _bBoardPos = 0;
    public byte bBoardPos { get { return _bBoardPos; } set { _bBoardPos = value; } }
	
	public int ServerID 	{get{return _iServerId;} set{_iServerId = value;}}
	public string strFrontFileName 	{get{return _strFrontFileName;}}

	[SerializeField] private bool _isLock;

    public bool IsLock
    {
        get { return _isLock; }
        set { _isLock = value; }
    }

	GameObject _objEvtObject;

    // For OFC
    #region COMMON
	public void Awake()
	{
	    _sprCard.enabled = false;
	}

	/// <summary>
	/// Clears the face and locks the card, so it ignores drags until IsLock is turned off.
	/// </summary>
	public void Init()
	{
		_sprCard.enabled = false;
		_bCardNum = 0;
		_bTargetPos = 0;
		IsLock = true;		
		_strFrontFileName = string.Empty;
	}

	public void SetEvtObject(GameObject obj)
	{
		_objEvtObject = obj;
	}

	public void ReturnPos()
	{
		if(null != _objEvtObject)
		{
			Debug.Log("ReturnPos");
			_objEvtObject.SendMessage("EvtCard_ReturnPos", this, SendMessageOptions.DontRequireReceiver);
		}
	}
    #endregion

    #region COMMON(ForAnim)
    public void SetCard(int nCard)
    {
        SetFrontCard(nCard);
        _sprCard.enabled = true;
        _sprCard.spriteName = strFrontFileName;
    }

	public void SetFrontCard(int nCard)
	{
		_bCardNum = (byte)nCard;

		// A value of 0 means no card, so the sprite name is emptied. A value of 128 takes the back
		// image, and any other value takes the face image from GameManager.
		if(nCard == 0)
		{
			_strFrontFileName = string.Empty;
			return;
		}

		if(nCard == 128)
			_strFrontFileName = GameManager.Instance.strCardBackFileName;
		else
			_strFrontFileName = GameManager.Instance.GetCardFileName(_bCardNum, false);
	}

	public void Move(Vector3 vec, bool isAutoTurn = false)
	{
		_sprCard.enabled = true;
		_isAutoTurn = isAutoTurn;

	    // When this tween ends, DeleteTweenPosition removes it and, if isAutoTurn was passed,
	    // starts the flip.
	    TweenPosition tp = gameObject.AddComponent<TweenPosition>();
	    tp.from = transform.localPosition;
        tp.duration = _fTurnTime;        
	    tp.to = vec;
	    tp.eventReceiver = gameObject;
	    tp.callWhenFinished = "DeleteTweenPosition";
        
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.CARD_DEALING, ServerID, 0);
	}

    private void DeleteTweenPosition()
	{
        Destroy(gameObject.GetComponent<TweenPosition>());

        if(_isAutoTurn)
            TurnCard();
	}

	public void TurnCard()
	{
		_sprCard.enabled = true;
		// The first half of the flip squeezes the width to zero over 0.15 seconds.
		// OnCompleteShrinkup then swaps in the face sprite and widens it back, so the whole flip
		// takes 0.3 seconds.
		TweenScale ts1	= _sprCard.gameObject.AddComponent<TweenScale>();
		ts1.from		= new Vector3(1.0f, 1.0f, 1.0f);
		ts1.to			= new Vector3(0.0f, 1.0f, 1.0f);
		ts1.duration	= 0.15f;
		ts1.eventReceiver	= gameObject;
		ts1.callWhenFinished = "OnCompleteShrinkup";		
	}

    public void OnCompleteShrinkup()
    {
        Destroy(_sprCard.gameObject.GetComponent<TweenScale>());

		_sprCard.spriteName = _strFrontFileName;
        
        TweenScale ts2	= _sprCard.gameObject.AddComponent<TweenScale>();
		ts2.from		= new Vector3(0.0f, 1.0f, 1.0f);
		ts2.to			= new Vector3(1.0f, 1.0f, 1.0f);
		ts2.duration	= 0.15f;
		ts2.eventReceiver	= gameObject;
		ts2.callWhenFinished = "DeleteTweenScale";
    }

    private void DeleteTweenScale()
    {
		Destroy(_sprCard.gameObject.GetComponent<TweenScale>());
    }
    #endregion

    #region For CHANCE
    public void ChangeObjectNameNumber()
	{
		string strObjectName = string.Empty;

		int nSuit = CardDefine.CX_CARD_SUIT(_bCardNum);
		int iNum = CardDefine.CX_CARD_NUMBER(_bCardNum);
		// A number of 0 counts as 13, which gives index 0. With number 1 and suit 1 the name is
		// item_1203. The GOLD variant below writes the same two parts in the other order,
		// item_0312.
		if(iNum == 0)
			iNum = 13;

		int iIndex = 13 - iNum;
		int iPtIndex = 4 - nSuit;
		strObjectName = string.Format("item_{0:00}{1:00}", iIndex, iPtIndex);

		gameObject.name = strObjectName;
	}
    #endregion

	#region For GOLD
	public void ChangeObjectNamePattern()
	{
		string strObjectName = string.Empty;

		int nSuit = CardDefine.CX_CARD_SUIT(_bCardNum);
		int iNum = CardDefine.CX_CARD_NUMBER(_bCardNum);
		if(iNum == 0)
			iNum = 13;

		int iIndex = 13 - iNum;
		int iPtIndex = 4 - nSuit;
		strObjectName = string.Format("item_{0:00}{1:00}", iPtIndex, iIndex);

		gameObject.name = strObjectName;
	}
	#endregion



	#region For DRAG EVENT
	void OnPress(bool isDown)
	{
		Debug.Log("OnPress IsLock:" + IsLock.ToString() + "isDown:" + isDown.ToString() + " name:" + gameObject.name);
		if (IsLock) return;

		if(isDown)
		{				
			// While the card is pressed, its sprite is hidden and the card is handed to
			// CursorDragItem. On release, the value is read back from CursorDragItem and shown
			// again.
			_sprCard.enabled = false;
			Debug.Log("OFCCard::OnPress name:" + gameObject.name + " _bBoardPos:" + _bBoardPos);
			CursorDragItem.Instance.Set(this);
		}
		else
		{
			byte nNum = CursorDragItem.Instance.GetCardNum();
			SetCard(nNum);
			CursorDragItem.Instance.Clear();
		}
	}

	void OnDrop(GameObject go)
	{
		Debug.Log("OnDrop this.Name:" + gameObject.name + " targetName:" + go.name + " _bCardNum:" + _bCardNum);

		if (IsLock) return; // 선택된Card가 Lock이면 Drop되지 않음	

		OFCCard card = go.GetComponent<OFCCard>();
		if(null != card)
		{
			// go is the card dropped onto this one. If this slot holds a card, the two values swap
			// and the source is told to return. Otherwise the source is emptied and its value
			// moves here.
			byte nCard = (card)._bCardNum;
			Debug.Log("OnDrop bCardNum:" + nCard);

			if (nCard == 0 || card.IsLock) return;	// drop하는 OFCCard에 Card정보가 없거나 Lock이면 Drop되지 않음	
			if(_bCardNum > 0)
			{
				card.SetCard(_bCardNum);
				SetCard(nCard);
				card.ReturnPos();
			}
			else
			{
				card.SetCard(0);
				SetCard(nCard);
			}

			if(null != _objEvtObject)
			{
				Debug.Log("EvtCard_MovePos");
				_objEvtObject.SendMessage("EvtCard_MovePos", this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}	
	#endregion
}
