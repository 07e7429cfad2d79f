/*
 * Runs a four-step speech-bubble tutorial for the referral code screen until it is finished on a
 * device. Start checks a PlayerPrefs flag, reports the tutorial start to the server and shows the
 * first bubble. Each Next call shows the bubble for the current index and then advances it, and
 * the last bubble reveals the complete button. Completing sends a finish request, and only its
 * response sets the flag and hides the tutorial; until that response arrives, the flag stays unset
 * and Start shows the tutorial again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReferralPopup_Tutorial : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs flag: 0 or absent means the tutorial has not been finished, and 1 means it has.
    /// </summary>
    const string KEY_REFERRAL_TUTORIAL = "Key_Referral_Tutorial";

    public AnimatedAlpha obj_SpeechBox;
    public UISprite spr_Box;
    public UILabel lbl_Speech;
    public GameObject objButtonComplete;
    /// <summary>
    /// Index of the next bubble to show; OnClick_Tutorial_Next shows it and then increments it.
    /// </summary>
    public int _iIdx;

    private void Start()
    {
        // The start request's response is ignored; it differs from the completion request only in
        // SetType (0 here, 1 there).
        if (PlayerPrefs.GetInt(KEY_REFERRAL_TUTORIAL, 0) == 0)
        {
            API_TutorialReq req = new API_TutorialReq();
            req.USN = GlobalData.g_iMyUserNo;
            req.Tutorial = 1;
            req.SetType = 0;
            Singleton<APIManager>.Instance.SendAPI(req, (API_TutorialRes res) => {  }, APIManager.eParamType.QueryString);

            // Shows the bubble at the current _iIdx, which is 0 unless the inspector sets another
            // value.
            OnClick_Tutorial_Next();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void OnClick_TutorialComplete()
    {
        API_TutorialReq req = new API_TutorialReq();
        req.USN = GlobalData.g_iMyUserNo;
        req.Tutorial = 1;
        req.SetType = 1;
        Singleton<APIManager>.Instance.SendAPI(req, (API_TutorialRes res) =>
        {
            res.PrintLog();
            PlayerPrefs.SetInt(KEY_REFERRAL_TUTORIAL, 1);
            gameObject.SetActive(false);
        }, APIManager.eParamType.QueryString);
    }

    public void OnClick_Tutorial_Next()
    {
        // E.g. starting from 0, four calls show bubbles 0 to 3, and a fifth call reaches the
        // default case, which sends the completion request.
        OnChange_ShowSpeechBox(_iIdx);
        _iIdx++;
    }

    public void OnChange_HideSpeechBox()
    {
        FadeOut();
    }

    public void OnChange_ShowSpeechBox(int targetIndex)
    {
        SetSpeech(targetIndex);
    }

    void SetSpeech(int targetIndex)
    {
        // Cases 0 to 3 set the text and fade in, and index 3 also shows the complete button. Any
        // other index sends the completion request and returns without fading.
        switch (targetIndex)
        {
            case 0:
                lbl_Speech.text = StringPack.GetString(StringPack.eStringName.STRING_REFERRALCODE_TUTORIAL1);
                break;
            case 1:
                lbl_Speech.text = StringPack.GetString(StringPack.eStringName.STRING_REFERRALCODE_TUTORIAL2);
                break;
            case 2:
                lbl_Speech.text = StringPack.GetString(StringPack.eStringName.STRING_REFERRALCODE_TUTORIAL3);
                break;
            case 3:
                lbl_Speech.text = StringPack.GetString(StringPack.eStringName.STRING_REFERRALCODE_TUTORIAL4);
                objButtonComplete.SetActive(true);
                break;
            default:
                OnClick_TutorialComplete();
                return;

        }
        FadeIn();
    }


    public void initAnim()
    {
        obj_SpeechBox.alpha = 0;
    }

    void FadeIn()
    {
        // Stopping by name before starting keeps at most one fade-in running; the name is needed
        // because StopCoroutine with a string only stops coroutines started with a string.
        StopCoroutine("Scheduler_FadeIn");
        StartCoroutine("Scheduler_FadeIn");
    }

    IEnumerator Scheduler_FadeIn()
    {
        // Scale is set to zero and running tweens are stopped. After a 0.01 s wait, the box scales
        // to 1 over 0.8 s with an overshoot while alpha tweens from 0 to 1 over 0.6 s.
        obj_SpeechBox.alpha = 1;

        obj_SpeechBox.transform.localScale = Vector3.zero;
        iTween.Stop(obj_SpeechBox.gameObject);
        yield return new WaitForSeconds(0.01f);
        iTween.ScaleTo(obj_SpeechBox.gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.8f, "easeType", iTween.EaseType.easeOutBack));
        iTween.ValueTo(obj_SpeechBox.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.6f, "easeType", iTween.EaseType.linear, "onupdate", (System.Action<object>)((newVal) =>
        {
            obj_SpeechBox.alpha = (float)newVal;
        })));
    }

    void FadeOut()
    {
        StopCoroutine("Scheduler_FadeOut");
        StartCoroutine("Scheduler_FadeOut");
    }

    IEnumerator Scheduler_FadeOut()
    {
        // Fades from the current alpha rather than from 1, reaching 0 over 0.3 s, after stopping
        // any tween still running on the box.
        iTween.Stop(obj_SpeechBox.gameObject);
        yield return new WaitForSeconds(0.01f);
        iTween.ValueTo(obj_SpeechBox.gameObject, iTween.Hash("from", obj_SpeechBox.alpha, "to", 0f, "time", 0.3f, "easeType", iTween.EaseType.easeOutSine, "onupdate", (System.Action<object>)((newVal) =>
        {
            obj_SpeechBox.alpha = (float)newVal;
        })));
    }
}
