using UnityEngine;

namespace HoldemClasses
{
	/// <summary>
	/// The sit-and-go waiting notice: how many players sat of how many needed.
	/// </summary>
	public class SitAndGoMessage : MonoBehaviour
	{
		public UILabel _lblUserCnt;

		public void SetCurrentUserCnt(int __iSeatCnt, int __iMaxUser)
		{
			if (_lblUserCnt != null)
			{
				_lblUserCnt.text = string.Format("{0}/{1}", __iSeatCnt, __iMaxUser);
			}
		}
	}
}
