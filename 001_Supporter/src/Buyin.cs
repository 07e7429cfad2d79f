/*
 * Buy-in panel for a seat. SetBuyinData checks the account against the table minimum, stores seat,
 * step and bounds, and sets up the labels and a stepped slider. The slider and +/- buttons then
 * change the chosen amount. OnBuyin sends that amount in an account request, and OnClose sends a
 * zero-valued sit-down request; both hide the panel. SetBuyinData must run first, because every
 * handler reads the stored seat, step and bounds.
 */
using UnityEngine;

public class Buyin : MonoBehaviour 
{
	public GameObject _goMain;

	public UILabel _txtMoney;
	public UILabel _txtMin;
	public UILabel _txtMax;
	public UISlider _Slider;

	private long _lBetStep;
	private long _lMax;
	private long _lMin;

	private long _lBuyinMoney;
	private sbyte _cSeat;

	public long lBuyinMoney { get { return _lBuyinMoney; }}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void SetBuyinData(sbyte cSeat,
		long lStep,
		long lAccount, 
		long lDefault, 
		long lMin, 
		long lMax)
    {
		Debug.Log("SetBuyinData Seat:"+cSeat+" lAccount:"+lAccount+" lDefault:"+lDefault+" lMin:"+lMin+" lMax"+lMax);
		// When the account can't cover the minimum, an error popup shows and the same zero-valued
		// sit-down request as OnClose is sent. The panel stays hidden and the stored fields keep
		// their old values.
		if(lMin > lAccount)
		{
			PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("BUYIN_ERROR_1"),null,ResourceManager.PopupDepth.TOP);
			SendPacketManager.Send_MPCS_SitDownReq(GameManager.Instance.ActiveServerID,cSeat,0,0);
			return;
		}

		Show();

		_lBetStep = lStep;
		_cSeat = cSeat;
		
		_lMax = lMax;
		_lMin = lMin;
		

		// Only the upper bound is enforced here: a default of 5000 with lMax 2000 becomes 2000.
		if(lDefault > _lMax)
		{
			_lBuyinMoney = _lMax;
		}
		else
		{
			_lBuyinMoney = lDefault;
		}

		_txtMin.text = GameManager.Instance.ToStringMoney(_lMin,Define.eMoneyType.MONEY_DEFAULT,true,false,true);
		_txtMax.text = GameManager.Instance.ToStringMoney(_lMax,Define.eMoneyType.MONEY_DEFAULT,true,false,true);
		_txtMoney.text = GameManager.Instance.ToStringMoney(_lBuyinMoney,Define.eMoneyType.MONEY_DEFAULT,true,false,true);

		// Slider position as a fraction of the range. For example, lMin 100, lMax 1000 and
		// lDefault 400 give 300/900 ≈ 0.33. Equal bounds give 0/0 = NaN, which is reset to 0.
		float f = (float)(lDefault-lMin)/(float)(lMax-lMin);
		if(float.IsNaN(f))
		{
			f = 0;
		}
 
		// Rounds the notch count up so a partial last step still gets a notch: a range of 900 with
		// step 200 gives 4 + 1 = 5.
		int iTmp = (int)((lMax-lMin)/lStep);
		if((lMax-lMin)%lStep > 0)
			iTmp += 1;

		_Slider.numberOfSteps = iTmp;

		_Slider.value = f;
    }

	public void Show()
	{
		_goMain.SetActive(true);
	}

	public void Hide()
	{
		_goMain.SetActive(false);
	}

	public void OnSliderChangeValue()
	{
		long lTmpMoney = GameManager.Instance.GetStepSlider(_lMin,_lMax,_lBetStep,_Slider.value);
		
		Debug.Log("OnSliderChangeValue lMin:"+_lMin+" lMax:"+_lMax+" Step:"+ _lBetStep+" f:"+_Slider.value+" TmpMoney:"+lTmpMoney);

		_lBuyinMoney = lTmpMoney;

		_txtMoney.text = GameManager.Instance.ToStringMoney(_lBuyinMoney,Define.eMoneyType.MONEY_DEFAULT,true,false,true);
	}

	public void OnSubButton()
	{
		Debug.Log("SubButton");
		// One slider notch, e.g. 0.2 when numberOfSteps is 5.
		float f = 1f/_Slider.numberOfSteps;

		_Slider.value -= f;
	}

	public void OnAddButton()
	{
		Debug.Log("AddButton");
		float f = 1f/_Slider.numberOfSteps;

		_Slider.value += f;
	}

	public void OnBuyin()
	{
		Debug.Log("OnBuyin Money:" + _lBuyinMoney);

		SendPacketManager.Send_MPCS_AccountReq(GameManager.Instance.ActiveServerID,0,_lBuyinMoney);
		Hide();		
	}

	public void OnClose()
	{
		SendPacketManager.Send_MPCS_SitDownReq(GameManager.Instance.ActiveServerID,_cSeat,0,0);
		Hide();	
	}
}
