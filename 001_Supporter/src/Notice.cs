/*
 * Runs a notice popup with a list page and a detail page, switched by sliding one shared position
 * tween. Enabling the object calls the list request, which sends only while _isListReq is false
 * and sets that flag on its first send. The success callback parses the reply into _listNotice,
 * fills up to two notice or update rows, and starts loading up to seven event banners. Clicking a
 * row or banner reads the notice seq from the clicked object's name, clears the detail page,
 * requests that notice's content, and slides the page left. Close can record today's day of month
 * in PlayerPrefs before hiding the popup.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

// notice 공지
public class Notice : MonoBehaviour

{
	/// <summary>
	/// These byte values are matched against the "type" field of each entry, after casting to int.
	/// </summary>
	private enum eNoticeType : byte
	{
		eNoticeType_Notice = 1,
		eNoticeType_Update = 2,
		eNoticeType_Event = 3,
	}

	/// <summary>
	/// One NOTICE_LIST entry; date holds reg_date as seconds, added later to a fixed base time for
	/// display.
	/// </summary>
	private struct sNoticeListInfo
	{
		public int seq;
		public byte type;
		public string subject;
		public string url;
		public uint date;
	}

	private struct sWebTextureInfo
	{
		public string url;
		public Texture tex;
	}

	public	UIButton			_btnExit		= null;

	public	UIToggle			_tglDontShow	= null;
	public	UIButton			_btnClose		= null;

	public	UIButton			_btnBack		= null;

	// page ---------------------------------
	public	TweenPosition		_tpPage			= null;

	/// <summary>
	/// These arrays run in parallel by row index; MakeRecently writes indexes 0 and 1, so each
	/// needs at least two elements.
	/// </summary>
	public	UISprite[]			_sprList_Category	= null;
	public	UILabel[]			_lblList_Subject	= null;
	public	UILabel[]			_lblList_Date		= null;
	/// <summary>
	/// IELoadEventTexture writes one entry per event notice, up to seven.
	/// </summary>
	public	UITexture[]			_texList_EventBanner= null;

	/// <summary>
	/// Moved below the last shown banner by IELoadEventTexture.
	/// </summary>
	public	Transform			_trList_EnoughBanner	= null;

	public	UILabel				_lblExp_Subject		= null;
	public	UILabel				_lblExp_SubSubject	= null;
	public	UILabel				_lblExp_Content		= null;
	public	UITexture			_texExp_Texture		= null;

	/// <summary>
	/// Kept 653 units below the content label's bottom by CBApiNoticeInfo.
	/// </summary>
	public	Transform			_trExp_EnoughTexture= null;


	public	UIScrollView		_scrExp_Content		= null;

	/// <summary>
	/// Cleared and refilled in server order on each successful list reply.
	/// </summary>
	private List<sNoticeListInfo> _listNotice = new List<sNoticeListInfo>();

	private	bool				_isListReq	= false;

	void Start()
	{

	}

	/// <summary>
	/// Each activation starts again on the list page.
	/// </summary>
	void OnEnable()
	{
		OnListPage();
	}

//-----------------------------------------------------

	private void InitExplanation()
	{
		_lblExp_Subject.text = string.Empty;
		_lblExp_SubSubject.text = string.Empty;
		_lblExp_Content.text = string.Empty;
		_texExp_Texture.mainTexture = null;

		_scrExp_Content.MoveRelative( new Vector3( 0.0f, 0.0f, 0.0f ) );
		// Returns the scrolled content to its start, so a new notice is not shown at the old
		// notice's scroll offset.
		_scrExp_Content.ResetPosition();
		
	}

	public void OnClickItem()
	{
		GameObject goClicked = UIEventTrigger.current.gameObject;
		Debug.Log( "OnClickItem name:" + goClicked.name );

		// The clicked object's name must parse as an integer, otherwise int.Parse throws; list
		// rows and banners are renamed to their notice seq so the name carries the id.
		int iClicked = int.Parse( goClicked.name );
		OnExplanationPage( iClicked );
	}

	public void OnClickClose()
	{
		Debug.Log( "OnClickClose _tglDontShow.value:" + _tglDontShow.value.ToString() + " Day:" + System.DateTime.Now.Day );

		if( true == _tglDontShow.value )
		{
			// Only the day of month (1 to 31) is stored, so any later check can compare only that
			// number.
			PlayerPrefs.SetInt( "NoticeDay", System.DateTime.Now.Day );
		}

		this.gameObject.SetActive( false );
	}

	public void OnClickBack()
	{
		OnListPage();
	}

	private void OnListPage()
	{
		OnApiNoticeListReq();

		_btnBack.gameObject.SetActive( false );

		_tpPage.enabled	= true;
		// The list page sits at x 0 and the detail page at x -1280; resetting replays the tween
		// from its start toward this target.
		_tpPage.to		= new Vector3( 0.0f, 0.0f, 0.0f );

		_tpPage.ResetToBeginning();

	}

	private void OnExplanationPage( int iSeq )
	{
		// Clearing comes first so old text and image do not stay visible while the new request is
		// pending.
		InitExplanation();

		OnApiNoticeInfoReq( iSeq );

		_btnBack.gameObject.SetActive( true );

		_tpPage.enabled	= true;
		_tpPage.to		= new Vector3( -1280.0f, 0.0f, 0.0f );

		_tpPage.ResetToBeginning();
	}

//-----------------------------------------------------
// Web Api
// noticeList
	public void OnApiNoticeListReq()
	{
		if (_isListReq == true)
		{
			return;
		}

		_isListReq = true;

		int iUserNo									= GlobalData.GetDBLoginInfo().nUserNo;
		string szToken								= GlobalData.GetDBLoginInfo().szLoginToken;
		
		string szParam								= string.Format( "userUSN={0}&userLoginToken={1}", iUserNo , szToken );

		string szWebUrl								= GameManager.Instance.GetWebUrl( GameManager.eWebReqAddressType.eWebReqAddressType_NoticeList, szParam );

		// DownManager calls back by method name on this gameObject, so the two callback names must
		// match the methods below.
		DownManager.Add( EDownManagerType.API, szWebUrl, false, this.gameObject, "CBApiNoticeList", "CBApiFailNoticeList" );
	}

	void CBApiNoticeList( CDownManagerItem item )
	{
		string szRet	= item.objDownloaded as string;
		Debug.Log( "CBApiNoticeList szRet:" + szRet );

		SimpleJSON.JSONNode node_root = SimpleJSON.JSONNode.Parse( szRet );
		if( node_root == null )
		{
			// An unparsable reply is dropped silently and the list keeps its earlier contents.
			return;
		}

		SimpleJSON.JSONNode node_result = node_root["proc_stat"];
		if( null != node_result )
		{
			// A proc_stat of 0 means success; any other value leaves the page unchanged.
			if( node_result.AsInt == 0 )
			{
				GameManager.Instance._isAppOnceLogin	= false;

				SimpleJSON.JSONNode node_array = node_root["NOTICE_LIST"];

				if( null != node_array )
				{
					_listNotice.Clear();

					for( int i = 0; i < node_array.Count; ++i )
					{
						sNoticeListInfo data	= new sNoticeListInfo();

						// Each field is parsed strictly; a missing or non-numeric value throws and
						// stops the loop partway through the list.
						data.seq				= int.Parse( node_array[i]["seq"] );
						data.type				= byte.Parse( node_array[i]["type"] );
						data.subject			= node_array[i]["subject"].Value;
						data.url				= node_array[i]["banner_url"].Value;
						data.date				= uint.Parse( node_array[i]["reg_date"].Value );

						_listNotice.Add( data );
					}

					MakeRecently();
					MakeEvent();
				}
			}
		}
	}

	private void MakeRecently()
	{
		int i = 0;

		foreach( sNoticeListInfo data in _listNotice )
		{
			// Only notice and update entries become rows, and the loop stops after the second row;
			// rows not reached keep their earlier text.
			if( data.type == (int)eNoticeType.eNoticeType_Notice || data.type == (int)eNoticeType.eNoticeType_Update )
			{
				_sprList_Category[i].transform.parent.name = data.seq.ToString();

				_sprList_Category[i].spriteName	= data.type == (int)eNoticeType.eNoticeType_Notice ? "round_notice" : "round_update";
				_lblList_Subject[i].text		= data.subject;

				// The base time is nine hours past midnight, so reg_date seconds are shown with
				// that offset; for example, 86400 shows the day after the base day.
				System.DateTime pastTime	= new System.DateTime( 1970, 1, 1, 9, 0, 0 );
				pastTime					= pastTime.AddSeconds( (double)data.date );

				_lblList_Date[i].text		= pastTime.ToString( "yyyy-MM-dd" );

				++i;

				if( 2 <= i )
				{
					break;
				}
			}
		}
	}

	private void MakeEvent()
	{
		StartCoroutine( "IELoadEventTexture" );
	}

	/// <summary>
	/// Everything runs before the first yield, so the whole body finishes in the frame it starts;
	/// TextureManager fetches each banner image.
	/// </summary>
	private IEnumerator IELoadEventTexture()
	{
		int i = 0;

		foreach( sNoticeListInfo data in _listNotice )
		{
			if( data.type == (int)eNoticeType.eNoticeType_Event )
			{
				_texList_EventBanner[i].gameObject.SetActive( true );
				_texList_EventBanner[i].transform.name = data.seq.ToString();

				Singleton< TextureManager >.Instance.WebDownloadCacheMemory( data.url, _texList_EventBanner[i], null, true );

				++i;

				if( i >= 7 )
				{
					break;
				}
			}
		}

		// Example: three banners give -170 * 3 - 200 = -710; no banners give -200.
		int iPositionY = -170 * i - 200;

		_trList_EnoughBanner.localPosition = new Vector3( 0.0f, iPositionY, 0.0f );

		yield break;
	}

	void CBApiFailNoticeList()
	{
	}

// noticeInfo
	public void OnApiNoticeInfoReq( int iSeqNumber )
	{
		int iUserNo									= GlobalData.GetDBLoginInfo().nUserNo;
		string szToken								= GlobalData.GetDBLoginInfo().szLoginToken;
		
		string szParam								= string.Format( "userUSN={0}&userLoginToken={1}&noticeSEQ={2}", iUserNo , szToken, iSeqNumber );

		string szWebUrl								= GameManager.Instance.GetWebUrl( GameManager.eWebReqAddressType.eWebReqAddressType_NoticeContentsInfo, szParam );

		DownManager.Add( EDownManagerType.API, szWebUrl, false, this.gameObject, "CBApiNoticeInfo", "CBApiFailNoticeInfo" );
	}

	void CBApiNoticeInfo( CDownManagerItem item )
	{
		string szRet	= item.objDownloaded as string;
		Debug.Log( "CBApiNoticeInfo szRet:" + szRet );

		SimpleJSON.JSONNode node_root = SimpleJSON.JSONNode.Parse( szRet );
		if( node_root == null )
		{
			return;
		}

		SimpleJSON.JSONNode node_result = node_root["proc_stat"];
		if( null != node_result )
		{
			if( node_result.AsInt == 0 )
			{
				GameManager.Instance._isAppOnceLogin	= false;

				SimpleJSON.JSONNode node_array = node_root["NOTICE_CONTENTS"];

				if( null != node_array )
				{
					_lblExp_Subject.text = node_array[0]["subject"].Value;


					string szType	= string.Empty;
					string szDate	= string.Empty;
					// An unknown type falls to the event label, the same as type 3.
					switch( int.Parse( node_array[0]["type"] ) )
					{
					case (int)eNoticeType.eNoticeType_Notice:
						szType		= StringPack.GetString( "LOBBY_NOTICE_NOTICE" );
						break;

					case (int)eNoticeType.eNoticeType_Update:
						szType		= StringPack.GetString( "LOBBY_NOTICE_UPDATE" );
						break;

					case (int)eNoticeType.eNoticeType_Event:
						szType		= StringPack.GetString( "LOBBY_NOTICE_EVENT" );
						break;

					default:
						szType		= StringPack.GetString( "LOBBY_NOTICE_EVENT" );
						break;

					}

					System.DateTime pastTime	= new System.DateTime( 1970, 1, 1, 9, 0, 0 );
					pastTime					= pastTime.AddSeconds( (double)uint.Parse( node_array[0]["reg_date"].Value ) );

					szDate						= pastTime.ToString( "yyyy-MM-dd" );

					_lblExp_SubSubject.text = string.Format( "{0}  |   {1} ", szType, szDate );


					_lblExp_Content.text = node_array[0]["content"].Value;

					// The image is placed just under the content label; a label height of 400 puts
					// it at y -250 and the marker at -903.
					_texExp_Texture.transform.localPosition = new Vector3( 0.0f, (float)( 150 - _lblExp_Content.height), 0.0f );
					_trExp_EnoughTexture.localPosition = new Vector3( 0.0f, (float)( 150 - _lblExp_Content.height - 653), 0.0f );


					// The length is taken from the node's string form rather than from Value, so
					// very short entries start no download.
					if( node_array[0]["img_url"].ToString().Length > 5 )
					{
						string szUrl	= node_array[0]["img_url"].Value;
						StartCoroutine( "IEExpWebLoadTexture", szUrl );
					}
				}
			}
		}
	}

	IEnumerator IEExpWebLoadTexture( string url )
	{
		Debug.Log( "IEExpWebLoadTexture url:" + url );
		using(WWW www_texture = new WWW(url))
		{
			yield return www_texture;

			// On an error the texture keeps the null set by InitExplanation.
			if (null != www_texture.error && 0 < www_texture.error.Length)
			{
				Debug.LogError("Error IEExpWebLoadTexture msg:" + www_texture.error);
				yield break;
			}

			_texExp_Texture.gameObject.SetActive( true );
			_texExp_Texture.mainTexture = www_texture.texture;

			yield break;
		}
	}

	void CBApiFailNoticeInfo()
	{
	}
}
