/*
 * Animates a tournament item between a normal and a zoomed layout with iTween. Open and Close each
 * fire one tween per target at once: the root scales, the title, register button and register
 * label move on Y, and info widgets fade through their alpha. The side panels slide in or out; the
 * left panel's close tween then calls CallBackOnOffSidePanels to deactivate both panels. A shared
 * isAnim flag, held for 0.5 s by a coroutine, makes Open and Close ignore calls made while a
 * previous one is still running.
 */
using UnityEngine;
using System.Collections;

public class Action_Item_Tournament : MonoBehaviour
{
    /// <summary>
    /// Each NORMAL_/ZOOM_ pair gives a local Y target: the ZOOM_ value is used when opening and the
    /// NORMAL_ value when closing.
    /// </summary>
    const float NORMAL_BUTTON = -89.5f;
    const float ZOOM_BUTTON = -98f;

    const float NORMAL_TITLE = 61.2f;
    const float ZOOM_TITLE = 105f;

    const float NORMAL_REGISTER_LABEL = 19f;
    const float ZOOM_REGUITER_LABEL = 8f;

    [Header("Action Targets")]
    public GameObject obj_Root;
    public GameObject obj_Title;
    public GameObject obj_RegisterButton;
    public GameObject obj_RegisterLabel;

    /// <summary>
    /// These widgets are driven through their alpha by ValueTo tweens; only widget_PrizeInfo may be
    /// left unassigned, the others are used without a null check.
    /// </summary>
    public UIWidget widget_moreInfo;
    public UIWidget widget_BuyInInfo;
    public UIWidget widget_PrizeInfo;
    public UIWidget widget_Timer;

    public UIWidget widget_SidePanel_Left;
    public UIWidget widget_SidePanel_Right;

    bool open = false;
    /// <summary>
    /// Set to true for 0.5 s after Open or Close starts; while it is true, both calls return
    /// without doing anything.
    /// </summary>
    public bool isAnim;

    public void Init()
    {
        // Side panels start inactive; the Open path does not change their active state.
        CallBackOnOffSidePanels(false);
    }

    public void Open()
    {
        if( isAnim ) return;
        // StartCoroutine runs the coroutine up to its first yield right away, so isAnim is already
        // true when the tweens below are started.
        StartCoroutine( "Scheduler_State_Animated" );

        // Timings are chosen so the longest tweens, including the delayed side panels (0.2 s delay
        // + 0.3 s), end at the same 0.5 s mark as the isAnim lock.
        Action_Root( true, 0.5f, iTween.EaseType.easeOutSine );
        Action_Title( true, 0.5f, iTween.EaseType.easeOutExpo );
        Action_RegisterButton( true, 0.5f, iTween.EaseType.easeOutExpo );
        Action_RegisterLabel( true, 0.1f, iTween.EaseType.easeOutSine );
        Action_MoreInfo( true, 0.5f, iTween.EaseType.linear );
        Action_PrizeInfo( true, 0.3f, iTween.EaseType.easeOutSine );
        Action_BuyInInfo( true, 0.3f, iTween.EaseType.easeOutSine );
        Action_Timer( true, 0.3f, iTween.EaseType.easeOutSine );
        Action_SidePanels( true, 0.5f, iTween.EaseType.easeOutQuad );
    }


    public void Close()
    {
        if( isAnim ) return;
        StartCoroutine( "Scheduler_State_Animated" );

        // The root shrinks back faster (0.25 s) than it grew, while the title and button still
        // take 0.5 s.
        Action_Root( false, 0.25f, iTween.EaseType.easeOutSine );
        Action_Title( false, 0.5f, iTween.EaseType.easeOutExpo );
        Action_RegisterButton( false, 0.5f, iTween.EaseType.easeOutExpo );
        Action_RegisterLabel( false, 0.3f, iTween.EaseType.easeOutSine );
        Action_MoreInfo( false, 0.3f, iTween.EaseType.easeOutSine );
        Action_PrizeInfo( false, 0.3f, iTween.EaseType.easeOutSine );
        Action_BuyInInfo( false, 0.3f, iTween.EaseType.easeOutSine );
        Action_Timer( false, 0.3f, iTween.EaseType.easeOutSine );
        Action_SidePanels( false, 0.5f, iTween.EaseType.easeOutSine );
    }

    IEnumerator Scheduler_State_Animated()
    {
        isAnim = true;
        yield return YieldCache.WaitForSeconds( 0.5f );
        isAnim = false;
    }

