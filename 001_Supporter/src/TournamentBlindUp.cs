using UnityEngine;

/// <summary>
/// The "blinds up" notice of a tournament table: shows the new level's blinds and ante.
/// </summary>
public class TournamentBlindUp : MonoBehaviour
{
	public UILabel _lblLevel;
	public UILabel _lblBlind;
	public UILabel _lblAnte;

	public void Show(MPSC_LevelInfo __info)
	{
		gameObject.SetActive(true);
		if (_lblLevel != null)
		{
			_lblLevel.text = __info.bLevel.ToString();
		}
		if (_lblBlind != null)
		{
			_lblBlind.text = string.Format("{0}/{1}", GameManager.Instance.ToStringMoney(__info.n64SBlind, Define.eMoneyType.MONEY_TOURNA), GameManager.Instance.ToStringMoney(__info.n64BBlind, Define.eMoneyType.MONEY_TOURNA));
		}
		if (_lblAnte != null)
		{
			_lblAnte.text = GameManager.Instance.ToStringMoney(__info.n64Ante, Define.eMoneyType.MONEY_TOURNA);
		}
	}
}
