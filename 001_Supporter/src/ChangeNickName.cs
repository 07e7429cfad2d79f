/*
 * Lets the player change their screen name. On enable it puts the current nickname in the input
 * and asks the server what a change costs, then shows either the free label or the formatted chip
 * amount on the change button. OnClickOk runs local checks and sends a request only when all of
 * them pass. On success the reply stores the new name globally, raises the nickname-changed event
 * and closes the panel; on failure it maps the return code to a warning.
 */
using UnityEngine;
using SimpleJSON;

public class ChangeNickName : MonoBehaviour {

	public UILabel _lblCurrentNickName = null;
	public UIInput _inputNickName = null;
	public UILabel _lblWarnning = null;
	public UILabel _lblChangeBtn;

	private string _strNickName = string.Empty;

	void Start () {
	
	}

	void OnEnable()
	{
		_inputNickName.value = GlobalData.g_strNickName;
		_lblWarnning.text = "";

		string strData = string.Format("USN={0}" ,GlobalData.g_iMyUserNo);
		string strUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebreqAddressType_UserScreenNameChangeCheck, strData);
		DownManager.Add(EDownManagerType.API, strUrl, false, gameObject, "CBApiChangeNickNameCheck", "CBApiFailChangeNickNameCheck");
	}
	
	public void OnClickClose()
	{
		gameObject.SetActive(false);
	}

	public void OnClickOk()
	{
		string strNick = _inputNickName.value;
		// Set before any check so every local error below shows in red.
		_lblWarnning.color = Color.red;

		// The checks run in order and the first match wins; only the final branch sends a request.
		// Example: "Guest12" has 7 characters, which is inside the 4 to 10 range, so if the regex
		// checks let it through, the lowercase guest test rejects it.
		if (Singleton<RegexManager>.Instance.IsValidated_Special(strNick))
		{
			_lblWarnning.text = StringPack.GetString("STRING_SIGNIN_ERROR_30");
			return;
		}
		else if(strNick.Length < 4 || strNick.Length > 10)
		{
			_lblWarnning.text = string.Format(StringPack.GetString("STRING_SIGNIN_ERROR_31"), 4, 10);
		}
		else if(!Singleton<RegexManager>.Instance.IsExcludeSpecailNickName(strNick))
		{
			_lblWarnning.text = string.Format(StringPack.GetString("STRING_SIGNIN_ERROR_31"), 4, 10);
		}
		else if(strNick.ToLower().Contains("guest"))
		{
			_lblWarnning.text = StringPack.GetString("STRING_SIGNIN_NICKNAME_ERROR_4");
		}
		else if(strNick.ToLower().Equals(GlobalData.g_strID.ToLower()))
		{
			_lblWarnning.text = StringPack.GetString("STRING_SIGNIN_ERROR_28");
		}
		else
		{
			// Escaped only for the query string; the name stored after success is read again from
			// the input, so it stays unescaped.
			strNick = WWW.EscapeURL(strNick);
			string strData = string.Format("USN={0}&SiteKey={1}&ScreenName={2}", GlobalData.g_iMyUserNo, GlobalDefine.iSiteKey, strNick);
			string strUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebreqAddressType_UserScreenNameChangeSet, strData);

			DownManager.Add(EDownManagerType.API, strUrl, false, gameObject, "CBApiNickNameChange", "CBApiFailNickNameChange");
		}
	}

	void CBApiFailNickNameChange()
	{

	}

	void CBApiNickNameChange(CDownManagerItem item)
	{
		JSONNode data = JSON.Parse (item.objDownloaded as string);
		if (data == null)
			return;

		int returnCode = data["ReturnCode"].AsInt;
		if (returnCode == 0)
		{
			GlobalData.g_strNickName = _inputNickName.value;

			// Listeners are notified only after the global name is updated, so they read the new
			// value.
			EventManager.Instance.OnEvtPut(EParam.Evt_ChangeNickName , null);

			gameObject.SetActive(false);
		}
		else
		{
			_lblWarnning.color = Color.red;
			// Codes 11 and 12 share a message, as do 13 and 14, and 15 is the not-enough-chip
			// case. Any unlisted code is shown with its number through the common error string,
			// for example 99 formatted into STRING_COMMON_ERRORCODE.
			switch(returnCode)
			{
			case 11:
				_lblWarnning.text = StringPack.GetString("STRING_SIGNIN_NICKNAME_ERROR_1");
				break;
			case 12:
				_lblWarnning.text = StringPack.GetString("STRING_SIGNIN_NICKNAME_ERROR_1");
				break;
			case 13:
				_lblWarnning.text = StringPack.GetString("STRING_SIGNIN_NICKNAME_ERROR_2");
				break;
			case 14:
				_lblWarnning.text = StringPack.GetString("STRING_SIGNIN_NICKNAME_ERROR_2");
				break;
			case 15:
				_lblWarnning.text = StringPack.GetString("STRING_NOT_ENOUGH_CHIP");
				break;
			case 16:
				_lblWarnning.text = StringPack.GetString("STRING_SIGNIN_NICKNAME_ERROR_3");
				break;
			default:
				_lblWarnning.text = string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), returnCode);
				break;
			}
		}
	}
	
	void CBApiChangeNickNameCheck(CDownManagerItem item)
	{
		JSONNode data = JSON.Parse (item.objDownloaded as string);
		if (data == null)
			return;

		int returnCode = data["ReturnCode"].AsInt;
		if (returnCode == 0)
		{
			int iCount = data["ChangeCount"].AsInt;
			// ChangeChips is read with AsInt and then widened to long for ToStringMoney.
			long lChip = data["ChangeChips"].AsInt;

			// A cost of zero shows the free label instead of a money string.
			if (lChip == 0)
			{
				_lblChangeBtn.text = StringPack.GetString("STRING_POPUP_STORE_FREE");
			}
			else
			{
				_lblChangeBtn.text = GameManager.Instance.ToStringMoney(lChip , Define.eMoneyType.MONEY_DEFAULT , true , false , true);
			}
		}
	}

	void CBApiFailChangeNickNameCheck()
	{

	}
}
