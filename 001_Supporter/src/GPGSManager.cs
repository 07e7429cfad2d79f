using Firebase.Auth;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;
using System.Collections;
using UnityEngine;
#if UNITY_IOS
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
#endif


public class GPGSManager : Singleton<GPGSManager>
{
    private const string GOOGLE_PROVIDERID = "google.com";
    private const string PLAYGAMES_PROVIDERID = "playgames.google.com";
    FirebaseAuth auth;
    string authCode = null;
    Action<bool> _CBLoginResult;

    public string strId
    {
        get;
        set;
    }

    void InitGoogle()
    {
        auth = FirebaseAuth.DefaultInstance;
    }

    public void LoginGoogle(Action<bool> callback)
    {
        InitGoogle();
        _CBLoginResult = callback;

        if (Social.localUser.authenticated == false)
        {
            Social.localUser.Authenticate((bool success) => {
                Debug.Log(string.Format("{0}:{1}", success, Social.localUser.userName));
                if (success)
                {
                    StartCoroutine(TryGoogle());
                }
                else
                {
                    _CBLoginResult(false);
                }
            });
        }
        else
        {
            _CBLoginResult(true);
        }
    }

    IEnumerator TryGoogle()
    {
        while (string.IsNullOrEmpty(((PlayGamesLocalUser)Social.localUser).GetIdToken()))
        {
            yield return null;
        }

        Credential credential = GoogleAuthProvider.GetCredential(((PlayGamesLocalUser)Social.localUser).GetIdToken(), null);
        auth.SignInWithCredentialAsync(credential).ContinueWith(task => {
            if (task.IsCanceled)
            {
                Debug.LogError("SignInWithCredentialAsync was canceled.");
                _CBLoginResult(false);
                return;
            }

            if (task.IsFaulted)
            {
                Debug.LogError("SignInWithCredentialAsync encountered an error: " + task.Exception);
                _CBLoginResult(false);
                return;
            }

            FirebaseUser newUser = task.Result;

            if (newUser != null)
            {
                var providerData = newUser.ProviderData;
                foreach (IUserInfo profile in newUser.ProviderData)
                {
                    if (profile.ProviderId == GOOGLE_PROVIDERID)
                    {
                        strId = profile.UserId;
                        _CBLoginResult(true);
                    }
                }
            }
        });
    }

    void InitGooglePlayGames()
    {
        Debug.Log("InitGooglePlayService");
        var config = new PlayGamesClientConfiguration.Builder().RequestServerAuthCode( false).Build();
        
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }

    public void LoginGooglePlayGames(Action<bool> callback)
    {
        InitGooglePlayGames();
        _CBLoginResult = callback;
        Debug.Log("LoginGooglePlayGames authenticated:" + Social.localUser.authenticated);
        if (Social.localUser.authenticated == false)
        {
            Social.localUser.Authenticate((bool success) => {
                Debug.Log("LoginGooglePlayGames success:" + success + " userName:" + Social.localUser.userName);
                if (success)
                {
                    StartCoroutine(TryGooglePlayGames());
                }
                else
                {
                    _CBLoginResult(false);
                }
            });
        }
        else
        {
            _CBLoginResult(true);
        }
    }

    IEnumerator TryGooglePlayGames()
    {
        authCode = PlayGamesPlatform.Instance.GetServerAuthCode();

        auth = FirebaseAuth.DefaultInstance;

        Credential credential = PlayGamesAuthProvider.GetCredential(authCode);
        auth.SignInWithCredentialAsync(credential).ContinueWith(task => {
            if (task.IsCanceled)
            {
                Debug.LogError("SignInWithCredentialAsync was canceled.");
                _CBLoginResult(false);
                return;
            }

            if (task.IsFaulted)
            {
                Debug.LogError("SignInWithCredentialAsync encountered an error: " + task.Exception);
                _CBLoginResult(false);
                return;
            }

            FirebaseUser newUser = task.Result;
            Debug.Log("Firebase DisplayName : " + newUser.DisplayName + "UserId : " + newUser.UserId);

            if (newUser != null)
            {
                var providerData = newUser.ProviderData;
                foreach (IUserInfo profile in newUser.ProviderData)
                {
                    Debug.Log("ProviderId : " + profile.ProviderId + "UserId : " + profile.UserId);
                    if ( profile.ProviderId == PLAYGAMES_PROVIDERID )
                    {
                        strId = profile.UserId;
                        _CBLoginResult(true);
                    }
                }
            }
        }); 
        yield break;
    }

    public void LogoutGPGS()
    {
        if(null != auth)
        {
            PlayGamesPlatform.Instance.SignOut();
            auth.SignOut();
        }
    }
}
