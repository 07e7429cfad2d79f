/*
 * Collects a numeric password of up to five keys from a keypad and, when Join is pressed, hands
 * the displayed text to a registered callback. Each enable or Clear empties the buffer and shows
 * "0".
 */
using System;
using System.Text;
using UnityEngine;


public class PasswordPad_Tourna : MonoBehaviour
{
	private const string				LABEL_VALUE = "0";
	private const int					MAX_PW_LENTH = 5;
	public UILabel						_lblOutPut;
	public KeyPad_Num					_KeyPad;

	private Action<string>			_cbResult;

	StringBuilder _sbPW = new StringBuilder();
	
	private void Start()
	{
		_KeyPad.SetClickCBMethod(CBKeyPadString);
	}

	void CBKeyPadString(string __strKey)
	{
		Debug.Log("CBKeyPadString Key:" + __strKey);
		// Keys after the fifth are ignored.
		if (_sbPW.Length >= MAX_PW_LENTH)
		{
			return;
		}

		_sbPW.Append(__strKey);
		_lblOutPut.text = _sbPW.ToString();
	}

	public void RegCBResultMethod(Action<string> __cb)
	{
		_cbResult = __cb;
	}

	private void OnEnable()
	{
		InitOutputLabel();
	}

	/// <summary>
	/// 참여 버튼 이벤트
	/// </summary>
	public void OnClick_Join()
	{
		// Sends the label text, so with no key pressed the callback receives "0".
		// RegCBResultMethod must have been called first.
		_cbResult(_lblOutPut.text);
	}

	/// <summary>
	/// 취소 버튼 이벤트
	/// </summary>
	public void OnClick_Cancel()
	{
		gameObject.SetActive(false);
		
	}

	/// <summary>
	/// 재입력 버튼 이벤트
	/// </summary>
	public void OnClick_Clear()
	{
		InitOutputLabel();
	}

	/// <summary>
	/// 출력 라벨을 초기화 시킨다
	/// </summary>
	private void InitOutputLabel()
	{
		_sbPW.Clear();
		_lblOutPut.text = LABEL_VALUE;
	}
}
