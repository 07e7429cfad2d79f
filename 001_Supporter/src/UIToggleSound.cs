/// <summary>
/// The toggle whose change is being handled now (NGUI's UIToggle.current), so handlers play the
/// click sound only for a change the user made; null outside a change.
/// </summary>
public static class UIToggleSound
{
	public static UIToggle current
	{
		get { return UIToggle.current; }
	}
}
