/*
 * Hosts the minigame popup and allows closing or help only when the observer's current event
 * permits it. Start adds click listeners to the help and close buttons before base.Start runs.
 * ClosePopup ignores the request unless the event is None, GamePlayReady, BasicInfo or Close.
 * After closing, a reward popup opens when the observer reports a reward and the open scene is the
 * lobby.
 */
using UnityEngine;

public class MiniGamePopup : PopupBase, IPopupOption_CloseOnCurtainClick 
{    
    protected override void Start()
    {
        // AddComponent puts a new UIEventListener on each button. If a path is missing, Find
        // returns null and this line throws.
        transform.Find("Anchor/Popup_Container/CUIGroup/panel/Anchor_Left/btnHelp").gameObject.AddComponent<UIEventListener>().onClick = OnClickHelp;
        transform.Find("Anchor/Popup_Container/CUIGroup/panel/Anchor_Right/btnClose").gameObject.AddComponent<UIEventListener>().onClick = OnClickClose;

        base.Start();
    }

    public override void ClosePopup() 
    {
        MiniGame.eEvent gameEvent = ClassSingleton<ObserverMiniGame>.Instance.GetCurEvent();

        if(MiniGame.eEvent.Evt_None == gameEvent 
            || MiniGame.eEvent.Evt_Api_GamePlayReady == gameEvent
            || MiniGame.eEvent.Evt_Api_BasicInfo == gameEvent
            || MiniGame.eEvent.Evt_Api_Close == gameEvent) {
            base.ClosePopup();
            ClosedResultPopup();
        }
    }

    /// <summary>
    /// 보상창 오픈
    /// </summary>
    public void ClosedResultPopup()
    {
        if(ClassSingleton<ObserverMiniGame>.Instance.GetIsReward()
            && SceneManager.eScene.Lobby == SceneManager.Instance._eOpenScene) {
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_LOBBY_REWARD_POPUP);
            PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.MINIGAME_REWARD_POPUP, PopupManager.Popup_ActionType.ScaleAction);
        }
    }

    /// <summary>
    /// OnClickClose
    /// </summary>
    public void OnClickClose(GameObject obj)
    {
        ClosePopup();
    }

    /// <summary>
    /// OnClickHelp
    /// </summary>
    public void OnClickHelp(GameObject obj)
    {
        MiniGame.eEvent gameEvent = ClassSingleton<ObserverMiniGame>.Instance.GetCurEvent();
        
        // Help opens in the same states that allow closing, except Evt_Api_Close.
        if(MiniGame.eEvent.Evt_None == gameEvent
            || MiniGame.eEvent.Evt_Api_GamePlayReady == gameEvent
            || MiniGame.eEvent.Evt_Api_BasicInfo == gameEvent) {
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_INGAME_DESCRIPTION_ICON);
            PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.MINIGAME_HELP_POPUP, PopupManager.Popup_ActionType.ScaleAction);
        }
    }

}
