/*
 * Drives a lucky-pocket event widget made of a progress button, a tooltip and a result toast.
 * EvtLuck_SetServerID stores the server, event type and tournament flag that a later reward click
 * sends. EvtUIBtn_SetCount sets the count, the pocket sprite and the tooltip text, then picks the
 * normal or the full-count animation. At full count, clicking the pocket sends a reward request;
 * below it, the click toggles the tooltip. EvtLuckResult_SetResult later shows the won item and
 * amount. Each animation coroutine is stopped by name before it restarts, so repeated calls don't
 * stack tweens.
 */
using UnityEngine;
using System.Collections;

public class Process_LuckEvent : MonoBehaviour 
{
	#region Inspector
	public UISprite 		_objLuckImg; 		//Luck Animation 아틀라스
	public GameObject		_objBtnLuck;		//Luck Evet Button
	public UISprite			_sprPocketType;		//보상금 타입	
	public UILabel 			_lblCurCount;		//현재 카운트
	public UILabel 			_lblMaxCount;		//최대

	public GameObject 		_objTooltip; 		//TooltipBox
	public UILabel 			_lblSubject; 		//Tooltip Box 제목
	public UILabel 			_lblExplain; 		//Tooltip Box 설명

	public GameObject 		_objResult; 		//Result ToastPopup
	public UISprite 		_sprProductType;	//Result Item Type
	public UILabel 			_lblProduct;		//Result Item명
	public UILabel 			_lblMoney;			//Result Money

	#endregion

	/// <summary>
	/// Set only by EvtLuck_SetServerID and sent with the reward request; it stays 0 until then.
	/// </summary>
	private int				_iServerID;
	/// <summary>
	/// When true, EvtUIBtn_OnClickPoket sends Send_MPCS_T_StatusReq; when false, it sends
	/// Send_MPCS_R_StatusReq.
	/// </summary>
	private bool			_isTourna = false;
	
	/// <summary>
	/// Every EvtUIBtn_SetCount call overwrites this, so the 7 applies only to a click that comes
	/// before any count is set.
	/// </summary>
	private int 			MAX_COUNT = 7; 			//최대 Count
	public int				_luckyEventType;		//로비:2	포커게임:0
	public int				currentEventType = 2;
	/// <summary>
	/// Compared with MAX_COUNT both to choose the animation and to decide whether a click claims
	/// the reward.
	/// </summary>
	private int				_iCurrentCount; 		//현재 Count
	/// <summary>
	/// Filled by the iType switch and reused as the tooltip title; it keeps its old value when
	/// iType matches no case.
	/// </summary>
	private string 			_strTypeName = string.Empty; //이벤트 명

	public 	UISprite 		_spr_effect;
	public 	Transform 		_trRotateAxis_Spr_effect;

	//--가시성
	private bool 			isEnableEvent = false;//Event를 활성화 시킬 것인가?
	/// <summary>
	/// Lets a full-count update open the tooltip only when it is not already shown, because
	/// EvtTooltip_Show toggles; the auto-hide coroutine resets it.
	/// </summary>
	private bool 			isShowTooltip = false; 	//Tooltip 활성화		

	void Start() 
	{
		// The effect starts hidden at zero scale so the full-count sequence can grow it from
		// nothing.
		_spr_effect.gameObject.SetActive(false);
		_spr_effect.transform.localScale	= Vector3.zero;
	}
	void Update()
	{
	}
	public bool getEnableEvent()
	{
		return isEnableEvent;
	}
	public void setEnableEvent(bool bVal)
	{
		isEnableEvent = bVal;
	}
	#region BtnLuck

	public void EvetLuck_Deactive()
	{
		_objBtnLuck.SetActive(false);
		_objTooltip.SetActive(false);
	}
	public void EvtLuck_SetServerID(int iServerID, int luckyEventType, bool isTourna = false)
	{
		_iServerID = iServerID;
		_isTourna = isTourna;
		_luckyEventType = luckyEventType;
	}

	public void EvtLuckEffect_Show(bool isShow)
	{ 
		LuckEff_Controll(isShow);
	}
	/// <summary>
	/// Stops the running tween and coroutine and resets the image to transparent at unit scale,
	/// then restarts the intro only when isShow is true; hiding therefore also cancels the looping
	/// fade.
	/// </summary>
	private void LuckEff_Controll(bool isShow)
	{
		iTween.Stop(_objLuckImg.gameObject);
		StopCoroutine("Scheduler_LuckEff");

		_objLuckImg.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);			
		_objLuckImg.transform.localScale = Vector3.one;		
		_objLuckImg.gameObject.SetActive(isShow);

