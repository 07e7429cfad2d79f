/*
 * Drives the game-settings tab of the options popup. It mirrors the stored option bit mask into a
 * row of radio buttons, writes the mask back after every toggle, and hosts buttons that open web
 * pages, the tutorial and the feature-explanation popup. LoadOptionData reads each option from
 * GameManager into the radios. OnClickGameOption advances one radio, chosen by the clicked
 * object's name, then calls SaveOptionData, which rebuilds the whole mask and pushes the sound and
 * push-notification settings to the audio and tracking managers. SetOptionPopup must have been
 * called before the tutorial confirmation runs, because that confirmation closes the popup through
 * the stored reference.
 */
using System;
using UnityEngine;

[Serializable]
public class OptionPopup_LeftTab : OptionPopup.ITab
{
    /// <summary>
    /// Owning popup, set through SetOptionPopup; the tutorial confirmation uses it to close the
    /// popup before asking the lobby for the tutorial.
    /// </summary>
    private OptionPopup _optionPopup = null;

    // OptionPopup 의 탭 번호: 0 게임 설정(왼쪽), 1 계정(오른쪽)
    public enum E_LeftTabs
    {
        GameSupport,
        Account,
    }

    /// <summary>
    /// Each value except NONE is an index into arrGameOptionRadioObjectButton, so the inspector
    /// array must list the radios in exactly this order; NONE (-1) is only the starting value in
    /// OnClickGameOption.
    /// </summary>
    private enum E_ButtonType
    {
        NONE = -1,
        SOUND_EFFECT,
        BGM,
        NOTIFICATION,
        VIBRATION,
        HIDE_MY_PROFILE,
        AUTO_REBUY,
        COLOR_DECK,
        CARD_OPEN_ANI,
        VOICE,
        HAND_RANK,
        QUEST_NOTICE,
        DEDUCT_CHIP,
        STRADDLE, 
    }

    /// <summary>
    /// One radio per option, indexed by E_ButtonType; active index 0 means the option is on and 1
    /// means off, which is how both LoadOptionData and SaveOptionData read it.
    /// </summary>
    [SerializeField]
    private UIRadioObject[] arrGameOptionRadioObjectButton = null;

    /// <summary>
    /// Tutorial and feature-explanation buttons, each with a first-time marker sprite that OnEnable
    /// shows or hides.
    /// </summary>
    [SerializeField]
    private UIButton _btnTutorial = null;
    [SerializeField]
    private UISprite _sprTutorialSpot = null;
    [SerializeField]
    private UIButton _btnFunctionExplain = null;
    [SerializeField]
    private UISprite _sprFunctionExplainSpot = null;

    public void OnEnable()
    {
        // Runs each time the tab is shown. With tutorials turned off globally, both buttons are
        // hidden. Otherwise each marker shows only if its PlayerPrefs key is absent, and the key
        // is written at that moment, so the marker appears on the first showing only, whether or
        // not the button is then clicked.
        if (GlobalDefine._isUseTutorial == false)
        {
            _btnTutorial.gameObject.SetActive(false);
            _btnFunctionExplain.gameObject.SetActive(false);
        }
        else
        {
            //튜토리얼 버튼 NEW 표시
            if (PlayerPrefs.HasKey("FIRST_CLICK_TUTORIAL"))
            {
                _sprTutorialSpot.gameObject.SetActive(false);
            }
            else
            {
                PlayerPrefs.SetString("FIRST_CLICK_TUTORIAL", "TRUE");
                _sprTutorialSpot.gameObject.SetActive(true);
            }

            //기능설명 버튼 NEW 표시
            if (PlayerPrefs.HasKey("FIRST_CLICK_FUNCTION_EXPLAIN"))
            {
                _sprFunctionExplainSpot.gameObject.SetActive(false);
            }
            else
            {
                PlayerPrefs.SetString("FIRST_CLICK_FUNCTION_EXPLAIN", "TRUE");
                _sprFunctionExplainSpot.gameObject.SetActive(true);
            }
        }

        // The button components stay enabled, and so clickable, only in the lobby or when no scene
        // is open; in any other scene they are disabled.
        if (SceneManager.Instance._eOpenScene == SceneManager.eScene.Lobby || SceneManager.Instance._eOpenScene == SceneManager.eScene.None)
        {
            _btnTutorial.enabled = true;
            _btnTutorial.SetState(UIButtonColor.State.Disabled, true);
            _btnFunctionExplain.enabled = true;
            _btnFunctionExplain.SetState(UIButtonColor.State.Disabled, true);
        }
        else
        {
            _btnTutorial.enabled = false;
            _btnTutorial.SetState(UIButtonColor.State.Disabled, true);
            _btnFunctionExplain.enabled = false;
            _btnFunctionExplain.SetState(UIButtonColor.State.Disabled, true);
        }
    }

