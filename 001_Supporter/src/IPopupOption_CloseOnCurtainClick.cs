/// <summary>
/// Marker: a popup with this closes when its curtain is clicked (PopupBase checks it).
/// </summary>
public interface IPopupOption_CloseOnCurtainClick
{
}
