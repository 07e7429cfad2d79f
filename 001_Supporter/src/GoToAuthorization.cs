/*
 * While enabled, routes the main button's click to a CALRIVIA authorization request on the
 * LoginProcess singleton; OnDisable removes the same handler, so a hidden page never triggers it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoToAuthorization : MonoBehaviour
{
	[SerializeField]
	public UIButton btn_Main;

	private void OnEnable()
	{
		EventDelegate.Add(btn_Main.onClick, new EventDelegate.Callback(OnGotoAutorlization));
	}

	private void OnDisable()
	{
		EventDelegate.Remove(btn_Main.onClick, new EventDelegate.Callback(OnGotoAutorlization));
	}

	private void Update()
	{
	}

	public void OnGotoAutorlization()
	{
		Debug.Log("OnGotoAutorlization");
		Singleton<LoginProcess>.Instance.OnAuthorization(LoginProcess.LoginReqType.CALRIVIA);
	}
}
