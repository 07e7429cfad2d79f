using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The HTTP transport. Add* queue one CDownManagerItem per request; the items run one at a
/// time on this object's coroutines, and each finished item calls PickItem to start the next.
/// </summary>
public class DownManager : MonoBehaviour
{
	public static bool			FORCE_DOWNLOAD = false;
	public static GameObject	goLoadingCircle;
	public static Texture2D		texFailTexture;

	private static DownManager				_instance;
	private static Queue<CDownManagerItem>	_queueItem = new Queue<CDownManagerItem>();
	private static CDownManagerItem			_itemCurrent;
	private static string					_strPathDownload;

	public static DownManager GetInstance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("DownManager");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<DownManager>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// The folder fetched files are cached in, made on first use.
	/// </summary>
	public static string PATH_DOWNLOAD_TO_FILE
	{
		get
		{
			if (_strPathDownload == null)
			{
				_strPathDownload = Application.persistentDataPath + "/Down";
				System.IO.Directory.CreateDirectory(_strPathDownload);
			}
			return _strPathDownload;
		}
	}

	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
	}

	/// <summary>
	/// Items of a destroyed transport can't finish, so the queue is dropped with it.
	/// </summary>
	void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
			_itemCurrent = null;
			_queueItem.Clear();
		}
	}

	public static CDownManagerItem Add(EDownManagerType __eType, string __strUrl, bool isRetryAgainShowPopup, GameObject __goTarget, string __strFunction, string __strFailFunction = "")
	{
		return Add(__eType, __strUrl, null, isRetryAgainShowPopup, __goTarget, __strFunction, __strFailFunction);
	}

	public static CDownManagerItem Add(EDownManagerType __eType, string __strUrl, WWWForm __form, bool isRetryAgainShowPopup, GameObject __goTarget, string __strFunction, string __strFailFunction = "")
	{
		return AddItem(new CDownManagerItem(__eType, __strUrl, __form, isRetryAgainShowPopup, 0, new CDownManagerCallback(__goTarget, __strFunction, __strFailFunction)));
	}

	/// <summary>
	/// The target only names who asked; the delegates get the result.
	/// </summary>
	public static CDownManagerItem Add(EDownManagerType __eType, string __strUrl, bool isRetryAgainShowPopup, GameObject __goTarget, CDownManagerDelegateCallback.ResultCallback __onSuccess, CDownManagerDelegateCallback.ResultCallback __onFailed)
	{
		return AddDelegateCallback(__eType, __strUrl, isRetryAgainShowPopup, __onSuccess, __onFailed);
	}

	public static CDownManagerItem AddDelegateCallback(EDownManagerType __eType, string __strUrl, bool isRetryAgainShowPopup, CDownManagerDelegateCallback.ResultCallback __onSuccess, CDownManagerDelegateCallback.ResultCallback __onFailed)
	{
		return AddItem(new CDownManagerItem(__eType, __strUrl, null, isRetryAgainShowPopup, 0, new CDownManagerDelegateCallback(__onSuccess, __onFailed)));
	}

	public static CDownManagerItem AddAPIManagerCallback(EDownManagerType __eType, string __strUrl, bool isRetryAgainShowPopup, CDownManagerTypeDelegateCallback.ResultCallback __onSuccess, CDownManagerTypeDelegateCallback.ResultCallback __onFailed, System.Type __type)
	{
		return AddItem(new CDownManagerItem(__eType, __strUrl, null, isRetryAgainShowPopup, 0, new CDownManagerTypeDelegateCallback(__onSuccess, __onFailed, __type)));
	}

	static CDownManagerItem AddItem(CDownManagerItem __item)
	{
		_queueItem.Enqueue(__item);
		if (_itemCurrent == null)
		{
			PickItem();
		}
		return __item;
	}

	/// <summary>
	/// Starts the next queued item; with none left the transport goes idle.
	/// </summary>
	public static void PickItem()
	{
		_itemCurrent = null;
		if (_queueItem.Count > 0)
		{
			_itemCurrent = _queueItem.Dequeue();
			_itemCurrent.Start();
		}
	}

	/// <summary>
	/// Reads an API reply. The body is handed on as it came (a leading byte-order mark and
	/// surrounding blanks dropped); the key is not used.
	/// </summary>
	public static CDownManagerPHPResult DecodingPHPResult(string __strText, string __strKey)
	{
		CDownManagerPHPResult result = new CDownManagerPHPResult();
		result.eResult = EDownManagerPHPResult.SUCCESS;
		result.strBody = (__strText == null) ? string.Empty : __strText.Trim('\uFEFF', ' ', '\r', '\n', '\t');
		return result;
	}
}
