/*
 * Holds a sign-in result (name, id token, email claim, refresh token and code) and persists it to
 * one file under the app's persistent data path. The file has four lines in a fixed order: name,
 * id token, refresh token and code. Each line is a value passed through SignAppleDES.Encrypt
 * followed by a marker suffix, and load reads them back in the same order. Each setter that takes
 * a token saves all fields unless told not to, so fields set earlier are written along with it.
 */
using SimpleJSON;
using System;
using System.Text;
using UnityEngine;
using System.IO;


namespace SignInWithApple
{
    public class Token
    {

		private static string _save_token_path = null;
		private const string _name_postfix = "_name_postfix";
		private const string _id_token_postfix = "_id_token_postfix";
		private const string _refresh_token_postfix = "_refresh_token_postfix";
		private const string _original_code_postfix = "_original_code_postfix";

		private static void set_token_path()
		{
			if (_save_token_path == null)
			{
				_save_token_path = Path.Combine(Application.persistentDataPath, "sign_in_with_apple.txt");
			}
		}

		/// <summary>
		/// Returns null when no file exists or when the file lacks the field the chosen path needs.
		/// </summary>
		public static Token load(bool use_js)
		{
			set_token_path();
			Token token = null;
			//保存した鍵があったらそのまま使用
			if (File.Exists(_save_token_path))
			{
				token = new Token().load(_save_token_path, use_js);
			}
			return token;
		}

		private void save()
		{
			set_token_path();
			using (var sw = new StreamWriter(_save_token_path, false))
			{
				sw.Write(SignAppleDES.Encrypt(user_name));
				sw.WriteLine(_name_postfix);
				sw.Write(SignAppleDES.Encrypt(_original_id_token));
				sw.WriteLine(_id_token_postfix);
				sw.Write(SignAppleDES.Encrypt(_refresh_token));
				sw.WriteLine(_refresh_token_postfix);
				sw.Write(SignAppleDES.Encrypt(_original_code));
				sw.WriteLine(_original_code_postfix);
			}
		}
		public Token load(string path, bool use_js)
		{
			bool result = false;
			using (var sr = new StreamReader(path))
			{
				user_name = sr.ReadLine().Replace(_name_postfix, "");
				if (!user_name.Equals(""))
				{
					user_name = SignAppleDES.Decrypt(user_name);
				}

				// set_id_token is called with without_save so the file is not rewritten while this
				// reader holds it open. A failed decrypt of the id token rejects the whole file,
				// while the other fields fall back to empty.
				string s_id_token = sr.ReadLine().Replace(_id_token_postfix, "");
				if (!s_id_token.Equals(""))
				{
					s_id_token = SignAppleDES.Decrypt(s_id_token);
					if (s_id_token == null)
					{
						return null;
					}
					result = set_id_token(s_id_token, true);
				}

				string s_refresh_token = sr.ReadLine().Replace(_refresh_token_postfix, "");
				if (!s_refresh_token.Equals(""))
				{
					s_refresh_token = SignAppleDES.Decrypt(s_refresh_token);
					if (s_refresh_token == null)
					{
						s_refresh_token = "";
					}
					_original_refresh_token = _refresh_token = s_refresh_token;
				}

				_original_code = sr.ReadLine().Replace(_original_code_postfix, "");
				if (!_original_code.Equals(""))
				{
					_original_code = SignAppleDES.Decrypt(_original_code);
					if (_original_code == null)
					{
						_original_code = "";
					}
				}
				// Validity depends only on the path: the web path needs a refresh token and the
				// native path needs a code. The id-token result from above is overwritten here.
				if (use_js)
				{
					result = !string.IsNullOrEmpty(_refresh_token);
				}
				else
				{
					result = !string.IsNullOrEmpty(_original_code);
				}
			}
			if (result)
			{
				return this;
			}
			return null;
		}
		public void remove()
		{
			set_token_path();
			if (File.Exists(_save_token_path))
			{
				File.Delete(_save_token_path);
			}
		}

		private string _user_email;
		public string user_name;
		private string _original_code;
		private string _original_id_token;
		private JSONNode _id_token;
		private string _original_refresh_token;
		private string _refresh_token;
		public string user_email { get { return _user_email; } }

		public string original_code { get { return _original_code; } }
		public void set_code(string code)
		{
			_original_code = code;
		}
		public string original_id_token { get { return _original_id_token; } }
		public bool set_id_token(string id_token, bool without_save = false)
		{
			_original_id_token = id_token;

			string[] token_values = id_token.Split('.');

			//一旦、content部分をパースして取得
			if (token_values.Length >= 3)
			{
				// A JWT payload is the second dot-separated part, in base64url. '-' and '_' are
				// mapped back to '+' and '/', and padding is added. For example, 22 characters
				// give 22 % 4 = 2, so '==' is appended before decoding.
				string padded = token_values[1].Replace('-', '+').Replace('_', '/');
				int pad = padded.Length % 4;
				if (pad > 0)
				{
					padded += new string('=', 4 - pad);
				}
				_id_token = JSON.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(padded)));
				_user_email = (string)_id_token["email"];
				if(!without_save)
                {
					save();//保存
				}
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Only a null refresh token counts as expired, so an empty one does not.
		/// </summary>
		public bool is_expired { get { return _refresh_token == null; } }
		public string original_refresh_token { get { return _original_refresh_token; } }
		public bool set_refresh_token(string refresh_token, bool without_save = false)
		{
			// An empty value is rejected without changing the stored tokens or the file.
			if (string.IsNullOrEmpty(refresh_token))
			{
				return false;
			}
			_original_refresh_token = refresh_token;
			_refresh_token = refresh_token;
			if(!without_save)
            {
				save();//保存
			}
			return true;
		}
	}
}
