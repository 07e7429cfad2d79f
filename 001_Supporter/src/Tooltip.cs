/*
 * Drives three kinds of tooltip from one scene singleton. A normal tooltip opens a panel with a
 * back button, registers with the escape-key observer and keeps an optional close callback. The
 * special variant skips the button, the observer and the callback, and instead follows its spawn
 * target every frame in Update. An auto-hide tooltip uses its own panel and passes the show time
 * to its item. League-ranking messages go through a queue that a coroutine shows one after
 * another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using syviTia;

public class ToolTip : Singleton<ToolTip>, IEscapeKey
{
    public delegate void OnCloseCallback();
    private static ToolTip _instance;
    #region AutoHide Tooltip
    [Header("AutoHide Tooltip")]
    public UIPanel panel_ToolTipAutoHide;
    public Item_ToolTip item_toolTipAutoHide;
    #endregion

    [Header("Normal Tooltip")]
    public UIPanel panel_ToolTip;
    public UIButton btn_Back;
    public Item_ToolTip item_toolTip;
    public Item_ToolTip item_SpecialToolTip;

    private OnCloseCallback _onCloseCallback;

    public Item_LeagueRankingToolTip item_LeagueRankingToolTip;
    /// <summary>
    /// True from when the scheduler shows a message until the queue runs empty or
    /// init_LeagueRanking_ToolTip resets it.
    /// </summary>
    public bool isLeagueRankingToolTipOpen = false;

    #region member
    public bool _isSpecialToolTip = false;
    private Transform _spawnTarget;
    #endregion

    #region initialize
    public void Start()
    {
        // Clicking the back button closes the tooltip.
        EventDelegate.Add(btn_Back.onClick, Close);
    }
    #endregion

    #region Public
    public void Open(Transform spawnTarget, Vector2 size_tootip, string title, string main, UIWidget.Pivot pivot = UIWidget.Pivot.Top, bool useBlackCurtain = false, string layer = "PopUp", OnCloseCallback __onCloseCallback = null, bool isSpecialToolTip = false)
    {
        _spawnTarget = null;
        _spawnTarget = spawnTarget;

        _isSpecialToolTip = isSpecialToolTip;
        // The panel is refreshed before it is shown; anchors are updated only after SetToolTip has
        // filled the item.
        panel_ToolTip.Refresh();
        panel_ToolTip.Update();
        panel_ToolTip.gameObject.SetActive(true);

        if(isSpecialToolTip == true)
        {
            item_SpecialToolTip.SetToolTip(spawnTarget, size_tootip, title, main, pivot, isSpecialToolTip);

            panel_ToolTip.UpdateAnchors();

            item_SpecialToolTip.lbl_boddy.gameObject.SetActive(true);
            item_SpecialToolTip.lbl_boddy.UpdateAnchors();
            // Special tooltips hide the back button and neither attach to the escape observer nor
            // take a close callback.
            btn_Back.gameObject.SetActive(false);
        }
        else
        {
            item_toolTip.SetToolTip(spawnTarget, size_tootip, title, main, pivot);

            if (useBlackCurtain == true)
            {
                // useBlackCurtain only chooses the back button's sprite; the button closes the
                // tooltip in both cases.
                btn_Back.normalSprite = "Blend_curtain_001";
            }
            else
            {
                btn_Back.normalSprite = "transparent";
            }

            panel_ToolTip.UpdateAnchors();

            item_toolTip.lbl_boddy.gameObject.SetActive(true);
            item_toolTip.lbl_boddy.UpdateAnchors();

            ClassSingleton<ObserverEscapeKey>.Instance.Attach(this);

            _onCloseCallback = __onCloseCallback;

            btn_Back.gameObject.SetActive(true);
        }
    }

    public void AutHideTooltip_Open(Transform spawnTarget, Vector2 size_tootip, string strText, float fShowTime = 2.0f, UIWidget.Pivot pivot = UIWidget.Pivot.Top, bool useBlackCurtain = false, string layer = "PopUp")
    {
        _spawnTarget = spawnTarget;
        panel_ToolTipAutoHide.Refresh();
        panel_ToolTipAutoHide.Update();
        panel_ToolTipAutoHide.gameObject.SetActive(true);

        item_toolTipAutoHide.SetAutoHideToolTip(spawnTarget, size_tootip, strText, fShowTime, pivot);

        panel_ToolTipAutoHide.UpdateAnchors();
        item_toolTipAutoHide.lbl_boddy.gameObject.SetActive(true);
        item_toolTipAutoHide.lbl_boddy.UpdateAnchors();        
    }

    public void Close()
    {
        if (panel_ToolTip.gameObject.activeInHierarchy)
        {
            // The slide sound plays only if the normal panel was showing, so repeated Close calls
            // stay silent.
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.POPUP_SLIDE);
        }

        item_toolTip.gameObject.SetActive(false);
        panel_ToolTip.gameObject.SetActive(false);

        item_toolTip.lbl_boddy.gameObject.SetActive(false);

        ClassSingleton<ObserverEscapeKey>.Instance.Detach(this);

        // Only a callback with an instance target runs, because a static method's delegate has a
        // null Target. It is cleared after one call so a later Close does not repeat it.
        if (_onCloseCallback != null && _onCloseCallback.Target != null)
        {
            _onCloseCallback();
            _onCloseCallback = null;
        }

        item_SpecialToolTip.gameObject.SetActive(false);
        item_LeagueRankingToolTip.gameObject.SetActive(false);

        _spawnTarget = null;
    }

    public void ChangeBodyString(string __str)
    {
        item_toolTip.lbl_boddy.text = __str;
    }
    #endregion

    #region Private
    /// <summary>
    /// Sets the layer of the transform and every descendant, depth first.
    /// </summary>
    public void ChangeLayersRecursively(Transform trans, string name)
    {
        trans.gameObject.layer = LayerMask.NameToLayer(name);
        foreach (Transform child in trans)
        {
            ChangeLayersRecursively(child, name);
        }
    }

    private void Update()
    {
        // While the special tooltip is active, it is moved to its target's position each frame.
        if (_isSpecialToolTip == true && _spawnTarget != null && item_SpecialToolTip.gameObject.activeSelf == true)
        {
            item_SpecialToolTip.transform.position = _spawnTarget.transform.position;
        }
    }
    #endregion


#region leagueRanking
    Queue<string> queue = new Queue<string>();

    public void init_LeagueRanking_ToolTip()
    {
        // Clears pending messages and stops the scheduler by name, which works because the
        // scheduler is always started by name.
        queue.Clear();

        StopCoroutine("Scheduler_ToolTip");
        item_LeagueRankingToolTip.gameObject.SetActive(false);
        isLeagueRankingToolTipOpen = false;
        isSchedule = false;
    }

    public void Open_LeagueRanking_ToolTip(string strMessage, Transform trPosition)
    {
        // A message that is already waiting is ignored. The one currently on screen has been
        // dequeued and can be queued again.
        if (queue.Contains(strMessage))
        {
            return;
        }
        // The ranking item moves to the new position at once, even if an earlier message is still
        // showing.
        item_LeagueRankingToolTip.transform.position = trPosition.position;
        item_LeagueRankingToolTip.gameObject.SetActive(true);
        queue.Enqueue(strMessage);

        if (isSchedule == false)
        {
            StartCoroutine("Scheduler_ToolTip");
        }
    }

    bool isSchedule;
    /// <summary>
    /// Each message shows for 4.2 seconds and fades out over 0.8 seconds, so three queued messages
    /// take about 15 seconds.
    /// </summary>
    private IEnumerator Scheduler_ToolTip()
    {
        isLeagueRankingToolTipOpen = true;
        isSchedule = true;
        string message = queue.Dequeue();
        item_LeagueRankingToolTip.Open(message);
        item_LeagueRankingToolTip.FadeIn();
        yield return YieldCache.WaitForSeconds(4.2f);
        item_LeagueRankingToolTip.FadeOut_SpecailToolTip();
        yield return YieldCache.WaitForSeconds(0.8f);
        isSchedule = false;

        // If more messages are waiting, the scheduler restarts itself for the next one; otherwise
        // the ranking item is hidden.
        if (queue.Count != 0)
        {
            StopCoroutine("Scheduler_ToolTip");
            StartCoroutine("Scheduler_ToolTip");
        }
        else
        {
            item_LeagueRankingToolTip.gameObject.SetActive(false);
            isLeagueRankingToolTipOpen = false;
        }
    }
#endregion

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    /// <summary>
    /// Escape closes the tooltip the same way the back button does.
    /// </summary>
    public virtual void RunEscapeKeyEvent()
    {
        Close();
    }
}
