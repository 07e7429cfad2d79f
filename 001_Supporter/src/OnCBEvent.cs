/// <summary>
/// A plain callback: popup buttons, finished animations.
/// </summary>
public delegate void OnCBEvent();
