/*
 * Takes a screenshot and shares it to the Facebook feed. Run starts a coroutine that waits for the
 * frame to finish, reads the screen into a PNG and posts it as a form upload to a script under
 * GlobalDefine.szApiUrl. After a successful upload it waits one second and calls FB.FeedShare with
 * a link to the path where the image is expected to sit. A failed upload ends the coroutine before
 * sharing, and the share callback only logs the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

public class TournamentResultScreenShotFBFeedShare : MonoBehaviour
{
	private string _strApiImageUpload		= string.Empty;
	private string _strWebPngFilePath		= string.Empty;

	public void Run()
	{
		StartCoroutine(IEScreenShotAndFeedShare());	
	}

    private IEnumerator IEScreenShotAndFeedShare()
    {
        // ReadPixels must run after rendering completes, or it would capture a partly drawn frame.
        yield return new WaitForEndOfFrame();
        Texture2D _t2DScreenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        _t2DScreenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        _t2DScreenShot.Apply();
        byte[] arrBDataToSave = _t2DScreenShot.EncodeToPNG();
        Debug.LogWarning("arrBDataToSave.Length:" + arrBDataToSave.Length);

        yield return null;
        WWWForm _wwwPng = new WWWForm();
        // The file is named "<user number>_<yyyyMMdd_hhmm>.png" in UTC, so two captures by the
        // same user in the same minute get the same name.
        string _strTime = DateTime.UtcNow.ToString("yyyyMMdd_hhmm").Replace('/', '_');
        string _strApi = GlobalDefine.szApiUrl;
        string _strFileName = string.Format("{0}_{1}.png", GlobalData.g_iMyUserNo, _strTime);
        _strApiImageUpload = string.Format("{0}/_game/Game_TournamentUpload.php", _strApi);
        // The shared link is built from the same file name and is not read from the upload
        // response.
        _strWebPngFilePath = string.Format("{0}/_game/tournament/{1}", GlobalDefine.szApiUrl, _strFileName);
        Debug.LogWarning("------------------------------------------------------");
        Debug.Log("_strWebPngFilePath:" + _strWebPngFilePath);
        Debug.Log("_strApiImageUpload:" + _strApiImageUpload);
        Debug.Log("arrBDataToSave.Length:" + arrBDataToSave.Length);
        Debug.LogWarning("------------------------------------------------------");
        // "theFile" is the form field name under which the upload script receives the PNG bytes.
        _wwwPng.AddBinaryData("theFile", arrBDataToSave, _strFileName);
        WWW _wwwUpload = new WWW(_strApiImageUpload, _wwwPng);
        // Yielding the WWW object suspends the coroutine until the request completes or fails.
        yield return _wwwUpload;
        if (string.IsNullOrEmpty(_wwwUpload.error))
        {
            Debug.Log("---> Upload Complete : " + _wwwUpload.text);
        }
        else
        {
            Debug.LogError("---> Upload Failed:" + _wwwUpload.error);
            yield break;
        }
        yield return null;

        yield return YieldCache.WaitForSeconds(1);
        Debug.LogWarning("_strWebImageDownloadPath:" + _strWebPngFilePath);
        
        Uri _ShareLink				= new Uri(_strWebPngFilePath);

        // The same uploaded-image URL is passed as both the link and the media source.
        FB.FeedShare(
            toId: string.Empty,
            link: _ShareLink,
            linkName: string.Empty,
            linkCaption: string.Empty,
            linkDescription: string.Empty,
            picture: null,
            mediaSource: _ShareLink.ToString(),
            callback: FBCallBack
            );
    }

	/// <summary>
	/// Returns early when the result or its dictionary is null; otherwise it only logs each value.
	/// </summary>
	private void FBCallBack(IShareResult __iShareResult)
	{
		if (__iShareResult == null)
		{
			Debug.Log("__iShareResult is null.");
			return;
		}
		
		Debug.Log(string.Format("[FB.FeedShare.Callback]cancelled:{0}, Error:{1}, RawResult:{2}, ",
			__iShareResult.Cancelled, __iShareResult.Error, __iShareResult.RawResult));

		if (__iShareResult.ResultDictionary == null)
		{
			Debug.Log("__iShareResult.ResultDictionary is null.");
			return;
		}
		
		foreach (KeyValuePair<string, object> ResultDictionaryValue in __iShareResult.ResultDictionary)
		{
			Debug.Log("[FB.FeedShare.Callback].ResultDictionaryValues:" + ResultDictionaryValue.Value);
		}
	}
}
