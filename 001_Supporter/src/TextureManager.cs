/*
 * Loads web images into UITexture widgets using two cache levels: an in-memory dictionary from url
 * to texture, and LocalCacheTexture storage. Both request methods register an optional receiver
 * object and try the caches first; on a miss they add a TextureInfo to a queue. The IEUpdate
 * coroutine, started in Start, works through that queue in order, one request at a time with
 * 0.1-second waits. It downloads each image with WWW, stores the result in memory and, when asked,
 * in the local cache. Each receiver gets one setAvatUrl message for its url and is then forgotten.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// A pending download: the url, the widget that receives the texture, and whether the result is
/// written to the local cache.
/// </summary>
public class TextureInfo
{
    public UITexture _tex = null;
    public string _Url = string.Empty;
    public bool _isLocalCache;

    public TextureInfo(string url, UITexture tex, bool __isLocalCache)
    {
        _Url = url;
        _tex = tex;
        _isLocalCache = __isLocalCache;
    }
}
public class TextureManager : Singleton<TextureManager>
{
    #region memeber
    Dictionary<string, Texture> _listTexture = new Dictionary<string, Texture>(); //웹에서 받은 텍스츄어들을 여기 보관한다.

    Dictionary<string, GameObject> _dicCallbackReceiver = new Dictionary<string, GameObject>(); //아바타 콜백을 받기 위한 오브잭트

    List<TextureInfo> _listUITexture = new List<TextureInfo>();

    bool isImgDown = false;
    #endregion
    #region initialize
    void Start()
    {
        StartCoroutine("IEUpdate");
    }
    #endregion
    #region download
    public void WebDownloadCacheMemory(string __url, UITexture __tex, GameObject __goCallbackReceiver = null, bool __isLocalCache = true)
    {
        if (string.IsNullOrEmpty(__url))
        {
            return;
        }

        AddCallbackReceiver(__goCallbackReceiver, __url);

        // A memory hit is applied at once and the receiver notified; nothing is queued.
        if (_listTexture.ContainsKey(__url))
        {
            __tex.mainTexture = _listTexture[__url];
            CallReceiver(__url);
            return;
        }

        bool bResult = false;

        if (__isLocalCache)
        {
            // A local cache hit is also kept in memory, so the next request for this url skips the
            // disk read.
            Texture2D localCacheTex = LocalCacheTexture.Instance.Read(__url, out bResult);
            if(bResult == true)
            {
                __tex.mainTexture = localCacheTex;
                _listTexture.Add(__url, __tex.mainTexture);
                CallReceiver(__url);
                return;
            }
        }

        TextureInfo item = new TextureInfo(__url, __tex, __isLocalCache);
        _listUITexture.Add(item);        
    }

    public void WebDownloadNonCacheMemory(string __url, UITexture __tex, GameObject __goCallbackReceiver = null, bool __isLocalCache = true)
    {
        if (__url == null)
        {
            return;
        }
        // Dropping the memory entry forces a local-cache read or a fresh download. A local hit
        // here is not put back in memory, but a finished download still is.
        RemoveCacheTexture(__url);

        AddCallbackReceiver(__goCallbackReceiver, __url);
        bool bResult = false;
        if (__isLocalCache)
        {
            Texture2D localCacheTex = LocalCacheTexture.Instance.Read(__url, out bResult);
            if (bResult == true)
            {
                __tex.mainTexture = localCacheTex;
                CallReceiver(__url);
                return;
            }
        }

        TextureInfo item = new TextureInfo(__url, __tex, __isLocalCache);
        _listUITexture.Add(item);
    }

    /// <summary>
    /// Only one receiver per url is kept. A second request with a receiver replaces the first and
    /// logs a warning; a null receiver leaves any existing one in place.
    /// </summary>
    private void AddCallbackReceiver(GameObject __goCallbackReceiver, string strTextureUrl)
    {
        if (__goCallbackReceiver != null)
        {
            if (_dicCallbackReceiver.ContainsKey(strTextureUrl))
            {
                Debug.LogWarning("callbak is changed. url:" + strTextureUrl);
                _dicCallbackReceiver[strTextureUrl] = __goCallbackReceiver;
            }
            else
            {
                _dicCallbackReceiver.Add(strTextureUrl, __goCallbackReceiver);
            }
        }
    }
    private void CallReceiver(string strTextureUrl)
    {
        if (_dicCallbackReceiver.ContainsKey(strTextureUrl))
        {
            GameObject goTarget = _dicCallbackReceiver[strTextureUrl];
            // The entry is removed before sending, so each registration is notified at most once.
            // DontRequireReceiver keeps a target without a setAvatUrl method from raising an
            // error.
            _dicCallbackReceiver.Remove(strTextureUrl);
            if (goTarget != null)
            {
                goTarget.SendMessage("setAvatUrl", strTextureUrl,
                    SendMessageOptions.DontRequireReceiver);
                goTarget = null;
            }
        }
    }

    public void RemoveCacheTexture(string __strUrl)
    {
        if(_listTexture.ContainsKey(__strUrl))
        {
            _listTexture.Remove(__strUrl);            
        }
    }

    private IEnumerator IEUpdate()
    {
        WaitForSeconds wfs = YieldCache.WaitForSeconds(0.1f);
        while (true)
        {
            if (_listUITexture.Count > 0)
            {
                // The head item stays in the queue until it is fully handled, so requests added
                // during a download line up behind it.
                TextureInfo item = _listUITexture[0];
                string strUrl = item._Url;

                // An earlier queued request for the same url may already have filled memory. In
                // that case the texture is reused with no download and no receiver message.
                if (_listTexture.ContainsKey(strUrl))
                {
                    item._tex.mainTexture = _listTexture[strUrl];
                }
                else
                {
                    using (WWW www_texture = new WWW(strUrl))
                    {
                        yield return www_texture;
                        // On error the request is only logged and then dropped; its receiver stays
                        // registered.
                        if (www_texture.error != null && www_texture.error.Length > 0)
                        {
                            Debug.LogError("Error TextureWebLoad::IEDownLoad Msg:" + www_texture.error + " url:" + strUrl);
                        }
                        else
                        {
                            bool isSuccess = false;
                            try
                            {
                                Texture temp = www_texture.texture;
                                temp.wrapMode = TextureWrapMode.Clamp;
                                item._tex.mainTexture = temp;

                                _listTexture.Add(strUrl, temp);

                            }
                            catch (System.Exception e)
                            {
                                isSuccess = true;
                                Debug.LogWarning("Texturemanager::WebDownload Error :" + e);
                            }
                            finally
                            {
                                // isSuccess is set only in the catch block. So the local write
                                // happens only when the texture was applied and stored without an
                                // exception and the request asked for local caching.
                                if (!isSuccess && item._isLocalCache)
                                {
                                    LocalCacheTexture.Instance.Write(strUrl,www_texture.texture);
                                }
                            }
                            CallReceiver(strUrl);
                        }
                    }
                }
                _listUITexture.RemoveAt(0);
            }

            yield return wfs;
        }
    }
    #endregion
}
