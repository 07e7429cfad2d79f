using UnityEngine;

/// <summary>
/// The tournament badges over a seat (chip leader, table boss, table killer): one object each,
/// shown and hidden by kind.
/// </summary>
public class TournamentBadgeController : MonoBehaviour
{
	public enum E_BadgeKind
	{
		CHIP_LEADER,
		TABLE_BOSS,
		TABLE_KILLER,
	}

	/// <summary>Indexed by E_BadgeKind.</summary>
	public GameObject[] _arrGoBadge;

	public void DoShowBadge(E_BadgeKind __eBadgeKind)
	{
		SetBadge(__eBadgeKind, true);
	}

	public void DoHideBadge(E_BadgeKind __eBadgeKind)
	{
		SetBadge(__eBadgeKind, false);
	}

	void SetBadge(E_BadgeKind __eBadgeKind, bool __isShow)
	{
		int index = (int)__eBadgeKind;
		if (_arrGoBadge != null && index < _arrGoBadge.Length && _arrGoBadge[index] != null)
		{
			_arrGoBadge[index].SetActive(__isShow);
		}
	}
}
