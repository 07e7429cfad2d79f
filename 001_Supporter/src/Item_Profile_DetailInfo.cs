/*
 * Fills a profile statistics panel from one Profile_DetailInfo value. Three preformatted strings
 * go straight to value labels, and four fold counts become percentages of their own sum. A
 * best-hand badge and card sprites are drawn only when the player has at least one play. The best
 * hand comes from GameManager, and its hand code is mapped to a sprite name. SetDetailInfo stores
 * the money type before the best-hand lookup reads it, so that order matters.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_Profile_DetailInfo : MonoBehaviour
{
	/// <summary>
	/// The string fields are shown verbatim, so any number formatting must happen before the struct
	/// is built; the four counts are raw fold counts, not percentages.
	/// </summary>
	public struct Profile_DetailInfo
	{
		public int iGameType;

		public int iTotalPlay;

		public string str_totalHand_orTournaTotPlay;

		public string str_BigPot_orTournaBestPrize;

		public string str_AverWinning_orRankedCnt;

		public int nPrePlopFolded;

		public int nPlopFolded;

		public int nTurnFolded;

		public int nRiverFolded;

		public Profile_DetailInfo(int iGameType, int iTotalPlay, string str_totalHand_orTournaTotPlay, string str_BigPot_orTournaBestPrize, string str_AverWinning_orRankedCnt, int nPrePlopFolded, int nPlopFolded, int nTurnFolded, int nRiverFolded)
		{
			this.iGameType = iGameType;
			this.iTotalPlay = iTotalPlay;
			this.str_totalHand_orTournaTotPlay = str_totalHand_orTournaTotPlay;
			this.str_BigPot_orTournaBestPrize = str_BigPot_orTournaBestPrize;
			this.str_AverWinning_orRankedCnt = str_AverWinning_orRankedCnt;
			this.nPrePlopFolded = nPrePlopFolded;
			this.nPlopFolded = nPlopFolded;
			this.nTurnFolded = nTurnFolded;
			this.nRiverFolded = nRiverFolded;
		}
	}

	[Header("Holdem & Omaha & Tournament Title")]
	[SerializeField]
	private UILabel _lbl_totalHand_orTournaTotPlay_title;

	[SerializeField]
	private UILabel _lbl_BigPot_orTournaBestPrize_title;

	[SerializeField]
	private UILabel _lbl_AverWinning_orRankedCnt_title;

	[Header("Holdem & Omaha & Tournament Value")]
	[SerializeField]
	private UILabel _lbl_TotalHand_orTournaTotPlay_value;

	[SerializeField]
	private UILabel _lbl_BigPot_orTournaBestPrize_value;

	[SerializeField]
	private UILabel _lbl_AverWinning_orRankedCnt_value;

	[SerializeField]
	private UISprite _spr_BestHand;

	[SerializeField]
	private UISprite[] _spr_BestHandCards;

	public UILabel[] _lbl_Fold;

	private bool _isGoldMoneyType;

	/// <summary>
	/// isGoldMoneyType goes into a field because SetBestHandByGameType reads the field rather than
	/// a parameter. When iTotalPlay is zero or less, the best-hand sprites keep whatever an earlier
	/// call set.
	/// </summary>
	public void SetDetailInfo(Profile_DetailInfo __profileInfo, bool isGoldMoneyType = false)
	{
		_isGoldMoneyType = isGoldMoneyType;
		_lbl_TotalHand_orTournaTotPlay_value.text = __profileInfo.str_totalHand_orTournaTotPlay;
		_lbl_BigPot_orTournaBestPrize_value.text = __profileInfo.str_BigPot_orTournaBestPrize;
		_lbl_AverWinning_orRankedCnt_value.text = __profileInfo.str_AverWinning_orRankedCnt;
		SetFoldPercent(_lbl_Fold, __profileInfo.nPrePlopFolded, __profileInfo.nPlopFolded, __profileInfo.nTurnFolded, __profileInfo.nRiverFolded);
		if (__profileInfo.iTotalPlay > 0)
		{
			SetBestHandByGameType(__profileInfo.iGameType, _spr_BestHand, _spr_BestHandCards);
		}
	}

	/// <summary>
	/// Game type 6 asks GameManager for eHCP_FRONT and every other type for eHCP_BACK. Returned
	/// cards are assigned to _sprCards by index, so a non-empty _sprCards needs at least as many
	/// entries as the card list; an empty array skips card drawing.
	/// </summary>
	private void SetBestHandByGameType(int _bGameType, UISprite _sprBestHand, UISprite[] _sprCards)
	{
		eHCP eType = eHCP.eHCP_BACK;
		if (_bGameType == 6)
		{
			eType = eHCP.eHCP_FRONT;
		}
		uint dwHand;
		List<byte> listCard;
		GameManager.Instance.GetBestHand(_isGoldMoneyType, _bGameType, out dwHand, out listCard, eType);
		if (null != _sprBestHand)
		{
			_sprBestHand.spriteName = GetBestHandFileName(dwHand);
		}
		for (int i = 0; i < listCard.Count; i++)
		{
			if (_sprCards.Length != 0)
			{
				_sprCards[i].spriteName = GameManager.Instance.GetCardFileName(listCard[i]);
			}
		}
	}

	/// <summary>
	/// Recognised hand codes are single bits from 8 to 2048, each double the one before. Any other
	/// value, including 0, falls back to the high-card sprite; for example 256 yields the full
	/// house sprite.
	/// </summary>
	private string GetBestHandFileName(uint bestHand)
	{
		string result;
		switch (bestHand)
		{
		case 8:
			result = "Profile_besthand_onepair";
			break;
		case 16:
			result = "Profile_besthand_twopair";
			break;
		case 32:
			result = "Profile_besthand_threeofakind";
			break;
		case 64:
			result = "Profile_besthand_straight";
			break;
		case 128:
			result = "Profile_besthand_flush";
			break;
		case 256:
			result = "Profile_besthand_fullhouse";
			break;
		case 512:
			result = "Profile_besthand_fourofakind";
			break;
		case 1024:
			result = "Profile_besthand_straightflush";
			break;
		case 2048:
			result = "Profile_besthand_royalflush";
			break;
		default:
			result = "Profile_besthand_highcard";
			break;
		}
		return result;
	}

	/// <summary>
	/// Each count becomes its share of the four-count total, in percent with two decimals. A zero
	/// count is written as "0 %" directly, which also avoids dividing by a zero total when all four
	/// are zero. For example, counts 1, 1, 2, 0 sum to 4 and give "25.00 %", "25.00 %", "50.00 %",
	/// "0 %". A label array of any length other than four leaves every label untouched.
	/// </summary>
	private void SetFoldPercent(UILabel[] lblGroup, int ppf, int pf, int tf, int rf)
	{
		if (lblGroup.Length != 4)
		{
			return;
		}
		// The sum is a float so each division below is floating point, not integer.
		float num = ppf + pf + tf + rf;
		if (ppf == 0)
		{
			lblGroup[0].text = "0 %";
		}
		else
		{
			float num2 = (float)ppf * 100f / num;
			lblGroup[0].text = string.Format("{0:F2} %", num2);
		}
		if (pf == 0)
		{
			lblGroup[1].text = "0 %";
		}
		else
		{
			float num3 = (float)pf * 100f / num;
			lblGroup[1].text = string.Format("{0:F2} %", num3);
		}
		if (tf == 0)
		{
			lblGroup[2].text = "0 %";
		}
		else
		{
			float num4 = (float)tf * 100f / num;
			lblGroup[2].text = string.Format("{0:F2} %", num4);
		}
		if (rf == 0)
		{
			lblGroup[3].text = "0 %";
		}
		else
		{
			float num5 = (float)rf * 100f / num;
			lblGroup[3].text = string.Format("{0:F2} %", num5);
		}
	}
}
