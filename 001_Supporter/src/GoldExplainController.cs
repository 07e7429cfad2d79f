/*
 * Runs a paged walkthrough for the lobby gold or create-table screen, driven by one Animation clip
 * per page. Start_FunctionExplain registers for the escape key and starts a coroutine that, 0.2
 * seconds later, stores the mode and shows the matching widget. OnClick_Next then steps pageIndex
 * and plays the next clip until the clip count is reached. Skip, the dimmed background and the
 * escape key all close it through Deactive_FunctionExplain. That method also unregisters the
 * escape listener and restores the UI layer after a create-table run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoldExplainController : ControllerBase, IEscapeKey {
	/// <summary>
	/// NONE is also the mode of the cancel explanation, where Next simply closes the overlay.
	/// </summary>
	public enum MODE { NONE, LOBBY_GOLD, CREATE_TABLE }
	public MODE curMODE;

	[SerializeField]
	private int PageNumLobbyGold;
	[SerializeField]
	private int PageNumCreateTable;

	/// <summary>
	/// Clip names are this prefix plus the page index, e.g. the second page of the lobby guide
	/// plays the prefix followed by 1.
	/// </summary>
	private const string ANIM_CLIPNAME_LOBBY_GOLD = "Anim_Explain_LobbyGold_";
	private const string ANIM_CLIPNAME_CREATE_TABLE = "Anim_Explain_CreateTable_";

	private const string LAYER_POPUP = "PopUp";
	private const string LAYER_UI = "UI";

	public UIWidget root_Function_Explain;

	public UIWidget widget_LobbyGold;
	public UIWidget widget_CreateTable;

	public UIWidget widget_Cancel;

	Animation anim_LobbyGoldExplain;
	Animation anim_CreateTableExplain;

	public UIButton btn_Next;
	public UIButton[] btn_Skip;

	[SerializeField]
	private int pageIndex = 0;

    public void Awake()
    {
        anim_LobbyGoldExplain = widget_LobbyGold.GetComponent<Animation> ();
		anim_CreateTableExplain = widget_CreateTable.GetComponent<Animation> ();

		EventDelegate.Add (btn_Next.onClick, OnClick_Next);
		// Each skip button closes the guide on click, and the UIEventTrigger added here also
		// closes it on press.
		for (int i = 0; i < btn_Skip.Length; i++) {
			EventDelegate.Add (btn_Skip [i].onClick, OnClick_Skip);

			// 어두운 부분 눌렀을때 이벤트.
			UIEventTrigger tempTrigger = btn_Skip [i].gameObject.AddComponent<UIEventTrigger> ();
			if (null != tempTrigger) {
				EventDelegate.Add (tempTrigger.onPress, OnClick_Skip);
			}
		}

		// One clip per page: with 3 clips, Next plays clips 1 and 2, and the third press reaches 3
		// and closes the guide.
		PageNumLobbyGold = anim_LobbyGoldExplain.GetClipCount();
		PageNumCreateTable = anim_CreateTableExplain.GetClipCount ();
	}

	public void Active_FunctionExplain_LobbyGold() {
        root_Function_Explain.gameObject.SetActive(true);
        this.widget_LobbyGold.gameObject.SetActive(true);
        this.widget_CreateTable.gameObject.SetActive(false);
        this.widget_Cancel.gameObject.SetActive(false);

        pageIndex = 0;
    }

	public void Active_FunctionExplain_CreateTable() {
		// Moves the whole parent hierarchy onto the PopUp layer while this guide is shown;
		// Deactive_FunctionExplain moves it back to UI.
		Util.ChangeLayerAll (root_Function_Explain.transform.parent.gameObject, GoldExplainController.LAYER_POPUP);

        root_Function_Explain.gameObject.SetActive(true);
        this.widget_LobbyGold.gameObject.SetActive(false);
        this.widget_CreateTable.gameObject.SetActive(true);
        this.widget_Cancel.gameObject.SetActive(false);

        pageIndex = 0;
    }

    public void Deactive_FunctionExplain() {

		// Detaching here and in OnDisable keeps a closed guide from receiving escape events.
		ClassSingleton<ObserverEscapeKey>.Instance.Detach (this);

		// Only the create-table guide changed the layer, so only that mode restores it.
		if (curMODE == MODE.CREATE_TABLE) {
			Util.ChangeLayerAll (root_Function_Explain.transform.parent.gameObject, GoldExplainController.LAYER_UI);
		}
		
        root_Function_Explain.gameObject.SetActive(false);

        this.widget_LobbyGold.gameObject.SetActive(false);
        this.widget_CreateTable.gameObject.SetActive(false);
        this.widget_Cancel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets mode to NONE so the next Next press closes this panel. The create-table widget is left
    /// as it is.
    /// </summary>
    public void Active_CancelExplainGold() {
        curMODE = MODE.NONE;
        root_Function_Explain.gameObject.SetActive(true);

        this.widget_LobbyGold.gameObject.SetActive(false);
        this.widget_Cancel.gameObject.SetActive(true);

        pageIndex = 0;
    }

    /// <summary>
    /// Attaching before the delay lets escape cancel the guide even before it appears.
    /// </summary>
    public void Start_FunctionExplain(MODE __mode) {
        ClassSingleton<ObserverEscapeKey>.Instance.Attach(this);
        // Stopping any pending run first means only the latest requested mode gets shown.
        StopCoroutine("Scheduler_WaitAfterActive");
        StartCoroutine("Scheduler_WaitAfterActive", __mode);
    }

    IEnumerator Scheduler_WaitAfterActive(MODE __mode) {
        // Until this delay ends, curMODE still holds the previous mode.
        yield return YieldCache.WaitForSeconds(0.2f);
        curMODE = __mode;
        switch (curMODE) {
            case MODE.LOBBY_GOLD:
                Active_FunctionExplain_LobbyGold();
                break;
            case MODE.CREATE_TABLE:
                Active_FunctionExplain_CreateTable();
                break;
            case MODE.NONE:
                Deactive_FunctionExplain();
                break;
        }
    }

    public void OnClick_Next() {
        // Index 0 is the clip already showing, so the first press moves to page 1.
        pageIndex += 1;

        switch (curMODE) {
            case GoldExplainController.MODE.LOBBY_GOLD:
                // Closes when pageIndex equals the clip count, so clip indices run from 1 to count
                // minus 1.
                if (PageNumLobbyGold != pageIndex) {
                    anim_LobbyGoldExplain.Play(ANIM_CLIPNAME_LOBBY_GOLD + pageIndex);
                } else {
                    Deactive_FunctionExplain();
                }
                break;
            case GoldExplainController.MODE.CREATE_TABLE:
                if (PageNumCreateTable != pageIndex) {
                    anim_CreateTableExplain.Play(ANIM_CLIPNAME_CREATE_TABLE + pageIndex);
                } else {
                    Deactive_FunctionExplain();
                }
                break;
            case GoldExplainController.MODE.NONE:
                Deactive_FunctionExplain();
                break;
        }
    }

    public void OnClick_Skip()
    {
        pageIndex = 0;
        Deactive_FunctionExplain();
    }

	public void EscapeBackKey() {
		// Stopping the delayed activation keeps a guide from appearing after escape was pressed
		// during the 0.2 second wait.
		StopCoroutine ("Scheduler_WaitAfterActive");
		OnClick_Skip ();
	}

    protected virtual void OnDisable()
    {
        ClassSingleton<ObserverEscapeKey>.Instance.Detach(this);
    }

    public void RunEscapeKeyEvent()
    {
        EscapeBackKey();
    }
}
