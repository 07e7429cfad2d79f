/// <summary>
/// Called after a popup has closed.
/// </summary>
public delegate void OnPopupCloseCallback(PopupBase popupBase);
