/*
 * Slides the Arrow sprite along x to targetTransform's local x with iTween when the object starts.
 * While that move runs, Update shrinks or grows the bar's width by the distance the arrow has
 * travelled. OnEnable records the original bar size and arrow position, and OnDisable stops the
 * tween and restores both.
 */
using UnityEngine;

public class DirectionBar : MonoBehaviour {
    public UISprite Arrow;

    public UIWidget bar;
    
    public Transform targetTransform;

    public float animTime;

    public iTween.EaseType easeType;

    bool isStart = false;

    Vector2 barOriginDimensions;
    
    Vector3 arrowOriginPos;
    public void StartAction()
    {
        isStart = true;
        iTween.MoveTo(Arrow.gameObject, iTween.Hash("x", targetTransform.localPosition.x, "time", animTime, "onccompletetarget", this.gameObject, "oncomplete", "EndAction", "easeType", easeType, "isLocal", true, "Space", Space.Self));
    }
    void Start()
    {
        StartAction();
    }

    void OnEnable()
    {
        barOriginDimensions = new Vector3(bar.width, bar.height);
        arrowOriginPos = Arrow.transform.localPosition;
    }

    void OnDisable()
    {
        iTween.Stop(Arrow.gameObject);
        Arrow.transform.localPosition = arrowOriginPos;
        bar.SetDimensions((int)barOriginDimensions.x, (int)barOriginDimensions.y);
    }

    void EndAction()
    {
        isStart = false;
    }

	// Update is called once per frame
	void Update () {
        if (bar == null || Arrow == null)
        {
            return;
        }
        if (!isStart)
        {
            return;
        }

        // Width is the original width minus how far the arrow has moved from its start. Example:
        // original width 200 and arrow start 0, so with the arrow at x 50 the width is 150; height
        // never changes.
        bar.SetDimensions((int)(Arrow.transform.localPosition.x * -1 + barOriginDimensions.x + arrowOriginPos.x), (int)barOriginDimensions.y);
        
	}
}