    public void Action_Root( bool isOpen, float fTime, iTween.EaseType easeType )
    {
        // Stopping first keeps a tween that is still running from the opposite call from fighting
        // the new one on the same object.
        iTween.Stop( obj_Root );
        // Only X and Y are scaled to 1.7; Z stays 1, and closing returns to a uniform scale of 1.
        float fScale = 1.7f;

        if( isOpen )
            iTween.ScaleTo( obj_Root.gameObject,
                           iTween.Hash( "time", fTime, "scale", new Vector3( fScale, fScale, 1f ), "isLocal", true, "easeType", easeType ) );
        else
            iTween.ScaleTo( obj_Root.gameObject,
                           iTween.Hash( "time", fTime, "scale", Vector3.one, "isLocal", true, "easeType", easeType ) );
    }

    public void Action_Title( bool isOpen, float fTime, iTween.EaseType easeType )
    {
        iTween.Stop( obj_Title );

        if( isOpen )
            iTween.MoveTo( obj_Title, iTween.Hash( "y", ZOOM_TITLE, "time", fTime, "easeType", easeType, "isLocal", true, "space", Space.Self ) );
        else
            iTween.MoveTo( obj_Title, iTween.Hash( "y", NORMAL_TITLE, "time", fTime, "easeType", easeType, "isLocal", true, "space", Space.Self ) );
    }

    public void Action_RegisterButton( bool isOpen, float fTime, iTween.EaseType easeType )
    {
        iTween.Stop( obj_RegisterButton );

        if( isOpen )
            iTween.MoveTo( obj_RegisterButton, iTween.Hash( "y", ZOOM_BUTTON, "time", fTime, "easeType", easeType, "isLocal", true, "space", Space.Self ) );
        else
            iTween.MoveTo( obj_RegisterButton, iTween.Hash( "y", NORMAL_BUTTON, "time", fTime, "easeType", easeType, "isLocal", true, "space", Space.Self ) );
    }

    public void Action_RegisterLabel( bool isOpen, float fTime, iTween.EaseType easeType )
    {
        iTween.Stop( obj_RegisterLabel );

        if( isOpen )
            iTween.MoveTo( obj_RegisterLabel, iTween.Hash( "y", ZOOM_REGUITER_LABEL, "time", fTime, "easeType", easeType, "isLocal", true, "space", Space.Self ) );
        else
            iTween.MoveTo( obj_RegisterLabel, iTween.Hash( "y", NORMAL_REGISTER_LABEL, "time", fTime, "easeType", easeType, "isLocal", true, "space", Space.Self ) );
    }

    public void Action_PrizeInfo( bool isOpen, float fTime, iTween.EaseType easeType )
    {
        // Without a widget there is nothing to fade, so this step is skipped quietly.
        if( null == widget_PrizeInfo ) return;

        iTween.Stop( widget_PrizeInfo.gameObject );

        // Opening fades the prize info out (1 to 0) and closing fades it back in, the reverse of
        // the more-info widget.
        if( isOpen )
            iTween.ValueTo( widget_PrizeInfo.gameObject, 
                           iTween.Hash( "from", 1f, "to", 0f, "time", fTime, "easeType", easeType,
                                       "onupdate", (System.Action<System.Object>)(( newVal ) =>
                                       {
                                           // iTween passes the tweened value boxed as an object,
                                           // so it is cast back to float.
                                           widget_PrizeInfo.alpha = (float)newVal;
                                       } ) ) );
        else
            iTween.ValueTo( widget_PrizeInfo.gameObject, 
                           iTween.Hash( "from", 0f, "to", 1f, "time", fTime, "easeType", easeType,
                                       "onupdate", (System.Action<System.Object>)(( newVal ) =>
                                       {
                                           widget_PrizeInfo.alpha = (float)newVal;
                                       } ) ) );
    }

    public void Action_MoreInfo( bool isOpen, float fTime, iTween.EaseType easeType )
    {
        // The transform and a scale vector are captured once and reused by every update. Only Y
        // follows the tween: a value of 0.5 gives alpha 0.5 and localScale (1, 0.5, 1). The widget
        // fades and unfolds vertically together, and X and Z are forced to 1.
        Transform tf = widget_moreInfo.transform;
        Vector3 scale = Vector3.one;
        iTween.Stop( widget_moreInfo.gameObject );

        if( isOpen )
            iTween.ValueTo( widget_moreInfo.gameObject, 
                           iTween.Hash( "from", 0f, "to", 1f, "time", fTime, "easeType", easeType,
                                       "onupdate", (System.Action<System.Object>)(( newVal ) =>
                                       {
                                           widget_moreInfo.alpha = (float)newVal;
                                           scale.y = (float)newVal;
                                           tf.localScale = scale;
                                       } ) ) );
        else
            iTween.ValueTo( widget_moreInfo.gameObject, 
                           iTween.Hash( "from", 1f, "to", 0f, "time", fTime, "easeType", easeType,
                                       "onupdate", (System.Action<System.Object>)(( newVal ) =>
                                       {
                                           widget_moreInfo.alpha = (float)newVal;
                                           scale.y = (float)newVal;
                                           tf.localScale = scale;
                                       } ) ) );
    }

