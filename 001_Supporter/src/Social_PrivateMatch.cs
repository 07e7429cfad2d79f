/*
 * Drives the private-match screen: it fetches the player's daily limits, shows the buy-in amount,
 * and gates room creation and joining on those limits. Start wires the inputs and calls
 * DoApiDayLimit, whose response handler stores the limits, enables or disables both buttons, and
 * then calls LateStart to fill the buy-in label. Create and Join both send the same loss-limit
 * request, and CPApiErrBuyin_MoneyOver uses _isClickedCreateButton to decide which one continues.
 * A network-disconnect event repeats the limit request.
 */
using System;
using SimpleJSON;
using UnityEngine;

public class Social_PrivateMatch : MonoBehaviour, IEventProcess
{
	/// <summary>
	/// These defaults stay in use until a limit response arrives, and each successful response
	/// overwrites MIN and MAX.
	/// </summary>
	private long MIN_LIMIT_MONEY = 1000L;

	private long MAX_LIMIT_MONEY = 70000L;

	private long GLOW_MONEY = 1000000L;

	private long CUT_MONEY = 1000L;

	private long _lRealAccount;

	private long _lUserLimit;

	private bool _isClickedCreateButton;

	private string strTempSelection_money = "";

	private string strTempSelection_code = "";

	private bool _isFirstApiCheck;

	[Header("Create Room")]
	public UILabel _lblBuyinMoney;

	[Header("Join Room")]
	public UIInput_Event input_code;

	private UIInput _curSelection_code;

	public UIButton[] btn_Quick_code;

	[Header("Buttons")]
	public UIButton btn_create;

	public UIButton btn_join;

	private bool _isRetry;

	private void Start()
	{
		EventDelegate.Add(input_code.onChange, OnChange_inputCode);
		EventDelegate.Add(btn_create.onClick, OnClick_Create);
		EventDelegate.Add(btn_join.onClick, OnClick_Join);
		input_code.onSelect += OnSelect_code;
		_lblBuyinMoney.text = string.Empty;
		input_code.value = string.Empty;
		for (int i = 0; i < btn_Quick_code.Length; i++)
		{
			EventDelegate.Add(btn_Quick_code[i].onClick, OnClick_QuickButton_Code);
		}
		_isFirstApiCheck = false;
		DoApiDayLimit();
	}

	private void LateStart()
	{
		_lblBuyinMoney.text = (MAX_LIMIT_MONEY * FPDefine.MD_MULTIPLY_CHIPS).ToString();
		DoBuyInStringRefresh();
	}

