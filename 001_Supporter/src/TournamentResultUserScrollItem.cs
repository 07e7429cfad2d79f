using UnityEngine;

/// <summary>
/// A row of the "knocked me out" list: the player's nickname.
/// </summary>
public class TournamentResultUserScrollItem : MonoBehaviour
{
	public UILabel _lblNickName;

	private sTournaResultUser _user;

	public sTournaResultUser User
	{
		get { return _user; }
	}

	public void SetItem(sTournaResultUser __user)
	{
		_user = __user;
		if (_lblNickName != null)
		{
			_lblNickName.text = __user.szNickName;
		}
	}
}
