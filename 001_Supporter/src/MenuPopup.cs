/*
 * A slide-in game menu panel that shows chip and diamond totals and routes menu buttons to other
 * popups, the store or leaving the table. SetActive tweens the panel in to local x 0 or out to x
 * -470; hiding finishes by deactivating the object from the tween's completion callback. The
 * sit-out reservation label and button are kept in step with PopupManager's flags whenever the
 * panel starts or is re-enabled. OnEventProcess refreshes the chip total when money changes.
 */
using UnityEngine;

public class MenuPopup : EventBase
{
    public UILabel lblSitOutResv;
	public UILabel _lblChips;
	public UILabel _lblDiamond;
	public GameObject _objDayLimit;

	public override System.Type GetDerivedClassType()
	{
		return typeof(MenuPopup);
	}
    
    private void Awake()
    {
        // The day-limit object is visible only while the global flag is true.
        _objDayLimit.SetActive (GlobalDefine.isReview);
    }
        
    private void Start()
    {
        evtSitOutResv();
    }
        
    private void OnEnable()
    {
        evtSitOutResv();

        _lblChips.text = "0";
        // Shows account and play money summed as one chip total.
        Update_Money(GlobalData.lAccountMoney + GlobalData.lPlayMoney);
        Update_Diamond(GlobalData.g_iDiamond);
    }
        
    private void Update()
    {
            
    }
    
    public void ActivePopup()
    {
        gameObject.SetActive(true);

        SetActive(true);
    }  

    public void SetActive(bool bActive)
    {
        if (bActive == true)
        {
            gameObject.SetActive(true);

            // Moving in needs no completion callback because the object is already active.
            iTween.MoveTo(gameObject, iTween.Hash("x", 0, "time", 0.5f, "isLocal", true, "easeType", iTween.EaseType.easeOutExpo));
        }
        else
        {
            // After the 0.5s slide, iTween calls ActionComplete_SendPopUp by name with this
            // gameObject, so renaming that method stops the panel from deactivating.
            iTween.MoveTo(gameObject, iTween.Hash("x", -470, "time", 0.5f, "isLocal", true, "oncompletetarget", gameObject, "oncompleteparams", gameObject, "oncomplete", "ActionComplete_SendPopUp", "easeType", iTween.EaseType.easeOutExpo));
        }
    }

    void ActionComplete_SendPopUp(GameObject obj)
    {
        obj.SetActive(false);
    }

    public void OnClickClose()
    {
        SetActive(false);
    }

    public void OnClick_Exit()
    {
        SetActive (false);

        //LS_Table scene 일때만
        GameSceneManager gameManager = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();
        // GetComponent gives null when the open scene has no GameSceneManager, so exiting only
        // hides the menu there.
        if (gameManager != null)
        {
            GameManager.Instance.isOnChangeTable = false;
            gameManager.OnBackButton();
        }
    }

    // 시트아웃 예약
    public void OnClick_SitOutResv()
    {
        // Each click asks for the opposite of the current reservation. The label is switched
        // straight away, but isEvtSitout itself is not changed here; the new state only goes to
        // the GameManager callback.
        bool sitOutState = !PopupManager.Instance.isEvtSitout;
        if (PopupManager.Instance.isEvtSitout)
        {
            lblSitOutResv.text = StringPack.GetString("MENUPOPUP_SITOUTRESV");
            sitOutState = false;
        }
        else
        {
            lblSitOutResv.text = StringPack.GetString("MENUPOPUP_SITOUTRESVCANCLE");
            sitOutState = true;
        }
            
        GameManager.Instance._callback_evtSitOut(sitOutState);
    }

    //시트아웃 예약 활성화 비활성화
    public void evtSitOutResv()
    {
        // Button state is applied first, then the label text is chosen from the current
        // reservation flag.
        evtSitOutResvBtnEnable(PopupManager.Instance.SitOutButtonEnable);

        if (PopupManager.Instance.isEvtSitout)
        {
            lblSitOutResv.text = StringPack.GetString("MENUPOPUP_SITOUTRESVCANCLE");
        }
        else
        {
            lblSitOutResv.text = StringPack.GetString("MENUPOPUP_SITOUTRESV");
        }
    }

    //시트아웃 예약 활성화 비활성화
    public void evtSitOutResvBtnEnable(bool isActive)
    {
        Debug.Log("[SanLog:g] evtSitOutResvBtnEnable "+isActive);

        //버튼
        UIButton btn = lblSitOutResv.transform.parent.gameObject.GetComponent<UIButton>();

        if (isActive == true)
        {
            if (btn != null)
            {
                btn.isEnabled = true;
                // Enabled shows white text with a blue outline; disabled shows grey text with a
                // black outline.
                lblSitOutResv.color = new Color32(255, 255, 255, 255);
                lblSitOutResv.effectColor = new Color32(34, 94, 174, 178);
            }
        }
        else
        {
            if (btn != null)
            {
                btn.isEnabled = false;
                lblSitOutResv.color = new Color32(75, 75, 75, 255);
                lblSitOutResv.effectColor = new Color32(0, 0, 0, 178);
            }
        }
    }

    //도움말
    public void OnClick_Tutorial()
    {
        SetActive (false);

		PopupManager.Instance.CreatePopup<TutorialPopup> (PopupManager.Popup_Type.TUTORIAL_POPUP, PopupManager.Popup_ActionType.ScaleAction).initWithMode (TutorialPopup.MODE.HOLDEM);
    }

    public void OnClick_Option()
    {
        SetActive (false);
        // Any open profile popup is closed before the options popup is created.
        var openPopup = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.PROFILE_POPUP);
        if (openPopup != null)
        {
            openPopup.ClosePopup();
        }

        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.OPTION_POPUP, PopupManager.Popup_ActionType.ScaleAction);
    }

    public void OnClick_Store()
    {
        SetActive (false);

        //팝업으로 보여주기
        PopupManager.Instance.ShowStore();
    }

    public void OnClick_LimitChips()
    {
        SetActive(false);
    }
        
    public void Update_Money(long lMoney)
    {
        if (_lblChips == null)
            return;
        
        _lblChips.text = GameManager.Instance.ToStringMoney(lMoney, Define.eMoneyType.MONEY_DEFAULT, true, true, true);

		Debug.Log ("MoneyCheck" + _lblChips.text);
    }
		
	public void Update_Diamond(int iDiaCnt)
	{
		if(_lblDiamond == null)
			return;
	
		// N0 adds group separators with no decimals, e.g. 1234567 becomes "1,234,567" under a
		// comma-grouping culture.
		_lblDiamond.text = string.Format ("{0:N0}", iDiaCnt);
	}

	public override void OnEventProcess( EParam eventType , string strParam0 = null )
	{
		// Only UPDATE_MONEY is handled; any other event type is ignored.
		switch( eventType ) {
		case EParam.UPDATE_MONEY :
			{
				Update_Money(GlobalData.lAccountMoney + GlobalData.lPlayMoney);
			}
			break;		
		}

	}
}
