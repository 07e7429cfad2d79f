using UnityEngine;

/// <summary>
/// The free-chips ad popup. rewardAd runs when an ad was watched to the end: it tells the web
/// server (SetTpye 3, ad watched), which pays the reward, then the lobby's ad button gets the
/// new wait time and the popup closes.
/// </summary>
public class AdvertisingPopup : PopupBase
{
	// The play button: plays the ad; a view watched to the end comes back to rewardAd.
	public void OnClick_Play()
	{
		Singleton<AdvertisingManager>.Instance.playVungle(0);
	}

	public void rewardAd()
	{
		API_AdvertisingReq req = new API_AdvertisingReq();
		req.USN = GlobalData.g_iMyUserNo;
		req.SetTpye = 3;
#if UNITY_ANDROID
		req.Advertising = "AOS";
#else
		req.Advertising = "IOS";
#endif
		Singleton<APIManager>.Instance.SendAPI<API_AdvertisingRes>(req, (API_AdvertisingRes res) =>
		{
			res.PrintLog();
			if (res.Result == 0)
			{
				TopController tc = Object.FindObjectOfType<TopController>();
				if (tc != null)
				{
					tc.SetAdvertisingButton(res.RemainTime);
				}
			}
			ClosePopup();
		}, APIManager.eParamType.Segment);
	}
}
