/*
 * Downloads language-specific Android scene asset bundles through Unity's cache, keeps each loaded
 * bundle keyed by scene name, and then loads that scene. CheckDownloadAndCache is the entry
 * coroutine. It builds the URL with GetBundleURL and checks the cache for that URL and version. On
 * a miss it first removes stale cache folders through deleteOldAsset. In both cases it waits on
 * DownloadAndCacheFirst, which reports progress on the given label and bar and stores the bundle
 * in dicAssetBundle only on success. LoadLevelAddScene starts only when that entry exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using UnityEngine;

public class AssetBundleManager : MonoBehaviour
{
    static AssetBundleManager _instance = null;
    public static AssetBundleManager Instance
    {
        get
        {
            if (!_instance)
            {
                // Reuses a manager already in the scene; a new game object is created only when
                // none is found.
                _instance = FindObjectOfType(typeof(AssetBundleManager)) as AssetBundleManager;
                if (!_instance)
                {
                    GameObject container = new GameObject();
                    container.name = "AssetBundleManager";
                    _instance = container.AddComponent(typeof(AssetBundleManager)) as AssetBundleManager;
                    // Marked with DontDestroyOnLoad so the manager and its loaded bundles survive
                    // the scene change that LoadLevelAddScene triggers.
                    DontDestroyOnLoad(_instance);
                }
            }
            return _instance;

        }
    }
    /// <summary>
    /// An entry exists only after a successful download. DownloadAndCacheFirst calls
    /// AssetBundleUnload first, so its later Add does not meet a key that is already present.
    /// </summary>
    Dictionary<string, AssetBundle> dicAssetBundle = new Dictionary<string, AssetBundle>();
    public int nAssetBundleTotal = 1;//진행되고 있는 다운로드 총합
    public int nAssetBundleCount = 0;//완료된 다운로드 카운트

    /// <summary>
    /// DownloadAndCacheFirst polls this every frame and does not proceed while it is false. The
    /// cached path sets it to true, so only an uncached download can be held back by it.
    /// </summary>
    public bool isBundleDownloadConfirm = true;

    void Awake()
    {
        // Caps Unity's cache at 1,024,000,000 bytes.
        Caching.maximumAvailableDiskSpace = 1024L * 1000000;
    }

    // 어셋번들 URL, Android bundle
    public string GetBundleURL(string p_szLevelName, int iVersion)
    {
        // For example, version 2005402, level "Lobby" and Korean give
        // "{szFtpUrl}/assetbundle/android/2005402/Lobby_Kr.unity3d". Any language other than the
        // three checked below maps to "En".
        string szAssetBundleResource = "android";
        string szLanageType = string.Empty;
        if(E_LANGUAGE.eLanguage_Kor == GlobalDefine.eLanguage)
        {
            szLanageType = "Kr";
        }
        else if(E_LANGUAGE.eLanguage_Chn_TC == GlobalDefine.eLanguage)
        {
            szLanageType = "Ct";
        }
        else if (E_LANGUAGE.eLanguage_Chn_SC == GlobalDefine.eLanguage)
        {
            szLanageType = "Cs";
        }
        else
        {
            szLanageType = "En";
        }

        return string.Format("{0}/assetbundle/{1}/{2}/{3}_{4}.unity3d",
            GlobalDefine.szFtpUrl, szAssetBundleResource, iVersion, p_szLevelName, szLanageType);        
    }

    /// <summary>
    /// The callback is invoked, with false and the URL, only when the bundle is already cached; it
    /// is not called on the download path.
    /// </summary>
    public IEnumerator CheckDownloadAndCache(string p_szLevelName, int p_version, UILabel lblProgress
                                                      , UIProgressBar bar,Action<bool,string> callBack_OnDownloadAble = null)
    {
        Debug.Log("CheckDownloadAndCache : " + p_szLevelName + " version:" + p_version);
        string szBundleURL = GetBundleURL(p_szLevelName, p_version);
        if (Caching.IsVersionCached(szBundleURL, p_version))
        {
            Debug.Log("CheckDownloadAndCache Caching:true url:" + szBundleURL);
			this.isBundleDownloadConfirm = true; 				// 자동체크
            if(callBack_OnDownloadAble != null)
                callBack_OnDownloadAble(false, szBundleURL);	// 최신이니 바로 시작해도 좋음.
            yield return StartCoroutine(DownloadAndCacheFirst(p_szLevelName, p_version, lblProgress, bar,true));
        }
        else
        {
            // Clears older cached copies of this scene before a fresh download.
            deleteOldAsset(p_szLevelName);
            yield return StartCoroutine(DownloadAndCacheFirst(p_szLevelName, p_version, lblProgress, bar, false));
        }
        // A failed download leaves no entry, so the scene is not loaded and the label keeps
        // "Failed to Download".
        if (!dicAssetBundle.ContainsKey(p_szLevelName))
            yield break;
        Debug.Log("CheckDownloadAndCache LoadLevelAddScene Name:"+ p_szLevelName);
        // Started by name and not awaited, so this coroutine ends before the scene finishes
        // loading.
        StartCoroutine("LoadLevelAddScene", p_szLevelName);
        
    }

    public IEnumerator DownloadAndCacheFirst(string p_szLevelName, int p_version, UILabel lblProgress, UIProgressBar bar, bool isCaching)
    {
        AssetBundleUnload(p_szLevelName);

        // Caching.ready must be true before the cache is queried or filled.
        while (!Caching.ready)
        {
            yield return null;
        }
        // 확인 메세지가 올때까지.
        while (isBundleDownloadConfirm == false)
        {
            yield return null;
        }
        // 캐싱된 것은 기존에 다운받은 것을 재활용하여 표시바는 없앤다.
        if (isCaching == true)
        {
            lblProgress.gameObject.GetComponent<TweenAlpha>().enabled = true;
            lblProgress.text = string.Format("Loading... ");
        }

        string szBundleURL = "";
        szBundleURL = GetBundleURL(p_szLevelName, p_version);
        Debug.Log("DownloadAndCacheFirst BundleURL:" + szBundleURL);
        float currentSize = 0;
        // A HEAD request is used only to get the size shown in the progress text.
        var _myweb = HttpWebRequest.Create(szBundleURL);
        _myweb.Method = WebRequestMethods.Http.Head;
        IAsyncResult headResult = null;
        try
        {
            headResult = _myweb.BeginGetResponse(null, null);
        }
        catch (Exception e)
        {
            Debug.Log("AssetBundleManager::DownloadAndCacheFirst HEAD ErrorMsg:" + e.Message);
        }
        // Polls once per frame so the HEAD request never blocks the main thread.
        while (headResult != null && !headResult.IsCompleted)
        {
            yield return null;
        }
        if (headResult != null)
        {
            try
            {
                using (var resp = _myweb.EndGetResponse(headResult))
                {
                    // ContentLength is a long and is divided by the integer 1000000, so the MB
                    // value is truncated: 5,400,000 bytes gives 5, not 5.4. If the HEAD request
                    // fails, currentSize stays 0.
                    currentSize = resp.ContentLength / 1000000;
                }
            }
            catch (Exception e)
            {
                Debug.Log("AssetBundleManager::DownloadAndCacheFirst HEAD ErrorMsg:" + e.Message);
            }
        }

		using (WWW www = WWW.LoadFromCacheOrDownload(szBundleURL, p_version))
        {
			bar.gameObject.SetActive(true);
            while (!www.isDone) {
                if (isCaching == false)
                {
                    bar.value = www.progress;
                    // With progress 0.5 and size 5 this shows "Download package.. 50 %
                    // (2.50/5.00MB)".
                    lblProgress.text = string.Format("Download package.. {0:0} %  ({1:N2}/{2:N2}MB)",
                        www.progress * 100, www.progress * currentSize, currentSize);
                }
                
                yield return null;
            }

            lblProgress.text = string.Format("Loading... ");
            // On failure the partial cache is removed and no bundle entry is added to the
            // dictionary.
            if (www.error != null)
            {
                Debug.Log("에셋번들 장면 가져오기 실패 : " + www.error);
                deleteOldAsset(p_szLevelName);
                lblProgress.text = string.Format("Failed to Download");
                yield break;
            }
            Debug.Log("AssetBundleManager::DownloadAndCacheFirst p_szLevelName:" + p_szLevelName);
            // Keeps the bundle loaded so that its scene can be loaded by name.
            dicAssetBundle.Add(p_szLevelName, www.assetBundle);
        }
    }
    
    /// <summary>
    /// Waits one frame, then loads the scene by name with the non-additive
    /// Application.LoadLevelAsync.
    /// </summary>
    public IEnumerator LoadLevelAddScene(string p_sceneName)
    {
        yield return 0;
        AsyncOperation async = Application.LoadLevelAsync(p_sceneName);

        yield return async;
    }
    
    /// <summary>
    /// API 유니티 2017.2부터  사용불가능
    /// </summary>
    public static void deleteOldAsset(string p_sceneName)
    {
        // Each subfolder of UnityCache/Shared is removed whole when any file in it has "-" plus
        // the scene name in its name. This is a substring test, so "-Lobby" also matches
        // "-Lobby2". Errors are logged and swallowed, which can leave the deletion partial.
        string filepath = Application.persistentDataPath + "/UnityCache/Shared";

        try
        {
            if (System.IO.Directory.Exists(filepath))
            {
                //** for each unindexed folder
                foreach (string dir in System.IO.Directory.GetDirectories(filepath))
                {
                    foreach (string file in System.IO.Directory.GetFiles(dir))
                    {
                        if (file.Contains("-" + p_sceneName))
                        {
                            System.IO.Directory.Delete(dir, true);
                            // The folder is already gone, so scanning stops and moves to the next
                            // folder.
                            break;
                        }
                    }
                }
            }
        }
        catch (Exception error)
        {
            Debug.Log("AssetBundleManager::deleteOldAsset ErrorMsg:" + error.Message);
        }
    }
    /// <summary>
    /// Unload(false) releases the bundle but keeps any assets already loaded from it.
    /// </summary>
    void AssetBundleUnload(string p_sceneName)
    {
        //우선 어셋번들리소스 정리를 위해 사용됨
        if (dicAssetBundle.ContainsKey(p_sceneName))
        {
            dicAssetBundle[p_sceneName].Unload(false);
            dicAssetBundle[p_sceneName] = null;
            dicAssetBundle.Remove(p_sceneName);
            Debug.Log("unloaded bundle : " + p_sceneName);
        }
    }
}
