/*
 * Runs the step-by-step feature tutorial overlay for the lobby, tournament, sit-and-go and
 * quick-play-setting screens, plus one-page hold'em and cancel notices. Start_FunctionExplain
 * registers for the escape key and, after a 0.6 s wait, shows the container for the chosen mode
 * with pageIndex at 0. Each Next click raises pageIndex and plays the clip named by that
 * container's prefix plus the index, until the index reaches its clip count; then
 * Deactive_FunctionExplain hides everything and unregisters. Skip and the escape key close at
 * once. The quick-play-setting tutorial raises the parent panel's depth and layer while it is
 * open, and Deactive puts them back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FunctionExplainController : ControllerBase, IEscapeKey
{
    public enum MODE
    {
        NONE = 0,

        LOBBY,
        TOURNAMENT,
        SIT_AND_GO,
        HOLDEM,
        OMAHA,
        QUICK_PLAY_SETTING,
    }

    /// <summary>
    /// Overwritten in Start by the clip count of the matching Animation component, so any value set
    /// in the inspector is replaced.
    /// </summary>
    [SerializeField] int PageNumLobby;
    [SerializeField] int PageNumTournament;
    [SerializeField] int PageNumSitAndGo;
    [SerializeField] int PageNumQuickPlaySetting;

    const string ANIM_CLIPNAME_LOBBY = "Anim_Explain_Lobby_";
    const string ANIM_CLIPNAME_TOURNAMENT = "Anim_Explain_Tournament_";
    const string ANIM_CLIPNAME_SITANDGO = "Anim_Explain_SitAndGo_";
    const string ANIM_CLIPNAME_QUICKPLAYSETTING = "Anim_Explain_QuickPlaySetting_";
    const string LAYER_POPUP = "PopUp";
    const string LAYER_UI = "UI";

    public MODE curMODE;

    public UIWidget root_Function_Explain;
    public UIWidget con_LobbyExplain;
    public UIWidget con_TounamentExplain;
    public UIWidget con_SitandGoExplain;
    public UIWidget widget_QuickPlaySetting;
    public UIWidget widget_Cancel;

    public UIButton btn_Next;
    public UIButton[] btn_Skip;

    public UILabel lbl_NextPage;

    private Animation anim_LobbyExplain;
    private Animation anim_TounamentExplain;
    private Animation anim_SitandGoExplain;
    private Animation anim_QuickPlaySettingExplain;

    /// <summary>
    /// Number of Next clicks since the current tutorial opened; OnClick_Next compares it with the
    /// page count of the current mode to decide between playing the next clip and closing.
    /// </summary>
    [SerializeField]
    private int pageIndex = 0;
    

    /// <summary>
    /// Each content container needs an Animation component, because its clip count becomes the page
    /// count that OnClick_Next checks.
    /// </summary>
    void Start()
    {
        base.Start();

        this.anim_LobbyExplain = this.con_LobbyExplain.GetComponent<Animation>();
        this.anim_TounamentExplain = this.con_TounamentExplain.GetComponent<Animation>();
        this.anim_SitandGoExplain = this.con_SitandGoExplain.GetComponent<Animation>();
        this.anim_QuickPlaySettingExplain = this.widget_QuickPlaySetting.GetComponent<Animation>();

        EventDelegate.Add(btn_Next.onClick, OnClick_Next);

        PageNumLobby = anim_LobbyExplain.GetClipCount();
        PageNumTournament = anim_TounamentExplain.GetClipCount();
        PageNumSitAndGo = this.anim_SitandGoExplain.GetClipCount();
        PageNumQuickPlaySetting = this.anim_QuickPlaySettingExplain.GetClipCount();
    }
    public override void InitController()
    {
        if (sceneManager != null)
        {
            _lobbyScene = sceneManager.GetComponent<LobbyScene>();
        }
    }

    private LobbyScene _lobbyScene = null;

    public void Start_FunctionExplain(MODE __mode)
    {
        // Registered before the wait so the escape key can cancel the tutorial while it is still
        // waiting to appear.
        ClassSingleton<ObserverEscapeKey>.Instance.Attach(this);

        // Stopping by name first means repeated calls restart the 0.6 s wait instead of opening
        // the tutorial twice.
        StopCoroutine("Scheduler_WaitAfterActive");
        StartCoroutine("Scheduler_WaitAfterActive", __mode);
    }
    IEnumerator Scheduler_WaitAfterActive(MODE __mode)
    {
        yield return YieldCache.WaitForSeconds(0.6f);
        // curMODE changes only after the wait, so until then Next and Deactive still act on the
        // previous mode. HOLDEM, OMAHA and NONE match no case here, so nothing is shown for them.
        this.curMODE = __mode;

        switch (this.curMODE)
        {
            case MODE.LOBBY:
                Active_FunctionExplain_Lobby();
                break;

            case MODE.TOURNAMENT:
                Active_FunctionExplain_Tournament();
                break;

            case MODE.SIT_AND_GO:
                Active_FunctionExplain_SitAndGo();
                break;

            case MODE.QUICK_PLAY_SETTING:
                Active_FunctionExplain_QuickPlaySetting();
                break;
        }
    }

    public void Active_FunctionExplain_Lobby()
    {
        this.root_Function_Explain.gameObject.SetActive(true);

        this.con_LobbyExplain.gameObject.SetActive(true);
        this.con_TounamentExplain.gameObject.SetActive(false);
        this.con_SitandGoExplain.gameObject.SetActive(false);
        this.widget_QuickPlaySetting.gameObject.SetActive(false);

        this.widget_Cancel.gameObject.SetActive(false);

        // Starting from 0 makes the first Next click play clip 1.
        this.pageIndex = 0;
    }

    public void Active_FunctionExplain_Tournament()
    {
        this.root_Function_Explain.gameObject.SetActive(true);

        this.con_LobbyExplain.gameObject.SetActive(false);
        this.con_TounamentExplain.gameObject.SetActive(true);
        this.con_SitandGoExplain.gameObject.SetActive(false);
        this.widget_QuickPlaySetting.gameObject.SetActive(false);

        this.widget_Cancel.gameObject.SetActive(false);

        this.pageIndex = 0;

    }

    public void Active_FunctionExplain_SitAndGo()
    {
        this.root_Function_Explain.gameObject.SetActive(true);

        this.con_LobbyExplain.gameObject.SetActive(false);
        this.con_TounamentExplain.gameObject.SetActive(false);
        this.con_SitandGoExplain.gameObject.SetActive(true);
        this.widget_QuickPlaySetting.gameObject.SetActive(false);

        this.widget_Cancel.gameObject.SetActive(false);

        this.pageIndex = 0;
    }

    public void Active_FunctionExplain_QuickPlaySetting()
    {
        // Lifting the parent panel to depth 20000 on the PopUp layer draws this tutorial above
        // other popups; Deactive_FunctionExplain restores depth 201 and the UI layer.
        this.root_Function_Explain.transform.parent.GetComponent<UIPanel>().depth = 20000;
        Util.ChangeLayerAll(this.root_Function_Explain.transform.parent.gameObject, LAYER_POPUP);

        this.root_Function_Explain.gameObject.SetActive(true);

        this.con_LobbyExplain.gameObject.SetActive(false);
        this.con_TounamentExplain.gameObject.SetActive(false);
        this.con_SitandGoExplain.gameObject.SetActive(false);
        this.widget_QuickPlaySetting.gameObject.SetActive(true);

        this.widget_Cancel.gameObject.SetActive(false);

        this.pageIndex = 0;
    }

    public void Deactive_FunctionExplain()
    {
        ClassSingleton<ObserverEscapeKey>.Instance.Detach(this);

        // Keyed on curMODE, so depth and layer are restored only if curMODE has not changed since
        // the quick-play-setting tutorial opened.
        if(this.curMODE == MODE.QUICK_PLAY_SETTING)
        {
            this.root_Function_Explain.transform.parent.GetComponent<UIPanel>().depth = 201;
            Util.ChangeLayerAll(this.root_Function_Explain.transform.parent.gameObject, LAYER_UI);
        }

        this.root_Function_Explain.gameObject.SetActive(false);

        this.con_LobbyExplain.gameObject.SetActive(false);
        this.con_TounamentExplain.gameObject.SetActive(false);
        this.con_SitandGoExplain.gameObject.SetActive(false);
        this.widget_QuickPlaySetting.gameObject.SetActive(false);

        this.widget_Cancel.gameObject.SetActive(false);
    }

    /// <summary>
    /// One-page notice: only the cancel widget shows, and because curMODE is HOLDEM the first Next
    /// click closes it.
    /// </summary>
    public void Active_HoldemExplain()
    {
        this.curMODE = MODE.HOLDEM;

        this.root_Function_Explain.gameObject.SetActive(true);

        this.con_LobbyExplain.gameObject.SetActive(false);
        this.con_TounamentExplain.gameObject.SetActive(false);
        this.con_SitandGoExplain.gameObject.SetActive(false);
        this.widget_QuickPlaySetting.gameObject.SetActive(false);

        this.widget_Cancel.gameObject.SetActive(true);

        this.pageIndex = 0;
    }

    /// <summary>
    /// Unlike the other Active methods, this leaves the content containers as they are and only
    /// turns on the root and cancel widget; with NONE, Next closes it.
    /// </summary>
    public void Active_CancelExplain()
    {
        this.curMODE = MODE.NONE;

        this.root_Function_Explain.gameObject.SetActive(true);

        this.widget_Cancel.gameObject.SetActive(true);

        this.pageIndex = 0;
    }

    public void OnClick_Next()
    {
        // Pre-increment: with a clip count of 3, clicks play Anim_Explain_Lobby_1 and _2, and the
        // third click, where pageIndex reaches 3, closes the tutorial.
        ++this.pageIndex;

        switch (this.curMODE)
        {
            case MODE.LOBBY:
                {
                    if (PageNumLobby != this.pageIndex)
                    {
                        this.anim_LobbyExplain.Play(ANIM_CLIPNAME_LOBBY + this.pageIndex);
                    }
                    else
                    {
                        // Only the lobby tutorial reports completion to tracking; the other modes
                        // close without an event.
                        TrackingManager.Instance.InAppEvent("tutorial_complete");
                        Deactive_FunctionExplain();
                    }
                    break;
                }

            case MODE.TOURNAMENT:
                {
                    if (PageNumTournament != this.pageIndex)
                    {
                        this.anim_TounamentExplain.Play(ANIM_CLIPNAME_TOURNAMENT + this.pageIndex);
                    }
                    else
                    {
                        Deactive_FunctionExplain();
                    }


                    break;
                }

            case MODE.SIT_AND_GO:
                {
                    if (PageNumSitAndGo != this.pageIndex)
                    {
                        this.anim_SitandGoExplain.Play(ANIM_CLIPNAME_SITANDGO + this.pageIndex);
                    }
                    else
                    {
                        Deactive_FunctionExplain();
                    }
                    break;
                }

            case MODE.QUICK_PLAY_SETTING:
                {
                    if (PageNumQuickPlaySetting != this.pageIndex)
                    {
                        this.anim_QuickPlaySettingExplain.Play(ANIM_CLIPNAME_QUICKPLAYSETTING + this.pageIndex);
                    }
                    else
                    {
                        Deactive_FunctionExplain();
                    }
                    break;
                }

            case MODE.HOLDEM:
                {
                    Deactive_FunctionExplain();
                    break;
                }

            case MODE.NONE:
                {
                    Deactive_FunctionExplain();
                    break;
                }
        }
    }

    public void OnClick_Skip()
    {
        // Skipping closes without the tracking event sent when the lobby tutorial completes.
        this.pageIndex = 0;
        Deactive_FunctionExplain();
    }

    public void EscapeBackKey()
    {
        // Stops a pending open, so a tutorial started less than 0.6 s ago does not appear after
        // being dismissed.
        StopCoroutine("Scheduler_WaitAfterActive");
        OnClick_Skip();
    }

    protected virtual void OnDisable()
    {
		// Detaches here as well, so that disabling the object while a tutorial is open also
		// unregisters it from the escape observer.
		ClassSingleton<ObserverEscapeKey>.Instance.Detach(this);
    }

    /// <summary>
    /// IEscapeKey member; forwards to EscapeBackKey, which cancels the pending open and closes the
    /// same way Skip does.
    /// </summary>
    public void RunEscapeKeyEvent()
    {
        this.EscapeBackKey();
    }
}
