/*
 * Connects a native Android Google sign-in plugin to Firebase Authentication inside a Unity app.
 * init takes the default FirebaseAuth and starts the Java plugin. If the plugin already holds a
 * Google session, init fetches an ID token and signs in to Firebase silently before it reports
 * "success". sign_in either reuses a cached token or asks the plugin to sign in; the plugin's JSON
 * reply comes back through on_google_login_result and is exchanged for a Firebase credential. init
 * must run before sign_in or sign_out, because both use the Java object and auth instance it sets.
 */
using System;
using UnityEngine;
using Firebase.Auth;

namespace SignInWithGoogle
{
  public class GoogleLogin : MonoBehaviour
  {


    #region Singleton
    private static GoogleLogin _instance;

    /// <summary>
    /// When no instance exists yet, this creates a GameObject that survives scene loads and adds
    /// the component to it, so callers never need to place one in a scene.
    /// </summary>
    public static GoogleLogin instance
    {
      get
      {
        if (_instance != null)
        {
          return _instance;
        }
        // Create an instance if there is not one already.
        var gameObject = new GameObject("SignInWithGoogle");
        _instance = gameObject.AddComponent<GoogleLogin>();
        DontDestroyOnLoad(gameObject);

        return _instance;
      }
    }

    /// <summary>
    /// A copy placed in a scene registers itself only when no singleton exists yet; any later copy
    /// stays alive but is not the one instance returns.
    /// </summary>
    void Awake()
    {
      if (_instance == null)
      {
        _instance = this;
        DontDestroyOnLoad(gameObject);
      }
    }
    #endregion //Singleton 

    FirebaseAuth _firebase_auth; // Firebase.Auth.Auth instance
    FirebaseUser _firebase_user; // Firebase.Auth.User instnace

    /// <summary>
    /// Holds the UserId taken from the "google.com" entry of ProviderData, which is separate from
    /// the Firebase uid returned by user_Id.
    /// </summary>
    string _str_Id;

    public string user_Id
    {
      get
      {
        if (_firebase_user == null)
        {
          return null;
        }
        return _firebase_user.UserId;
      }
    }

    public string str_Id
    {
      get
      {
        return _str_Id;
      }
      set
      {
        _str_Id = value;
      }
    }
    const string GOOGLE_PROVIDERID = "google.com";

    /// <summary>
    /// The plugin starts with debug off, and the callback is answered once the optional silent
    /// sign-in finishes.
    /// </summary>
    public void init(System.Action<string> callback)
    {
      _firebase_auth = FirebaseAuth.DefaultInstance;

      android_native_plugin(false, "YOUR_GOOGLE_SERVER_CLIENT_ID.apps.googleusercontent.com", callback);

  
    }

    bool _is_initialized;
    public bool is_initialized { get { return _is_initialized; } }

    public bool is_logged_in { get { return (_firebase_user != null); } }
    /// <summary>
    /// A user who is already logged in gets "success" at once. Otherwise the callback waits in
    /// _sign_in_callback until the token exchange or on_google_login_result answers it.
    /// </summary>
    public void sign_in(System.Action<string> callback)
    {
      if (is_logged_in)
      {
        if (callback != null)
        {
          callback("success");
        }
      }
      else
      {
        _sign_in_callback = callback;

        google_login_sign_in();
      }
    }
    System.Action<string> _sign_in_callback;

    /// <summary>
    /// Answers the pending callback with "failed" for an empty token or a faulted task, "cancel"
    /// for a cancelled task, and "success" once a user is set. Each path clears the callback so it
    /// fires at most once.
    /// </summary>
    void sign_in(string id_token)
    {

      Debug.Log("GoogleLogin:sign_in : " + id_token);
      
      if (string.IsNullOrEmpty(id_token))
      {
        if (_sign_in_callback != null)
        {
          _sign_in_callback("failed");
          _sign_in_callback = null;
        }
        return;
      }

      // Only the Google ID token is passed; the access token argument is null.
      Credential credential = GoogleAuthProvider.GetCredential(id_token, null);

      _firebase_auth.SignInWithCredentialAsync(credential).ContinueWith(task =>
      {
        if (task.IsCanceled)
        {
          Debug.Log("GoogleLogin Sign in cancel");
          if (_sign_in_callback != null)
          {
            _sign_in_callback("cancel");
            _sign_in_callback = null;
          }
          return;
        }
        if (task.IsFaulted)
        {
          Debug.Log("GoogleLogin Sign in failed : " + task.Exception);
          if (_sign_in_callback != null)
          {
            _sign_in_callback("failed");
            _sign_in_callback = null;
          }
          return;
        }

        _firebase_user = task.Result;

        if (_firebase_user != null)
        {

          // If several entries match, the last google.com entry wins. If none match, _str_Id keeps
          // its earlier value.
          foreach (Firebase.Auth.IUserInfo info in _firebase_user.ProviderData)
          {
            Debug.Log("ProviderId : " + info.ProviderId + "UserId : " + info.UserId);

            if (info.ProviderId.Equals(GOOGLE_PROVIDERID))
            {
                _str_Id = info.UserId;
            }
          }

          if (_sign_in_callback != null)
          {
            _sign_in_callback("success");
          }
          _sign_in_callback = null;

        }
      });
    
    }