	/// <summary>
	/// Keeps the room code to at most 5 characters by putting back the last accepted value. For
	/// example, typing a sixth digit after "12345" restores "12345". An empty value is ignored and
	/// leaves the stored copy unchanged.
	/// </summary>
	public void OnChange_inputCode()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		if (!(UIInput.selection == null))
		{
			string value = UIInput.selection.value;
			if (!(value == "") && value != null)
			{
				if (value.Length > 5)
				{
					_curSelection_code.value = strTempSelection_code;
				}
				else
				{
					strTempSelection_code = value;
				}
			}
		}
	}

	/// <summary>
	/// Expects the label to hold a plain digit string, which LateStart sets just before this call.
	/// Text that already has separators would not parse and would end up as "0". When the limit is
	/// below the minimum, the label switches to the player's own limit in red.
	/// </summary>
	private void DoBuyInStringRefresh()
	{
		if (_lUserLimit < MIN_LIMIT_MONEY)
		{
			_lblBuyinMoney.text = (_lUserLimit * FPDefine.MD_MULTIPLY_CHIPS).ToString();
			_lblBuyinMoney.color = Color.red;
		}
		else
		{
			_lblBuyinMoney.color = Color.white;
		}
		long result;
		if (long.TryParse(_lblBuyinMoney.text, out result))
		{
			// For example, 70000 becomes "70,000".
			_lblBuyinMoney.text = result.ToString("###,##0");
		}
		else
		{
			_lblBuyinMoney.text = "0";
		}
	}

	public void OnSelect_code(bool isSelected)
	{
		if (isSelected)
		{
			_curSelection_code = UIInput.selection;
		}
		else
		{
			_curSelection_code = null;
		}
	}

	/// <summary>
	/// Takes the third '_'-separated part of the pressed button's name and appends it to the code.
	/// A button named x_y_7 appends "7".
	/// </summary>
	public void OnClick_QuickButton_Code()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		string text = UIButton.current.name.Split('_')[2];
		UIInput uIInput = input_code;
		uIInput.value += text;
	}

	public void OnClick_Create()
	{
		PopupManager.Instance.AddLoading();
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		// _lUserLimit is reset to 0 while a limit request is pending, so a click before the
		// response arrives takes this branch.
		if (_lUserLimit < MIN_LIMIT_MONEY)
		{
			PopupManager.Instance.DeleteLoading();
			PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SYS_ENOUGH_MONEY"), delegate
			{
				PopupManager.Instance.CreatePopup<ShopPopup>(PopupManager.Popup_Type.SHOP_POPUP, PopupManager.Popup_ActionType.ScaleAction).NormalShop();
			});
			return;
		}
		_isClickedCreateButton = true;
		string param = $"usn={GlobalData.g_iMyUserNo}&loginToken={GlobalData.GetDBLoginInfo().szLoginToken}";
		string webUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_DailyLossLimit, param);
		DownManager.Add(EDownManagerType.API, webUrl, isRetryAgainShowPopup: false, base.gameObject, "CPApiErrBuyin_MoneyOver", "CBApiFailErrBuyin_MoneyOver");
	}

	/// <summary>
	/// Reads only the first entry of LOSS_LIMIT_REMAIN. The flow goes on to create or join only
	/// when proc_msg is "SUCCESS" and user_daily_limit_chips is positive.
	/// </summary>
	private void CPApiErrBuyin_MoneyOver(CDownManagerItem item)
	{
		JSONNode jSONNode = JSONNode.Parse(item.objDownloaded as string);
		if (jSONNode == null)
		{
			PopupManager.Instance.DeleteLoading();
			return;
		}
		JSONNode jSONNode2 = jSONNode["LOSS_LIMIT_REMAIN"];
		if (jSONNode2 == null)
		{
			return;
		}
		long num = (long)jSONNode2[0]["user_daily_limit_chips"].AsDouble;
		long num2 = (long)jSONNode2[0]["public_daily_limit_chips"].AsDouble;
		string text = jSONNode2[0]["proc_msg"];
		if (text.Equals("SUCCESS"))
		{
			if (num > 0)
			{
				if (_isClickedCreateButton)
				{
					DoCreatePrivateMatch();
				}
				else
				{
					DoJoinPrivateMatch();
				}
			}
			else
			{
				// The remaining amount is negated, formatted, and then prefixed with "-". For
				// example, -5000 is shown as "-" plus the formatted 5000.
				string msg = string.Format(StringPack.GetString("STRING_SYS_BUYIN_FAIL_FOR_MAX_TABLE"), "-" + GameManager.Instance.ToStringMoney(-num, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
				PopupManager.Instance.CreatePopup_Ok(msg, null);
			}
		}
	}

	private void CBApiFailErrBuyin_MoneyOver()
	{
		PopupManager.Instance.DeleteLoading();
	}

	private void DoCreatePrivateMatch()
	{
		// The lobby keeps the buy-in before the packet goes out, so the later room flow can read
		// it.
		LobbyManager.Instance._lFriendMatchBuyinMoney = _lUserLimit;
		SendPacketManager.Send_LMCS_CreateFreeRoomReq(_lUserLimit);
	}

	/// <summary>
	/// Rounds lMoney down to a multiple of lCutMoney. For example, with a step of 1000, 70500
	/// becomes 70 * 1000 = 70000. A value smaller than the step returns the step itself, so 500
	/// becomes 1000.
	/// </summary>
	private long CutMoney(long lCutMoney, long lMoney)
	{
		if (lCutMoney > lMoney)
		{
			return lCutMoney;
		}
		return lMoney / lCutMoney * lCutMoney;
	}

	public void OnClick_PasswordClear()
	{
		input_code.Set(string.Empty);
	}

	public void OnClick_Join()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		if (!string.IsNullOrEmpty(input_code.value))
		{
			_isClickedCreateButton = false;
			string param = $"usn={GlobalData.g_iMyUserNo}&loginToken={GlobalData.GetDBLoginInfo().szLoginToken}";
			string webUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_DailyLossLimit, param);
			DownManager.Add(EDownManagerType.API, webUrl, isRetryAgainShowPopup: false, base.gameObject, "CPApiErrBuyin_MoneyOver", "CBApiFailErrBuyin_MoneyOver");
		}
	}

	private void DoJoinPrivateMatch()
	{
		if (_lUserLimit < MIN_LIMIT_MONEY)
		{
			PopupManager.Instance.DeleteLoading();
			PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SYS_ENOUGH_MONEY"), delegate
			{
				PopupManager.Instance.CreatePopup<ShopPopup>(PopupManager.Popup_Type.SHOP_POPUP, PopupManager.Popup_ActionType.ScaleAction).NormalShop();
			});
		}
		else
		{
			LobbyManager.Instance._lFriendMatchBuyinMoney = _lUserLimit;
			// int.Parse accepts only a numeric code, and the 5-character cap keeps it within int
			// range.
			SendPacketManager.Send_LMCS_FreeRoomInfoReq(int.Parse(input_code.value));
		}
	}

	private void DoApiDayLimit()
	{
		// Zeroing the limit first makes Create and Join treat the player as below the minimum
		// until a response arrives.
		_lUserLimit = 0L;
		string param = $"USN={GlobalData.g_iMyUserNo}&loginToken={GlobalData.GetDBLoginInfo().szLoginToken}&SiteKey={GlobalDefine.iSiteKey}";
		string webUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_FreeDailyLossLimit, param);
		DownManager.Add(EDownManagerType.API, webUrl, null, isRetryAgainShowPopup: false, base.gameObject, "CBApiFreeDailyLossLimit", "CBApiFailFreeDailyLossLimit");
	}

	/// <summary>
	/// Retries once for the lifetime of the component, because _isRetry is never cleared. A second
	/// failure shows the defaults instead. With _lUserLimit at 0 and MIN at 1000, the label shows
	/// "0" in red.
	/// </summary>
	private void CBApiFailFreeDailyLossLimit()
	{
		if (!_isRetry)
		{
			_isRetry = true;
			DoApiDayLimit();
		}
		else
		{
			LateStart();
		}
	}

	private void CBApiFreeDailyLossLimit(CDownManagerItem json)
	{
		JSONNode jSONNode = JSONNode.Parse(json.objDownloaded as string);
		if (jSONNode != null)
		{
			jSONNode["ReturnCode"].AsInt.ToString();
			string value = jSONNode["AccountReal"].Value;
			string value2 = jSONNode["SitOpenMaxMoney"].Value;
			string value3 = jSONNode["ViewMinMoney"].Value;
			string value4 = jSONNode["ViewMaxMoney"].Value;
			LobbyManager.Instance._strSMSFriendMatch = jSONNode["SendMsg"].Value;
			// long.Parse throws if any of these fields is missing or not numeric.
			_lRealAccount = long.Parse(value);
			_lUserLimit = long.Parse(value2);
			MIN_LIMIT_MONEY = long.Parse(value3);
			MAX_LIMIT_MONEY = long.Parse(value4);
			if (MAX_LIMIT_MONEY != 0L)
			{
				MAX_LIMIT_MONEY = CutMoney(CUT_MONEY, MAX_LIMIT_MONEY);
			}
			bool flag = false;
			// Both buttons are disabled when the limit is below the minimum and also differs from
			// the real account balance.
			if (_lUserLimit < MIN_LIMIT_MONEY && _lRealAccount != _lUserLimit)
			{
				flag = true;
				// The warning appears only on the first successful check after Start. Refreshes
				// triggered by a disconnect do not repeat it.
				if (!_isFirstApiCheck)
				{
					PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SYS_DAY_LIMIT_PRIVATE"), null);
				}
			}
			btn_create.isEnabled = !flag;
			btn_join.isEnabled = !flag;
			_isFirstApiCheck = true;
			LateStart();
		}
	}

	public void OnEventProcess(EParam eventType, string strParam0 = null)
	{
		if (eventType == EParam.NET_DisConnect)
		{
			DoApiDayLimit();
		}
	}

	public Type GetDerivedClassType()
	{
		return typeof(Social_PrivateMatch);
	}

	private void OnEnable()
	{
		EventManager.Instance.RegistEvtObject(this);
	}

	private void OnDisable()
	{
		EventManager.Instance.DeleteEvtObject(this);
		// Removes any loading indicator left by a request still pending when the screen closes.
		PopupManager.Instance.DeleteLoading();
	}
}
