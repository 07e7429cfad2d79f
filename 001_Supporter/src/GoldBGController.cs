/*
 * Drives the lobby gold-room background. InitController finds the GoldView_BG on the view and
 * initialises its effects, and RefreshEffectBG lights the one effect matching the current gold
 * tab. OnEventProcess refreshes the lobby's money display and gold table list on money updates.
 */
using UnityEngine;

public class GoldBGController : ControllerBase
{
	private LobbyScene _LobbyScene;
	private GoldView_BG _GoldView_BG;

    public enum BG_EFFECT
    {
        TYPE_HOLDEM,
        TYPE_OMAHA,
        TYPE_TOURNA,
    }

	public override void InitController()
	{
		base.InitController();

		if(viewBase != null)
		{
			_GoldView_BG = viewBase.GetComponent<GoldView_BG>();

			if(null != _GoldView_BG)
			{
				_GoldView_BG.InitEffectBG();
			}
		}
	}

	public void RefreshEffectBG()
	{
		if(null != _GoldView_BG)
		{
            int bg_Effect = 0;

            // Type 0 maps to the hold'em effect, Tab_Omaha to the Omaha one, and every other tab
            // to the tournament effect; the enum gives them 0, 1 and 2.
            if (LobbyManager.Instance.CUR_GOLD_GAME_TYPE == 0)
                bg_Effect = (int)BG_EFFECT.TYPE_HOLDEM;
            else if (LobbyManager.Instance.CUR_GOLD_GAME_TYPE == LobbyManager.eLobby_Gold_Tab_Type.Tab_Omaha)
                bg_Effect = (int)BG_EFFECT.TYPE_OMAHA;
            else
                bg_Effect = (int)BG_EFFECT.TYPE_TOURNA;

            // Everything is switched off first so the previous tab's effect does not stay lit.
            _GoldView_BG.AllOfffEffectBG();
			_GoldView_BG.OnOffEffectBG(true, bg_Effect);
		}
	}

	public override void InitWithSceneManager(GameObject __sceneManager)
	{
		_LobbyScene = __sceneManager.GetComponent<LobbyScene>();
        
		base.InitWithSceneManager(__sceneManager);
	}

	public override void OnEventProcess(EParam eventType, string strParam0 = null)
	{
		switch (eventType)
		{
		case EParam.Evt_UpdateMoney:
			if(null != _LobbyScene)
			{
				// The displayed total is account money plus play money.
				_LobbyScene.UpdateMoney(GlobalData.lAccountMoney + GlobalData.lPlayMoney);
				_LobbyScene.UpdateGoldTableList();
			}
			break;
		case EParam.Evt_LimitTimeOfferOff:
		case EParam.Evt_Purchase:
		case EParam.Evt_InBoxMsgReadAll:
		case EParam.Evt_InBoxMsgNew:
		case EParam.Evt_ChangeNickName:
		case EParam.Evt_ChangeAvatar:
		case EParam.Evt_TicketRedDot:
		case EParam.Evt_TicketCheckEnd:
			break;
		}
	}
}