    public void Action_Timer( bool isOpen, float fTime, iTween.EaseType easeType )
    {
        iTween.Stop( widget_Timer.gameObject );

        // Same fade pattern as the prize info: hidden on open and shown on close.
        if( isOpen )
            iTween.ValueTo( widget_Timer.gameObject,
                iTween.Hash( "from", 1f, "to", 0f, "time", fTime, "easeType", easeType,
                    "onupdate", (System.Action<System.Object>)((newVal) =>
                    {
                        widget_Timer.alpha = (float)newVal;
                    }) ) );
        else
            iTween.ValueTo( widget_Timer.gameObject,
                iTween.Hash( "from", 0f, "to", 1f, "time", fTime, "easeType", easeType,
                    "onupdate", (System.Action<System.Object>)((newVal) =>
                    {
                        widget_Timer.alpha = (float)newVal;
                    }) ) );
    }

    public void Action_BuyInInfo( bool isOpen, float fTime, iTween.EaseType easeType )
    {
        iTween.Stop( widget_BuyInInfo.gameObject );

        if( isOpen )
            iTween.ValueTo( widget_BuyInInfo.gameObject, 
                  iTween.Hash( "from", 1f, "to", 0f, "time", fTime, "easeType", easeType,
                              "onupdate", (System.Action<System.Object>)(( newVal ) =>
                              {
                                  widget_BuyInInfo.alpha = (float)newVal;
                              } ) ) );
        else
            iTween.ValueTo( widget_BuyInInfo.gameObject, 
                          iTween.Hash( "from", 0f, "to", 1f, "time", fTime, "easeType", easeType, "onupdateTarget", gameObject,
                                      "onupdate", (System.Action<System.Object>)(( newVal ) =>
                                      {
                                          widget_BuyInInfo.alpha = (float)newVal;
                                      } ) ) );
    }

    public void Action_SidePanels( bool isOpen, float fTime, iTween.EaseType easeType )
    {
        // When opening, each panel waits fDelayTime and then moves for fTime - fDelayTime. With
        // fTime 0.5, it starts at 0.2 s and takes 0.3 s, so fTime must be at least 0.2 to keep the
        // duration non-negative.
        float fDelayTime = 0.2f;
        iTween.Stop( widget_SidePanel_Left.gameObject );
        iTween.Stop( widget_SidePanel_Right.gameObject );

        if( isOpen )
        {
            // x 0 is the slid-in local position for both panels.
            iTween.MoveTo( widget_SidePanel_Left.gameObject, iTween.Hash( "x", 0, "time", fTime - fDelayTime, "delay", fDelayTime, "easeType", easeType, "isLocal", true, "space", Space.Self ) );
        }
        else
        {
            // Closing slides the panels apart (left to 380, right to -380) over the full fTime
            // with no delay. Only the left tween has an oncomplete, which is sent to this
            // GameObject with false so both panels are deactivated after they have moved out.
            iTween.MoveTo( 
                widget_SidePanel_Left.gameObject, 
                iTween.Hash( "x", 380, "time", fTime, "easeType", easeType, "isLocal", true, "space", Space.Self,
                              "oncompletetarget", gameObject, "oncomplete", "CallBackOnOffSidePanels", "oncompleteparams", false ) );
        }

        if( isOpen )
            iTween.MoveTo( widget_SidePanel_Right.gameObject, iTween.Hash( "x", 0, "time", fTime - fDelayTime, "delay", fDelayTime, "easeType", easeType, "isLocal", true, "space", Space.Self ) );
        else
            iTween.MoveTo( widget_SidePanel_Right.gameObject, iTween.Hash( "x", -380, "time", fTime , "easeType", easeType, "isLocal", true, "space", Space.Self ) );
    }

    /// <summary>
    /// Called by name through iTween's oncomplete as well as directly from Init, so it must stay
    /// public with a single bool parameter. Each panel is null-checked on its own.
    /// </summary>
    public void CallBackOnOffSidePanels( bool b )
    {
        if( null != widget_SidePanel_Left )
            widget_SidePanel_Left.gameObject.SetActive( b );
        if( null != widget_SidePanel_Right )
            widget_SidePanel_Right.gameObject.SetActive( b );       
    }
}
