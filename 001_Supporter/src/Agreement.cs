/*
 * Keeps two consent toggles and an all-agree toggle in step, and unlocks the main button only when
 * all three are on. Confirming detaches its own handler and, after 0.1 s, asks LoginPopup to open
 * sign-up; the link buttons open the terms or privacy page for the current language.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Agreement : MonoBehaviour
{
	[SerializeField]
	public LoginPopup loginPopup;

	[SerializeField]
	public UIButton btn_Main;

	[SerializeField]
	public UIToggle toggle_Agree1;

	[SerializeField]
	public UIToggle toggle_Agree2;

	[SerializeField]
	public UIToggle toggle_All_agree;

	[SerializeField]
	public UIButton btn_termsofservice;

	[SerializeField]
	public UIButton btn_privacypolice;

	private void Start()
	{
		initValue();
		EventDelegate.Add(toggle_Agree1.onChange, new EventDelegate.Callback(onChange_Agree));
		EventDelegate.Add(toggle_Agree2.onChange, new EventDelegate.Callback(onChange_Agree));
		EventDelegate.Add(toggle_All_agree.onChange, new EventDelegate.Callback(onChange_AllAgree));
		EventDelegate.Add(btn_termsofservice.onClick, new EventDelegate.Callback(OnClick_Agree));
		EventDelegate.Add(btn_privacypolice.onClick, new EventDelegate.Callback(OnClick_Agree));
	}

	private void OnEnable()
	{
		Debug.Log("OnEnable : AgreeMent");
		// The handler is attached here and removed in OnDisable and OnAgreementConfirm, so it
		// exists only while this page is shown and fires at most once per showing.
		EventDelegate.Add(btn_Main.onClick, new EventDelegate.Callback(OnAgreementConfirm));
	}

	private void OnDisable()
	{
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(OnAgreementConfirm));
	}

	public void initValue()
	{
		toggle_Agree1.value = false;
		toggle_Agree2.value = false;
		toggle_All_agree.value = false;
	}

	/// <summary>
	/// Derives the all-agree toggle from the two individual ones. For example, Agree1 on and Agree2
	/// off turns it off, and Check_AllAgree then disables the main button.
	/// </summary>
	public void onChange_Agree()
	{
		if (toggle_Agree1.value && toggle_Agree2.value)
		{
			toggle_All_agree.value = true;
		}
		else
		{
			toggle_All_agree.value = false;
		}
		Check_AllAgree();
	}

	/// <summary>
	/// Pushes the all-agree state down to both individual toggles, then rechecks the main button.
	/// </summary>
	public void onChange_AllAgree()
	{
		if (toggle_All_agree.value)
		{
			toggle_Agree1.value = true;
			toggle_Agree2.value = true;
		}
		else
		{
			toggle_Agree1.value = false;
			toggle_Agree2.value = false;
		}
		Check_AllAgree();
	}

	public void OnClick_Agree()
	{
		string strURL = "";
		// The page to open is chosen by the clicked button's object name, so the privacy button's
		// name must contain "privacypolice"; any other caller opens the terms page.
		if (UIButton.current.name.Contains("privacypolice"))
		{
			if (GlobalDefine.eLanguage == GlobalDefine.eLanguageList.Korean)
			{
				strURL = "http://www.gamesite.example/kr/privacypolice.htm";
			}
			else
			{
				strURL = "http://www.gamesite.example/en/privacypolice.htm";
			}
			if (strURL != "")
			{
				Application.OpenURL(strURL);
			}
		}
		else
		{
			if (GlobalDefine.eLanguage == GlobalDefine.eLanguageList.Korean)
			{
				strURL = "http://www.gamesite.example/kr/termsofservice.htm";
			}
			else
			{
				strURL = "http://www.gamesite.example/en/termsofservice.htm";
			}
			if (strURL != "")
			{
				Application.OpenURL(strURL);
			}
		}
	}

	public void Check_AllAgree()
	{
		if (toggle_Agree1.value && toggle_Agree2.value && toggle_All_agree.value)
		{
			btn_Main.GetComponent<BoxCollider>().enabled = true;
			btn_Main.SetState(UIButtonColor.State.Normal, false);
			btn_Main.isEnabled = true;
		}
		else
		{
			btn_Main.GetComponent<BoxCollider>().enabled = false;
			btn_Main.SetState(UIButtonColor.State.Disabled, false);
			btn_Main.isEnabled = false;
		}
	}

	private void Update()
	{
	}

	public void OnAgreementConfirm()
	{
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(OnAgreementConfirm));
		StartCoroutine("Scheduler_Delay");
	}

	private IEnumerator Scheduler_Delay()
	{
		yield return new WaitForSeconds(0.1f);
		loginPopup.OpenSignIn();
	}
}
