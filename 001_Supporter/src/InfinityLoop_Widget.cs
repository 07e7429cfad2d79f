/*
 * Scrolls a widget sideways in an endless loop when it is too wide to fit, and centres it
 * otherwise. Play resets everything, then a coroutine waits three seconds and, if the widget is
 * wider than fLimitRange, clones it as a tail 30 units to its right and moves both left with
 * iTween. Each object that arrives jumps back to the right and starts over. Start and OnEnable
 * both call Play, and isPlaying makes only the first of them run per activation. OnDisable clears
 * that flag, returns the head to its recorded x and destroys the tail.
 */
using UnityEngine;
using System.Collections;

public class InfinityLoop_Widget : MonoBehaviour {

    public UIWidget widget_Head;

    /// <summary>
    /// Clone of the head, created only when scrolling is needed and destroyed again by init and
    /// OnDisable.
    /// </summary>
    UIWidget widget_Tail = null;

    public float fDelay;
    public float fSpeed;
    /// <summary>
    /// Widths above this trigger scrolling; widths at or below it are centred instead.
    /// </summary>
    public float fLimitRange = 230;

    float xPos_origin;
    float xPos_Head;
    float xPos_Tail;

    bool isPlaying = false;

    void Start()
    {
        if(false == isPlaying && this.gameObject.activeSelf )
        {
            Play();
            Debug.Log("On Start");
        }
    }

    void OnEnable()
    {
        if(false == isPlaying && this.gameObject.activeSelf )
        {
            Play();
        }
    }

    /// <summary>
    /// Stops the tweens and the pending delay coroutine, puts the head back at the local origin and
    /// destroys any tail, so Play can be called again without leaving a second clone behind.
    /// </summary>
    public void init()
    {
        iTween.Stop(widget_Head.gameObject);
        widget_Head.transform.localPosition = Vector3.zero;
        if (widget_Tail != null)
        {
            iTween.Stop(widget_Tail.gameObject);
            DestroyImmediate(widget_Tail.gameObject);
            widget_Tail = null;
        }

        StopCoroutine("DelayAfter_StartMove");
    }

    public void Play()
    {
        init();

        isPlaying = true;

        // Refreshes anchoring so the widget's size follows the current layout before it is
        // measured.
        widget_Head.UpdateAnchors();

        StopCoroutine("DelayAfter_StartMove");
        StartCoroutine("DelayAfter_StartMove");
    }

    IEnumerator DelayAfter_StartMove()
    {
        yield return YieldCache.WaitForSeconds(3);
        
        if (widget_Head.width > fLimitRange)
        {
            widget_Tail = GameObject.Instantiate(widget_Head);
            widget_Tail.transform.parent = widget_Head.transform.parent;
            // Example: a head at x 0 with width 400 gets a tail at 430. Both travel to -400, and
            // each restarts at 460 when it arrives.
            widget_Tail.transform.localPosition = new Vector3(widget_Head.transform.localPosition.x + widget_Head.width + 30, 0, 0);
            widget_Tail.transform.localScale = widget_Head.transform.localScale;

            xPos_origin = widget_Head.transform.localPosition.x;
            xPos_Head = widget_Head.transform.localPosition.x - widget_Head.width;
            xPos_Tail = widget_Head.transform.localPosition.x + widget_Head.width + 30;

            StartMove(widget_Head.gameObject);
            StartMove(widget_Tail.gameObject);
        }
        else
        {
            widget_Head.pivot = UIWidget.Pivot.Center;
            widget_Head.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Uses iTween's speed mode so both objects move at the same rate despite different distances;
    /// fDelay is applied again on every restart.
    /// </summary>
    void StartMove(GameObject targetObj)
    {
        iTween.Stop(targetObj);
        iTween.MoveTo(targetObj.gameObject, iTween.Hash
                        (
                        "speed", fSpeed,
                        "delay", fDelay,
                        "x", xPos_Head,
                        "easeType", iTween.EaseType.linear,
                        "isLocal", true, "oncompleteTarget", this.gameObject, "oncompleteparams", targetObj,
                        "oncomplete", "OnComplete_Move"
                        )
            );
    }

    void OnComplete_Move(GameObject targetObj)
    {
        iTween.Stop(targetObj);
        // Places the arriving object 30 units past the tail's starting x, keeping its y and z,
        // before sending it left again.
        targetObj.transform.localPosition = new Vector3(xPos_Tail + 30, targetObj.transform.localPosition.y, targetObj.transform.localPosition.z);
        StartMove(targetObj);
    }

    void OnDisable()
    {
        isPlaying = false;
        iTween.Stop(widget_Head.gameObject);

        // xPos_origin holds the head's x from the last time scrolling began.
        widget_Head.transform.localPosition
            = new Vector3(xPos_origin, widget_Head.transform.localPosition.y, widget_Head.transform.localPosition.z);

        if (widget_Tail != null)
        {
            DestroyImmediate(widget_Tail.gameObject);
        }
    }
}
