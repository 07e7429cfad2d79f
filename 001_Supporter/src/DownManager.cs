/*
 * Wraps one WWW request as a queued download item. Start chooses between a cached local file and
 * the network URL, and Download fetches the data. Download then checks it and turns it into a
 * texture, a string, an asset bundle or a parsed API body, and writes fresh network results to
 * DownManager.PATH_DOWNLOAD_TO_FILE. After that it notifies the registered callbacks and calls
 * DownManager.PickItem so the queue moves on. Failures go through RetriedAndCountOver and
 * Check_RetriedCountIsOver, which either restart the item after one second or settle it as FAIL.
 * Callbacks either send a message to a GameObject or call one-shot delegates, and bFailed picks
 * their success or fail path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CDownManagerItem
{

    public EDownManagerType		eType;
	private WWW					www;
	private WWWForm				wwwForm;
	public int					nBytesforCheck;
	private bool				_bLoadFromFile = false;
	public bool					bForceDownload = false;

	public EDownManagerStatus	eStatus = EDownManagerStatus.FAIL;
	public int					nErrorPopupCount;
	public int					nTriedCount;
	private GameObject			_goLoadingCircle;
	private string				_strResourcePath = string.Empty;
	private string				_strResourcePathFromFile = string.Empty;
    private string              _strFileName = string.Empty;
    public object               objDownloaded;
	/// <summary>
	/// The setter keeps FileName in step with the path, so "a/b/c.png" gives "c.png".
	/// </summary>
	public string				ResourcePath
	{
		set
		{
			_strResourcePath = value;
			_strFileName = System.IO.Path.GetFileName(_strResourcePath);
		}
		get
		{
			return _strResourcePath;
		}
	}
    public string FileName
	{
		get
		{
			return _strFileName;
		}
	}
	public bool					IsLoadFromFile
	{
		get
		{
			return _bLoadFromFile;
		}
	}
	/// <summary>
	/// Returns 0 before Download creates the request and after Clear_www has disposed it.
	/// </summary>
	public float				Progress
	{
		get
		{
			if (www != null)
				return www.progress;
			return 0f;
		}
	}

	public bool						bAllowOtherDown = true;
	public List<CDownManagerCallback>	listCDownManagerCallback = new List<CDownManagerCallback>();


	/// <summary>
	/// An item starts with exactly one callback; more can be appended to the public list.
	/// </summary>
	public CDownManagerItem(EDownManagerType p_eType, string p_strResourcePath, WWWForm p_wwwForm, bool p_AllowOtherDown, int p_nBytesforCheck, CDownManagerCallback p_Callback)
	{
		eType = p_eType;
		ResourcePath = p_strResourcePath;
		wwwForm = p_wwwForm;
		bAllowOtherDown = p_AllowOtherDown;
		nBytesforCheck = p_nBytesforCheck;
		listCDownManagerCallback.Add(p_Callback);
	}
	#region PRIVATE

	/// <summary>
	/// Dropping the form as well means that any later Start on this item sends a plain request
	/// instead of posting the form.
	/// </summary>
	private void Clear_www()
	{
		if (www != null)
		{
			www.Dispose();
			www = null;
		}
		wwwForm = null;
	}
	public void Unload()
	{
		if(eStatus == EDownManagerStatus.UNLOADED)
		{
			return;
		}
		Unload(true);
	}
	/// <summary>
	/// Status becomes UNLOADED before anything is released, so repeated calls return early. Only
	/// asset bundles get p_bool passed to AssetBundle.Unload; other results just lose their
	/// reference.
	/// </summary>
	public void Unload(bool p_bool)
	{
        if (eStatus == EDownManagerStatus.UNLOADED)
        {
            return;
        }
        eStatus = EDownManagerStatus.UNLOADED;

        Clear_www();
		
		if(objDownloaded == null)
		{
			return;
		}
		if(eType == EDownManagerType.ASSETBUNDLE)
		{
			((AssetBundle)objDownloaded).Unload(p_bool);
		}
		objDownloaded = null;		
	}
	
	/// <summary>
	/// API and TEXTURE2D_FORCEDOWN items always go to the network. Other types read the cached copy
	/// when neither the item nor DownManager.FORCE_DOWNLOAD forces a download and a file with the
	/// same name exists.
	/// </summary>
	public void Start()
	{
		if(eType == EDownManagerType.API || eType == EDownManagerType.TEXTURE2D_FORCEDOWN)
		{
			_bLoadFromFile = false;
		}
		else
		{
			if (bForceDownload == false && DownManager.FORCE_DOWNLOAD == false)
			{
				// The name is the last '/' segment, the same name Download uses when it writes the
				// cache.
				string[]	pathArray = _strResourcePath.Split('/');
				string		strFileName = pathArray[pathArray.Length - 1];
				if (System.IO.File.Exists(DownManager.PATH_DOWNLOAD_TO_FILE + "/" + strFileName) == true)
				{
					_strResourcePathFromFile = "file://" + DownManager.PATH_DOWNLOAD_TO_FILE + "/" + strFileName;
					_bLoadFromFile = true;
				}
			}
			else
			{
				_bLoadFromFile = false;
			}
		}

		eStatus = EDownManagerStatus.DOWNLOADING;
		// Counts attempts; Check_RetriedCountIsOver compares this value to decide whether to
		// restart.
		++nTriedCount;

		// This class is not a MonoBehaviour, so the coroutine runs on the DownManager singleton.
		DownManager.GetInstance.StartCoroutine(Download());
	}

	/// <summary>
	/// When a retry is allowed it waits one second and calls Start again. Otherwise the item is
	/// already settled and the queue advances.
	/// </summary>
	private IEnumerator RetriedAndCountOver(string str)
	{
		if(false == Check_RetriedCountIsOver(str))
		{
			yield return YieldCache.WaitForSeconds(1f);
			Start();
			yield break;
		}
		DownManager.PickItem();
	}

	private IEnumerator Download()
	{
		string urlPath;

		if (_bLoadFromFile == true)
		{
			urlPath = _strResourcePathFromFile;
		}
		else
		{
			urlPath = _strResourcePath;
		}
		if (wwwForm != null)
		{
            www = new WWW(urlPath, wwwForm);
        }		
		else
        {
            www = new WWW(urlPath);
        }
		yield return www;
		bool bSuccessLoad = true;
		string strTemp = string.Empty;
		if (www == null)
		{
			bSuccessLoad = false;
			strTemp = ("WWW is NULL !!!!!!!!!!!!!!!!!!!!!!");
		}
		else if(www.error != null)
		{
			bSuccessLoad = false;
			strTemp = (www.error.ToString());
		}
        // After the first completed request, any restart of this item skips the cached file and
        // downloads again.
        bForceDownload = true;
        if (bSuccessLoad == false)
		{
			DownManager.GetInstance.StartCoroutine(RetriedAndCountOver("ERROR : " + ResourcePath + " " + strTemp));
			yield break;
		}
		if (eType == EDownManagerType.API)
		{
			// An API reply that decodes to anything other than SUCCESS is treated like a transport
			// error. On success only the body string is kept, the request is disposed at once, and
			// no cache file is written.
			CDownManagerPHPResult phpResult = DownManager.DecodingPHPResult(www.text, "");
			if (phpResult.eResult != EDownManagerPHPResult.SUCCESS)
			{
				DownManager.GetInstance.StartCoroutine(RetriedAndCountOver("ERROR : " + phpResult.eResult.ToString()));
				yield break;
			}
			else
			{
				eStatus = EDownManagerStatus.SUCCESS;
				objDownloaded = phpResult.strBody;
				Clear_www();
                foreach (CDownManagerCallback item in listCDownManagerCallback)
                {
                    item.Run(this);
                }
                DownManager.PickItem();
				yield break;
			}
		}
        else
        {
            // A value of 0 turns the size check off. With 2048 expected and 2000 bytes received,
            // the item takes the failure path.
            if (nBytesforCheck != 0)
            {
                if (www.bytes.Length != nBytesforCheck)
                {
                    DownManager.GetInstance.StartCoroutine(RetriedAndCountOver("ERROR : Bytes is different!"));
                    yield break;
                }
            }

            switch (eType)
            {
                case EDownManagerType.TEXTURE2D:
                    {
                        objDownloaded = www.texture;
                        break;
                    }
                case EDownManagerType.TEXTURE2D_FORCEDOWN:
                    {
                        objDownloaded = www.texture;
                        break;
                    }
                case EDownManagerType.STRING:
                    {
                        objDownloaded = www.text;
                        break;
                    }
                case EDownManagerType.ASSETBUNDLE:
                    {
                        // A null bundle leaves objDownloaded null, which the check below turns
                        // into a failure.
                        AssetBundle bundle = www.assetBundle;
                        if (bundle != null)
                        {
                            objDownloaded = bundle;
                        }
                        break;
                    }
            }
        }		
		if (objDownloaded == null) {
            DownManager.GetInstance.StartCoroutine(RetriedAndCountOver("ERROR : Downloaded Object is NULL!"));
            yield break;
        }

		// Network results are saved under the name Start looks for, so the next run loads them
		// locally. FileMode.Create overwrites any older copy, and TEXTURE2D_FORCEDOWN results are
		// never cached.
		if (_bLoadFromFile == false && eType != EDownManagerType.TEXTURE2D_FORCEDOWN)
		{
			string strFileName = System.IO.Path.GetFileName(_strResourcePath);
			//File write.

			System.IO.FileStream _FileStream = new System.IO.FileStream(DownManager.PATH_DOWNLOAD_TO_FILE + "/" + strFileName, System.IO.FileMode.Create);
			_FileStream.Write(www.bytes, 0, www.bytes.Length);
			_FileStream.Close();

		}

		eStatus = EDownManagerStatus.SUCCESS;

        foreach (CDownManagerCallback item in listCDownManagerCallback)
        {
            item.Run(this);
        }
        if (_goLoadingCircle != null)
		{
			GameObject.Destroy(_goLoadingCircle);
		}
        DownManager.PickItem();
	}

	/// <summary>
	/// Returns true once the item is settled. When nTriedCount is at least 1, a texture gets
	/// DownManager.texFailTexture and every callback runs with bFailed unchanged, so the success
	/// handlers receive the placeholder. For other types the error message becomes objDownloaded
	/// and only callbacks with a fail handler run, with bFailed set. Below 1, the item is marked
	/// WAITING_RETRY and false is returned.
	/// </summary>
	private bool Check_RetriedCountIsOver(string p_strMessage)
	{
		if(nTriedCount >= 1)
		{
			if(eType == EDownManagerType.TEXTURE2D || eType == EDownManagerType.TEXTURE2D_FORCEDOWN)
			{
				objDownloaded = DownManager.texFailTexture;
				eStatus = EDownManagerStatus.FAIL;

                foreach (CDownManagerCallback item in listCDownManagerCallback)
                {
                    item.Run(this);
                }
                if (_goLoadingCircle != null)
				{
					GameObject.Destroy(_goLoadingCircle);
				}
				return true;
			}
			else
			{
				++nErrorPopupCount;
				// Past 10000 failures the item is set to FAIL quietly, with no log and no
				// callbacks.
				if (nErrorPopupCount > 10000)
				{
					eStatus = EDownManagerStatus.FAIL;
					return true;
				}
				else
				{
					Debug.LogError("DownManager : Fail! (Retrid:" + nTriedCount.ToString() + ") " + p_strMessage);
				}
				eStatus = EDownManagerStatus.FAIL;
				// Resetting the count lets a later Start on this item count its attempts from zero
				// again.
				nTriedCount = 0;
				objDownloaded = p_strMessage;

                foreach (CDownManagerCallback item in listCDownManagerCallback)
                {
                    if (item.HasFailCallback() == true)
                    {
                        item.bFailed = true;
                        item.Run(this);
                    }
                }
                
			}

			return true;
		}
		else
		{
			eStatus = EDownManagerStatus.WAITING_RETRY;
			return false;
		}
	}
	/// <summary>
	/// Repeated calls return the same spinner. A spinner is only created while a download is in
	/// progress and a parent is given; it takes the parent's layer and a uniform scale of p_Size.
	/// Otherwise this returns null.
	/// </summary>
	public GameObject Show_LoadingCircle(GameObject p_Parent, float p_Size = 128f)
	{
		if(_goLoadingCircle != null)
		{
			return _goLoadingCircle;
		}
		if(p_Parent != null &&
			_goLoadingCircle == null &&
			eStatus != EDownManagerStatus.FAIL &&
			eStatus != EDownManagerStatus.SUCCESS &&
			eStatus != EDownManagerStatus.UNLOADED)
		{
            _goLoadingCircle = GameObject.Instantiate(DownManager.goLoadingCircle) as GameObject;

			_goLoadingCircle.transform.parent = p_Parent.transform;
			_goLoadingCircle.layer = _goLoadingCircle.transform.parent.gameObject.layer;
			_goLoadingCircle.transform.localPosition = Vector3.zero;
			_goLoadingCircle.transform.localScale = new Vector3(p_Size, p_Size, p_Size);
		}
		return _goLoadingCircle;
	}

	#endregion
}

/// <summary>
/// Delivers the result to a GameObject through SendMessage with the item as the argument.
/// DontRequireReceiver means a missing method is ignored silently.
/// </summary>
public class CDownManagerCallback
{
	public bool bFailed = false;
	private GameObject goTarget;
	private string strFunction = string.Empty;
	private string strFailFunction = string.Empty;

	public CDownManagerCallback()
	{

	}
	public CDownManagerCallback(GameObject p_goTarget, string p_strFunction, string p_strFailFunction = "")
	{
		goTarget = p_goTarget;
		strFunction = p_strFunction;
		strFailFunction = p_strFailFunction;
	}
	public virtual bool HasFailCallback()
	{
		if(string.IsNullOrEmpty(strFailFunction) == false)
		{
			return true;
		}
		return false;
	}
	public virtual void Run(CDownManagerItem p_item)
	{
		// Unity's bool conversion skips delivery when the target is null or destroyed.
		if (goTarget)
		{
			if (bFailed)
			{
				if (strFailFunction != null && p_item != null && goTarget != null)
				{
					goTarget.SendMessage(strFailFunction, p_item, SendMessageOptions.DontRequireReceiver);
				}
			}
			else
			{
				if (strFunction != null && p_item != null && goTarget != null)
				{
					goTarget.SendMessage(strFunction, p_item, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
/// <summary>
/// A one-shot delegate callback that also passes along the stored type. Each Run calls at most one
/// handler and then clears both, so later runs do nothing.
/// </summary>
public class CDownManagerTypeDelegateCallback : CDownManagerCallback
{
    public delegate void ResultCallback(CDownManagerItem __item, System.Type __type);

    private ResultCallback _onSuccess;
    private ResultCallback _onFailed;

	private System.Type	_type;

    public CDownManagerTypeDelegateCallback(ResultCallback __onSuccess, ResultCallback __onFailed, System.Type __type)
    {
        _onSuccess = __onSuccess;
        _onFailed = __onFailed;
		_type = __type;
    }

    public override bool HasFailCallback()
    {
        if (_onFailed == null)
            return false;

        return true;
    }

    public override void Run(CDownManagerItem p_item)
    {
        if (p_item != null)
        {
            if (bFailed)
            {
                if (_onFailed != null)
                {
                    _onFailed(p_item, _type);
                    _onFailed = null;
                }
                _onSuccess = null;
            }
            else
            {
                if (_onSuccess != null)
                {
                    _onSuccess(p_item, _type);
                    _onSuccess = null;
                }
                _onFailed = null;
            }
        }
    }
}

/// <summary>
/// The same one-shot pattern, but the handlers get only the item.
/// </summary>
public class CDownManagerDelegateCallback : CDownManagerCallback
{
	public delegate void ResultCallback(CDownManagerItem p_item);

	private ResultCallback _onSuccess;
	private ResultCallback _onFailed;


	public CDownManagerDelegateCallback(ResultCallback __onSuccess, ResultCallback __onFailed)
	{
		_onSuccess = __onSuccess;
		_onFailed = __onFailed;
	}

	public override bool HasFailCallback()
	{
		if (_onFailed == null)
			return false;

		return true;
	}

	public override void Run(CDownManagerItem p_item)
	{
		if (p_item == null)
			return;

		if (bFailed)
		{
			if (_onFailed != null)
			{
				_onFailed(p_item);
				_onFailed = null;
			}
			_onSuccess = null;
		}
		else
		{
			if (_onSuccess != null)
			{ 
				_onSuccess(p_item);
				_onSuccess = null;
			}
			_onFailed = null;
		}
	}
}
