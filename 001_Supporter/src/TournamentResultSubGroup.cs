using UnityEngine;

/// <summary>
/// One layout of the tournament result popup: the rank, the prize (chips or a ticket) and the
/// buttons under it.
/// </summary>
public class TournamentResultSubGroup : MonoBehaviour
{
	public enum E_BUTTON_FLAG
	{
		BUTTON_FLAG_AGAIN,
		BUTTON_FLAG_FACEBOOK,
	}

	public UILabel		_lblRank;
	public UILabel		_lblPrize;
	public GameObject	_goBtnAgain;
	public GameObject	_goBtnFacebook;
	public GameObject	_goBtnReEntry;

	public void SetPrizeUI_Chip(int __iRank, long __lMoney, bool __isGoldMoney)
	{
		SetRank(__iRank);
		SetPrize(GameManager.Instance.ToStringMoney(__lMoney, __isGoldMoney ? Define.eMoneyType.MONEY_GOLD : Define.eMoneyType.MONEY_DEFAULT));
	}

	public void SetPrizeUI_Ticket(int __iRank, string __strTicketName)
	{
		SetRank(__iRank);
		SetPrize(__strTicketName);
	}

	public void SetNonPrizeUI(int __iRank, int __iServerID)
	{
		SetRank(__iRank);
		SetPrize(string.Empty);
	}

	/// <summary>
	/// Shows the button of the flag, and the re-entry button when __bShowReEntry is not 0.
	/// </summary>
	public void ActiveButtonFlag(E_BUTTON_FLAG __eFlag, int __bShowReEntry = 0)
	{
		SetActive(_goBtnAgain, __eFlag == E_BUTTON_FLAG.BUTTON_FLAG_AGAIN);
		SetActive(_goBtnFacebook, __eFlag == E_BUTTON_FLAG.BUTTON_FLAG_FACEBOOK);
		SetActive(_goBtnReEntry, __bShowReEntry != 0);
	}

	void SetRank(int __iRank)
	{
		if (_lblRank != null)
		{
			_lblRank.text = __iRank.ToString();
		}
	}

	void SetPrize(string __strPrize)
	{
		if (_lblPrize != null)
		{
			_lblPrize.text = __strPrize;
		}
	}

	static void SetActive(GameObject __go, bool __isActive)
	{
		if (__go != null)
		{
			__go.SetActive(__isActive);
		}
	}
}
