using UnityEngine;
using System;

#if UNITY_IOS
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
#endif


public class GCManager : Singleton<GCManager>
{
    public string strId
    {
        get;
        set;
    }

    public bool bLogin
    {
        get;
        set;
    }

	public void InitializeGC()
	{
        Debug.Log("GameCenter Initalize");
        bLogin = false;

#if UNITY_IOS
        // initialize game center
        GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
#endif
    }

    public void LoginGC(Action<bool> callback)
    {
        if (Social.localUser.authenticated == false)
        {
            Debug.Log("message : LoginGC false[로그인 안되어 있으면]");

            Social.localUser.Authenticate(callback);

            Debug.Log("message : 로그인 창");
        }
        else
        {
            Debug.Log("message : LoginGC true");

            callback(true);
        }
    }

    public void LoginCallBackGC(bool result)
    {
        Debug.Log("GameCenter CallBack result:" + result);

        bLogin = result;

        if (bLogin == true)
        {
            Debug.Log("GameCenter Login Success.");
        }
    }

    public void LoginCallBackGC_Check()
    {
        if (Social.localUser.authenticated == true)
        {
            Debug.Log("message : LoginCheck result[success]");
        }
        else
        {
            Debug.Log("message : LoginCheck result[fail]");
            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STIRING_GAMECENTER_LOGIN_POPUP_FAIL"), null);
        }
    }

	public void LogoutGC()
	{
    }

	public Texture2D GetImageGC()
	{
        if (Social.localUser.authenticated)
        {
            return Social.localUser.image;
        }

        return null;
	}

	public string GetNameGC()
	{
		if (Social.localUser.authenticated)
		{
			return Social.localUser.userName;
		}

		return null;
	}

    public string GetIdGC()
    {
        if (Social.localUser.authenticated)
        {
            return Social.localUser.id;
        }

        return null;
    }
}
