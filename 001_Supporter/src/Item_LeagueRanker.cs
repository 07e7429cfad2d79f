/*
 * Fills one row of a league ranking list from a RankingInfo record: rank, name, points, prize and
 * avatar. The isOrdinal flag picks between two layouts, and in both a win point count of zero
 * swaps some or all values for "-". SetInfo_Rule fills the same labels for the rules page but
 * loads the local player's avatar through AvatarManager rather than a picture URL. Avatar images
 * from URLs come from a coroutine that checks the local texture cache first and writes downloaded
 * textures back into it.
 */
using System.Collections;
using UnityEngine;

public class Item_LeagueRanker : MonoBehaviour
{
	public UISprite spr_Bg;

	public bool isOrdinal;

	public UILabel lbl_Rank;

	public UITexture tex_UserProfile;

	public UILabel lbl_Name;

	public UILabel lbl_MyName;

	public UILabel lbl_pts;

	public UILabel lbl_Prize;

	public UISprite spr_overay;

	private API_RankingList_Res.RankingInfo _curInfo;

	public itemLeagueRankingGameUI.eCoverType curCover;

	/// <summary>
	/// When spr_Bg is present its color is always assigned, so a caller that omits _color_Bg tints
	/// the background with default(Color), which is fully transparent black.
	/// </summary>
	public void SetInfo(API_RankingList_Res.RankingInfo __info, Color _color_Bg = default(Color), itemLeagueRankingGameUI.eCoverType cover = itemLeagueRankingGameUI.eCoverType.Normal)
	{
		_curInfo = __info;
		curCover = cover;
		if (isOrdinal)
		{
			lbl_Rank.text = $"{GameManager.Instance.GetOrdinalSuffix(_curInfo.ListRanking)}";
			// In the ordinal layout zero points means every label becomes "-" and no avatar is
			// requested, so tex_UserProfile keeps whatever texture it already had.
			if (__info.ListWinPoint == 0L)
			{
				lbl_Name.text = "-";
				if (lbl_MyName != null)
				{
					lbl_MyName.text = "-";
				}
				lbl_pts.text = "-";
				lbl_Prize.text = "-";
			}
			else
			{
				SetRankerAvatar(_curInfo.ListPicture);
				lbl_Name.text = _curInfo.ListScreenName;
				if (lbl_MyName != null)
				{
					lbl_MyName.text = _curInfo.ListScreenName;
				}
				// N0 adds group separators and drops decimals, so 12345 becomes "12,345 "
				// (trailing space included) under an English culture, before it is placed into the
				// localized points format.
				lbl_pts.text = string.Format(StringPack.GetString("STRING_LEAGUE_POINTS"), $"{_curInfo.ListWinPoint:N0} ");
				lbl_Prize.text = GameManager.Instance.ToStringMoney_FullExp(_curInfo.ListPrize);
			}
		}
		else
		{
			// In the plain layout zero points blanks only rank and points; avatar, name and prize
			// are still filled.
			if (__info.ListWinPoint == 0L)
			{
				lbl_Rank.text = "-";
				lbl_pts.text = string.Format(StringPack.GetString("STRING_LEAGUE_POINTS"), "-");
			}
			else
			{
				lbl_Rank.text = _curInfo.ListRanking.ToString();
				lbl_pts.text = string.Format(StringPack.GetString("STRING_LEAGUE_POINTS"), $"{_curInfo.ListWinPoint:N0} ");
			}
			SetRankerAvatar(_curInfo.ListPicture);
			lbl_Name.text = _curInfo.ListScreenName;
			if (lbl_MyName != null)
			{
				lbl_MyName.text = _curInfo.ListScreenName;
			}
			lbl_Prize.text = GameManager.Instance.ToStringMoney_FullExp(_curInfo.ListPrize);
		}
		if (spr_Bg != null)
		{
			spr_Bg.color = _color_Bg;
		}
	}

	public void SetInfo_Rule(API_RankingList_Res.RankingInfo __info)
	{
		_curInfo = __info;
		if (lbl_Rank != null)
		{
			if (__info.ListWinPoint == 0L)
			{
				lbl_Rank.text = "-";
			}
			else
			{
				lbl_Rank.text = _curInfo.ListRanking.ToString();
			}
		}
		// Always loads the local user's avatar, whatever player the record describes.
		Singleton<AvatarManager>.Instance.EnqueueReadyAvata(GlobalData.g_iMyUserNo, tex_UserProfile);
		lbl_Name.text = _curInfo.ListScreenName;
		if (lbl_MyName != null)
		{
			lbl_MyName.text = _curInfo.ListScreenName;
		}
		// Here the raw point value is passed with no N0 formatting and no zero check, so zero
		// shows as "0".
		lbl_pts.text = string.Format(StringPack.GetString("STRING_LEAGUE_POINTS"), _curInfo.ListWinPoint);
		lbl_Prize.text = GameManager.Instance.ToStringMoney_FullExp(_curInfo.ListPrize);
	}

	public void SetRankerAvatar(string __strPIctureUrl)
	{
		// Each call starts a new download coroutine without stopping earlier ones, so whichever
		// finishes last sets the texture.
		StartCoroutine("IEEventImgWebDownload", __strPIctureUrl);
	}

	private IEnumerator IEEventImgWebDownload(string __strPIctureUrl)
	{
		string url = __strPIctureUrl;
		UITexture uiEventImage = tex_UserProfile;
		bool isLocalRead;
		// Only a non-null texture that was read locally counts as a cache hit; anything else falls
		// through to a web download.
		Texture2D image = Singleton<LocalCacheTexture>.Instance.Read(url, out isLocalRead);
		if (image != null && isLocalRead)
		{
			uiEventImage.mainTexture = image;
			yield break;
		}
		using (WWW www = new WWW(url))
		{
			yield return www;
			// A null or empty error string counts as success.
			if (www.error != null && www.error.Length > 0)
			{
				Debug.LogError("Error Item_Event::IEEventImgWebDownload Msg:" + www.error + " url:" + url);
			}
			else
			{
				// The finally block writes to the cache only when the texture assignment did not
				// throw.
				bool isException = false;
				try
				{
					uiEventImage.mainTexture = www.texture;
				}
				catch (global::System.Exception ex)
				{
					Debug.Log("Item_Event::IEEventImgWebDownload Error :" + ex.ToString());
					isException = true;
				}
				finally
				{
					if (!isException)
					{
						Singleton<LocalCacheTexture>.Instance.Write(url, www.texture);
					}
				}
			}
		}
	}

	public void setMyName()
	{
		// Only shows the overlay sprite; the name labels are left as they are.
		spr_overay.gameObject.SetActive(value: true);
	}
}
