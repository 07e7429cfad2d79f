/*
 * Shows queued notices one at a time in a fading banner. RegistNotice queues a message and calls
 * Show when idle. FadeIn raises the widget alpha and then calls NoticePrint, which dequeues a
 * notice, sets and animates its type mark, and spawns a scrolling NoticeRollingItem with Hide as
 * its completion callback. Hide fades out to OnReady, which shows the next queued notice or, on an
 * empty queue, clears the active flag and removes the pulsing tweens. The iTween callbacks are
 * named by string, so renaming NoticePrint or OnReady breaks the chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NoticeRolling : MonoBehaviour
{
	[SerializeField] 
	private UIWidget _widget;

	[SerializeField] 
	private UISprite _sprMark;

	[SerializeField] 
	private GameObject _objPanel;

    [SerializeField] 
    private UIWidget _NoticeBack;
  
	[SerializeField] 
	private GameObject _refNoticeItem;

    public class NoticeRollingInfo
    {
        public byte bType;
        public string strNotice;
    }
     
    private Queue<NoticeRollingInfo> _queueMessage = new Queue<NoticeRollingInfo>();

	/// <summary>
	/// True from Show until OnReady finds the queue empty, the fade-out included. While it is true,
	/// RegistNotice only queues, so a second fade-in never starts on top of the first.
	/// </summary>
	private bool _isActive = false;

	void Start()
    {
		// Starts fully transparent so nothing shows before the first fade-in.
		_widget.alpha = 0.0f;

        // If a child named NoticeBack exists, a UIWidget is added to it and replaces the inspector
        // value as the pulsing background.
        Transform tfMark = transform.Find("NoticeBack");
        if (null != tfMark)
        {
            _NoticeBack = tfMark.gameObject.AddComponent<UIWidget>();
        }
    }

	void OnReady()
	{
		// This runs after each fade-out, so notices registered while one was scrolling are shown
		// next without another RegistNotice call.
		if(_queueMessage.Count > 0)
		{
			Show();
			return;
		}
		_isActive = false;
        // The pulse tweens keep ping-ponging until they are removed here, so the mark and
        // background stop flashing only after the queue empties.
        DirClear();

    }
 
	public void Show()
	{
		_isActive = true;
		FadeIn();
	}

	
	public void Hide()
	{
		FadeOut();
	}

    void NoticePrint()
    {
        DirNoticeBack();

        // Dequeue throws on an empty queue, so Show must be called only with a message queued, as
        // RegistNotice and OnReady do.
        NoticeRollingInfo info = _queueMessage.Dequeue(); 
		_sprMark.gameObject.SetActive(true);
		_sprMark.spriteName = GetNoticeMarkName(info.bType);
		// The mark bounces to 1.2 scale over 0.8 seconds, and then OnMarkAniComplete snaps it back
		// to normal size.
		iTween.ScaleTo(_sprMark.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.2f), "time", 0.8f, "easeType", iTween.EaseType.easeInBounce, "oncomplete", "OnMarkAniComplete", "oncompletetarget", gameObject));
		
		GameObject _objItem = NGUITools.AddChild(_objPanel, _refNoticeItem);
		_objItem.transform.localScale = Vector3.one; 
		// Hide is passed as the completion callback, so the fade-out starts when the item finishes
		// scrolling.
		_objItem.GetComponent<NoticeRollingItem>().SetNoticeMsg(Hide, info.strNotice);
	}

    void DirClear()
    {
        if (null != _sprMark)
        {
            TweenAlpha alphaKing = _sprMark.GetComponent<TweenAlpha>();
            if (alphaKing != null)
            {
                Util.SafeDestroy(alphaKing);
            }
        }

        if (null != _NoticeBack)
        {
            TweenAlpha alphaQuad = _NoticeBack.GetComponent<TweenAlpha>();
            if (alphaQuad != null)
            {
                Util.SafeDestroy(alphaQuad);
            }
        }
    }

    void DirNoticeBack()
    {
        if (null != _sprMark)
        {
            // Each tween pulses alpha between 0.3 and 1 over one second in ping-pong style and
            // runs until DirClear removes it.
            TweenAlpha tweenAlpha = TweenAlpha.Begin(_sprMark.gameObject, 1.0f, 0.0f);          
            tweenAlpha.from = 0.3f;
            tweenAlpha.to = 1.0f;
            tweenAlpha.duration = 1.0f;
            tweenAlpha.ignoreTimeScale = false;
            tweenAlpha.method = UITweener.Method.EaseOut;
            tweenAlpha.style = UITweener.Style.PingPong;
            tweenAlpha.ResetToBeginning();
        }

        if (null != _NoticeBack)
        {
            TweenAlpha tweenAlpha = TweenAlpha.Begin(_NoticeBack.gameObject, 1.0f, 0.0f);
            tweenAlpha.from = 0.3f;
            tweenAlpha.to = 1.0f;
            tweenAlpha.duration = 1.0f;
            tweenAlpha.ignoreTimeScale = false;
            tweenAlpha.method = UITweener.Method.EaseOut;
            tweenAlpha.style = UITweener.Style.PingPong;
            tweenAlpha.ResetToBeginning();
        }

    }

	public void RegistNotice(byte __bType, string __strNotice)
	{
        NoticeRollingInfo info = new NoticeRollingInfo();
        info.bType = __bType;
        info.strNotice = __strNotice;
        _queueMessage.Enqueue(info); 
   
		// While a notice is showing or fading, the new one waits in the queue for OnReady.
		if(_isActive)
			return;

		Show();
	}

    //소식 출력후 회오리 버튼 정상 상태로 보여주기 용
    void OnMarkAniComplete()
    { 
        _sprMark.gameObject.transform.localScale = Vector2.one;
    }

 
    //버튼 이미지 종류 타입에 따라 다르게 정해지도록 함수 추가
    string GetNoticeMarkName(byte __bType)
    {
        // A type without a case returns an empty sprite name. NINUN and STICKER share the same
        // icon.
        string noticeMark = "";
        switch (__bType)
        {
            case (byte)ENUM_NOTICE_TYPE.REWARD:
                noticeMark = "Ingame_icon_notice";
                break;

            case (byte)ENUM_NOTICE_TYPE.WINNER:
                noticeMark = "Ingame_icon_notice02";
                break;

            case (byte)ENUM_NOTICE_TYPE.NINUN:
                noticeMark = "Ingame_icon_notice03";
                break;

            case (byte)ENUM_NOTICE_TYPE.STICKER:
                noticeMark = "Ingame_icon_notice03";
                break;

                //데일리 콤보가 완료 
            case (byte)ENUM_NOTICE_TYPE.DAILY_COMBO_COMPLETE:
                noticeMark = "Ingame_icon_notice05";
                break;

                //데일리 콤보 옵저버 공지 
            case (byte)ENUM_NOTICE_TYPE.DAILY_COMBO_OBSERVER:
                noticeMark = "Ingame_icon_notice04";
                break;
        }
        return noticeMark;
    }

    void FadeIn()
    {
        // The mark stays hidden through the fade-in until NoticePrint turns it back on.
        _sprMark.gameObject.SetActive(false);
        // After a one second delay, the alpha climbs linearly from 0 to 1 over half a second, and
        // then NoticePrint runs.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.5f, "delay", 1.0F
            , "easetype", "linear", "onupdate", (System.Action<object>)((newVal) => { _widget.alpha = (float)newVal; })
            , "oncomplete", "NoticePrint", "oncompletetarget", gameObject));
    }

    void FadeOut()
    {
        // Fades back to 0 over half a second with no delay, and then calls OnReady.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", 0.5f
            , "easetype", "linear", "onupdate", (System.Action<object>)((newVal) => { _widget.alpha = (float)newVal; })
            , "oncomplete", "OnReady", "oncompletetarget", gameObject));
    }
}
