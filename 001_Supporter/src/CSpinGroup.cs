/*
 * Runs a three-wheel spin minigame panel, one wheel per ROLL_TYPE, with only the selected wheel
 * visible. Start clears auto mode, builds or reuses the wheels, wires the tab buttons and ticket
 * labels, and hides the panel and button group. A coroutine then reveals them after the popup open
 * time and selects BASIC. ChangeSpin switches wheels only in GamePlayReady and cancels auto mode.
 * CheckMiniGame is subscribed while enabled: it starts the selected wheel on GamePlayReady, hands
 * it the play result's roll number on SpinProcess and asks for fresh user info, closes the popup
 * on Close, and then refreshes the labels and hold overlay.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 체크되서 활성화 된 스핀 팜의 데이터만 갱신.
/// SpinBasic, SpinSilver, SpinGold 3장의 스핀 판
/// 비활성화 되어있는건 스핀되지 않음
/// 팜의 스핀 상태 변환시 체크해서 활성화 시킨다.
/// 팜의 애니는 클릭된 팜만 클릭 에니 실행.
/// </summary>
public class CSpinGroup : MonoBehaviour
{
    /// <summary>
    /// One wheel per ROLL_TYPE, indexed by its integer value (0 BASIC, 1 SILVER, 2 GOLD). The
    /// button sprites and both ticket label arrays use the same index, so all of them must stay in
    /// that order.
    /// </summary>
    [SerializeField] private SpinRoot[] m_SpinRoot;

    private UISprite[] m_SpriteButtons;
    private UILabel[] m_Label_Nomal_values;
    private UILabel[] m_Label_values;

    private GameObject m_HoldForAuto;

    /// <summary>
    /// Slot 0 is the wheel panel and slot 1 the button group. InitChild hides both and
    /// IEOnSpinGroup shows them.
    /// </summary>
    private GameObject[] m_Child;
    
    public enum ROLL_TYPE { BASIC=0, SILVER, GOLD };
    public ROLL_TYPE m_CurRollType;

    private const string SPIN = "SPIN";
    /// <summary>
    /// Despite the name, this holds "STOP", the label text put on every wheel while auto mode is
    /// on; SPIN is used otherwise.
    /// </summary>
    private const string AUTO = "STOP";
    
    public void Start()
    {
        ClassSingleton<ObserverMiniGame>.Instance.GetSetIsAutoStart = false;
        
        // InitSpin runs before InitChild because InitChild calls UpdateHoldForAuto, which indexes
        // m_SpinRoot by m_CurRollType.
        InitSpin(ActionCallFinish);
        InitSpinChangeButton();
        InitLabelValue();
        
        InitChild();

        // The coroutine is started by name, so IEOnSpinGroup must keep this exact name.
        StartCoroutine("IEOnSpinGroup");
    }

    /// <summary>
    /// Every wheel gets this through InitSpinData. spinNum is not used, and the wheel that is reset
    /// is the one currently selected by m_CurRollType.
    /// </summary>
    public void ActionCallFinish(int spinNum)
    {
        m_SpinRoot[(int)m_CurRollType].SetInitControlData();
    }

    /// <summary>
    /// ingame_wheelgame/Panel_wheel, ingame_wheelgame/Group_Btn 오브젝트 비활성.
    /// 시작할때 켜준다.
    /// </summary>
    private void InitChild()
    {
        Transform tr = transform;

        // The lookup and hiding happen only once; a later call keeps the cached objects and their
        // current active state.
        if(null == m_Child) {
            m_Child = new GameObject[2];

            Util.SafeFindGameObject(ref m_Child[0], tr, "ingame_wheelgame/Panel_wheel");
            Util.SafeFindGameObject(ref m_Child[1], tr, "ingame_wheelgame/Group_Btn");

            for(int i=0; i<m_Child.Length; ++i) {
                m_Child[i].SetActive(false);
            }
        }

        if(null == m_HoldForAuto) {
            // Right after the lookup, the overlay is matched to the current event and auto flag.
            // If the lookup leaves it null, UpdateHoldForAuto does nothing.
            Util.SafeFindGameObject(ref m_HoldForAuto, tr, "ingame_wheelgame/Panel_wheel/pf_Eventgame1_");

            UpdateHoldForAuto();
        }
    }

    public void InitSpin(System.Action<int> actionFunc)
    {
        Transform tr = transform;

        // Wheels are built only when none were assigned in the inspector. Inspector-assigned
        // wheels are used as they are and do not receive InitSpinData or actionFunc here.
        if(null == m_SpinRoot || (null != m_SpinRoot && m_SpinRoot.Length == 0)) {            
            string[] spinPathNames = new string[] {
                "ingame_wheelgame/Panel_wheel/Ani_wheel_A/grb_wheel/grb_Wheel_Base",
                "ingame_wheelgame/Panel_wheel/Ani_wheel_B/grb_wheel/grb_Wheel_Base",
                "ingame_wheelgame/Panel_wheel/Ani_wheel_C/grb_wheel/grb_Wheel_Base"
            };

            m_SpinRoot = new SpinRoot[3];

            // Transform.Find returns null for a missing path, so a renamed hierarchy node throws
            // here instead of leaving an empty slot.
            m_SpinRoot[0] = tr.Find(spinPathNames[0]).gameObject.AddComponent<SpinBasic>();
            m_SpinRoot[1] = tr.Find(spinPathNames[1]).gameObject.AddComponent<SpinSilver>();
            m_SpinRoot[2] = tr.Find(spinPathNames[2]).gameObject.AddComponent<SpinGold>();

            for(int i=0; i<m_SpinRoot.Length; ++i) {
                m_SpinRoot[i].InitSpinData(actionFunc);
            }
        }
    }

    private IEnumerator IEOnSpinGroup()
    {
        // Waits the popup manager's open time before revealing the objects hidden in InitChild.
        float time = PopupManager.Instance.TIME_OPEN;
        
        yield return YieldCache.WaitForSeconds(time);

        for(int i=0; i<m_Child.Length; ++i) {
            m_Child[i].SetActive(true);
        }
        
        // ChangeSpin's guards still apply. BASIC is selected and highlighted only if the event is
        // GamePlayReady when the wait ends and that wheel is not already visible.
        ChangeSpin(ROLL_TYPE.BASIC);
    }    

    /// <summary>
    /// 타입별 스핀 팜 변경
    /// </summary>
    public void ChangeSpin(ROLL_TYPE type)
    {
        int num = (int)type;

        // 이미 활성화된 팜이면 리턴.
        if(m_SpinRoot[num].IS_VISIBLE) {
            return;
        }

        // Switching is allowed only in GamePlayReady, so clicks during any other event are ignored
        // without sound.
        if(ClassSingleton<ObserverMiniGame>.Instance.GetCurEvent() != MiniGame.eEvent.Evt_Api_GamePlayReady) {
            return;
        }

        // Changing wheels cancels auto mode, and the observer's auto label is refreshed to match.
        if(ClassSingleton<ObserverMiniGame>.Instance.GetSetIsAutoStart) {
            ClassSingleton<ObserverMiniGame>.Instance.GetSetIsAutoStart = false;
            ClassSingleton<ObserverMiniGame>.Instance.UpdateLabelAuto();
        }

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_SPIN_SELECTION_BUTTON);

        // The type is stored before the reset calls, so later callbacks such as ActionCallFinish
        // and CheckMiniGame address the wheel just shown.
        m_CurRollType = type;

        for(int i=0; i<m_SpinRoot.Length; ++i) {            
            // Exactly one wheel is turned on. For example, SILVER gives OnOffSpin(false), (true),
            // (false) for indices 0, 1 and 2.
            m_SpinRoot[i].OnOffSpin(num == i);
        }

        m_SpinRoot[num].SetInitControlData();
        m_SpinRoot[num].SetInitRot();

        // 버튼 스프라이트 변경
        UpdateButtonSprite(num);
    }

    public void UpdateHoldForAuto()
    {
        if(null != m_HoldForAuto) {
            // 미니게임 상태가 이런 상태면 어쩌피 챵 닫히면서 파괴되니 비활성화
            if(MiniGame.eEvent.Evt_None == ClassSingleton<ObserverMiniGame>.Instance.GetCurEvent()
                || MiniGame.eEvent.Evt_Api_BasicInfo == ClassSingleton<ObserverMiniGame>.Instance.GetCurEvent()
                || MiniGame.eEvent.Evt_Api_UserInfo == ClassSingleton<ObserverMiniGame>.Instance.GetCurEvent()
                || MiniGame.eEvent.Evt_Api_GamePlayReady == ClassSingleton<ObserverMiniGame>.Instance.GetCurEvent()) {
                // In the four listed events, the overlay is the inverse of the auto flag: shown
                // when auto is off and hidden when it is on. In every other event it is hidden.
                m_HoldForAuto.SetActive(!ClassSingleton<ObserverMiniGame>.Instance.GetSetIsAutoStart);
            }
            else {
                m_HoldForAuto.SetActive(false);
            }

            // Only the selected wheel's auto animation follows the flag; the other two are left as
            // they are.
            m_SpinRoot[(int)m_CurRollType].OnOffAniAuto(ClassSingleton<ObserverMiniGame>.Instance.GetSetIsAutoStart);
        }
    }

    /// <summary>
    /// InitSpinChangeButton
    /// </summary>
    private void InitSpinChangeButton()
    {
        // 패널 변경 버튼 초기화
        m_SpriteButtons = new UISprite[3];

        // Button order A, B, C matches BASIC, SILVER, GOLD, and the click handlers below map the
        // same way.
        Transform tr = transform;
        Util.SafeFindComponent<UISprite>(ref m_SpriteButtons[0], tr, "ingame_wheelgame/Group_Btn/btn_Act_A");
        Util.SafeFindComponent<UISprite>(ref m_SpriteButtons[1], tr, "ingame_wheelgame/Group_Btn/btn_Act_B");
        Util.SafeFindComponent<UISprite>(ref m_SpriteButtons[2], tr, "ingame_wheelgame/Group_Btn/btn_Act_C");

        // GetComponent is used, so each button must already carry a UIEventListener. Assigning
        // onClick replaces any handler already set.
        m_SpriteButtons[0].GetComponent<UIEventListener>().onClick = OnClickActA;
        m_SpriteButtons[1].GetComponent<UIEventListener>().onClick = OnClickActB;
        m_SpriteButtons[2].GetComponent<UIEventListener>().onClick = OnClickActC;
    }

    /// <summary>
    /// UpdateButtonSprite
    /// </summary>
    private void UpdateButtonSprite(int index)
    {
        for(int i=0; i<m_SpriteButtons.Length; ++i) {
            // The selected button gets alpha 255 and the others alpha 1 of 255. With index 2,
            // buttons A and B are almost fully transparent and C is opaque.
            m_SpriteButtons[i].color = (index == i) ? new Color32(255, 255, 255, 255) : new Color32(255, 255, 255, 1);
        }
    }

    private void OnClickActA(GameObject obj)
    {
        ChangeSpin(ROLL_TYPE.BASIC);
    }

    private void OnClickActB(GameObject obj)
    {
        ChangeSpin(ROLL_TYPE.SILVER);
    }

    private void OnClickActC(GameObject obj)
    {
        ChangeSpin(ROLL_TYPE.GOLD);
    }

    /// <summary>
    /// InitLabelValue
    /// </summary>
    private void InitLabelValue()
    {
        // Ticket1, Ticket2 and Ticket3 fill indices 0, 1 and 2, that is, buttons A, B and C.
        int[] tickets = new int[] { 
            ClassSingleton<ObserverMiniGame>.Instance.userInfo.Ticket1,
            ClassSingleton<ObserverMiniGame>.Instance.userInfo.Ticket2,
            ClassSingleton<ObserverMiniGame>.Instance.userInfo.Ticket3
        };

        // Each button has a normal-state label and an active-state label, and both show the same
        // count.
        m_Label_Nomal_values = new UILabel[3];
        m_Label_values = new UILabel[3];

        Transform tr = transform;
        Util.SafeFindComponent<UILabel>(ref m_Label_Nomal_values[0], tr, "ingame_wheelgame/Group_Btn/Ani_btnNormal/btn_normal_A/Label_value");
        Util.SafeFindComponent<UILabel>(ref m_Label_Nomal_values[1], tr, "ingame_wheelgame/Group_Btn/Ani_btnNormal/btn_normal_B/Label_value");
        Util.SafeFindComponent<UILabel>(ref m_Label_Nomal_values[2], tr, "ingame_wheelgame/Group_Btn/Ani_btnNormal/btn_normal_C/Label_value");

        Util.SafeFindComponent<UILabel>(ref m_Label_values[0], tr, "ingame_wheelgame/Group_Btn/btn_Act_A/Label_value");
        Util.SafeFindComponent<UILabel>(ref m_Label_values[1], tr, "ingame_wheelgame/Group_Btn/btn_Act_B/Label_value");
        Util.SafeFindComponent<UILabel>(ref m_Label_values[2], tr, "ingame_wheelgame/Group_Btn/btn_Act_C/Label_value");

        for(int i = 0; i < m_Label_Nomal_values.Length; ++i) {
            m_Label_Nomal_values[i].text = tickets[i].ToString();
            m_Label_values[i].text = tickets[i].ToString();
        }
    }

    void OnEnable()
	{
        // The subscription lasts only while the component is enabled. OnDisable detaches the same
        // method, so the pair matches.
        ClassSingleton<ObserverMiniGame>.Instance.Attach(CheckMiniGame);
	}

	void OnDisable()
	{
        ClassSingleton<ObserverMiniGame>.Instance.Detach(CheckMiniGame);
	}

    /// <summary>
    /// The observer calls this for each event. After the event's own action, ticket labels are
    /// refreshed for any event except Evt_None, and the spin labels and hold overlay are refreshed
    /// for every event.
    /// </summary>
    public void CheckMiniGame(MiniGame.eEvent _event)
    {
        switch(_event)
        {
        case MiniGame.eEvent.Evt_Api_GamePlayReady:
            m_SpinRoot[(int)m_CurRollType].OnClickStart(null);
            break;
        case MiniGame.eEvent.Evt_Api_SpinProcess: ApiAfterSpinProcess(); break;
        case MiniGame.eEvent.Evt_Api_Close:
            // Shows a toast and closes the minigame popup. MiniGamePopup.ClosePopup accepts
            // Evt_Api_Close as a state in which it may close.
            Singleton<ToastPopup>.Instance.toastMessage( StringPack.GetString("STRING_OLYMPICPOPUP_EVENTEND"), ToastPopup.ePos.ePos_Center , false);
            PopupManager.Instance.GetSafePopupByType<MiniGamePopup>(PopupManager.Popup_Type.MINIGAME).OnClickClose(null);
            break;
        default: break;
        }

        if(MiniGame.eEvent.Evt_None != _event) {
            ApiAfterUpdateUserInfo();
        }

        UpdateUIAuto();
    }

    public void UpdateUIAuto()
    {
        // Hidden wheels are relabelled too, so switching later already shows the right SPIN or
        // STOP text.
        string spinString = (ClassSingleton<ObserverMiniGame>.Instance.GetSetIsAutoStart) ? AUTO : SPIN;

        for(int i=0; i<m_SpinRoot.Length; ++i) {
            m_SpinRoot[i].SetLabel_SpinName(spinString);
        }

        UpdateHoldForAuto();
    }

    private void ApiAfterSpinProcess()
    {
        int num = (int)m_CurRollType;

        // The click animation is turned on and DEST_NUM is set from the play result's RollNumber
        // before InitTweenRot is called.
        m_SpinRoot[num].OnOffAniClick(true);
        m_SpinRoot[num].DEST_NUM = ClassSingleton<ObserverMiniGame>.Instance.gamePlayInfo.RollNumber;
        m_SpinRoot[num].InitTweenRot();

        // 플레이 했으니까 티켓 갯수 차감된걸로
        ClassSingleton<ObserverMiniGame>.Instance.UpdateApiUserInfoReq();
    }

    private void ApiAfterUpdateUserInfo()
    {
        // This reuses the label arrays that InitLabelValue allocates.
        int[] tickets = new int[] { 
            ClassSingleton<ObserverMiniGame>.Instance.userInfo.Ticket1,
            ClassSingleton<ObserverMiniGame>.Instance.userInfo.Ticket2,
            ClassSingleton<ObserverMiniGame>.Instance.userInfo.Ticket3
        };

        for(int i = 0; i < m_Label_Nomal_values.Length; ++i) {
            m_Label_Nomal_values[i].text = tickets[i].ToString();
        }

        for(int i = 0; i < m_Label_values.Length; ++i) {
            m_Label_values[i].text = tickets[i].ToString();
        }
    }

    private void ApiAfterSpinProcessEnd()
    {
        Debug.Log("ApiAfterSpinProcessEnd");
    }
    
}
