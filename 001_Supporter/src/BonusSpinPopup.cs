/*
 * Hosts the bonus-spin popup, links its main spin, mega spin, info and result parts back to
 * itself, and keeps the shared SpinState that they read and set. init() asks the server for user
 * info and, from the reply, shows a mega spin, a mega spin offer, or a normal or double-up main
 * spin. init(info) shows a finished result instead. Closing through ClosePopup is allowed only in
 * INIT or RESULT.
 */
using UnityEngine;

public class BonusSpinPopup : PopupBase
{
	#region Editor		
	[Header("Controll Obj")]
	public BonusSpin_AnimationController animationController;
	public BonusSpin mainSpin;
	public MegaSpin megaSpin;	
	public BonusSpin_InfoPanel bonusSpin_InfoPanel;
	public BonusSpinResult bonusSpin_resultInfo;
	
	public UIButton btn_Close;
	public bool isTest;
	#endregion

	#region Private Value	
	private bool isMegaSpin;
	private int curSpinGrade;
	#endregion

	#region Enum
	/// <summary>
	/// The spin parts move INIT to CLICKED on hover, to CLICKED_ACTION on release, and to RESULT
	/// when the result panel opens.
	/// </summary>
	public enum SpinState
	{
		NONE,
		INIT,
		CLICKED,
		CLICKED_ACTION,
		RESULT
	}

	/// <summary>
	/// Numbers match the SpinType sent in the spin request and read back from results.
	/// </summary>
	public enum SpinType
	{
		DOUBLEUP_SPIN = 0,
		NORMAL_SPIN = 1,
		MEGA_SPIN = 2
	}
	#endregion

	#region Event
	protected override void Start()
	{
        base.Start();
        // The trigger is added at runtime, and its press runs ClosePopup, which still checks the
        // state.
        UIEventTrigger btCloseEvent = btn_Close.gameObject.AddComponent<UIEventTrigger>();
		if(null != btCloseEvent)
        {
			EventDelegate.Add(btCloseEvent.onPress, ClosePopup);	
		}
	}

	public bool _isResultState = false;
	private void Awake()
	{
		SetControllObjects();
		SetSpinState(SpinState.NONE);		
	}
	
	public void SetControllObjects()
	{
		mainSpin.bonusSpinPopup = this;
		megaSpin.bonusSpinPopup = this;
		bonusSpin_InfoPanel.bonusSpinPopup = this;
		bonusSpin_resultInfo.bonusSpinPopup = this;
	}

	[SerializeField]
	private SpinState _SpinState = SpinState.NONE;

	public SpinState GetSpinState()
	{
		return _SpinState;
	}

	public void SetSpinState(SpinState state)
	{
		_SpinState = state;
	}

	#endregion

	
	public void init()
	{
		SetControllObjects();
		APIBonusSpin_UserInfoReq();

	}
	
	/// <summary>
	/// Shows a finished result with the static result layout. With null info, only the close button
	/// is hidden and the links are set.
	/// </summary>
	public void init(BonusSpin_ResultInfo info)
    {
		btn_Close.gameObject.SetActive(false);
		SetControllObjects();
		if(info != null)
		{
			SetResultSpin(info);
			SetResultPanel(info, true);
		} else {
			Debug.Log("info null");
		}

	}

	private void APIBonusSpin_UserInfoReq(bool isResult = false, int __winGradeIndex = 0)
	{
		APIBonusSpin_UserInfo_Req req = new APIBonusSpin_UserInfo_Req();
		req.USN = GlobalData.g_iMyUserNo;
		
		Singleton<APIManager>.Instance.SendAPI<APIBonusSpin_UserInfo_Res>(req, (__res) =>
		{
			switch(__res.ReturnCode)
			{
				// MegaSpinYN 1 opens the mega spin. Otherwise, a remaining time above 0 shows the
				// mega spin popup, and only with no remaining time does the main spin open, as
				// double-up from grade 6.
				case 0:

				if(__res.MegaSpinYN == 1)
					{
						SetMegaSpin(__res);
						SetSpinState(SpinState.INIT);
					}	else {

						if(__res.SpinRemainingTime > 0) {
							if(!isResult){
								animationController.Appear_MeagSpinPopup();
								megaSpin.SetMegaSpinPopupInfo(__res);
								SetSpinState(SpinState.INIT);
							}
						} else {
							if(!isResult){
								if(__res.SpinGrade < 6){
									SetSpin(__res);
								} else {
									SetDoubleUpSpin(__res);
								}
							}
							bonusSpin_InfoPanel.SetInfoPanel(isResult, __res);
						}
					}
					break;
				case 11:
					SetSpinState(SpinState.INIT);
					break;
				case 99:
					PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), __res.ReturnCode));
					SetSpinState(SpinState.INIT);
					break;
			}
		}, APIManager.eParamType.QueryString );

	}

	/// <summary>
	/// Unlike SetDoubleUpSpin, this also clears _isResultState.
	/// </summary>
	private void SetSpin(APIBonusSpin_UserInfo_Res res)
    {		
		isMegaSpin = false;
		_isResultState = false;
		animationController.skinChanger.Set_MainSpin();
		mainSpin.SetSpin(res);
		animationController.Appear_MainSpin();	
	}

	private void SetDoubleUpSpin(APIBonusSpin_UserInfo_Res res)
	{
		isMegaSpin = false;
		animationController.skinChanger.Set_DoubleUpSpin();
		mainSpin.SetSpin(res);
		animationController.Appear_MainSpin();		
	}
	
	private void SetMegaSpin(APIBonusSpin_UserInfo_Res res)
    {
		isMegaSpin = true;
		megaSpin.SetSpin(res);
		animationController.Change_MeagSpin();
    }

	/// <summary>
	/// Runs after a collect: the close button returns and user info is fetched again, and an open
	/// mega spin is returned first.
	/// </summary>
	public void SetMegaSpinPopup()
	{
		btn_Close.gameObject.SetActive(true);
		if(!isMegaSpin) {
			init();
		} else {
			animationController.Return_MegaSpin();
			init();
		}
	}
	
	private void SetResultSpin(BonusSpin_ResultInfo info)
	{
		// Grades of 6 and above use the double-up skin, the same threshold used for the user-info
		// reply.
		if(info.SpinType != (int)SpinType.MEGA_SPIN)
		{
			if(info.SpinGrade >= 6) {
				animationController.skinChanger.Set_DoubleUpSpin();
			}
			megaSpin.gameObject.SetActive(false);
			mainSpin.gameObject.SetActive(true);
			mainSpin.SetResultSpin(info.ItemList, info.ItemGrade);
		} else {
			megaSpin.gameObject.SetActive(true);
			megaSpin.UIState_MegaSpinOpen(true);
			mainSpin.gameObject.SetActive(false);
			megaSpin.SetResultSpin(info.ItemList, info.ItemGrade);
		}
	}

	public void SetResultPanel(BonusSpin_ResultInfo info, bool isResult = false)
	{
		SetSpinState(SpinState.RESULT);
		bonusSpin_resultInfo.SetResult(info, isResult);
	}

	/// <summary>
	/// NONE, CLICKED and CLICKED_ACTION ignore close requests, so the popup cannot close mid-spin.
	/// </summary>
	public override void ClosePopup()
	{
		if(_SpinState == SpinState.INIT || _SpinState == SpinState.RESULT)
		{
			base.ClosePopup();
		}
	}

    /// <summary>
    /// Empty overrides without base calls, so curtain clicks and the escape key do nothing here.
    /// </summary>
    public override void OnClickedCurtain()
    {
    }

    public override void RunEscapeKeyEvent()
    {
    }
}
