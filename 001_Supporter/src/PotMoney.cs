/*
 * Shows a pot amount as a chip sprite and a formatted label, and hides the object when the amount
 * is zero or less. Tournament and hash_Low game kinds get tournament money formatting.
 * MoveLocalPosition slides the object linearly over 0.75 seconds.
 */
using UnityEngine;

public class PotMoney : MonoBehaviour
{
	protected int _iServerId = 0;
	protected readonly int MAX_CHIP_CNT = 12;


	/** Object */
	public GameObject _objMain = null;
	public UISprite _sprChip = null;
	public UILabel _lblMoney = null;
	

	/** Val */
	private long _lMoney = 0;
	
	/** getter/setter */
	public int ServerID{
		get{
			return _iServerId;
		}
		set{
			_iServerId = value;
		}
	}
	
	public long lMoney {
		get {
			return _lMoney;
		}
	}

	// Use this for initialization
	void Start()
	{

	}

	public void SetMoney(long __lMoney, int __bGameKind)
	{
		_lMoney = __lMoney;
		if (__lMoney > 0)
		{
			Show();
			Define.eMoneyType emType = Define.eMoneyType.MONEY_INGAME;
			if (Define.BITGAMETOURNA(__bGameKind) || Define.BITGAMEKIND((uint)Define.eGameKind.hash_Low, (uint)__bGameKind))
				emType = Define.eMoneyType.MONEY_TOURNA;

			_sprChip.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			_sprChip.spriteName = GetChipFileName(__lMoney);
			
			_lblMoney.text = GameManager.Instance.ToStringMoney(__lMoney, emType, true, false, true);	
		}
		else
			Hide();
	}

	public void MoveLocalPosition(Vector3 __vec)
	{
		iTween.MoveTo(gameObject, iTween.Hash("x", __vec.x, "y", __vec.y, "z", __vec.z,
								"time", 0.75f, "easeType", iTween.EaseType.linear, "isLocal", true));
	}


	/** Private Methods */
	void Show()
	{
		_objMain.SetActive(true);
	}

	void Hide()
	{
		_objMain.SetActive(false);
	}

	string GetChipFileName(long __lMoney)
	{
		string str_filename = "chip_0";
		long lTemp = 1;
		
		// Walks powers of ten with two chip names per decade: 1–4 gives chip_0, 5–9 chip_1, 10–49
		// chip_2 and 50–99 chip_3. The index wraps modulo 12, so 1,000,000 gives chip_0 again, and
		// values below 1 keep chip_0.
		for (int i = 0; i < (MAX_CHIP_CNT * 2); i += 2)
		{
			if (__lMoney < lTemp)
			{
				break;
			}
			str_filename = string.Format("chip_{0}", i%MAX_CHIP_CNT);
			if (__lMoney < (lTemp*5))
			{
				break;
			}   
			str_filename = string.Format("chip_{0}", (i+1)%MAX_CHIP_CNT);
			
			lTemp *= 10;
		}
		
		return str_filename;
	}
}