    /// <summary>
    /// Unlike sign_in, this method answers its own callback, never touches _sign_in_callback, and
    /// adds detail text to its failure messages.
    /// </summary>
    void quick_sign_in(string id_token, System.Action<string> callback)
    {

      Debug.Log("GoogleLogin:quick_sign_in : " + id_token);
      

      if (string.IsNullOrEmpty(id_token))
      {
        if (callback != null)
        {
          callback("failed : id_token is null");
        }
        return;
      }

      Credential credential = GoogleAuthProvider.GetCredential(id_token, null);

      if (credential == null)
      {
        if (callback != null)
        {
          callback("failed : credentail is null");
        }
        return;
      }


      _firebase_auth.SignInWithCredentialAsync(credential).ContinueWith(task =>
      {
        if (task.IsCanceled)
        {
          Debug.Log("GoogleLogin Quick Sign in cancel");
          if (callback != null)
          {
            callback("cancel");
          }
          return;
        }
        if (task.IsFaulted)
        {
          Debug.Log("GoogleLogin Quick Sign in failed : " + task.Exception);
          if (callback != null)
          {
            callback("failed - " + task.Exception);
          }
          return;
        }

        _firebase_user = task.Result;

        if (_firebase_user != null)
        {
          foreach (Firebase.Auth.IUserInfo info in _firebase_user.ProviderData)
          {
            Debug.Log("ProviderId : " + info.ProviderId + "UserId : " + info.UserId);


            if (info.ProviderId.Equals(GOOGLE_PROVIDERID))
            {
              _str_Id = info.UserId;
            }

          }

          if (callback != null)
          {
            callback("success");
          }

        }
      });

    }

    /// <summary>
    /// Clears the local user, then the Firebase session, then the native session together with the
    /// cached token.
    /// </summary>
    public void sign_out()
    {
      _firebase_user = null;
      _firebase_auth.SignOut();

      google_login_sign_out();
    }



    AndroidJavaObject _java_object;
    string _google_server_client_id;
    string _google_id_token;

    /// <summary>
    /// The silent path runs only when the plugin reports a session and its quick_sign_in JSON has
    /// code 0 and an id_token. Even when the Firebase exchange fails, init still reports "success";
    /// it only drops the cached token, so the next sign_in goes through the plugin. The return
    /// inside that branch keeps the callback from firing twice.
    /// </summary>
    public void android_native_plugin(bool is_debug, string server_client_id, System.Action<string> callback)
    {
      AndroidJavaClass class_object = new AndroidJavaClass("com.prisarex.googleloginsdk.GoogleLogin");
      _java_object = class_object.CallStatic<AndroidJavaObject>("initialize", is_debug);

      _google_server_client_id = server_client_id;

      if (_java_object.Call<bool>("is_signed_in"))
      {
        SimpleJSON.JSONNode json_node = SimpleJSON.JSON.Parse(_java_object.Call<string>("quick_sign_in"));
        if (json_node != null)
        {
          if (json_node["code"].AsInt == 0)
          {
            if (json_node["id_token"] != null)
            {
              _google_id_token = (string)json_node["id_token"];

              quick_sign_in(_google_id_token, (string result) =>
              {
                Debug.Log("GoogleLogin:quick_sign_in : " + result);
                if (result != "success")
                {
                  _google_id_token = null;
                }

                _is_initialized = true;
                if (callback != null)
                {
                  callback("success");
                }

              });
              return;
            }
          }
        }
      }
      _is_initialized = true;
      if (callback != null)
      {
        callback("success");
      }

    }

    /// <summary>
    /// A token cached during init is exchanged directly. Without one, the plugin is asked to sign
    /// in, and its result arrives later in on_google_login_result.
    /// </summary>
    void google_login_sign_in(){
      if (_google_id_token == null)
      {
        _java_object.Call("sign_in", _google_server_client_id);
      }
      else
      {
        sign_in(_google_id_token);
      }
    }
    /// <summary>
    /// Code 0 with an id_token goes on to sign_in. Code -2 answers "cancel" when a callback is
    /// pending. Anything else, including unparseable JSON or code 0 without a token, falls through
    /// to "failed". For example, {"code":-2} with no pending callback reaches the final check and
    /// does nothing.
    /// </summary>
    public void on_google_login_result(string json_raw)
    {

      Debug.Log("GoogleLogin:on_google_login_result : " + json_raw);

      SimpleJSON.JSONNode json_node = SimpleJSON.JSON.Parse(json_raw);
      if (json_node != null)
      {
        if (json_node["code"].AsInt == 0)
        {
          if (json_node["id_token"] != null)
          {
            sign_in(json_node["id_token"].Value);
            return;
          }
        }else
        if (json_node["code"].AsInt == -2)
        {
          if (_sign_in_callback != null)
          {
            _sign_in_callback("cancel");
            _sign_in_callback = null;
            return;
          }
        }
      }

      if (_sign_in_callback != null)
      {
        _sign_in_callback("failed");
        _sign_in_callback = null;
      }
    }
    /// <summary>
    /// Dropping the cached token makes the next sign_in ask the plugin instead of reusing the
    /// previous session's token.
    /// </summary>
    void google_login_sign_out()
    {
      _java_object.Call("sign_out", _google_server_client_id);
      _google_id_token = null;
    }

  }

}
