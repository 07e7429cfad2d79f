/*
 * Shows an event banner image in a popup and handles its buttons. OnCreate stores the event
 * number, image URL, type and content URL, then starts a coroutine. The coroutine takes the image
 * from the local texture cache or downloads it and caches it. The close, one-day-close, open-web
 * and click handlers all act on the stored values.
 */
using UnityEngine;
using System.Collections;

public class OpenBannerPopup : PopupBase, IPopupOption_CloseOnCurtainClick {
	public UITexture _texImg;
	
	private string _strImgUrl = string.Empty;
	private string _strContent = string.Empty;
	
	private int _iEventNo;
	private int _iType;

	// Use this for initialization;
	protected override void Start () {
		base.Start();

		// Close handlers are attached at runtime to children found at fixed hierarchy paths, and
		// they fire on press.
		UIEventTrigger eventButtonListener = transform.Find("PopupContainer/sprBottomBG/btnClose").gameObject.AddComponent<UIEventTrigger>();
		if(eventButtonListener != null){
			EventDelegate.Add(eventButtonListener.onPress, () => OnClose());
		}

		eventButtonListener = transform.Find("PopupContainer/sprBottomBG/btnOneDayClose").gameObject.AddComponent<UIEventTrigger>();
		if(eventButtonListener != null){
			EventDelegate.Add(eventButtonListener.onPress, () => OnOnDayClose());
		}
	}

	public void OnCreate(int No, string img, int iType, string url, bool isBanner = false){
		_iEventNo = No;
		_strImgUrl = img;
		_iType = iType;
		_strContent = url;
		// The coroutine is started by name, so the method must keep the name
		// IEEventImgWebDownload.
		StartCoroutine("IEEventImgWebDownload");
	}

	IEnumerator IEEventImgWebDownload()
	{
		
		bool bLocalCheck;
		Texture2D tex = Singleton<LocalCacheTexture>.Instance.Read(_strImgUrl, out bLocalCheck);
		// The cached texture is used only when the cache reports a local hit; otherwise the image
		// is downloaded.
		if(tex != null && bLocalCheck){
			_texImg.mainTexture = tex;
		}
		else{

			WWW www = new WWW(_strImgUrl);
			
			yield return www;
			
			if( www.error != null && www.error.Length > 0 ){
				Debug.LogError("Error OpenBannerPopup::IEEventImgWebDownload Msg:" + www.error + " url:" + _strImgUrl);
			}
			else{
				bool bFailed = false;
				try{
					_texImg.mainTexture = www.texture;
				}
				catch(System.Exception e){
					Debug.Log("OpenBannerPopup::IEEventImgWebDownload Error :"+e);
					bFailed = true;
				}
				finally{
					// The texture is written to the cache only if assigning it did not throw.
					if(!bFailed){
						Singleton<LocalCacheTexture>.Instance.Write(_strImgUrl, www.texture);
					}
				}
			}
			www.Dispose();
		}
	}


	public void OnClose(){
		ClosePopup();
	}

	public void OnOnDayClose(){
		// Stores only the day of the month, for example 7 on the seventh, under a key built from
		// the event number.
		int iToday = System.DateTime.Today.Day;
		PlayerPrefs.SetInt(string.Format("OpenBannerPopup_{0}", _iEventNo), iToday);
		OnClose();
	}

	// 버튼이미지 누르면 이동.
	public void OnOpenWeb(){
		Application.OpenURL(_strContent);
	}

	//백판이미지 누르면.
	public void OnClickEvent(){
		// The popup closes before the link is processed, and the info is built with 0 as its final
		// argument.
		ClosePopup();
		Debug.Log("OpenBannerPopup::OnClickEvent Type:"+_iType);
		EventPopInfo info = new EventPopInfo(_iEventNo, _strImgUrl, _iType, _strContent, 0);
		ClassSingleton<ShortcutBannerController>.Instance.ProcessBannerLink(info);
	}

}
