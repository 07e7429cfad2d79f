/*
 * Loads a player's best hands from a web API and shows the one for the current game kind as a
 * badge plus card sprites. Start reads the user number, money type and game kind from an
 * IUserBoxData in the hierarchy, then queues a request whose URL depends on the money type. The
 * success callback parses the JSON, stores each hand under its game number in _bestHand, then
 * calls UpdateHands. A lookup falls back to game number 1 when the requested game has no cards.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class Item_Profile_DetailInfoIngameAll : MonoBehaviour
{
	public UISprite _sprBestHand;

	public UISprite[] _sprBestHandCards;

	private int _usn;

	private bool _isGoldMoneyType;

	private byte _bSINo;

	/// <summary>
	/// Holds one hand code and card list per stored slot; only RegBestHand writes it and only
	/// GetBestHand reads it.
	/// </summary>
	private BestHand _bestHand = new BestHand();

	/// <summary>
	/// GetComponentInParent also checks this object itself, and an IUserBoxData must be found there
	/// or above for these calls to work. The request is sent once per Start.
	/// </summary>
	private void Start()
	{
		IUserBoxData componentInParent = GetComponentInParent<IUserBoxData>();
		_usn = componentInParent.GetUSN();
		_isGoldMoneyType = componentInParent.GetMoneyType();
		_bSINo = componentInParent.GetGameKind();
		ApiBestHandReq(componentInParent.GetUSN());
	}

	/// <summary>
	/// GetBestHandWithByte returns a new object every time, so the badge is always set when
	/// _sprBestHand exists. Cards are assigned by index, so a non-empty _sprBestHandCards needs at
	/// least as many entries as the card list. Sprites past the list length keep their earlier
	/// image.
	/// </summary>
	public void UpdateHands()
	{
		BestHandCached bestHandWithByte = GetBestHandWithByte(_bSINo);
		if (bestHandWithByte != null)
		{
			if (null != _sprBestHand)
			{
				_sprBestHand.spriteName = GetBestHandSpriteName(bestHandWithByte.dwHand);
			}
		}
		for (int i = 0; i < bestHandWithByte.listHands.Count; i++)
		{
			if (_sprBestHandCards.Length != 0)
			{
				_sprBestHandCards[i].spriteName = GameManager.Instance.GetCardFileName(bestHandWithByte.listHands[i]);
			}
		}
	}

	/// <summary>
	/// The query string carries only the user number; _isGoldMoneyType from Start picks the gold or
	/// normal endpoint. The success and failure handlers are passed as name strings, so these
	/// strings must stay in step with the method names.
	/// </summary>
	private void ApiBestHandReq(int __usn)
	{
		string text = string.Format("USN={0}", __usn);
		string webUrl = string.Empty;
		if (_isGoldMoneyType)
		{
			webUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_BestHand_Gold_Get, text);
		}
		else
		{
			webUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_BestHand_Get, text);
		}
		DownManager.Add(EDownManagerType.API, webUrl, null, false, base.gameObject, "CBApiBestHandDownload", "CBApiFailBestHandDownload");
	}

	/// <summary>
	/// Several game numbers share one slot: 1, 20, 21 and 22 all read the hold'em slot. Number 15,
	/// though RegBestHand stores it, has no case here. So 15, 17, 18, 19, 23 and unlisted numbers
	/// leave dwHand at 0 and the list empty. The list is newly built with copied elements, so
	/// callers can change it without touching _bestHand.
	/// </summary>
	public void GetBestHand(int iSINo, out uint dwHand, out List<byte> listCard, eHCP eType = eHCP.eHCP_BACK)
	{
		dwHand = 0u;
		listCard = new List<byte>();
		switch (iSINo)
		{
		case 20:
		case 21:
		case 22:
		case 1:
			dwHand = _bestHand.dwHoldemHand;
			listCard.AddRange(_bestHand.listHoldemHand);
			break;
		case 3:
			dwHand = _bestHand.dwOmahaHand;
			listCard.AddRange(_bestHand.listOmahaHand);
			break;
		case 101:
			dwHand = _bestHand.dwTournaHand;
			listCard.AddRange(_bestHand.listTournaHand);
			break;
		case 16:
			dwHand = _bestHand.dwSitAndGoHand;
			listCard.AddRange(_bestHand.listSitAndGoHand);
			break;
		case 24:
			dwHand = _bestHand.dwGoldHoldemHand;
			listCard.AddRange(_bestHand.listGoldHoldemHand);
			break;
		case 25:
			dwHand = _bestHand.dwGoldOmahaHand;
			listCard.AddRange(_bestHand.listGoldOmahaHand);
			break;
		case 17:
		case 18:
		case 19:
		case 23:
			break;
		}
	}

	/// <summary>
	/// When the requested number yields no cards and is not 1, game number 1's slot is read
	/// instead. For example, bSINo 17 gives an empty list, so the hold'em slot is returned in its
	/// place.
	/// </summary>
	public BestHandCached GetBestHandWithByte(byte bSINo)
	{
		BestHandCached bestHandCached = new BestHandCached();
		uint dwHand = 0u;
		List<byte> listCard = new List<byte>();
		GetBestHand(bSINo, out dwHand, out listCard);
		if (listCard.Count == 0 && bSINo != 1)
		{
			GetBestHand(1, out dwHand, out listCard);
		}
		bestHandCached.dwHand = dwHand;
		bestHandCached.listHands = listCard;
		return bestHandCached;
	}

	/// <summary>
	/// Each recognised number clears its slot before copying, so a second registration replaces the
	/// first rather than appending. Numbers 1, 7, 8, 20, 21 and 22 all write the same hold'em slot,
	/// while 17, 18, 19, 23 and unlisted numbers are ignored.
	/// </summary>
	private void RegBestHand(byte __bSINo, uint __dwResultHands, List<byte> __listResultCard)
	{
		switch (__bSINo)
		{
		case 16:
			_bestHand.listSitAndGoHand.Clear();
			_bestHand.dwSitAndGoHand = __dwResultHands;
			_bestHand.listSitAndGoHand.AddRange(__listResultCard);
			break;
		case 1:
		case 7:
		case 8:
		case 20:
		case 21:
		case 22:
			_bestHand.listHoldemHand.Clear();
			_bestHand.dwHoldemHand = __dwResultHands;
			_bestHand.listHoldemHand.AddRange(__listResultCard);
			break;
		case 15:
			_bestHand.listRoyalHoldemHand.Clear();
			_bestHand.dwRoyalHoldemHand = __dwResultHands;
			_bestHand.listRoyalHoldemHand.AddRange(__listResultCard);
			break;
		case 3:
			_bestHand.listOmahaHand.Clear();
			_bestHand.dwOmahaHand = __dwResultHands;
			_bestHand.listOmahaHand.AddRange(__listResultCard);
			break;
		case 101:
			_bestHand.listTournaHand.Clear();
			_bestHand.dwTournaHand = __dwResultHands;
			_bestHand.listTournaHand.AddRange(__listResultCard);
			break;
		case 24:
			_bestHand.listGoldHoldemHand.Clear();
			_bestHand.dwGoldHoldemHand = __dwResultHands;
			_bestHand.listGoldHoldemHand.AddRange(__listResultCard);
			break;
		case 25:
			_bestHand.listGoldOmahaHand.Clear();
			_bestHand.dwGoldOmahaHand = __dwResultHands;
			_bestHand.listGoldOmahaHand.AddRange(__listResultCard);
			break;
		case 17:
		case 18:
		case 19:
		case 23:
			break;
		}
	}

	/// <summary>
	/// A null parse returns before UpdateHands, leaving the sprites untouched. A ReturnCode other
	/// than 0 skips storing, but UpdateHands still runs on whatever _bestHand already holds. Each
	/// hand sits under a key equal to its game number as text; a missing or empty value leaves that
	/// slot unchanged. GetApiToHandList fills the card list and returns the hand code.
	/// </summary>
	private void CBApiBestHandDownload(CDownManagerItem json)
	{
		JSONNode jSONNode = JSONNode.Parse(json.objDownloaded as string);
		if (jSONNode == null)
		{
			return;
		}
		if (jSONNode["ReturnCode"].AsInt == 0)
		{
			// num serves both as the JSON key and as the game number given to RegBestHand, so each
			// block reads and stores under the same number.
			int num = 1;
			string value = jSONNode[num.ToString()].Value;
			if (!string.IsNullOrEmpty(value))
			{
				List<byte> listCard = new List<byte>();
				uint apiToHandList = AssignManager.Instance.GetApiToHandList(value, ref listCard);
				RegBestHand((byte)num, apiToHandList, listCard);
			}
			num = 15;
			value = jSONNode[num.ToString()].Value;
			if (!string.IsNullOrEmpty(value))
			{
				List<byte> listCard2 = new List<byte>();
				uint apiToHandList2 = AssignManager.Instance.GetApiToHandList(value, ref listCard2);
				RegBestHand((byte)num, apiToHandList2, listCard2);
			}
			num = 3;
			value = jSONNode[num.ToString()].Value;
			if (!string.IsNullOrEmpty(value))
			{
				List<byte> listCard3 = new List<byte>();
				uint apiToHandList3 = AssignManager.Instance.GetApiToHandList(value, ref listCard3);
				RegBestHand((byte)num, apiToHandList3, listCard3);
			}
			num = 101;
			value = jSONNode[num.ToString()].Value;
			if (!string.IsNullOrEmpty(value))
			{
				List<byte> listCard4 = new List<byte>();
				uint apiToHandList4 = AssignManager.Instance.GetApiToHandList(value, ref listCard4);
				RegBestHand((byte)num, apiToHandList4, listCard4);
			}
			num = 16;
			value = jSONNode[num.ToString()].Value;
			if (!string.IsNullOrEmpty(value))
			{
				List<byte> listCard5 = new List<byte>();
				uint apiToHandList5 = AssignManager.Instance.GetApiToHandList(value, ref listCard5);
				RegBestHand((byte)num, apiToHandList5, listCard5);
			}
			num = 24;
			value = jSONNode[num.ToString()].Value;
			if (!string.IsNullOrEmpty(value))
			{
				List<byte> listCard6 = new List<byte>();
				uint apiToHandList6 = AssignManager.Instance.GetApiToHandList(value, ref listCard6);
				RegBestHand((byte)num, apiToHandList6, listCard6);
			}
			num = 25;
			value = jSONNode[num.ToString()].Value;
			if (!string.IsNullOrEmpty(value))
			{
				List<byte> listCard7 = new List<byte>();
				uint apiToHandList7 = AssignManager.Instance.GetApiToHandList(value, ref listCard7);
				RegBestHand((byte)num, apiToHandList7, listCard7);
			}
		}
		UpdateHands();
	}

	/// <summary>
	/// On failure nothing changes, so the sprites keep their current images.
	/// </summary>
	private void CBApiFailBestHandDownload()
	{
	}

	/// <summary>
	/// Same mapping as GetBestHandFileName in Item_Profile_DetailInfo; a change to one should be
	/// made to both.
	/// </summary>
	private string GetBestHandSpriteName(uint bestHand)
	{
		string result;
		switch (bestHand)
		{
		case 8u:
			result = "Profile_besthand_onepair";
			break;
		case 16u:
			result = "Profile_besthand_twopair";
			break;
		case 32u:
			result = "Profile_besthand_threeofakind";
			break;
		case 64u:
			result = "Profile_besthand_straight";
			break;
		case 128u:
			result = "Profile_besthand_flush";
			break;
		case 256u:
			result = "Profile_besthand_fullhouse";
			break;
		case 512u:
			result = "Profile_besthand_fourofakind";
			break;
		case 1024u:
			result = "Profile_besthand_straightflush";
			break;
		case 2048u:
			result = "Profile_besthand_royalflush";
			break;
		default:
			result = "Profile_besthand_highcard";
			break;
		}
		return result;
	}
}
