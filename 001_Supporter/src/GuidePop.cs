/*
 * Paged guide viewer with two tabs, each backed by an inspector-assigned texture array and its own
 * remembered page index. Switching tab rebuilds the row of page markers and shows that tab's
 * current page. Forward, next and marker clicks go through MovingPage, which swaps two texture
 * objects and slides the old one out while the new one slides in. _isAnimation blocks input until
 * OnFinishedAnimation clears it. IEGuideOneTextureDownLoad downloads nothing: it only copies the
 * current page's array entry into the visible UITexture.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class GuidePop : MonoBehaviour
{
	private enum eTYPE_TAB
	{
		eType_Holdem,
		eType_Tourna
	}

	/// <summary>
	/// The array lengths set the page counts, and a null entry leaves that page blank.
	/// </summary>
	public Texture2D[] _listHoldemTex = new Texture2D[5];

	public Texture2D[] _listTournaTex = new Texture2D[2];

	private eTYPE_TAB _eType;

	public UISprite _sprTabBtnHoldem;

	public UISprite _sprTabBtnTourna;

	public GameObject _objTexture0;

	public GameObject _objTexture1;

	/// <summary>
	/// Always either _objTexture0 or _objTexture1: the object currently in view, which receives the
	/// page texture.
	/// </summary>
	private GameObject _objCurTexture;

	public int _iCurPage;

	public int _iCurPageHoldem;

	public int _iCurPageTourna;

	private List<GameObject> _listPage = new List<GameObject>();

	/// <summary>
	/// Set while a slide or texture load is in progress. Every click handler except OnClickClose
	/// returns while it is true.
	/// </summary>
	private bool _isAnimation;

	[Header("Page")]
	public GameObject _trPage;

	public GameObject _refPage;

	private void Start()
	{
		// The viewer starts on the Holdem tab, because _eType defaults to its first enum value.
		_objCurTexture = _objTexture0;
		SetPage(_listHoldemTex.Length);
		SetCurrentPage(_iCurPageHoldem);
		StartCoroutine("IEGuideOneTextureDownLoad");
	}

	public void OnClickClose()
	{
		base.gameObject.SetActive(false);
	}

	public void OnClickTabHoldem()
	{
		Debug.Log("OnClickTabHoldem");
		// Clicking the tab that is already active does nothing, so its page and markers are not
		// rebuilt.
		if (_isAnimation || _eType == eTYPE_TAB.eType_Holdem)
		{
			return;
		}
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		_eType = eTYPE_TAB.eType_Holdem;
		_sprTabBtnHoldem.spriteName = "holdemguidebtn02";
		_sprTabBtnTourna.spriteName = "tourneyguidebtn01";
		SetPage(_listHoldemTex.Length);
		SetCurrentPage(_iCurPageHoldem);
		StartCoroutine("IEGuideOneTextureDownLoad");
	}

	public void OnClickTabTourna()
	{
		Debug.Log("OnClickTabTourna");
		if (!_isAnimation && _eType != eTYPE_TAB.eType_Tourna)
		{
			Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
			_eType = eTYPE_TAB.eType_Tourna;
			_sprTabBtnHoldem.spriteName = "holdemguidebtn01";
			_sprTabBtnTourna.spriteName = "tourneyguidebtn02";
			SetPage(_listTournaTex.Length);
			SetCurrentPage(_iCurPageTourna);
			StartCoroutine("IEGuideOneTextureDownLoad");
		}
	}

	public void OnClickForward()
	{
		Debug.Log("OnClickForward");
		if (_isAnimation)
		{
			return;
		}
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		int iOldPage = 0;
		if (_eType == eTYPE_TAB.eType_Holdem)
		{
			// Forward steps back one page and clamps at 0. On page 0 the index goes to -1 and is
			// clamped to 0, so old and new are both 0 and MovingPage returns without animating.
			iOldPage = _iCurPageHoldem--;
			if (_iCurPageHoldem <= 0)
			{
				_iCurPageHoldem = 0;
			}
			MovingPage(iOldPage, _iCurPageHoldem);
		}
		else
		{
			iOldPage = _iCurPageTourna--;
			if (_iCurPageTourna <= 0)
			{
				_iCurPageTourna = 0;
			}
			MovingPage(iOldPage, _iCurPageTourna);
		}
	}

	public void OnClickNext()
	{
		Debug.Log("OnClickNext");
		if (_isAnimation)
		{
			return;
		}
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		int iOldPage = 0;
		if (_eType == eTYPE_TAB.eType_Holdem)
		{
			// The post-increment keeps the old index. On the last of 5 pages (index 4) the index
			// goes to 5, is clamped back to 4, and MovingPage ignores the equal pair.
			iOldPage = _iCurPageHoldem++;
			if (_iCurPageHoldem >= _listHoldemTex.Length)
			{
				_iCurPageHoldem = _listHoldemTex.Length - 1;
			}
			MovingPage(iOldPage, _iCurPageHoldem);
		}
		else
		{
			iOldPage = _iCurPageTourna++;
			if (_iCurPageTourna >= _listTournaTex.Length)
			{
				_iCurPageTourna = _listTournaTex.Length - 1;
			}
			MovingPage(iOldPage, _iCurPageTourna);
		}
	}

	public void OnClickPage()
	{
		if (_isAnimation)
		{
			return;
		}
		// SetPage names each marker by its index, so the clicked object's name parses to the
		// target page.
		int iPage = int.Parse(UIEventTrigger.current.name);
		int iOldPage = 0;
		if (_eType == eTYPE_TAB.eType_Holdem)
		{
			iOldPage = _iCurPageHoldem;
			_iCurPageHoldem = iPage;
			MovingPage(iOldPage, _iCurPageHoldem);
		}
		else
		{
			iOldPage = _iCurPageTourna;
			_iCurPageTourna = iPage;
			MovingPage(iOldPage, _iCurPageTourna);
		}
	}

	private void MovingPage(int iOldPage, int iNewPage)
	{
		Debug.Log("MovingPage OldPage:" + iOldPage + " NewPage:" + iNewPage);
		// Equal pages leave the textures and _isAnimation untouched.
		if (iOldPage == iNewPage)
		{
			return;
		}
		Texture2D[] listTex = null;
		listTex = ((_eType == eTYPE_TAB.eType_Holdem) ? _listHoldemTex : _listTournaTex);
		// Indexing throws for an out-of-range page before any state has changed.
		_ = listTex[iNewPage];
		// The two texture objects alternate: the one in view becomes the outgoing one, and the
		// other becomes current.
		GameObject objOldTexture = ((_objTexture0 == _objCurTexture) ? _objTexture0 : _objTexture1);
		GameObject objCurTexture = ((!(_objTexture0 == _objCurTexture)) ? _objTexture0 : _objTexture1);
		_objCurTexture = objCurTexture;
		// The coroutine has no yield before its end, so it runs to completion here and clears
		// _isAnimation. The next line sets it again to lock input for the slide.
		StartCoroutine("IEGuideOneTextureDownLoad");
		_isAnimation = true;
		// Moving to a lower page slides the old image right to x=800 and brings the new one in
		// from x=-800; moving to a higher page mirrors this.
		if (iOldPage > iNewPage)
		{
			TweenPosition tweenOut = objOldTexture.GetComponent<TweenPosition>();
			tweenOut.enabled = true;
			tweenOut.from = new Vector3(0f, 0f, 0f);
			tweenOut.to = new Vector3(800f, 0f, 0f);
			tweenOut.ResetToBeginning();
			TweenPosition tweenIn = objCurTexture.GetComponent<TweenPosition>();
			tweenIn.enabled = true;
			tweenIn.from = new Vector3(-800f, 0f, 0f);
			tweenIn.to = new Vector3(0f, 0f, 0f);
			tweenIn.ResetToBeginning();
		}
		else
		{
			TweenPosition tweenOut = objOldTexture.GetComponent<TweenPosition>();
			tweenOut.enabled = true;
			tweenOut.from = new Vector3(0f, 0f, 0f);
			tweenOut.to = new Vector3(-800f, 0f, 0f);
			tweenOut.ResetToBeginning();
			TweenPosition tweenIn = objCurTexture.GetComponent<TweenPosition>();
			tweenIn.enabled = true;
			tweenIn.from = new Vector3(800f, 0f, 0f);
			tweenIn.to = new Vector3(0f, 0f, 0f);
			tweenIn.ResetToBeginning();
		}
		SetCurrentPage(iNewPage);
	}

	public void OnFinishedAnimation()
	{
		_isAnimation = false;
	}

	private void SetPage(int iMaxPage)
	{
		// A count of zero or less keeps the existing markers.
		if (iMaxPage <= 0)
		{
			return;
		}
		foreach (GameObject item in _listPage)
		{
			Object.Destroy(item);
		}
		_listPage.Clear();
		// Markers are spaced 50 apart and centred on 0. For 5 pages iStartX is -100, giving x =
		// -100, -50, 0, 50 and 100.
		int iStartX = (iMaxPage - 1) * -25;
		for (int i = 0; i < iMaxPage; i++)
		{
			GameObject objPage = NGUITools.AddChild(_trPage, _refPage);
			EventDelegate.Add(objPage.GetComponent<UIEventTrigger>().onClick, OnClickPage);
			objPage.name = i.ToString();
			objPage.transform.localPosition = new Vector3(iStartX + 50 * i, 0f, 0f);
			_listPage.Add(objPage);
		}
	}

	private void SetCurrentPage(int iCurPage)
	{
		int iIndex = 0;
		foreach (GameObject item in _listPage)
		{
			// The marker at the current index gets the highlighted sprite and all others get the
			// plain one. An index past the end highlights none.
			if (iIndex == iCurPage)
			{
				item.GetComponent<UISprite>().spriteName = "pagemark02";
			}
			else
			{
				item.GetComponent<UISprite>().spriteName = "pagemark01";
			}
			iIndex++;
		}
	}

	private void GetGuideTextureURL()
	{
		// Input is locked while the list request is pending; in CBApiGuideList the texture
		// coroutine clears the lock.
		_isAnimation = true;
		string webUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_GuideTextureList, null);
		DownManager.Add(EDownManagerType.API, webUrl, false, base.gameObject, "CBApiGuideList", "CBApiFailGuideList");
	}

	private void CBApiFailGuideList()
	{
	}

	private void CBApiGuideList(CDownManagerItem item)
	{
		string text = item.objDownloaded as string;
		Debug.Log(string.Format("CBApiGuideList => {0}", text));
		JSONNode json = JSONNode.Parse(text);
		if (json == null)
		{
			return;
		}
		int returnCode = json["ReturnCode"].AsInt;
		if (returnCode != 0)
		{
			return;
		}
		// A successful reply returns the viewer to the Holdem tab at its remembered page. Nothing
		// in the reply beyond ReturnCode is read.
		_eType = eTYPE_TAB.eType_Holdem;
		SetPage(_listHoldemTex.Length);
		SetCurrentPage(_iCurPageHoldem);
		StartCoroutine("IEGuideOneTextureDownLoad");
	}

	private IEnumerator IEGuideOneTextureDownLoad()
	{
		// Cleared first, so a page whose texture entry is null shows blank instead of the previous
		// image.
		_objCurTexture.GetComponent<UITexture>().mainTexture = null;
		_isAnimation = true;
		Texture2D[] listTex = null;
		int iPage = 0;
		if (_eType == eTYPE_TAB.eType_Holdem)
		{
			listTex = _listHoldemTex;
			iPage = _iCurPageHoldem;
		}
		else
		{
			listTex = _listTournaTex;
			iPage = _iCurPageTourna;
		}
		if (listTex[iPage] != null)
		{
			Debug.Log("IEGuideOneTextureDownLoad Img");
			_objCurTexture.GetComponent<UITexture>().mainTexture = listTex[iPage];
		}
		_isAnimation = false;
		yield break;
	}
}
