/*
 * Options popup holding a left tab panel, a right tab panel and a radio tab switcher. Start gives
 * both tabs a reference back to the popup, enables the switcher, has each tab load its option
 * data, and asks the lobby to refresh the referral time, all before the base Start. Closing saves
 * both tabs. During a game stage it then sends the auto-rebuy option to every entered table, and
 * the base close runs last.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class OptionPopup : PopupBase, IPopupOption_CloseOnCurtainClick
{

    // Common
    [Header("- Common")]
    [SerializeField] UIRadioObject toggleTab;

    // Tabs
    [Header("- Tabs")]
    [SerializeField] OptionPopup_LeftTab leftTab;
    [SerializeField] OptionPopup_RightTab rightTab;

    // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // //

    #region MonoBehaviour
    protected override void Start()
    {
        leftTab.SetOptionPopup(this);
        rightTab.SetOptionPopup(this);

        toggleTab.enabled = true;

        LoadOptionData();

        // 초대 만료시간 갱신.
        LobbyManager.Instance.ApiGetReferralTime();

        base.Start();
    }

    public override void ClosePopup()
    {
        SaveOptionData();
        if (GameManager.Instance.Stage == Define.eStage.STAGE_GAME)
        {
            // The flag becomes 1 or 0. The fraction from GetOptionAutoRebuy is scaled by 100 and
            // truncated to a byte, so 0.5 gives 50 and 0.255 gives 25.
            byte bAutoRebuy = (byte)(GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_AUTOREBUY)==true ? 1:0);
            byte bAutoRebuyPer = (byte)(GameManager.Instance.GetOptionAutoRebuy() * 100.0f);

            Debug.Log("Send ClientOption AutoRebuy:" + bAutoRebuy + " Per:" + bAutoRebuyPer);
            // One packet is sent per entered table, carrying its _SINo and the dictionary key as
            // iSIUse.
            foreach (KeyValuePair<int, TargetGameTable> table in GameManager.Instance.ListEnterGameInfo)
            {
                int iSIUse = table.Key;
                SendPacketManager.Send_MPCS_ClientOptionInfo(table.Value._SINo, iSIUse, bAutoRebuy, bAutoRebuyPer );
            }
        }

        base.ClosePopup();
    }
    #endregion
    // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // //

    #region Event
    public void OnClickTabGameSupport()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        // The tab buttons use indexes from E_LeftTabs. OnClickTab passes any index straight
        // through without a check.
        toggleTab.Set((int)OptionPopup_LeftTab.E_LeftTabs.GameSupport, true);
    }

    public void OnClickTabAccount()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        toggleTab.Set((int)OptionPopup_LeftTab.E_LeftTabs.Account, true);
    }

    public void OnClickTab(int __iIndex)
    {
        toggleTab.Set(__iIndex, true);
    }
    #endregion
    // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // //

    #region Method

    public void SaveOptionData()
    {
        leftTab.SaveOptionData();
        rightTab.SaveOptionData();
    }

    public void LoadOptionData()
    {
        leftTab.LoadOptionData();
        rightTab.LoadOptionData();
    }
    #endregion

    // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // // //

    #region Abstract
    public abstract class ITab : MonoBehaviour
    {
        public abstract void LoadOptionData();

        public abstract void SaveOptionData();
    }
    #endregion
}