		if(isShow == true)
			StartCoroutine("Scheduler_LuckEff");
	}	
	/// <summary>
	/// Shrinks the image from 1.5x to 1x with a bounce while alpha fades from 0 to 1 over one
	/// second. After 1.5 seconds it starts an endless ping-pong fade between 1 and 0, which runs
	/// until LuckEff_Controll stops it.
	/// </summary>
	IEnumerator Scheduler_LuckEff()
	{
		_objLuckImg.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
		iTween.ScaleTo(_objLuckImg.gameObject, iTween.Hash("scale", Vector3.one, "time", 1.0f, "easeType", iTween.EaseType.easeOutBounce));
		iTween.ValueTo(_objLuckImg.gameObject, iTween.Hash("from", 0, "to", 1, "time", (1.0f), "easeType", iTween.EaseType.easeOutSine, "onupdate", (System.Action<object>)((object newVal) =>
		{
			_objLuckImg.color = new Color(1.0f, 1.0f, 1.0f, (float)newVal);
		}))); 	
		
		yield return YieldCache.WaitForSeconds(1.5f);	
		iTween.ValueTo(_objLuckImg.gameObject, iTween.Hash("from", 1, "to", 0, "delay", 0.2f, "time", 1.0f, "looptype", iTween.LoopType.pingPong, "easeType", iTween.EaseType.easeInOutSine, "onupdate", (System.Action<object>)((object newVal) =>
		{
			_objLuckImg.color = new Color(1.0f, 1.0f, 1.0f, (float)newVal);
		}))); 	
	}	
	/// <summary>
	/// 카운트
	/// </summary>
	/// <param name="iType">이벤트 타입</param>
	/// <param name="iCnt">카운트</param>
	/// <param name="maxCnt">해당 이벤트의 최대 Row수</param>
	public void EvtUIBtn_SetCount(int iType, int iCnt, int maxCnt)
	{
		Debug.Log("[order:r]Process_LuckEvent::EvtUIBtn_SetCount Type:" + iType + "Count:" + iCnt);

		// The server-supplied total replaces MAX_COUNT, so the completion check, the "/max" label
		// and later clicks all follow it.
		MAX_COUNT 				= maxCnt;  			//이벤트 Total Row
		// Receiving a count enables the event, which EvtTooltip_Show needs before it does
		// anything.
		isEnableEvent			= true;
		_objBtnLuck.SetActive(true);	//이벤트 버튼 활성화
		_iCurrentCount 			= iCnt;
		// Stays empty when iType matches none of the four cases, which leaves an empty sprite
		// name, or just "_1" at full count.
		string strPocketType = string.Empty;

		//상품 타입
		switch(iType)
		{
		case (int)FP.BR_NP_MONEY4: 	strPocketType = "lucky_pocket1"; // 10,000
			_strTypeName = StringPack.GetString("LUCK_POKET_TYPE_0");
			break;
		case (int)FP.BR_NP_MONEY3: 	strPocketType = "lucky_pocket2"; // 30,000
			_strTypeName = StringPack.GetString("LUCK_POKET_TYPE_1");
			break;
		case (int)FP.BR_NP_MONEY2: 	strPocketType = "lucky_pocket3"; // 50,000
			_strTypeName = StringPack.GetString("LUCK_POKET_TYPE_2");
			break;
		case (int)FP.BR_NP_MONEY1:  strPocketType = "lucky_pocket4"; // 100,000
			_strTypeName = StringPack.GetString("LUCK_POKET_TYPE_3");
			break;
		}

		//최대카운트
		if(_iCurrentCount >= MAX_COUNT)
		{
			// Full count, e.g. iCnt 7 with maxCnt 7: the "_1" sprite variant is used, the count
			// labels are cleared and the max animation runs.
			_sprPocketType.spriteName 	= string.Format("{0}_1", strPocketType);
			_lblExplain.text = string.Format(StringPack.GetString("LUCK_POKET_COMPLETE"), _strTypeName);
			_lblCurCount.text			= string.Empty;
			_lblMaxCount.text			= string.Empty;
			Action_Count(true);			
			if(isShowTooltip == false)
				EvtTooltip_Show();
		}
		else
		{
			// Below full count, e.g. iCnt 3 with maxCnt 7: the labels show "3" and "/7", and the
			// ING text is formatted with MAX_COUNT first and the current count second.
			_sprPocketType.spriteName 	= strPocketType;
			_lblExplain.text = string.Format(StringPack.GetString("LUCK_POKET_ING"), MAX_COUNT, _iCurrentCount);
			Debug.Log("ToolTip : " + _lblExplain.text);
			_lblCurCount.text			= iCnt.ToString();
			_lblMaxCount.text			= string.Format("/{0}",MAX_COUNT);
			Action_Count(false);
		}
	}
	/// <summary>
	/// Cancels both scheduler coroutines and the pocket tween, hides the effect and resets scale
	/// before starting the chosen sequence, so switching states never leaves a half-finished
	/// animation.
	/// </summary>
	private void Action_Count(bool isMaxCount)
	{
		iTween.Stop(_sprPocketType.gameObject);
		_spr_effect.gameObject.SetActive(false);
		_sprPocketType.transform.localScale		= Vector3.one;
		
		StopCoroutine("Scheduler_MaxCount");
		StopCoroutine("Scheduler_Count");
		
		//Max Count
		if(isMaxCount)
		{
			// Stopping these ends the looping rotation left by an earlier full-count run before a
			// new one starts.
			iTween.Stop(_spr_effect.gameObject);
			iTween.Stop(_trRotateAxis_Spr_effect.gameObject);

			_spr_effect.transform.localScale			= Vector3.zero;
			_spr_effect.gameObject.SetActive(true);
			StartCoroutine("Scheduler_MaxCount");
		}
		else 
		{
			iTween.Stop(_lblCurCount.gameObject);
			_lblCurCount.transform.localScale			= Vector3.one;
			StartCoroutine("Scheduler_Count");
		}

	}	
	/// <summary>
	/// Swells the pocket to 1.5x and the count label to 1.7x in 0.3 s, holds until 0.8 s, then
	/// springs both back to 1x with an elastic ease over 1.5 s.
	/// </summary>
	IEnumerator Scheduler_Count()
	{
		iTween.ScaleTo(   _sprPocketType.gameObject, iTween.Hash("scale", new Vector3(1.5f, 1.5f, 1.0f), "time", 0.3f, "easeType", iTween.EaseType.easeOutSine));
		iTween.ScaleTo(  _lblCurCount.gameObject   , iTween.Hash("scale", new Vector3(1.7f, 1.7f, 1.0f), "time", 0.3f, "easeType", iTween.EaseType.easeOutSine));
		
		yield return YieldCache.WaitForSeconds(0.8f);

		//다시 원복~
		iTween.ScaleTo(  _sprPocketType.gameObject,iTween.Hash("scale", Vector3.one, "time", 1.5f, "easeType", iTween.EaseType.easeOutElastic));
		iTween.ScaleTo( _lblCurCount.gameObject	, iTween.Hash("scale", Vector3.one, "time", 1.5f, "easeType", iTween.EaseType.easeOutElastic));
		
	}
	
	/// <summary>
	/// Grows the pocket and the effect to 1.3x and starts an endless linear z rotation of the
	/// effect axis, one turn every 5 s. It then settles the pocket at 1x and the effect at 1.1x,
	/// and after 1.5 s hands over to the squash loop.
	/// </summary>
	private IEnumerator Scheduler_MaxCount()
	{
		iTween.ScaleTo(_sprPocketType.gameObject, 	iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.0f), "time", 0.5f, "easeType", iTween.EaseType.easeOutSine));
		iTween.ScaleTo(_spr_effect.gameObject, 	iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.0f), "time", 0.5f, "easeType", iTween.EaseType.easeOutSine));
		iTween.RotateBy(_trRotateAxis_Spr_effect.gameObject, iTween.Hash("z",-1, "time",5, "looptype",iTween.LoopType.loop, "easeType",iTween.EaseType.linear));
		
		yield return YieldCache.WaitForSeconds(0.7f);
		
		//위에거에 부옇게.
		iTween.ScaleTo(_sprPocketType.gameObject, 	iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 1.5f, "easeType", iTween.EaseType.easeOutElastic));
		iTween.ScaleTo(_spr_effect.gameObject, 	iTween.Hash("scale", new Vector3(1.1f, 1.1f, 1.0f), "time", 0.5f, "easeType", iTween.EaseType.easeInSine));

		yield return YieldCache.WaitForSeconds(1.5f);

		//핑퐁
        pingpongStart();
	}

   	/// <summary>
   	/// pingpongStart and pingpongEnd call each other through oncomplete, which is sent to this
   	/// GameObject, so both methods must stay on this component under these names. The loop ends
   	/// only when a tween stop on the pocket sprite, as in Action_Count, breaks the chain.
   	/// </summary>
   	private void pingpongStart()
    {
        iTween.ScaleTo(_sprPocketType.gameObject,   iTween.Hash("scale", new Vector3(1.2f, 0.9f, 1.0f), "dealy", 0.5f, "time", 0.5f, "easeType", iTween.EaseType.easeOutSine, "oncomplete", "pingpongEnd", "oncompletetarget", gameObject));
    }
    private void pingpongEnd()
    {
        iTween.ScaleTo(_sprPocketType.gameObject,   iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.8f, "easeType", iTween.EaseType.easeOutElastic, "oncomplete", "pingpongStart", "oncompletetarget", gameObject));   
    }
	

	/// <summary>
	/// The count is not changed here; it changes only through EvtUIBtn_SetCount. Each click at full
	/// count therefore sends another request with the stored server id and the event type cast to a
	/// byte.
	/// </summary>
	public void EvtUIBtn_OnClickPoket()
	{
		//탈출 버튼
		if(_iCurrentCount >= MAX_COUNT)
		{
			Debug.Log("[errorTrace:g]_iServerID" + _iServerID);
			if(_isTourna)
			{
				Debug.Log("[touname:g]isTouna Luck Evt Log");
				SendPacketManager.Send_MPCS_T_StatusReq(_iServerID, (int)FP.BR_LUCKYEVENT_POKET1000_REWARD_REQ/*1*/	//상
					, (byte)_luckyEventType	 //EventGame			// 0: 포커 룸, 2: 로비
					, 0);
			}
			else
			{
				SendPacketManager.Send_MPCS_R_StatusReq(_iServerID, (int)FP.BR_LUCKYEVENT_POKET1000_REWARD_REQ/*1*/	//상
					, (byte)_luckyEventType	 //EventGame			// 0: 포커 룸, 2: 로비
					, 0);
			}
		}
		else
		{
			EvtTooltip_Show();
		}
	}
	/// <summary>
	/// 툴팁 활성화 제어
	/// </summary>
	public void EvtTooltip_Show()
	{
		// Ignored until EvtUIBtn_SetCount or setEnableEvent(true) has enabled the event.
		if(isEnableEvent == false)
			return;

		// Restarting the timer on each call makes the 3-second auto-hide count from the latest
		// toggle; after a hide it runs anyway and simply hides again.
		StopCoroutine("IETooltip");

		if(_objTooltip.activeSelf == true)
		{
			isShowTooltip = false;
			_objTooltip.SetActive(false);
		}
		else
		{
			isShowTooltip = true;
			_objTooltip.SetActive(true);
			_lblSubject.text = _strTypeName;
		}
		StartCoroutine("IETooltip");
	}

	IEnumerator IETooltip()
	{
		yield return YieldCache.WaitForSeconds(3.0f);
		_objTooltip.SetActive(false);
		isShowTooltip = false;
	}
	#endregion

	#region Result
	/// <summary>
	/// iType 1 shows chips and 2 shows a tournament ticket; any other value keeps the previous
	/// sprite and label but still shows the formatted amount and plays the toast.
	/// </summary>
	public void EvtLuckResult_SetResult(int iType, long lMoney)
	{
		Debug.Log("[neo:g]Process_LuckEvent::EvtLuckResult_SetResult iType:" + iType + " lMoney:" + lMoney);

		switch(iType)
		{
			case 1: _sprProductType.spriteName = "attendance_prize_chips"; 
					_lblProduct.text = StringPack.GetString("CHIPS");	
			break;
			case 2: _sprProductType.spriteName = "attendance_prize_ticket";
					_lblProduct.text = StringPack.GetString("TOURNAMENT_TICKET");
			break;
		}
		_lblMoney.text = GameManager.Instance.CustomToStringMoney(lMoney, Define.eMoneyType.MONEY_DEFAULT, true);
		Action_ResultToastPopup();
	}

	private void Action_ResultToastPopup()
	{
		iTween.Stop(_objResult);
		StopCoroutine("Scheduler_ResultToastPopup");		
		StartCoroutine("Scheduler_ResultToastPopup");
	}
	/// <summary>
	/// Fades the panel in over 1 s and waits 4 s from the start of that fade. It then fades out
	/// over 0.5 s and deactivates 2 s later, about 6 s in all. Action_ResultToastPopup restarts it
	/// from zero alpha if a new result arrives meanwhile.
	/// </summary>
	private IEnumerator Scheduler_ResultToastPopup()
	{
		UIPanel toastPopup 	= _objResult.GetComponent<UIPanel>();
		toastPopup.alpha 	= 0f;
		
		//[시간] : 1 + 4(방송용) + 0.5
		_objResult.SetActive(true);
		
		iTween.ValueTo(_objResult.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", (1.0f), "easeType", iTween.EaseType.easeOutSine, "onupdate", (System.Action<object>)((object newVal) =>
		{
			toastPopup.alpha = (float)newVal;
		})));
		yield return YieldCache.WaitForSeconds(4.0f);			
		
		iTween.ValueTo(_objResult.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", (0.5f), "easeType", iTween.EaseType.easeOutSine, "onupdate", (System.Action<object>)((object newVal) =>
		{
			toastPopup.alpha = (float)newVal;
		})));
		yield return YieldCache.WaitForSeconds(2.0f);
		
		_objResult.SetActive(false);
	}
    #endregion
}
