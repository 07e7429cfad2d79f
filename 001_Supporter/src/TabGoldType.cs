/*
 * Drives the gold-lobby game-type tabs for holdem, omaha and tournament. SetEvent pairs three
 * click handlers with _arrTabGame by index, so the array order must be holdem, omaha, tournament.
 * Each click plays a sound and calls SetTabGameType. For holdem and omaha, that method starts the
 * explain panel. When the type changes, or isInit is set, it also records the type and clears the
 * center selection. It then switches the bottom tab, highlights the tab at the enum's index, loads
 * that kind through LobbyScene and refreshes the background effect.
 */
using System;
using UnityEngine;
using static FPDefineMC;

/// <summary> 골드 Tab Type </summary>
public class TabGoldType : BaseTabType
{
    [SerializeField]
    LobbyManager.eLobby_Gold_Tab_Type _curGoldGameType;
    LobbyScene _LobbyScene;

    protected override void Init()
    {
        _LobbyScene = SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>();
        _curGoldGameType = LobbyManager.Instance.CUR_GOLD_GAME_TYPE;
    }
    protected override void SetEvent()
    {
        EventDelegate.Callback[] actions = new EventDelegate.Callback[]
        {
            new EventDelegate.Callback( OnClickGoldTabHoldem ),
            new EventDelegate.Callback( OnClickGoldTabOmaha ),
            new EventDelegate.Callback( OnClickGoldTabTourna ),
        };

        // Guards the index pairing; a size mismatch logs an error and binds no handlers.
        if (actions.Length != _arrTabGame.Length)
        {
            Debug.LogError("SetEvent:  actions.Length != _arrTabGame.Length");
            return;
        }

        for (int i = 0; i < _arrTabGame.Length; ++i)
        {
            _arrTabGame[i].SetUIEventTrigger(actions[i]);
            // Clears each tab's OnEvent, so the trigger bound above is the only handler set here.
            _arrTabGame[i].OnEvent = null;
        }
    }

    protected override void InitTab()
    {
    }

    /// <summary> 홀덤 or 오마하 </summary>
    public void SetTabGameType(LobbyManager.eLobby_Gold_Tab_Type type, bool isInit = false)
    {
        // Init may not have run yet, so the scene is looked up on demand.
        if (null == _LobbyScene)
        {
            _LobbyScene = SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>();
        }

        // The explain panel starts for holdem and omaha on every call, even when the type has not
        // changed.
        if(type == LobbyManager.eLobby_Gold_Tab_Type.Tab_Holdem
			|| type == LobbyManager.eLobby_Gold_Tab_Type.Tab_Omaha)
		{
			if (_LobbyScene)
			{
				_LobbyScene.Start_GoldExplain(GoldExplainController.MODE.LOBBY_GOLD, true);
			}
		}

        // The non-short-circuit | evaluates both operands, but for bools the result equals ||; the
        // same type with isInit false skips the whole block.
        if ((_curGoldGameType != type) | isInit)
        {
            PopupManager.Instance.AddLoading();

            // The enum value doubles as the tab array index, so the enum order must match the
            // array order.
            int idx = (int)type;

            _curGoldGameType = type;

            /// 선택된 항목 해제
            if (null != _LobbyScene)
            {
                GoldCenterController centercon = _LobbyScene.GetGoldController<GoldCenterController>();
                if (centercon)
                {
                    centercon.GetGoldView_Center().SetSelect(null);
                }
            }

            /// 하단 팝업 페이지 컨트롤
            if (null != _LobbyScene)
            {
                GoldBottomController botcon = _LobbyScene.GetGoldController<GoldBottomController>();
                if (botcon)
                {
                    botcon.SelectTab(type);
                }
            }

            /// 선택된 버튼 표시 on
            if (idx < _arrTabGame.Length)
            {
                for (int i = 0; i < _arrTabGame.Length; i++)
                {
                    _arrTabGame[i].OnOffSprite(i == idx);
                }
            }


            /// 로비 골드 서버에 연결.
            if (null != _LobbyScene)
            {
                // Runs after the selection is cleared and the bottom tab is switched.
                _LobbyScene.OnGoldTabGameKind(type);

                GoldBGController bgcon = _LobbyScene.GetGoldController<GoldBGController>();
                if (bgcon)
                {
                    bgcon.RefreshEffectBG();
                }
            }
        }
    }

    public void OnEvent(GameObject obj1, GameObject obj2, Transform tf)
    {
    }

    /// <summary> 로비 홀덤 클릭 </summary>
    public void OnClickGoldTabHoldem()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        SetTabGameType(LobbyManager.eLobby_Gold_Tab_Type.Tab_Holdem);
    }
    /// <summary> 로비 오마하 클릭 </summary>
    public void OnClickGoldTabOmaha()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        SetTabGameType(LobbyManager.eLobby_Gold_Tab_Type.Tab_Omaha);
    }
    /// <summary> 로비 토너먼트 클릭 </summary>
    public void OnClickGoldTabTourna()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        SetTabGameType(LobbyManager.eLobby_Gold_Tab_Type.Tab_Tourna);
    }
}
