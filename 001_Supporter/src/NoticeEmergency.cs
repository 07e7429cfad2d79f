/*
 * Shows an emergency notice as a scrolling ticker that can slide in and out. SetMsg turns the text
 * into NGUI color markup, sets the scroll width, arms a 600-second auto-disable and shows the
 * ticker. From then on a loop runs: IEDelayAnimation waits 3 seconds, StartFlowLabel scrolls the
 * labels, and the tween's finish callback starts the wait again. OnClickHide breaks the loop and
 * slides the ticker away, and OnClickShow restarts it from the initial positions.
 */
using UnityEngine;
using System.Collections;

public class NoticeEmergency : MonoBehaviour 
{
    public GameObject _objStick;    // TweenPosition을 빈 컨테이너로 사용하기 위해 붙혀줬음. 우선순위가 낮은 Label보다는 높고 UIPanel이 없는 컴포넌트가 필요해서 _objStick에 사용함.
    public TweenPosition _tpMove;
    public UILabel[] _lblMsg;
    public UISprite _sprBlink;
    private const string _strHighLightColor = "[FFFFFF]";
    private const string _strDefaultColor = "[29ab5f]";

    private int _iWidth;
    private const int _iStartXPos0 = -400;

    enum eState { eState_None, eState_Show, eState_Hide }
    private eState _eState;

    private Vector3 _vecShow = new Vector3(0, 240, 0);
    private Vector3 _vecHide = new Vector3(1070, 240, 0);

    void Start()
    {
        ChangeLayer(gameObject, LayerMask.NameToLayer("PopUp"));
    }

    /// <summary>
    /// Recurses, so every descendant ends up on the PopUp layer set in Start.
    /// </summary>
    void ChangeLayer(GameObject obj, int iNewLayer)
    {
        obj.layer = iNewLayer;

        foreach (Transform child in obj.transform)
        {
            ChangeLayer(child.gameObject, iNewLayer);
        }
    }

    IEnumerator IEDelayDisable()
    {
        yield return new WaitForSeconds(600.0f);

        _tpMove.enabled = false;
        gameObject.SetActive(false);
    }

    public void OnClickHide()
    {
        _eState = eState.eState_Hide;

        // Stopping by name works because this coroutine is always started by name. Without it, the
        // pending wait would restart scrolling while the ticker is hidden.
        StopCoroutine("IEDelayAnimation");
        
        TweenPosition tp = _objStick.AddComponent<TweenPosition>();
        tp.from = _vecShow;
        tp.to = _vecHide;
        tp.duration = 0.1f;
        // The tween is removed one second after it is added, well after its 0.1-second run ends,
        // so repeated toggles don't pile up tweens.
        Destroy(tp, 1.0f);

        _tpMove.enabled = false;
        _sprBlink.gameObject.SetActive(true);
    }

    public void OnClickShow()
    {
        if (_eState == eState.eState_Show)
            return;

        _eState = eState.eState_Show;

        TweenPosition tp = _objStick.AddComponent<TweenPosition>();
        tp.from = _vecHide;
        tp.to = _vecShow;
        tp.duration = 0.1f;
        Destroy(tp, 1.0f);

        _sprBlink.gameObject.SetActive(false);

        InitPosition();
        CBFinishFlowAnimation();
    }

    public void InitPosition()
    {
        _tpMove.transform.localPosition = new Vector3(0, 0, 0);
        _lblMsg[0].transform.localPosition = new Vector3(_iStartXPos0, 0, 0);
        // The two copies of the message sit one _iWidth apart. Once the container has scrolled by
        // _iWidth, the second copy stands where the first one started.
        _lblMsg[1].transform.localPosition = new Vector3(_iStartXPos0 + _iWidth, 0, 0);
    }

    public void SetMsg(string strMsg)
    {
        string strMarkupMsg = _strDefaultColor;

        int iPos = 0;
        int iSearch = 0;
        bool isHighlight = false;
        // Each <cr> marker toggles highlighting: "a<cr>b<cr>c" becomes the default tag, a, the
        // highlight tag, b, [-], c and a closing [-].
        while ((iPos = strMsg.IndexOf("<cr>", iSearch)) != -1)
        {
            strMarkupMsg += strMsg.Substring(iSearch, iPos - iSearch);
            strMarkupMsg += (isHighlight = !isHighlight) ? _strHighLightColor : "[-]";

            iSearch = iPos + 4;
        }
        strMarkupMsg += strMsg.Substring(iSearch, strMsg.Length - iSearch);
        strMarkupMsg += "[-]";
        
        _lblMsg[0].text = strMarkupMsg;
        _lblMsg[1].text = strMarkupMsg;

        // The scroll distance is at least 800. A label 1000 wide gives 1050, which is 10.5 seconds
        // of scrolling at 100 units per second.
        if (_lblMsg[0].width > 800)
            _iWidth = _lblMsg[0].width + 50;
        else
            _iWidth = 800;

        // Setting Hide here lets OnClickShow's guard pass even when the ticker is already showing.
        _eState = eState.eState_Hide;
        _tpMove.enabled = false;

        StopCoroutine("IEDelayDisable");
        StartCoroutine("IEDelayDisable");

        OnClickShow();
    }

    public void StartFlowLabel()
    {
        _tpMove.enabled = true;
        _tpMove.from = new Vector3(0, 0, 0);
        _tpMove.to = new Vector3(-_iWidth, 0, 0);
        _tpMove.duration = (float)_iWidth / 100.0f;
        _tpMove.eventReceiver = gameObject;
        _tpMove.callWhenFinished = "CBFinishFlowAnimation";
        _tpMove.ResetToBeginning();
    }

    public void CBFinishFlowAnimation()
    {
        StopCoroutine("IEDelayAnimation");
        StartCoroutine("IEDelayAnimation");
    }

    IEnumerator IEDelayAnimation()
    {
        yield return YieldCache.WaitForSeconds(3.0f);

        StartFlowLabel();
    }
}
