using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The string table: the XML that GlobalDefine.szStringUrl names, read through XmlIO for the
/// language GlobalDefine.eLanguage. Keys the table lacks read as ":)", which
/// LocalizeUILabelFromXML takes for "not there".
/// </summary>
public class StringPack : SingletonInitialize
{
	public const string NOT_FOUND = ":)";

	/// <summary>Keys named in code; the name is the key.</summary>
	public enum KEY
	{
		STRING_SOCIAL_REWARD_0,
		STRING_SOCIAL_REWARD_1,
		STRING_SOCIAL_REWARD_2,
		STRING_SOCIAL_REWARD_3,
		STRING_SOCIAL_REWARD_4,
		FACEBOOK_INVITE_FRIEND0,
		FACEBOOK_INVITE_FRIEND1,
		STRING_POPUP_FB_FRIENDCANCLE_INVITE,
		STRING_EVENTCHANGE_END,
		STRING_BUYABLE,
		STRING_PASSWORD_U,
	}

	/// <summary>Keys named in code; the name is the key.</summary>
	public enum eStringName
	{
		CLIENT_VERSION,
		STRING_REFERRAL_TXT4,
		STRING_REFERRAL_TXT6,
		STRING_REFERRAL_TXT5,
		STRING_REFERRALCODE_TUTORIAL1,
		STRING_REFERRALCODE_TUTORIAL2,
		STRING_REFERRALCODE_TUTORIAL3,
		STRING_REFERRALCODE_TUTORIAL4,
	}

	private static Dictionary<string, string> _dicString = new Dictionary<string, string>();

	private bool _isLoaded = false;
	private bool _isLoading = false;
	private System.Action _onComplete;
	private System.Action _onFail;

	public bool isLoaded
	{
		get { return _isLoaded; }
	}

	public static int dicCount
	{
		get { return _dicString.Count; }
	}

	public static string GetString(string __strKey)
	{
		string value;
		if (__strKey != null && _dicString.TryGetValue(__strKey, out value))
		{
			return value;
		}
		return NOT_FOUND;
	}

	public static string GetString(System.Enum __eKey)
	{
		return GetString(__eKey.ToString());
	}

	public static string GetStringFormat(string __strKey, params object[] __args)
	{
		return string.Format(GetString(__strKey), __args);
	}

	/// <summary>
	/// Replaces the table with the one in the XML; false (table kept) when it can't be read.
	/// </summary>
	public static bool LoadXml(string __strXml)
	{
		try
		{
			_dicString = XmlIO.StringItemIO.Read(__strXml, GlobalDefine.eLanguage);
			return true;
		}
		catch (System.Exception e)
		{
			Debug.LogError("StringPack::LoadXml " + e.Message);
			return false;
		}
	}

	/// <summary>
	/// Fetches the table once. A call while it loads waits for the same answer; a call after it
	/// loaded answers at once.
	/// </summary>
	public void Initialize(System.Action __onComplete, System.Action __onFail)
	{
		if (_isLoaded)
		{
			if (__onComplete != null)
			{
				__onComplete();
			}
			return;
		}

		_onComplete += __onComplete;
		_onFail += __onFail;
		if (_isLoading)
		{
			return;
		}
		_isLoading = true;
		DownManager.AddDelegateCallback(EDownManagerType.STRING, GlobalDefine.szStringUrl, false, OnLoaded, OnLoadFailed);
	}

	void OnLoaded(CDownManagerItem __item)
	{
		_isLoading = false;
		if (LoadXml(__item.objDownloaded as string) == false)
		{
			OnLoadFailed(__item);
			return;
		}
		_isLoaded = true;
		System.Action onComplete = _onComplete;
		_onComplete = null;
		_onFail = null;
		if (onComplete != null)
		{
			onComplete();
		}
	}

	void OnLoadFailed(CDownManagerItem __item)
	{
		_isLoading = false;
		System.Action onFail = _onFail;
		_onComplete = null;
		_onFail = null;
		if (onFail != null)
		{
			onFail();
		}
	}
}
