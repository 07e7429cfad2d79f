/*
 * Scrolls one notice label leftward across the banner, together with the scene object named
 * sprMark. When done, it reports completion to its owner and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class NoticeRollingItem : MonoBehaviour
{
	[SerializeField] 
	private UILabel _lblNotice;

	private int iStartXPos = 330;

	bool isDir = false;

    GameObject tmpSprMark;

	private OnCBEvent _cbAnimationComplete;

	void OnEnable()
	{
		// Found by name on enable. SetNoticeMsg later repositions this object, so it must exist by
		// then.
		tmpSprMark = GameObject.Find("sprMark");

		if(false == isDir)
		{
			StopCoroutine("IEDelayAni");
			StartCoroutine("IEDelayAni");
		}
	}
		
	IEnumerator IEDelayAni()
	{
		yield return YieldCache.WaitForSeconds(1.0f);
		
		// The label scrolls to twice its drawn right edge past zero, plus 30. With a right edge of
		// 200, endYPos is -430 and the trip takes 430/50 + 2 = 10.6 seconds, so longer text
		// scrolls for longer.
		float endYPos = - (_lblNotice.drawingDimensions.z * 2) - 30;
		float arriveTime = Mathf.Abs(endYPos/50) + 2;
		
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(endYPos, 0f, 0f), "time", arriveTime, "islocal", true, "movetopath",  false, "easetype", "linear", "oncomplete", "OnComplete", "oncompletetarget", gameObject));

        // The mark moves over the same time and stays 20 units to the left of the label, matching
        // the offset set in SetNoticeMsg.
        iTween.MoveTo(tmpSprMark, iTween.Hash("position", new Vector3(endYPos - 20, 0f, 0f), "time", arriveTime, "islocal", true, "movetopath", false, "easetype", "linear", "oncomplete", "OnComplete", "oncompletetarget", tmpSprMark));
        
		isDir = true;
	}

	public void SetNoticeMsg(OnCBEvent __cb, string __strNotice)
	{
		_cbAnimationComplete = __cb;
		
		gameObject.transform.localPosition = new Vector3(iStartXPos, 0f, 0f);
  
        tmpSprMark.transform.localPosition = new Vector3(iStartXPos - 20, 0f, 0f);

		_lblNotice.text = __strNotice;
	}

	void OnComplete()
	{
		if(null != _cbAnimationComplete)
			_cbAnimationComplete();

		// Destroyed right after notifying the owner, so each item scrolls only once.
		Destroy(gameObject);
	}
}
