/*
 * Runs Sign in with Apple along a web path or a native path and reports the outcome as a string
 * ("success", "cancel", "failed" or "fail") to the callback passed to sign_in. The web path shows
 * a WebViewObject on Apple's authorize page and reads the form-post reply from the redirect page
 * through injected JavaScript. It then exchanges the code and validates the refresh token over
 * HTTP. The native path calls linked plugin functions with request ids issued by CallbackHandler.
 * Their replies come back through native_message_handler_callback and are queued, and a coroutine
 * drains that queue on the main thread. init must run before sign_in, and the Token it restores or
 * creates is persisted to disk.
 */
using AOT;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace SignInWithApple
{
	public class AppleID : MonoBehaviour
	{
		private static AppleID _instance = null;

		private static GameObject curtain_WebView = null;

		/// <summary>
		/// Creates a persistent GameObject with this component on first access if none exists yet.
		/// The new component's Awake claims the slot during AddComponent, and a later instance's
		/// Awake leaves _instance unchanged.
		/// </summary>
		public static AppleID instance
		{
			get
			{
				if (_instance == null)
				{
					var container = new GameObject();
					container.name = nameof(SignInWithApple);
					_instance = container.AddComponent<AppleID>();
					DontDestroyOnLoad(container);
				}
				return _instance;
			}
		}

		public static GameObject CurtainWebView
		{
			set
			{
				curtain_WebView = value;
			}
		}

		private void Awake()
        {
			if(_instance == null)
            {
				_instance = this;
				DontDestroyOnLoad(gameObject);
            }
        }
		///////////////////////////////////////////////////////////////////////////
		// publlic
		///////////////////////////////////////////////////////////////////////////

		public bool is_initialized
        {
            get
            {
				// All three settings passed to init must be non-empty. While this is false,
				// sign_in only logs and never calls its callback.
				return !string.IsNullOrEmpty(_client_id) && !string.IsNullOrEmpty(_redirect_uri) && !string.IsNullOrEmpty(_client_secret);
			}
        }
		public bool is_logged_in
        {
            get
            {
				// Logged in means a token exists and its id token carried an email claim. A
				// restored token without that claim counts as logged out.
				return _token != null && !string.IsNullOrEmpty(_token.user_email);
			}
        }

		/// <summary>
		/// Only the web path is set up here. A token is restored from disk only if it holds a
		/// refresh token, and that token is then checked against the token endpoint. The callback
		/// receives "success" in every branch, so callers learn whether a session was restored only
		/// from token or is_logged_in.
		/// </summary>
		public void init(string client_id, string redirect_uri, string client_secret, Action<string> callback, GameObject __curtain_WebView = null)
		{
			_client_id = client_id;
			_redirect_uri = redirect_uri;
			_client_secret = client_secret;
			CurtainWebView = __curtain_WebView;
			_use_apple_js = true;

			if (_use_apple_js)
			{
				//セッションも保存しておいて、期限が過ぎていなかったら復元
				_token = Token.load(true);
				if (_token != null)
				{
					validation_token_js(
					  (result) =>
						{
						  if (result == "success" || _token.is_expired == false)
						  {
							  if (callback != null)
							  {
								  callback("success");
							  }
						  }
						  else
						  {
							  _token = null;

							  if (callback != null)
							  {
								  callback("success");
							  }
						  }
					  }
					);
				}
				else
				{
					if (callback != null)
					{
						callback("success");
					}
				}
			}
			else
			if (callback != null)
			{
				callback("success");
			}
		}

		///Apple IDでサインイン
		public void sign_in(Action<string> callback)
        {
			if(!is_initialized)
            {
				Debug.Log("SignInWithApple.AppleID is not initialized.");
				return;
            }
			// The callback is stored so that the asynchronous web or native handlers can answer it
			// later. Each handler sets it to null after calling it, so a sign-in reports once.
			_sign_in_callback = callback;

			// ios13 or later
			if (_use_apple_js)
			{
				//ログイン済み
				if(_token != null && _token.is_expired == false)
                {
					// An in-memory token that still holds a refresh token skips the web view
					// entirely.
					callback("success");
					_sign_in_callback = null;
				}
				else
                {
					sign_in_with_apple_js();
				}
			}
			else
			{
				sign_in_with_apple_as();
			}
		}

		//ログアウト/トークンを削除
		public void sign_out()
		{
			// On the web path this deletes the saved token file as well as the in-memory token,
			// and nothing is sent to the server.
			if(_use_apple_js)
            {
				if(_token != null)
                {
					_token.remove();
					_token = null;
				}
            }
            else
            {
				sign_out_with_apple_as();
			}
			
		}

		//WebView終了
		public void Destroy_Webview()
        {
			// Does nothing on the native path or when no web view was opened.
			if (!_use_apple_js)
			{
				return;
			}
			if (null != _webview)
			{
				Destroy(_webview.gameObject);
			}
		}

		///////////////////////////////////////////////////////////////////////////
		// sign_in_with_apple_as
		///////////////////////////////////////////////////////////////////////////

		//native
		private void sign_in_with_apple_as()
        {
			// Starts the queue-draining coroutine only if none is running. The flag is set first
			// because the coroutine's loop exits as soon as the flag is false.
			if (_proceed_scheduled_callback == null)
            {
				_is_proceed_scheduled_callack = true;
				_proceed_scheduled_callback = StartCoroutine(proceed_scheduled_callback());
			}
			//認証状態の確認
			check_credentials();
        }

		private void sign_out_with_apple_as()
        {
			// Clearing the flag lets the draining coroutine end on its next frame.
			_is_proceed_scheduled_callack = false;
			_token.remove();
			_token = null;
		}

		//Appleユーザー認証状態を確認
		void check_credentials()
        {
			// Only a token with a stored user code is accepted here, because that code is the user
			// id sent to the native credential-state query.
			_token = Token.load(false);
			if (_token != null && !string.IsNullOrEmpty(_token.original_code))
			{
				// The single-use callback id ties the native reply to this lambda. An authorized
				// state reuses the saved token. Any other state deletes it and falls back to the
				// full sign-in prompt.
				SignInWithApple_get_credential_state(AppleID.CallbackHandler.add_message_callback(true,
				  (payload) =>
				  {
					var node = JSON.Parse(payload);
					if (node["_success"].AsInt != 0 && node["_credentialState"].AsInt == SignInWithApple_CredentialState_Authorized)
					  {
						  _sign_in_callback("success");
						  _sign_in_callback = null;
						  _is_proceed_scheduled_callack = false;
					  }
					  else
					  {
						_token.remove();
						_token = null;

						try_sign_in_with_apple();
					  }
				  }),
					_token.original_code
				);
			}
			else
			{
				try_sign_in_with_apple();
			}
        }

		//Apple ID Quick認証
		private void try_quick_sign_in_with_apple()
        {
			// Handles replies like try_sign_in_with_apple, except that a failure other than a user
			// cancel falls through to try_sign_in_with_apple instead of reporting "failed".
			SignInWithApple_quick_sign_in(AppleID.CallbackHandler.add_message_callback(true,
					   (payload) =>
					   {
						   var node = JSON.Parse(payload);
						   if (node["_success"].AsInt != 0)
						   {
							   if (node["_appleIdCredential"] != null && node["_appleIdCredential"]["_user"] != null)
							   {
								   _token = new Token();
								   if (node["_appleIdCredential"]["_fullName"] != null && node["_appleIdCredential"]["_fullName"]["_givenName"] != null)
								   {
									   _token.user_name = (string)node["_appleIdCredential"]["_fullName"]["_givenName"];
								   }
								   _token.set_code((string)node["_appleIdCredential"]["_user"]);

								   // The identity token arrives as base64 without padding, so '='
								   // is appended up to a multiple of four. For example, a length
								   // of 10 gives 10 % 4 = 2, and two '=' are added. The decoded
								   // JWT text then goes to set_id_token.
								   string padded = node["_appleIdCredential"]["_identityToken"].Value;
								   int pad = padded.Length % 4;
								   if (pad > 0)
								   {
									   padded += new string('=', 4 - pad);
								   }
								   _token.set_id_token(Encoding.UTF8.GetString(Convert.FromBase64String(padded)));
							   }

							   if (_token == null)
							   {
								   //Apple ID Quick認証に失敗したら通常の認証へ
								   try_sign_in_with_apple();
							   }
							   else
							   {
								   _sign_in_callback("success");
								   _sign_in_callback = null;

								   _is_proceed_scheduled_callack = false;//シーン遷移で止まらないようにコールバック格納を停止
							   }
						   }
						   else
						   {
							   if (node["_error"]["_code"].AsInt == SignInWithApple_AUTHENTICATION_CANCEL_CODE)
							   {
								   _sign_in_callback("cancel");
								   _sign_in_callback = null;

								   _is_proceed_scheduled_callack = false;//シーン遷移で止まらないようにコールバック格納を停止

							   }
							   else
							   {
								   //Apple ID Quick認証に失敗したら通常の認証へ
								   try_sign_in_with_apple();
							   }
						   }
					   }),
				   null
				);
		}

		//Apple IDでサインイン
		private void try_sign_in_with_apple()
        {
			// Final step of the native path. Every branch reports exactly one result and clears
			// the flag, so the draining coroutine stops.
			SignInWithApple_sign_in_with_apple(AppleID.CallbackHandler.add_message_callback(true,
					   (payload) =>
					   {
						   var node = JSON.Parse(payload);
						   if (node["_success"].AsInt != 0)
						   {
							   if (node["_appleIdCredential"] != null && node["_appleIdCredential"]["_user"] != null)
							   {
								   _token = new Token();
								   if (node["_appleIdCredential"]["_fullName"] != null && node["_appleIdCredential"]["_fullName"]["_givenName"] != null)
								   {
									   _token.user_name = (string)node["_appleIdCredential"]["_fullName"]["_givenName"];
								   }
								   // set_code runs before set_id_token because set_id_token saves
								   // the whole token. The user id must already be set to be
								   // written to the file that check_credentials reads later.
								   _token.set_code((string)node["_appleIdCredential"]["_user"]);

								   string padded = node["_appleIdCredential"]["_identityToken"].Value;
								   int pad = padded.Length % 4;
								   if (pad > 0)
								   {
									   padded += new string('=', 4 - pad);
								   }
								   _token.set_id_token(Encoding.UTF8.GetString(Convert.FromBase64String(padded)));
							   }
							   if (_token == null)
							   {
								   _sign_in_callback("failed");
							   }
							   else
							   {
								   _sign_in_callback("success");
							   }
							   _sign_in_callback = null;

							   _is_proceed_scheduled_callack = false;//シーン遷移で止まらないようにコールバック格納を停止

						   }
						   else
						   {
							   if (node["_error"]["_code"].AsInt == SignInWithApple_AUTHENTICATION_CANCEL_CODE)
							   {
								   _sign_in_callback("cancel");
							   }
							   else
							   {
								   _sign_in_callback("failed");
							   }
							   _sign_in_callback = null;

							   _is_proceed_scheduled_callack = false;//シーン遷移で止まらないようにコールバック格納を停止

						   }
					   }),
				   null
				);
		}
		private static bool _is_proceed_scheduled_callack = false;
		public static bool is_proceed_scheduled_callack
        {
			get
            {
				return _is_proceed_scheduled_callack;
			}
        }
		private Coroutine _proceed_scheduled_callback = null;
		/// <summary>
		/// Runs on the main thread once per frame while the flag is set. Native replies queued from
		/// other threads therefore reach their callbacks on Unity's thread. Clearing the coroutine
		/// field lets sign_in_with_apple_as start a new one.
		/// </summary>
		private IEnumerator proceed_scheduled_callback()
        {
            while (_is_proceed_scheduled_callack)
            {
				AppleID.CallbackHandler.execute_pending_callbacks();
                yield return null;
            }
			_proceed_scheduled_callback = null;
		}
		/// <summary>
		/// Native code calls this static method directly, so it carries the attribute needed for
		/// AOT-compiled callbacks. It catches every exception so none crosses back into native
		/// code.
		/// </summary>
		[MonoPInvokeCallback(typeof(NativeMessageHandlerCallbackDelegate))]
		public static void native_message_handler_callback(uint requestId, string payload)
		{
			try
			{
				AppleID.CallbackHandler.schedule_callback(requestId, payload);
			}
			catch (Exception exception)
			{
				Debug.Log("Received exception while scheduling a callback for request ID " + requestId);
				Debug.Log("Detailed payload:\n" + payload);
				Debug.Log("Exception: " + exception);
			}
		}

        ///////////////////////////////////////////////////////////////////////////
        // sign_in_with_apple_js
        ///////////////////////////////////////////////////////////////////////////

        public Token token { get { return _token; } }

		// UnityのInputを無効化する
		private void enable_input()
		{
			if (null != curtain_WebView)
			{
				curtain_WebView.SetActive(false);
			}
		}

		// UnityのInputを有効化する
		private void disable_input()
		{
			if (null != curtain_WebView)
			{
				curtain_WebView.SetActive(true);
			}
		}

		private void sign_in_with_apple_js()
		{
			// WebView作成
			_webview = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
			// The message handler acts only on "response:" messages while the view is visible, and
			// it hides the view at once, so any later response message is ignored. Parsing
			// continues in a coroutine behind a loading indicator.
			_webview.Init((msg) =>
			{
				Debug.Log($"Call From JS [{msg.Length}]");
				if (msg.StartsWith("response:") && _webview.GetVisibility())
                {
                    {
						StartCoroutine(sign_in_with_apple_js_result(msg));
						_webview.SetVisibility(false);
						PopupManager.Instance.AddLoading();
						enable_input();
					}
					
				}
			},
			false,
			"",
			(msg) =>
			{
				Debug.Log($"Call On Error [{msg}]");
			},
			(msg) =>
			{
				Debug.Log($"Call On Http Error [{msg}]");
			},
			(msg) => // On Load
			{
				// Pages other than the authorize page and the redirect page are ignored. On the
				// redirect page, the first script defines window.Unity.call, which sends a message
				// to Unity by navigating to a 'unity:' URL. The second script sends the page body
				// prefixed with 'response:'.
				if (msg.StartsWith(_apple_js_url))
				{
					Debug.Log("on_load:apple_js_url");
				}
				else
				if (msg.StartsWith(_redirect_uri))
				{
					Debug.Log("on_load:redirect_url");
					_webview.EvaluateJS(@"
							window.Unity = {
								call: function(msg) {
									window.location = 'unity:' + msg;
								}
							}
						");
					_webview.EvaluateJS(@"
							if (location) {
								var div = document.body;
								if (div != null) {
									window.Unity.call('response:' + div.innerHTML.toString());
								}
							}
						");
				}
			},
			false,
			0,
			null,
			null
			);

			// disable_input activates the curtain object so it covers the game while the web view
			// is shown. enable_input deactivates it when the view is hidden.
			disable_input();

			// The top margin equals the height of the bar that OnGUI draws, Screen.height / 20. On
			// a 2000-pixel-tall screen both are 100 pixels, so the Cancel button is not hidden
			// behind the page.
			_webview.SetMargins(0, Screen.height / 20, 0, 0, false);
			_webview.SetVisibility(true);

			// The query asks for both an authorization code and an id token, with name and email
			// scope. sign_in_with_apple_js_result assumes the redirect page prints the posted
			// values as key=value pairs joined by '&'.
			StringBuilder url_strings = new StringBuilder(this._apple_js_url);
			url_strings.Append("?client_id=").Append(_client_id);
			url_strings.Append("&redirect_uri=").Append(_redirect_uri);
			url_strings.Append("&response_type=").Append("code%20id_token");
			url_strings.Append("&scope=").Append("name%20email");
			url_strings.Append("&response_mode=").Append("form_post");//POSTで返す - 生成先のURLパラメータにtokenなどの情報を付加したいのであればGETにしておく
			string url = url_strings.ToString();
			_webview.LoadURL(url);
		}

		/// <summary>
		/// Cursor lock is cleared on every GUI event, even when no web view is shown.
		/// </summary>
		private void OnGUI()
        {
			//WebView表示中にタップすると何故かロックがかかるので
			Cursor.lockState = CursorLockMode.None;

			if (null != _webview && _webview.GetVisibility())
			{
				// The rectangles, style and one-pixel black texture are built on first display and
				// reused afterwards.
				if(!_is_initialized_gui)
                {
					_gui_rect_background = new Rect(0, 0, Screen.width, Screen.height / 20);
					_gui_rect_title = new Rect(Screen.width / 2 - (Screen.width / 8), 0, Screen.width / 4, Screen.height / 20);
					_gui_rect_cancel = new Rect(5, 5, Screen.width / 20, Screen.height / 20 - 10);

					_background_style = new GUIStyle(GUI.skin.box);
					_background_style.alignment = TextAnchor.MiddleCenter;
					Texture2D tex = new Texture2D(1, 1);
					tex.SetPixel(0, 0, new Color(0.0f, 0.0f, 0.0f, 1.0f));
					tex.Apply();
					_background_style.normal.background = tex;

					_is_initialized_gui = true;
				}
				GUI.BeginGroup(_gui_rect_background);
				GUI.Box(_gui_rect_background, "Sign in with Apple", _background_style);
				// Cancel hides the view and reports "cancel" once. The token is cleared only if a
				// callback was still pending.
				if (GUI.Button(_gui_rect_cancel, "Cancel"))
				{
					_webview.SetVisibility(false);
					if (_sign_in_callback != null)
					{
						_sign_in_callback("cancel");
						_sign_in_callback = null;
						_token = null;
					}
					enable_input();
				}
				GUI.EndGroup();
			}
		}
		private readonly int _version = 1;
		private const string _dll_name = "__Internal";
		private readonly string _apple_js_url = "https://appleid.apple.com/auth/authorize";

		/// <summary>
		/// Chooses between the web and native paths; init sets it to true.
		/// </summary>
		private bool _use_apple_js = false;
		private string _client_id;
		private string _redirect_uri;
		private string _client_secret;
		private System.Action<string> _sign_in_callback;
		private Token _token = null;
		private WebViewObject _webview = null;

		private Rect _gui_rect_background;
		private Rect _gui_rect_title;
		private Rect _gui_rect_cancel;
		private bool _is_initialized_gui = false;
		private GUIStyle _background_style;

		/// <summary>
		/// "__Internal" makes these calls bind to functions linked into the app binary itself. Each
		/// function that takes a request id replies later through native_message_handler_callback.
		/// </summary>
		[DllImport(_dll_name, EntryPoint = "SignInWithApple_setup_native_message_handler_callback")]
		public static extern void SignInWithApple_setup_native_message_handler_callback(NativeMessageHandlerCallbackDelegate callback);
		[DllImport(_dll_name, EntryPoint = "SignInWithApple_get_credential_state")]
		public static extern void SignInWithApple_get_credential_state(uint request_id, string user_id);
		[DllImport(_dll_name, EntryPoint = "SignInWithApple_sign_in_with_apple")]
		public static extern void SignInWithApple_sign_in_with_apple(uint request_id, string nonce);
		[DllImport(_dll_name, EntryPoint = "SignInWithApple_quick_sign_in")]
		public static extern void SignInWithApple_quick_sign_in(uint request_id, string nonce);
		[DllImport(_dll_name, EntryPoint = "SignInWithApple_register_credentials_revoked_callback_id")]
		public static extern void SignInWithApple_register_credentials_revoked_callback_id(uint callback_id);

		private const int SignInWithApple_AUTHENTICATION_CANCEL_CODE = 1001;

		private const int SignInWithApple_CredentialState_Authorized = 1;

		//Unity Runtime
		private class Entry
		{
			/// <summary>
			/// Single-use entries are removed once their reply is queued. The credentials-revoked
			/// entry stays registered for repeated replies.
			/// </summary>
			public readonly bool is_single_use;
			public readonly Action<string> callback;

			public Entry(bool is_single_use_, Action<string> callback_)
			{
				is_single_use = is_single_use_;
				callback = callback_;
			}
		}
		///////////////////////////////////////////////////////////////////////////
		// private Unity
		///////////////////////////////////////////////////////////////////////////

		private static class CallbackHandler
		{
			private const uint _initial_callback_id_ = 1;
			private const uint _max_callback_id_ = uint.MaxValue;

			/// <summary>
			/// The first subscriber registers a persistent callback id with the native side. The
			/// last unsubscriber removes it and registers 0, so the native side holds an id only
			/// while someone listens.
			/// </summary>
			public static event Action<string> native_credentials_revoked
			{
				add
				{
					lock (_lock)
					{
						if (_native_credentials_revoked == null)
						{
							_credentials_revoked_callback_id = 
								add_message_callback(false,
								(payload) =>
								{
									_native_credentials_revoked(payload);
								}
							);
							SignInWithApple_register_credentials_revoked_callback_id(_credentials_revoked_callback_id);
						}
						_native_credentials_revoked += value;
					}
				}
				remove
                {
					lock (_lock)
                    {
                        _native_credentials_revoked -= value;
						if (_native_credentials_revoked == null)
                        {
							remove_message_callback(_credentials_revoked_callback_id);
							_credentials_revoked_callback_id = 0;
							SignInWithApple_register_credentials_revoked_callback_id(0);
                        }
                    }
                }
			}


			/// <summary>
			/// Called from the native callback, possibly off the main thread. A reply is queued
			/// only if its id is known and the flag is set. Otherwise it is dropped, and a
			/// single-use entry stays in the dictionary.
			/// </summary>
			public static void schedule_callback(uint request_id, string payload)
			{
				lock (_lock)
				{
					Entry entry = null;
					if (_callback_dictionary.TryGetValue(request_id, out entry) && is_proceed_scheduled_callack )
					{
						Action<string> callback = entry.callback;
						_scheduled_action.Add(() =>
						{
							callback(payload);
						});

						if (entry.is_single_use)
						{
							_callback_dictionary.Remove(request_id);
						}
					}
				}
			}
			/// <summary>
			/// Drains the queue in arrival order while holding the lock. C# locks are re-entrant
			/// for the same thread, so a callback that registers a new request does not deadlock,
			/// as the fallback to try_sign_in_with_apple does.
			/// </summary>
			public static void execute_pending_callbacks()
			{
				lock (_lock)
				{
					while (_scheduled_action.Count > 0)
					{
						Action next = _scheduled_action[0];
						_scheduled_action.RemoveAt(0);

						// Systems who call into this function may not be thread safe so we call into the _callback_dictionary in a
						// single-threaded manner.
						next();
					}
				}
			}

			/// <summary>
			/// Registers the native message handler on first use. Ids start at 1 and wrap back to 1
			/// before reaching uint.MaxValue, so 0 is never issued and can stand for no callback.
			/// </summary>
			public static uint add_message_callback(bool is_single_use, Action<string> callback)
			{
				if (!_is_initialized)
				{
					SignInWithApple_setup_native_message_handler_callback(AppleID.native_message_handler_callback);
					_is_initialized = true;
				}

				if (callback == null)
				{
					throw new Exception("Can't add a null Message Callback.");
				}

				uint callback_id = 0;

				lock (_lock)
				{
					callback_id = _callback_id;

					_callback_id++;
					if (_callback_id >= _max_callback_id_)
					{
						_callback_id = _initial_callback_id_;
					}

					var entry = new Entry(is_single_use, callback);
					_callback_dictionary.Add(callback_id, entry);
				}

				return callback_id;
			}

			/// <summary>
			/// Throws for an unknown id, so the caller must pass only ids that are still
			/// registered.
			/// </summary>
			public static void remove_message_callback(uint request_id)
			{
				lock (_lock)
				{
					if (!_callback_dictionary.ContainsKey(request_id))
					{
						throw new Exception("Callback with id " + request_id + " does not exist and can't be removed");
					}

					_callback_dictionary.Remove(request_id);
				}
			}

			private static uint _callback_id = 1;
			private static bool _is_initialized = false;
			private static uint _credentials_revoked_callback_id = 0;
			private static event Action<string> _native_credentials_revoked = null;
			private static readonly object _lock = new object();
			private static readonly Dictionary<uint, Entry> _callback_dictionary = new Dictionary<uint, Entry>();
			private static readonly List<Action> _scheduled_action = new List<Action>();			
		}
		public delegate void NativeMessageHandlerCallbackDelegate(uint requestId, string payload);

		///////////////////////////////////////////////////////////////////////////
		// private js
		///////////////////////////////////////////////////////////////////////////

		private IEnumerator sign_in_with_apple_js_result(string result)
		{
			// Substring(9) drops the "response:" prefix. "&amp;" is turned back into "&" because
			// innerHTML escapes the ampersands between fields.
			result = result.Substring(9).Replace("&amp;", "&");
			string[] values = result.Split('&');
			Dictionary<string, string> dict = new Dictionary<string, string>();
			foreach (string value in values)
			{
				// Only pieces with exactly one '=' are kept, so a value containing '=' is dropped.
				// A repeated key makes Dictionary.Add throw.
				string[] pair = value.Split('=');

				if (pair != null && pair.Length == 2)
				{
					dict.Add(pair[0], pair[1]);
					Debug.Log(pair[0]);
				}
			}

			var cannceled = false;
			// An error whose text contains "cancel" is reported as "cancel". Any other error, or a
			// missing id_token, is reported as "fail".
			if (dict.ContainsKey("error"))//error
			{
				if (dict["error"].Contains("cancel"))
				{
					cannceled = true;
				}
				_token = null;
			}
			else if (!dict.ContainsKey("id_token"))//token
			{
				_token = null;
			}
			else
			//成功
			{
				_token = new Token();

				if (dict.ContainsKey("user"))
				{
					// The user field is URL-escaped JSON, and only name.firstName is taken from
					// it.
					var url_user_value = WWW.UnEscapeURL(dict["user"]);
					if (!string.IsNullOrEmpty(url_user_value))
					{
						var weg_response_JSON = JSON.Parse(url_user_value);
						if (weg_response_JSON != null && weg_response_JSON["name"] != null && weg_response_JSON["name"]["firstName"] != null)
						{
							_token.user_name = weg_response_JSON["name"]["firstName"].Value;
						}
					}
				}
				if (dict.ContainsKey("code"))
				{
					_token.set_code(dict["code"]);
				}
				// An id token with fewer than three dot-separated parts discards the whole token.
				// A valid one is saved to disk by set_id_token, together with the code set just
				// before.
				if (_token.set_id_token(dict["id_token"]) == false)
				{
					_token = null;
				}
			}

			if (_token == null)
			{
				if (cannceled)
				{
					if (_sign_in_callback != null)
					{
						_sign_in_callback("cancel");
						_sign_in_callback = null;
					}
				}
				else
				{
					Debug.Log("error ocurred");
					if (_sign_in_callback != null)
					{
						_sign_in_callback("fail");
						_sign_in_callback = null;
					}
				}
			}
			else
			//Refreshトークンを取得(Refreshトークンはid_token発行時に一緒に返されるcodeをサーバー側で引き換える必要がある）
			{
				// "success" is sent only after the code exchange coroutine has finished.
				yield return obtain_refresh_token();
				if (_sign_in_callback != null)
				{
					_sign_in_callback("success");
					_sign_in_callback = null;
				}
			}
			yield return null;
		}

		//Refreshトークンを取得(Refreshトークンはid_token発行時に一緒に返されるcodeをサーバー側で引き換える必要がある）
		private IEnumerator obtain_refresh_token()
		{
			// Exchanges the authorization code using the authorization_code grant. A refresh token
			// in the reply is stored, which rewrites the token file, and then validated.
			WWWForm form = new WWWForm();
			form.AddField("code", _token.original_code);
			form.AddField("client_id", _client_id);
			form.AddField("client_secret", _client_secret);
			form.AddField("redirect_uri", _redirect_uri);
			form.AddField("grant_type", "authorization_code");

			string downloaded_text;
			string downloaded_error;
			long responseCode;
			using (var web_request = UnityWebRequest.Post("https://appleid.apple.com/auth/token", form))
			{
				var op = web_request.Send();
				while (!op.isDone)
				{
					yield return null;
				}
				downloaded_text = null;
				downloaded_error = null;
				responseCode = 0;

				if (web_request.downloadHandler.data != null)
				{
					downloaded_text = Encoding.UTF8.GetString(web_request.downloadHandler.data);
				}
				downloaded_error = web_request.error;

				var response_header = web_request.GetResponseHeaders();
				if (response_header != null)
				{
					string value = string.Empty;
					foreach (var key in response_header.Keys)
					{
						value += string.Format("({0},{1})", key, response_header[key]);
					}
					Debug.Log("response_header : " + value);
				}

				if (web_request.isNetworkError)
				{
					// responseCode is a local status, not the HTTP code. 0 means usable; a network
					// error keeps the HTTP code or -1; any other error string gives -1.
					responseCode = web_request.responseCode != 0 ? web_request.responseCode : -1;
				}
				else if (!string.IsNullOrEmpty(downloaded_error))
				{
					responseCode = -1;
				}
				else
				{
					responseCode = 0;
				}

				web_request.Dispose();
			}

			if (responseCode != 0)
			{
				Debug.Log("error_code: " + responseCode + " error: " + downloaded_error);
			}
			else
			{
				//成功
				var node = JSON.Parse(downloaded_text);
				if (node != null)
				{
					if (node["refresh_token"] != null)
					{
						_token.set_refresh_token((string)node["refresh_token"]);

						yield return StartCoroutine(validation_refresh_token());
					}
				}
			}
			Debug.Log("obtain refresh code response received");
		}

		//Token.refresh_tokenの有効性を確認
		private void validation_token_js(Action<string> callback)
		{
			// A token without a refresh token fails at once, without a request.
			if (_token == null || string.IsNullOrEmpty(_token.original_refresh_token))
			{
				callback("fail");
				return;
			}
			StartCoroutine(validation_refresh_token(callback));
		}

		//Token.refresh_tokenの有効性を確認
		private IEnumerator validation_refresh_token(Action<string> callback = null)
		{
			// Uses the refresh_token grant, and the reply counts as valid only when it contains
			// access_token. The callback gets exactly one result because it is set to null after
			// "success". With no callback, as when called from obtain_refresh_token, the outcome
			// is only logged.
			WWWForm form = new WWWForm();

			form.AddField("client_id", _client_id);
			form.AddField("client_secret", _client_secret);
			form.AddField("grant_type", "refresh_token");
			form.AddField("refresh_token", _token.original_refresh_token);

			string downloaded_text;
			string downloaded_error;
			long responseCode;
			using (var web_request = UnityWebRequest.Post("https://appleid.apple.com/auth/token", form))
			{
				var op = web_request.Send();
				while (!op.isDone)
				{
					yield return null;
				}
				downloaded_text = null;
				downloaded_error = null;
				responseCode = 0;

				if (web_request.downloadHandler.data != null)
				{
					downloaded_text = Encoding.UTF8.GetString(web_request.downloadHandler.data);
				}
				downloaded_error = web_request.error;

				var response_header = web_request.GetResponseHeaders();
				if (response_header != null)
				{
					string value = string.Empty;
					foreach (var key in response_header.Keys)
					{
						value += string.Format("({0},{1})", key, response_header[key]);
					}
					Debug.Log("response_header : " + value);
				}

				if (web_request.isNetworkError)
				{
					responseCode = web_request.responseCode != 0 ? web_request.responseCode : -1;
				}
				else if (!string.IsNullOrEmpty(downloaded_error))
				{
					responseCode = -1;
				}
				else
				{
					responseCode = 0;
				}

				web_request.Dispose();
			}

			if (responseCode != 0)
			{
				Debug.Log("error_code: " + responseCode + " error: " + downloaded_error);
			}
			else
			{
				//成功
				var node = JSON.Parse(downloaded_text);
				if (node != null)
				{
					if (node["access_token"] != null)
					{
						if (callback != null)
						{
							callback("success");
							callback = null;
						}
					}
				}
			}
			if (callback != null)
			{
				callback("fail");
			}
			Debug.Log("validation refresh code response received");
		}
	}
}
