/*
 * Fills one row of a league ranking list with nickname, formatted points, rank, an optional
 * colored frame for ranks 1 to 3, a color scheme for the row's cover type, and an avatar
 * downloaded from a URL. The row can also slide in from or out to x = -300 with a short position
 * tween.
 */
using UnityEngine;

public class itemLeagueRankingGameUI : MonoBehaviour
{
	public enum eCoverType
	{
		Normal,
		Promotion,
		Safe,
		Relegation
	}

	[SerializeField]
	private UISprite _sprBG;

	[SerializeField]
	private UILabel _lblRank;

	[SerializeField]
	private UISprite _sprCorver;

	[SerializeField]
	private UISprite _sprFrame;

	[SerializeField]
	private UITexture _texAvatar;

	[SerializeField]
	private UILabel _lblNickName;

	[SerializeField]
	private UILabel _lblWinPoint;

	[SerializeField]
	private ColorTransfer _ctColors;

	/// <summary>
	/// A player with zero points shows "-" and no frame whatever the rank; otherwise SetRank sets
	/// the text and frame.
	/// </summary>
	public void SetItem(API_RankingList_Res.RankingInfo data, eCoverType cover)
	{
		_lblNickName.text = data.ListScreenName;
		_lblWinPoint.text = string.Format(StringPack.GetString("STRING_LEAGUE_POINTS"), data.ListWinPoint);
		if (data.ListWinPoint == 0L)
		{
			_lblRank.text = "-";
			_sprFrame.gameObject.SetActive(false);
		}
		else
		{
			SetRank(data.ListRanking);
		}
		SetCover(cover);
		Singleton<TextureManager>.Instance.WebDownloadNonCacheMemory(data.ListPicture, _texAvatar);
	}

	/// <summary>
	/// Cover types map to ColorTransfer indices: Promotion to 0, Safe to 1, Relegation to 2, and
	/// Normal or any other value to 3.
	/// </summary>
	public void SetCover(eCoverType type)
	{
		switch (type)
		{
		case eCoverType.Promotion:
			_ctColors.ToChangeColor(0);
			break;
		case eCoverType.Safe:
			_ctColors.ToChangeColor(1);
			break;
		case eCoverType.Relegation:
			_ctColors.ToChangeColor(2);
			break;
		default:
			_ctColors.ToChangeColor(3);
			break;
		}
	}

	/// <summary>
	/// Ranks 1 to 3 each turn the frame on with their own top and bottom gradient. Any other rank
	/// hides it, so a reused row does not keep an old frame.
	/// </summary>
	private void SetRank(int iRank)
	{
		_lblRank.text = $"{iRank}";
		switch (iRank)
		{
		case 1:
			_sprFrame.gameObject.SetActive(true);
			_sprFrame.gradientTop = new Color32(248, 189, 0, byte.MaxValue);
			_sprFrame.gradientBottom = new Color32(214, 146, 0, byte.MaxValue);
			break;
		case 2:
			_sprFrame.gameObject.SetActive(true);
			_sprFrame.gradientTop = Color.white;
			_sprFrame.gradientBottom = new Color32(225, 231, 251, byte.MaxValue);
			break;
		case 3:
			_sprFrame.gameObject.SetActive(true);
			_sprFrame.gradientTop = new Color32(255, 199, 163, byte.MaxValue);
			_sprFrame.gradientBottom = new Color32(210, 126, 88, byte.MaxValue);
			break;
		default:
			_sprFrame.gameObject.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Needs a TweenPosition on this object. The tween keeps the current y and z and moves x from
	/// -300 to 0 over 0.1 seconds; ResetToBeginning lets repeated calls replay it from the start.
	/// </summary>
	public void OnAniOpen()
	{
		TweenPosition component = base.gameObject.GetComponent<TweenPosition>();
		component.enabled = true;
		component.from = new Vector3(-300f, base.transform.localPosition.y, base.transform.localPosition.z);
		component.to = new Vector3(0f, base.transform.localPosition.y, base.transform.localPosition.z);
		component.duration = 0.1f;
		component.ResetToBeginning();
	}

	/// <summary>
	/// Mirror of OnAniOpen, moving x from 0 to -300 with the same duration.
	/// </summary>
	public void OnAniClose()
	{
		TweenPosition component = base.gameObject.GetComponent<TweenPosition>();
		component.enabled = true;
		component.from = new Vector3(0f, base.transform.localPosition.y, base.transform.localPosition.z);
		component.to = new Vector3(-300f, base.transform.localPosition.y, base.transform.localPosition.z);
		component.duration = 0.1f;
		component.ResetToBeginning();
	}
}
