/*
 * Calls the lucky-box count endpoint for the local user through DownManager, which reports back by
 * invoking the callback named in the request on this GameObject. GetAPI_LuckyBoxEvent only decides
 * whether the promotion button is visible: it becomes active when ReturnCode is 0 and EventType
 * equals curEventType. GetAPI_MyLuckyBoxCount, reached from the button, reads four LuckyBox counts
 * into the labels. Failure responses hide the button and clear isLoading.
 */
using SimpleJSON;
using UnityEngine;

public class PromotionEventPopup : MonoBehaviour
{
	private bool isLoading;

	public GameObject _btnPromotionEvent;

	public UILabel[] _lblEventCount;

	/// <summary>
	/// Only a response whose EventType equals this value is treated as an active event.
	/// </summary>
	private int curEventType = 2;

	public void ShowPromotionPopup(int[] eventCounts)
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		// _lblEventCount needs at least as many labels as eventCounts has entries; the count
		// callback always passes four.
		for (int i = 0; i < eventCounts.Length; i++)
		{
			_lblEventCount[i].text = eventCounts[i].ToString();
		}
	}

	public void GetAPI_LuckyBoxEvent()
	{
		// Unlike GetAPI_MyLuckyBoxCount, this sets isLoading without checking it first.
		isLoading = true;
		string param = $"USN={GlobalData.g_iMyUserNo}";
		string webUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_api_LuckyBoxCount, param);
		// The callbacks are named by string, so renaming either method breaks the link without a
		// compile error.
		DownManager.Add(EDownManagerType.API, webUrl, null, false, base.gameObject, "CBisLuckyBoxEvent", "CBFail_CallAPI");
	}

	public void CBisLuckyBoxEvent(CDownManagerItem json)
	{
		string text = json.objDownloaded as string;
		Debug.Log($"CBMyLuckyBoxCount => {text}");
		isLoading = false;
		JSONNode jSONNode = JSONNode.Parse(text);
		if (jSONNode == null)
		{
			// An unparsable response returns here, leaving the button as it was.
			return;
		}
		if (jSONNode["ReturnCode"].AsInt == 0)
		{
			int asInt = jSONNode["EventType"].AsInt;
			if (curEventType == asInt)
			{
				_btnPromotionEvent.SetActive(value: true);
				isLoading = false;
			}
			else
			{
				CBFail_CallAPI();
			}
		}
		else
		{
			CBFail_CallAPI();
		}
	}

	public void GetAPI_MyLuckyBoxCount()
	{
		// isLoading blocks a second request while one is running, and every callback path clears
		// it.
		if (!isLoading)
		{
			isLoading = true;
			string param = $"USN={GlobalData.g_iMyUserNo}";
			string webUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_api_LuckyBoxCount, param);
			DownManager.Add(EDownManagerType.API, webUrl, null, false, base.gameObject, "CBMyLuckyBoxCount", "CBFail_CallAPI");
		}
	}

	private void CBMyLuckyBoxCount(CDownManagerItem json)
	{
		string text = json.objDownloaded as string;
		Debug.Log($"CBMyLuckyBoxCount => {text}");
		isLoading = false;
		JSONNode jSONNode = JSONNode.Parse(text);
		if (jSONNode != null)
		{
			if (jSONNode["ReturnCode"].AsInt == 0)
			{
				int asInt = jSONNode["EventType"].AsInt;
				int[] array = new int[4];
				for (int i = 0; i < array.Length; i++)
				{
					string format = "LuckyBox{0}";
					format = string.Format(format, i + 1);
					// Index i reads the key "LuckyBox{i+1}", so array[0] comes from LuckyBox1 and
					// array[3] from LuckyBox4.
					array[i] = jSONNode[format].AsInt;
				}
				if (asInt == curEventType)
				{
					ShowPromotionPopup(array);
					isLoading = false;
				}
				else
				{
					// A mismatched event type both hides the button and shows a "no event" toast.
					CBFail_CallAPI();
					Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("DAILYBONUS_NOEVENT"), ToastPopup.ePos.ePos_Center);
				}
			}
			else
			{
				CBFail_CallAPI();
			}
		}
	}

	private void CBFail_CallAPI()
	{
		isLoading = false;
		_btnPromotionEvent.SetActive(value: false);
	}

	public void OnClickButton()
	{
		GetAPI_MyLuckyBoxCount();
	}
}
