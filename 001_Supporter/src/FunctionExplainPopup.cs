/*
 * Explains game features from a menu popup with four topic buttons and one cancel button. All four
 * topic buttons share one handler, which picks a lobby view and tab from the clicked button's
 * GameObject name. It then closes any open option popup and this popup.
 */
using UnityEngine;

public class FunctionExplainPopup : PopupBase, IPopupOption_CloseOnCurtainClick
{
	public UIButton btn_ExplainLobby;
	public UIButton btn_ExplainTournament;
	public UIButton btn_ExplainSitAndGo;
	public UIButton btn_Gold;
    public UIButton btn_Cancel;

    protected override void Start()
    {
        base.Start();

        // All four topic buttons use one handler, which tells them apart only by
        // UIButton.current.name.
        EventDelegate.Add(btn_ExplainLobby.onClick, OnClick_Button);
        EventDelegate.Add(btn_ExplainTournament.onClick, OnClick_Button);
        EventDelegate.Add(btn_ExplainSitAndGo.onClick, OnClick_Button);
        EventDelegate.Add(btn_Gold.onClick, OnClick_Button);
        EventDelegate.Add(btn_Cancel.onClick,OnClick_Cancel);
    }
    
    void OnClick_Button()
    {
        string btnName = UIButton.current.name;

        OptionPopup optionPop = (PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.OPTION_POPUP) as OptionPopup);  
        if(optionPop != null)
        {
            optionPop.ClosePopup();    
        }

        LobbyScene active_scene = GameObject.FindObjectOfType<LobbyScene>();
        if(active_scene != null)
        {
            // The order matters. A name holding "Tour" goes to the tournament tab before "Sit" or
            // "Gold" is checked, and any other name, such as the lobby button, falls through to
            // the event tab. Renaming a button GameObject changes where it leads.
            if(btnName.Contains("Tour"))
            {
                active_scene.WaitGoExplain(LobbyManager.VIEW_STATE.CHIP, active_scene.GoTournamentTap);
            }
            else if(btnName.Contains("Sit"))
            {
                active_scene.WaitGoExplain(LobbyManager.VIEW_STATE.CHIP, active_scene.GoSitAndGoTap);
            }
            else if (btnName.Contains("Gold"))
            {
                active_scene.WaitGoExplain(LobbyManager.VIEW_STATE.GOLD, active_scene.GoLobbyGold);
            }
            else
            {
                active_scene.WaitGoExplain(LobbyManager.VIEW_STATE.CHIP, active_scene.GoEventTap);
            }
            
            // This popup closes only when a LobbyScene exists. The option popup above has already
            // been closed either way.
            base.ClosePopup();
        }
    }
    
    void OnClick_Cancel()
    {
        base.ClosePopup();
    }
}
