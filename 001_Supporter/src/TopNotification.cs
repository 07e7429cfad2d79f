/*
 * Shows a one-line notice that slides down from the top, stays for five seconds and slides back
 * up. A new message while one is showing cancels the pending auto-hide and slides the old notice
 * out. The new text then appears half a second later.
 */
using UnityEngine;
using System.Collections;

public class TopNotification : MonoBehaviour {
    public UISprite spr_NotifBg;        // 텝스트 박스    
    public UILabel lbl_NotifLabel;          // 텍스트
	
    bool isShow = false;                // 공지가 보여지고 있는중인가!?
	
	void Start () {
        spr_NotifBg.gameObject.SetActive(false);
	}

    IEnumerator testDelay()
    {
        Show("this is a Interrupt Test Message ~!!!!!!!");
        yield return new WaitForSeconds(2.0f);
        Show("\u00101회 게임의 최대 베팅 금액은 1750만 칩으로 제한 됩니다.");
    }

    public void Show(string message)
    {
        spr_NotifBg.gameObject.SetActive(true);
        // The coroutines are started by name, so only StopCoroutine with the same string cancels
        // them.
        if (isShow)
        {
            StopCoroutine("delayAfterHide");           
            Hide();
        }

        // Restarting here means only the latest message survives quick repeated calls.
        StopCoroutine("delayAfterShow");
        StartCoroutine("delayAfterShow", message);
    }

    IEnumerator delayAfterShow(string message)
    {
        yield return YieldCache.WaitForSeconds(0.5f);
        
        isShow = true;
        lbl_NotifLabel.text = message;
        // The background is sized 90 wider than the text.
        spr_NotifBg.width = lbl_NotifLabel.width + 90;

        // Cancels an unfinished slide-out and reactivates the box in case HideEnd has already
        // turned it off.
        iTween.Stop(spr_NotifBg.gameObject);
        spr_NotifBg.gameObject.SetActive(true);
        iTween.MoveTo(spr_NotifBg.gameObject, iTween.Hash("y", -180, "time", 1, "isLocal", true));
        StartCoroutine("delayAfterHide", 5);
    }

    void Hide()
    {
		iTween.Stop(spr_NotifBg.gameObject);
        iTween.MoveTo(spr_NotifBg.gameObject, iTween.Hash("y", 0, "time", 0.5f, "isLocal", true, "oncompletetarget", gameObject, "oncomplete", "HideEnd"));
    }

    void HideEnd()
    {       
        spr_NotifBg.gameObject.SetActive(false);
    }

    IEnumerator delayAfterHide(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Cleared before sliding out, so a Show during the slide does not start another hide.
        isShow = false;
        Hide();
    }
}
