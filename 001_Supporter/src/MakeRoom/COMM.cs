using UnityEngine;

namespace MakeRoom
{
	/// <summary>
	/// Label colours of the popup's toggles: white when usable, grey when not.
	/// </summary>
	public static class COMM
	{
		public static void Change_Color_ToggleLabel(UILabel __lbl, bool __enable)
		{
			__lbl.color = __enable ? Color.white : new Color(136f / 255f, 136f / 255f, 136f / 255f);
		}
	}
}
