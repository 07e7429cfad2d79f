/*
 * Shows the tutorial speech bubble with mode-specific text and animates it in and out with iTween.
 * TutorialPopup sets the mode through SetCurMode. Showing picks a StringPack key from the mode and
 * the page index, then scales and fades the bubble in. Hiding fades its alpha out from wherever it
 * is. Each fade restarts its own coroutine by name, so repeated calls do not run two of the same
 * fade at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialSpeechBox : MonoBehaviour
{
    public AnimatedAlpha obj_SpeechBox;
    public UISprite spr_Box;
    public UILabel lbl_Speech;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Defaults to Hold'em until SetCurMode is called; it picks which explain method supplies the
    /// text.
    /// </summary>
    TutorialPopup.MODE curMode = TutorialPopup.MODE.HOLDEM;
    public void SetCurMode(TutorialPopup.MODE mode)
    {
        curMode = mode;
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
        if (curMode == TutorialPopup.MODE.HOLDEM)
        {
            SetHoldemExplain(targetIndex);
        }
        else
        {
            SetOmahaExplain(targetIndex);
        }

        FadeIn();
    }

    void SetHoldemExplain(int targetIndex)
    {
        // Indices 0 to 4 use the mode's own keys, so index 2 gives STRING_TUTORIAL_HOLDEM_PAGE3.
        // From index 5 on, both modes share the INGAME keys, so index 5 gives
        // STRING_TUTORIAL_INGAME_PAGE6.
        if (targetIndex + 1 <= 5)
        {
            lbl_Speech.text = StringPack.GetString(string.Format("STRING_TUTORIAL_HOLDEM_PAGE{0}", (targetIndex + 1)));
        }
        else
        {
            lbl_Speech.text = StringPack.GetString(string.Format("STRING_TUTORIAL_INGAME_PAGE{0}", (targetIndex + 1)));
        }
    }

    void SetOmahaExplain(int targetIndex)
    {
        if (targetIndex + 1 <= 5)
        {
            lbl_Speech.text = StringPack.GetString(string.Format("STRING_TUTORIAL_OMAHA_PAGE{0}", (targetIndex + 1)));
        }
        else
        {
            lbl_Speech.text = StringPack.GetString(string.Format("STRING_TUTORIAL_INGAME_PAGE{0}", (targetIndex + 1)));
        }
    }

    void FadeIn()
    {
        // Stopping by name before starting restarts the fade-in instead of running a second copy
        // alongside the first.
        StopCoroutine("Scheduler_FadeIn");
        StartCoroutine("Scheduler_FadeIn");
    }

    IEnumerator Scheduler_FadeIn()
    {
        // The box starts fully opaque at zero scale, so the scale tween drives the entrance.
        // iTween.Stop cancels any tween still running on the object, including a fade-out.
        obj_SpeechBox.alpha = 1.0f;
        obj_SpeechBox.transform.localScale = Vector3.zero;
        iTween.Stop(obj_SpeechBox.gameObject);

        yield return new WaitForSeconds(0.01f);

        // Scales to 1 over 0.8 seconds with an overshoot ease while alpha rises from 0 to 1 over
        // 0.6 seconds. Alpha is written through the onupdate callback.
        iTween.ScaleTo(obj_SpeechBox.gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.8f, "easeType", iTween.EaseType.easeOutBack));
        iTween.ValueTo(obj_SpeechBox.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.6f, "easeType", iTween.EaseType.linear, "onupdate", (System.Action<object>)((newVal) =>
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
        iTween.Stop(obj_SpeechBox.gameObject);

        yield return new WaitForSeconds(0.01f);

        // Starting from the current alpha lets an interrupted fade-in fade out smoothly from its
        // partial value over 0.3 seconds.
        iTween.ValueTo(obj_SpeechBox.gameObject, iTween.Hash("from", obj_SpeechBox.alpha, "to", 0.0f, "time", 0.3f, "easeType", iTween.EaseType.easeOutSine, "onupdate", (System.Action<object>)((newVal) =>
        {
            obj_SpeechBox.alpha = (float)newVal;
        })));
    }
}
