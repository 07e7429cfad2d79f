using UnityEngine;

/// <summary>
/// A playing card on the table (board cards and the cards in front of a seat). It keeps its
/// number, face side, darkening and edge; moves place it at once (no tween), and its sprite
/// name comes from GameManager.GetCardFileName.
/// </summary>
public class Card : MonoBehaviour
{
	public enum CARD_TYPE
	{
		TABLE1,
		TABLE2,
		TABLE3,
		TABLE4,
		TABLE5,
		TABLE6,
		TABLE7,
		TABLE8,
		TABLE9,
		TABLE10,
		eCardType_User,
	}

	/// <summary>Back and front scales: a board card, and a board card of a run-it-twice table.</summary>
	static readonly Vector3 SCALE_TABLE = Vector3.one;
	static readonly Vector3 SCALE_RIT = new Vector3(0.8f, 0.8f, 1f);

	public UISprite		_sprCard;
	public GameObject	_goDark;
	public GameObject	_goEdge;

	public byte bCardNum = 0;

	private int			_iServerID = 0;
	private bool		_isFront = false;
	private Vector3		_vScale = Vector3.one;

	public int ServerID { get { return _iServerID; } }
	public bool isFront { get { return _isFront; } }

	/// <summary>
	/// Nothing reads a card's type back, so it is not kept.
	/// </summary>
	public void SetCardType(CARD_TYPE __eCardType)
	{
	}

	public void SetServerID(int __iServerID)
	{
		_iServerID = __iServerID;
	}

	public void SetDepth(int __iDepth)
	{
		if (_sprCard != null)
		{
			_sprCard.depth = __iDepth;
		}
	}

	/// <summary>
	/// Back to an unknown card, face down, plain, and shown.
	/// </summary>
	public void InitCard()
	{
		bCardNum = 0;
		_isFront = false;
		SetEdgeReset();
		gameObject.SetActive(true);
		UpdateSprite();
	}

	public void Hide()
	{
		SetEdgeReset();
		gameObject.SetActive(false);
	}

	public void SetFrontCard(byte __bCardNum)
	{
		bCardNum = __bCardNum;
		UpdateSprite();
	}

	/// <summary>
	/// Places the card at __trPos with its number and shows it face up.
	/// </summary>
	public void SettingCard(Transform __trPos, byte __bCardNum)
	{
		SetParentPosZero(__trPos);
		gameObject.SetActive(true);
		bCardNum = __bCardNum;
		TurnCard();
	}

	public void TurnCard()
	{
		_isFront = true;
		UpdateSprite();
	}

	public void FlopCardAnimation(float __fTime)
	{
		SetMoveZero(__fTime);
		TurnCard();
	}

	public void SetToMoveTurn(float __fTime, float __fDelay)
	{
		gameObject.SetActive(true);
		SetMoveZero(__fTime);
		TurnCard();
	}

	public void SetFoldCardAnimation(Vector3 __vTarget)
	{
		transform.localPosition = __vTarget;
		Hide();
	}

	public void SetParent(Transform __trParent)
	{
		transform.parent = __trParent;
	}

	public void SetParentPosZero(Transform __trParent)
	{
		SetParent(__trParent);
		transform.localPosition = Vector3.zero;
		transform.localScale = _vScale;
	}

	public void SetMoveZero(float __fTime)
	{
		transform.localPosition = Vector3.zero;
		transform.localScale = _vScale;
	}

	public void SetMoveZeroNotScale(float __fTime)
	{
		transform.localPosition = Vector3.zero;
	}

	public void IdentityQuaternion()
	{
		transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// The last card of a seven-card hand lies tilted.
	/// </summary>
	public void Curver(bool __isCurve)
	{
		transform.localRotation = __isCurve ? Quaternion.Euler(0f, 0f, -15f) : Quaternion.identity;
	}

	public void SetSize_Table()
	{
		_vScale = SCALE_TABLE;
		transform.localScale = _vScale;
	}

	public void SetSize_RIT()
	{
		_vScale = SCALE_RIT;
		transform.localScale = _vScale;
	}

	public void SetDark()
	{
		SetActive(_goDark, true);
	}

	public void SetEdge()
	{
		SetActive(_goEdge, true);
	}

	public void SetEdgeReset()
	{
		SetActive(_goDark, false);
		SetActive(_goEdge, false);
	}

	public void SetPixelPerfectCard()
	{
		if (_sprCard != null)
		{
			_sprCard.MakePixelPerfect();
		}
	}

	/// <summary>
	/// The table option changed: redraw with or without the four-colour deck.
	/// </summary>
	public void EventOption4ColorDeck()
	{
		UpdateSprite();
	}

	void UpdateSprite()
	{
		if (_sprCard == null)
		{
			return;
		}
		bool is4Color = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_4COLORDECK);
		_sprCard.spriteName = GameManager.Instance.GetCardFileName(_isFront ? bCardNum : 0, is4Color);
	}

	static void SetActive(GameObject __go, bool __isActive)
	{
		if (__go != null)
		{
			__go.SetActive(__isActive);
		}
	}
}
