/*
 * Loads player avatars through a queue. Callers enqueue a USN with a target UITexture, and
 * AvatarManager's IEUpdate coroutine dequeues one request per 0.05-second tick. Each request
 * becomes a WebAvatar, which fetches a JSON record, reads its AVATAR texture URL and passes that
 * URL to TextureManager for the image download. Init must run first, or the queue is never
 * drained. A request whose download fails to start is requeued, with a failure count kept per URL,
 * until the count passes MAX_EXCEPTION.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using SimpleJSON;

public class WebAvatar
{
    public string _strAvatarUrl = string.Empty;		//Avatar url
    public string _strTextureUrl = string.Empty;	//avatar image url 
    public UITexture _texTempTexture;               //load setting
    public bool _isDone = false;	                //load done?
    public GameObject _msgTarget = null;            //sendmessage

    public WebAvatar() { }
    public WebAvatar(UITexture texTempTexture, string strAvatarUrl, GameObject msgTarget)
    {
        _texTempTexture = texTempTexture;
        _strAvatarUrl = strAvatarUrl;
        _strTextureUrl = string.Empty;
        _isDone = false;
        _msgTarget = msgTarget;
    }

    public bool IsDone
    {
        get { return _isDone; }
    }

    /// <summary>
    /// Returns false without starting anything when the texture is missing or inactive, because the
    /// coroutine runs on the texture's own component and Unity cannot start one on an inactive
    /// object. A true result means the download started, not that it succeeded.
    /// </summary>
    public bool DownLoadAvata(bool isCache)
    {
        if (_texTempTexture == null || !_texTempTexture.gameObject.activeInHierarchy)
        {
            Debug.LogWarning("DownLoadAvata return false && AvatarManager.Instance.WebDownLoadAvata url: " + _strAvatarUrl + " tex: _texTempTexture: == null");
            _texTempTexture = null;
            return false;
        }

        _texTempTexture.StartCoroutine(IEDownLoadAvata(isCache));
        return true;
    }

    /// <summary>
    /// Network and parse failures here only log and stop; they never reach PopAvatar's retry count,
    /// which sees only the start result of DownLoadAvata.
    /// </summary>
    IEnumerator IEDownLoadAvata(bool isCache = false)
    {
        WWW www = new WWW(_strAvatarUrl);
        using (www)
        {
            yield return www;

            if (www.error != null && www.error.Length > 0)
            {
                Debug.LogWarning("AvatarManager::IEDownLoadAvatar errMsg:" + www.error + " URL:" + _strAvatarUrl);
                yield break;
            }
            else
            {
                try
                {
                    var jsonNode = JSONNode.Parse(www.text);

                    if (jsonNode == null)
                    {
                        Debug.LogWarning("AvatarManager::IEDownLoadAvatar Parse Fail");
                        yield break;

                    }
                    // The texture URL comes from a top-level AVATAR key or, if that is empty, from
                    // the AVATAR key of the first element, which covers responses wrapped in an
                    // array.
                    _strTextureUrl = (string)jsonNode["AVATAR"];
                    if (string.IsNullOrEmpty(_strTextureUrl))
                        _strTextureUrl = (string)jsonNode[0]["AVATAR"];

                    if (isCache)
                    {
                        // Facebook Graph image URLs are passed with the permanent-cache flag off
                        // even when caching is requested.
                        var isPermCache = (!_strTextureUrl.Contains("graph.facebook.com")) && isCache;
                        Singleton<TextureManager>.Instance.WebDownloadCacheMemory(_strTextureUrl, _texTempTexture, _msgTarget, isPermCache);
                    }
                    else
                    {
                        Singleton<TextureManager>.Instance.WebDownloadNonCacheMemory(_strTextureUrl, _texTempTexture, _msgTarget);
                    }
                }
                catch
                {
                    // Any exception while parsing or handing off is caught here and logged with
                    // the raw response text.
                    Debug.LogError("AvatarManager::IEDownLoadAvatar url:" + _strAvatarUrl + " Result:" + www.text);
                }
            }
        }

        www = null;
    }
}

public class AvatarManager : Singleton<AvatarManager>
{
    Queue<AvatarLoad> _queueReadyAvatar = new Queue<AvatarLoad>();
    Dictionary<string, int> _dicException = new Dictionary<string, int>();	//string: urlInfo, int: exceptionCnt
    readonly int MAX_EXCEPTION = 5;

    public void Init()
    {
        StartCoroutine("IEUpdate");
    }

    IEnumerator IEUpdate()
    {
        WaitForSeconds twfs = YieldCache.WaitForSeconds(0.05f);
        for (; ; )
        {
            // At most one request starts per tick, so ten queued avatars take about half a second
            // before all have begun.
            if (_queueReadyAvatar.Count > 0)
            {
                PopAvatar(_queueReadyAvatar.Dequeue());
            }
            yield return twfs;
        }
    }

    /// <summary>
    /// Retry trace with MAX_EXCEPTION 5: failures one to five raise the count to 1 through 5 and
    /// requeue the request at the back of the queue. The sixth failure makes it 6, CheckException
    /// returns true, and the request is dropped with its count cleared, so there are six attempts
    /// in all. The count is keyed by URL, so requests for the same USN share it.
    /// </summary>
    private void PopAvatar(AvatarLoad info)
    {
        string url = Util.GetMakeStringUrlToUSN(info._iUsn);

        WebAvatar retAvatar = new WebAvatar(info._tex, url, info._msgTarget);

        if (!retAvatar.DownLoadAvata(info._isCache))
        {
            AddException(url);

            if (CheckException(url) == false)
            {
                if (info._isCache)
                {
                    // Requeuing keeps msgTarget, so a retried load still messages the
                    // original target.
                    EnqueueReadyAvata(info._iUsn, info._tex, info._msgTarget);
                }
                else
                {
                    EnqueueNonCacheReadyAvata(info._iUsn, info._tex, info._msgTarget);
                }
            }
            else
            {
                RemoveException(url);
            }
        }
        else
        {
            RemoveException(url);
        }
    }

    /// <summary>
    /// Queues a request that skips the texture cache; a null texture is ignored and nothing is
    /// queued.
    /// </summary>
    public void EnqueueNonCacheReadyAvata(int iUsn, UITexture tex, GameObject msgTarget = null)
    {
        if (null != tex)
        {
            AvatarLoad item = new AvatarLoad(iUsn, tex, msgTarget, false);
            _queueReadyAvatar.Enqueue(item);
        }
    }

    /// <summary>
    /// Same as the non-cache variant, but it sets the cache flag, which later routes the texture
    /// through WebDownloadCacheMemory.
    /// </summary>
    public void EnqueueReadyAvata(int iUsn, UITexture tex, GameObject msgTarget = null)
    {
        if (null != tex)
        {
            AvatarLoad item = new AvatarLoad(iUsn, tex, msgTarget, true);
            _queueReadyAvatar.Enqueue(item);
        }
    }

    /// <summary>
    /// Appends "Avatar/" and the USN to the API base; for example, USN 1234 gives the base followed
    /// by "Avatar/1234". PopAvatar builds its URL through Util instead.
    /// </summary>
    public string GetAvatarURL(int _USN)
    {
        return string.Format("{0}Avatar/{1}", GlobalDefine.szApiUrlCALDERA, _USN);
    }

    #region Exception
    void AddException(string urlInfo)
    {
        if (_dicException.ContainsKey(urlInfo) == false) _dicException.Add(urlInfo, 1);
        else _dicException[urlInfo]++;
    }

    /// <summary>
    /// The test is strictly greater than, so a URL must fail MAX_EXCEPTION + 1 times before this
    /// returns true; an unknown URL counts as zero.
    /// </summary>
    public bool CheckException(string urlInfo)
    {
        int cnt = 0;
        if (_dicException.ContainsKey(urlInfo)) cnt = _dicException[urlInfo];
        return (cnt > MAX_EXCEPTION);
    }

    public void RemoveException(string urlInfo)
    {
        if (_dicException.ContainsKey(urlInfo)) _dicException.Remove(urlInfo);
    }
    #endregion //end of Exception
}