    // 옵션팝업 설정
    public void SetOptionPopup(OptionPopup optionPopup)
    {
        _optionPopup = optionPopup;
    }

    // 게임 옵션 버튼 클릭
    public void OnClickGameOption(GameObject __goButtonObject)
    {
        // Shared click handler for every option radio; the clicked GameObject's name selects which
        // radio to advance.
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        E_ButtonType eButtonType = E_ButtonType.NONE;

        // Names must match the scene objects exactly, including the leading @; e.g. a click on
        // "@Straddle" maps to STRADDLE (12) and advances element 12 of the array.
        switch (__goButtonObject.name)
        {
            case "@SoundEffect":
                {
                    eButtonType = E_ButtonType.SOUND_EFFECT;
                }
                break;

            case "@BGM":
                {
                    eButtonType = E_ButtonType.BGM;
                }
                break;

            case "@Notification":
                {
                    eButtonType = E_ButtonType.NOTIFICATION;
                }
                break;

            case "@Vibration":
                {
                    eButtonType = E_ButtonType.VIBRATION;
                }
                break;

            case "@HideMyProfile":
                {
                    eButtonType = E_ButtonType.HIDE_MY_PROFILE;
                }
                break;

            case "@AutoRebuy":
                {
                    eButtonType = E_ButtonType.AUTO_REBUY;
                }
                break;

            case "@4ColorDeck":
                {
                    eButtonType = E_ButtonType.COLOR_DECK;
                }
                break;

            case "@CardOpenAni":
                {
                    eButtonType = E_ButtonType.CARD_OPEN_ANI;
                }
                break;

            case "@Voice":
                {
                    eButtonType = E_ButtonType.VOICE;
                }
                break;

            case "@HandRanking":
                {
                    eButtonType = E_ButtonType.HAND_RANK;
                }
                break;

            case "@QuestNotice":
                {
                    eButtonType = E_ButtonType.QUEST_NOTICE;
                }
                break;

            case "@DeductChip":
                {
                    eButtonType = E_ButtonType.DEDUCT_CHIP;
                }
                break;
            case "@Straddle":
                {
                    eButtonType = E_ButtonType.STRADDLE;
                }
                break;
        }

        // SaveOptionData runs right after the radio advances, so each click persists the full
        // option mask immediately rather than when the popup closes.
        arrGameOptionRadioObjectButton[(int)eButtonType].ActiveNextObject();
        SaveOptionData();
    }

