/*
 * Animates the child widgets tagged "ActionItem" into and out of view. InitItemWithStartAction
 * activates the object, collects the tagged children and records their positions. It parks each
 * child at y = ±600 with zero alpha and starts Schduler_Action, which tweens the children one by
 * one to local y 0 while fading them in. ExitAaction stops whichever sequence is running and, if
 * the object is active, runs Schduler_ActionExit. That sequence moves the children to the opposite
 * ±600 while fading them out, then clears the list and deactivates the object. Both coroutines are
 * started and stopped by name string, so the method names must stay as they are.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

// Shuffle Ctrl .
// 로비 fade in/out에 따른 Item이동.
public class AnimControll_FlyingItem : MonoBehaviour
{

    /// <summary>
    /// Tag that marks which descendants take part in the animation.
    /// </summary>
    const string TAG_ACTION_ITEM = "ActionItem";
    const string TAG_NO_VISIBLE_ACTION_ITEM = "NoVisible_ActionItem";

    /// <summary>
    /// Parallel to _listChilds: holds each child's local position from before it was moved
    /// off-screen.
    /// </summary>
    Vector3[] _posOrigin;

    // Use this for initialization
    void Start()
    {

    }

    public List<GameObject> _listChilds;
    public List<GameObject> ListChilds
    {
        get
        {
            return _listChilds;
        }
    }

    public void InitItemWithStartAction( bool isUpward = true )
    {
        _listChilds.Clear();
        this.gameObject.SetActive(true);
        // Rebuilds the list from the tagged descendants, and _posOrigin is then sized to match it.
        _listChilds = SearchByTag.FindObjectsWithTag(this.transform, TAG_ACTION_ITEM);
        _posOrigin = new Vector3[_listChilds.Count];

        float posInitY = 0f;
        // With isUpward true, items start below at -600 and rise to 0; with false, they start
        // above and drop to 0.
        if (isUpward)
        {
            posInitY = -600f;
        }
        else
        {
            posInitY = 600f;
        }

        // Stops any running entry or exit sequence so the new entry does not overlap one that is
        // still in progress.
        StopCoroutine("Schduler_Action");
        StopCoroutine("Schduler_ActionExit");
        for (int i = 0; i < _listChilds.Count; i++)
        {
            if (_listChilds[i] != null)
            {
                _posOrigin[i] = _listChilds[i].transform.localPosition;
                _listChilds[i].transform.localPosition = new Vector3(_listChilds[i].transform.localPosition.x, posInitY, _listChilds[i].transform.localPosition.z);

                // Alpha 0 hides the item until its fade-in tween runs; every tagged child must
                // carry a UIWidget.
                _listChilds[i].GetComponent<UIWidget>().alpha = 0f;


            }
        }
        
        StartCoroutine( "Schduler_Action" );
    }


    public void ExitAaction( bool isUpward )
    {

        StopCoroutine("Schduler_Action");
        StopCoroutine("Schduler_ActionExit");

        // Coroutines cannot start on an inactive object, so the exit is skipped when the object is
        // already hidden.
        if (this.gameObject.activeSelf)
        {
            StartCoroutine("Schduler_ActionExit", isUpward);
        }
    }

    IEnumerator Schduler_Action()
    {
        // Cached 0.1 s wait, reused as the stagger between items.
        WaitForSeconds twfs = YieldCache.WaitForSeconds(0.1f);

        for (int i = 0; i < _listChilds.Count; i++)
        {
            iTween.Stop(_listChilds[i].gameObject);
        }

        yield return YieldCache.WaitForSeconds( 0.1f );

        for (int i = 0; i < _listChilds.Count; i++)
        {
            if (_listChilds[i] == null)
            {
                continue;
            }

            // Example: an item at index k starts at 0.1 + 0.1 * (k + 1) s, so the fifth of five
            // starts at 0.6 s and finishes 0.8 s later.
            yield return twfs;

            iTween.Stop(_listChilds[i].gameObject);
            iTween.MoveTo(_listChilds[i].gameObject, iTween.Hash(
                "y", 0,
                "time", 0.8f,
                "easeType", iTween.EaseType.easeInOutBack,
                "isLocal", true,
                "space", Space.Self));

            UIWidget curWidget = _listChilds[i].GetComponent<UIWidget>();
            // ValueTo only produces numbers, and onupdate writes them into the alpha. curWidget is
            // declared inside the loop, so each closure keeps its own widget.
            iTween.ValueTo(_listChilds[i].gameObject, iTween.Hash(
                "from", 0.0f,
                "to", 1f,
                "time", 0.8f,
                "easeType", iTween.EaseType.linear,
                "onupdatetarget", this.gameObject,
                "onupdate",  (System.Action<System.Object>)((newVal) =>
                    {
                        curWidget.alpha = (float)newVal;
                    })));
        }
        
    }

    IEnumerator Schduler_ActionExit(bool isUpward)
    {
        WaitForSeconds twfs = YieldCache.WaitForSeconds(0.05f);

        for (int i = 0; i < _listChilds.Count; i++)
        {
            iTween.Stop(_listChilds[i].gameObject);
        }

        // The exit direction is the reverse of the entry: isUpward sends the items up to +600.
        float posInitY = 0f;
        if (isUpward)
        {
            posInitY = 600f;
        }
        else
        {
            posInitY = -600f;
        }

        for (int i = 0; i < _listChilds.Count; i++)
        {
            yield return twfs;

            UIWidget curWidget = _listChilds[i].GetComponent<UIWidget>();
            iTween.MoveTo(_listChilds[i].gameObject, iTween.Hash(
                "y", posInitY,
                "time", 0.5f,
                "easeType", iTween.EaseType.easeInOutBack,
                "isLocal", true,
                "space", Space.Self));
            // Fades from the current alpha rather than from 1, so an exit that interrupts a
            // half-finished fade-in does not jump.
            iTween.ValueTo(_listChilds[i].gameObject, iTween.Hash(
                "from", curWidget.alpha,
                "to", 0f,
                "time", 0.5f,
                "easeType", iTween.EaseType.linear,
                "onupdatetarget", this.gameObject,
                "onupdate", (System.Action<System.Object>)((newVal) =>
                    {
                        curWidget.alpha = (float)newVal;
                    })));
        }
        
        // Matches the 0.5 s tween time so the last item finishes before the object is deactivated.
        yield return YieldCache.WaitForSeconds(0.5f);
        
        // Emptying the list and deactivating the object ends the cycle; InitItemWithStartAction
        // must run again to show the items.
        _listChilds.Clear();
        this.gameObject.SetActive(false);
    }
}