    // 옵션 데이타 로드
    public override void LoadOptionData()
    {
        // Converts each stored option into a radio index: true becomes 0 (on) and false becomes 1
        // (off); e.g. auto-rebuy enabled sets that radio's index to 0.
        arrGameOptionRadioObjectButton[(int)E_ButtonType.AUTO_REBUY].iActivatedObjectIndex = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_AUTOREBUY) ? 0 : 1;
        arrGameOptionRadioObjectButton[(int)E_ButtonType.COLOR_DECK].iActivatedObjectIndex = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_4COLORDECK) ? 0 : 1;
        arrGameOptionRadioObjectButton[(int)E_ButtonType.HIDE_MY_PROFILE].iActivatedObjectIndex = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_HIDE_PROFILE) ? 0 : 1;

        arrGameOptionRadioObjectButton[(int)E_ButtonType.SOUND_EFFECT].iActivatedObjectIndex = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_SOUND_EFFECT) ? 0 : 1;
        arrGameOptionRadioObjectButton[(int)E_ButtonType.VIBRATION].iActivatedObjectIndex = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_VIBRATION) ? 0 : 1;
        arrGameOptionRadioObjectButton[(int)E_ButtonType.NOTIFICATION].iActivatedObjectIndex = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_PUSH) ? 0 : 1;
        arrGameOptionRadioObjectButton[(int)E_ButtonType.BGM].iActivatedObjectIndex = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_BGM) ? 0 : 1;
        arrGameOptionRadioObjectButton[(int)E_ButtonType.CARD_OPEN_ANI].iActivatedObjectIndex = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_CARD_OPEN_ANI) ? 0 : 1;
        arrGameOptionRadioObjectButton[(int)E_ButtonType.VOICE].iActivatedObjectIndex = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_VOICE) ? 0 : 1;
        arrGameOptionRadioObjectButton[(int)E_ButtonType.HAND_RANK].iActivatedObjectIndex = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_HAND_RANK) ? 0 : 1;
        arrGameOptionRadioObjectButton[(int)E_ButtonType.QUEST_NOTICE].iActivatedObjectIndex = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_QUEST_NOTICE) ? 0 : 1;
        arrGameOptionRadioObjectButton[(int)E_ButtonType.DEDUCT_CHIP].iActivatedObjectIndex = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_DEDUCT_CHIP) ? 0 : 1;
        arrGameOptionRadioObjectButton[(int)E_ButtonType.STRADDLE].iActivatedObjectIndex = GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_STRADDLE) ? 0 : 1;

        // The assignments above only set indices; RefreshActiveState is what makes each radio
        // display its state, so it must come after them.
        for (int i = 0; i < arrGameOptionRadioObjectButton.Length; i++)
        {
            arrGameOptionRadioObjectButton[i].RefreshActiveState();
        }
    }

    // 옵션 데이타 저장
    public override void SaveOptionData()
    {
        // Rebuilds the mask from zero, adding an option's bit weight when its radio index is 0;
        // e.g. auto-rebuy (1) + BGM (16) + sound effect (256) on and all others off gives 273. The
        // weights 4 and 128 are never produced here.
        int iOptionActiveState = 0;
        iOptionActiveState += arrGameOptionRadioObjectButton[(int)E_ButtonType.AUTO_REBUY].iActivatedObjectIndex == 0 ? 1 : 0;
        iOptionActiveState += arrGameOptionRadioObjectButton[(int)E_ButtonType.COLOR_DECK].iActivatedObjectIndex == 0 ? 2 : 0;
        iOptionActiveState += arrGameOptionRadioObjectButton[(int)E_ButtonType.HIDE_MY_PROFILE].iActivatedObjectIndex == 0 ? 8 : 0;

        iOptionActiveState += arrGameOptionRadioObjectButton[(int)E_ButtonType.SOUND_EFFECT].iActivatedObjectIndex == 0 ? 256 : 0;
        iOptionActiveState += arrGameOptionRadioObjectButton[(int)E_ButtonType.VIBRATION].iActivatedObjectIndex == 0 ? 32 : 0;
        iOptionActiveState += arrGameOptionRadioObjectButton[(int)E_ButtonType.NOTIFICATION].iActivatedObjectIndex == 0 ? 64 : 0;
        iOptionActiveState += arrGameOptionRadioObjectButton[(int)E_ButtonType.BGM].iActivatedObjectIndex == 0 ? 16 : 0;
        iOptionActiveState += arrGameOptionRadioObjectButton[(int)E_ButtonType.CARD_OPEN_ANI].iActivatedObjectIndex == 0 ? 512 : 0;
        iOptionActiveState += arrGameOptionRadioObjectButton[(int)E_ButtonType.VOICE].iActivatedObjectIndex == 0 ? 1024 : 0;
        iOptionActiveState += arrGameOptionRadioObjectButton[(int)E_ButtonType.HAND_RANK].iActivatedObjectIndex == 0 ? 2048 : 0;
        iOptionActiveState += arrGameOptionRadioObjectButton[(int)E_ButtonType.QUEST_NOTICE].iActivatedObjectIndex == 0 ? 4096 : 0;
        iOptionActiveState += arrGameOptionRadioObjectButton[(int)E_ButtonType.DEDUCT_CHIP].iActivatedObjectIndex == 0 ? 8192 : 0;
        iOptionActiveState += arrGameOptionRadioObjectButton[(int)E_ButtonType.STRADDLE].iActivatedObjectIndex == 0 ? 16384 : 0;

        // The audio and push settings below are read back through GetOption after SetOption and
        // SaveOption, not taken from the radios directly.
        GameManager.Instance.SetOption(iOptionActiveState);
        GameManager.Instance.SaveOption();

        //Sound
        int iBGM = ((GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_BGM)) ? 1 : 0);
        // Each channel gets a volume of exactly 1 or 0 from its option; BGM is also refreshed
        // after its volume is set.
        Singleton<AudioManager>.Instance.BGM.SetVolume(iBGM);
        Singleton<AudioManager>.Instance.BGM.RefreshBGM();

        int iEffect = ((GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_SOUND_EFFECT)) ? 1 : 0);
        Singleton<AudioManager>.Instance.EFFECT.SetVolume(iEffect);

        int iVoice = ((GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_VOICE)) ? 1 : 0);
        Singleton<AudioManager>.Instance.VOICE.SetVolume(iVoice);


        //notification
        bool bValue = ((GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_PUSH)) ? 1 : 0) != 0;
        // bValue is just the push option as a bool; it is passed to the tracking manager on every
        // save, even when only another option changed.
        TrackingManager.Instance.PushService(bValue);
    }

    // 고객센터 버튼 클릭
    public void OnClickCustomerService()
    {
        // Only logs and plays the click sound; no page or popup is opened here.
        Debug.Log("OnClickCustomerService");
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
    }

    // 개인정보 취급방침 버튼 클릭
    public void OnClickPrivacyPolicy()
    {
        Debug.Log("OnClickPrivacyPolicy");
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        // Korean opens the Korean page; every other language falls back to the English page.
        if(GlobalDefine.eLanguage == GlobalDefine.eLanguageType.KOREAN)
            Application.OpenURL("http://www.cardroom.example/kr/privacypolice.htm");
        else
            Application.OpenURL("http://www.cardroom.example/en/privacypolice.htm");
    }

    // 약관내용 버튼 클릭
    public void OnClickTermsOfService()
    {
        Debug.Log("OnClickTermsOfService");
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        // Same language split as the privacy policy button.
        if(GlobalDefine.eLanguage == GlobalDefine.eLanguageType.KOREAN)
            Application.OpenURL("http://www.cardroom.example/kr/termsofservice.htm");
        else
            Application.OpenURL("http://www.cardroom.example/en/termsofservice.htm");
    }

    // 공식카페 버튼 클릭
    public void OnClickOfficialCafe()
    {
        Debug.Log("OnClickOfficialCafe");
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        // Opens a fixed external page through Application.OpenURL, which hands the link to the
        // platform.
        Application.OpenURL("https://m.facebook.com/cardroompoker");
    }

    // 랜덤딜링 버튼 클릭
    public void OnClickRandomDealing()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        // Opens a fixed random-number certification document; unlike the policy pages, there is no
        // language choice.
        Application.OpenURL("https://itechlabs.com/certificates/pokerco/RNG_Certificate_POKERCO_CO_LTD_Malta_25June20.pdf");
    }


    public void OnClick_Tutorail()
    {
        // Clicking hides the first-time marker for the rest of this showing; the PlayerPrefs key
        // was already written in OnEnable.
        if (_sprTutorialSpot.gameObject.activeSelf)
        {
            _sprTutorialSpot.gameObject.SetActive(false);
        }

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        // On confirm, the options popup closes first and the lobby tutorial is requested next; the
        // cancel action is null.
        PopupManager.Instance.CreatePopup_OkCancel(StringPack.GetString("STRING_TUTORIAL_OPTION_POPUP"),()=> 
        {
            _optionPopup.ClosePopup();
            GoTutorialPopup();
        },null);
    }

    private void GoTutorialPopup()
    {
        // GetComponent returns null when the open scene has no LobbyScene, and the request is then
        // dropped. Otherwise WaitGoExplain gets the chip view state and the lobby's own
        // GoTutorialPopup as the action to run.
        LobbyScene obj = SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>();
        if (obj != null)
        {
            obj.WaitGoExplain(LobbyManager.VIEW_STATE.CHIP, obj.GoTutorialPopup);
        }
    }


    public void OnClick_FunctionExplain()
    {
        // Same one-time marker handling as the tutorial button.
        if (_sprFunctionExplainSpot.gameObject.activeSelf)
        {
            _sprFunctionExplainSpot.gameObject.SetActive(false);
        }

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        // Opens the feature-explanation popup with a scale animation; unlike the tutorial, there
        // is no confirmation step.
        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.FUNCTION_EXP_POPUP, PopupManager.Popup_ActionType.ScaleAction);
    }

    // 쿠폰교환 버튼 클릭
    public void OnClick_Coupon()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        // GameManager builds the coupon page address from the coupon address type plus a query
        // argument such as "USN=12345" carrying the current user number.
        string webUrlArgs = string.Format("USN={0}", GlobalData.g_iMyUserNo);
        Application.OpenURL(GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_CouponReward, webUrlArgs));
    }
}
