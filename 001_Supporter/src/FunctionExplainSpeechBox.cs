/*
 * Shows a speech bubble whose text depends on the current explain mode and a step index, with
 * scale and alpha tweens. Showing sets the text first and then restarts a pop-in. Hiding fades out
 * from whatever alpha is current, so a fade-out can interrupt a fade-in without a jump.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FunctionExplainSpeechBox : MonoBehaviour
{
    public AnimatedAlpha obj_SpeechBox;
    public UISprite spr_Box;
    public UILabel lbl_Speech;
    public FunctionExplainController.MODE curMode;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void SetCurMode(FunctionExplainController.MODE mode)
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
        // Any mode other than TOURNAMENT uses the Sit and Go texts.
        if (curMode == FunctionExplainController.MODE.TOURNAMENT)
        {
            SetTournamentExplain(targetIndex);
        }
        else
        {
            SetSitAndGoExplain(targetIndex);
        }

        FadeIn();
    }

    void SetTournamentExplain(int targetIndex)
    {
        // Tournament has text only for index 0. Any other index keeps the previous text, but
        // SetSpeech still fades the bubble in.
        switch(targetIndex)
        {
           case 0:
                lbl_Speech.text = StringPack.GetString("STRING_FUNCTIONAL_TOURNAMENT_OPENING");
            break;
        }
    }

    void SetSitAndGoExplain(int targetIndex)
    {
        // Sit and Go covers indexes 0 and 1. Other indexes keep the previous text.
        switch (targetIndex)
        {
            case 0:
                lbl_Speech.text = StringPack.GetString("STRING_FUNCTIONAL_SITANDGO_OPENING");
                break;
            case 1:
                lbl_Speech.text = StringPack.GetString("STRING_FUNCTIONAL_SITANDGO_RULE");
                break;
        }
    }
    
    public void initAnim()
    {
        obj_SpeechBox.alpha = 0.0f;
    }

    void FadeIn()
    {
        // The coroutine is started by name so it can be stopped by name. Repeated calls restart
        // the pop-in instead of running two at once.
        StopCoroutine("Scheduler_FadeIn");
        StartCoroutine("Scheduler_FadeIn");
    }

    IEnumerator Scheduler_FadeIn()
    {
        // Alpha is set to 1 and scale to zero, so the bubble starts invisible through its scale
        // and not its alpha.
        obj_SpeechBox.alpha = 1.0f;
        obj_SpeechBox.transform.localScale = Vector3.zero;

        // Running tweens on the bubble are stopped, with a short wait before the new ones begin.
        iTween.Stop(obj_SpeechBox.gameObject);
        yield return new WaitForSeconds(0.01f);

        // Scale grows to 1 over 0.8 s with easeOutBack, which overshoots a little. Alpha is driven
        // from 0 to 1 in 0.6 s through the onupdate callback.
        iTween.ScaleTo(obj_SpeechBox.gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.8f, "easeType", iTween.EaseType.easeOutBack));
        iTween.ValueTo(obj_SpeechBox.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.6f, "easeType", iTween.EaseType.linear, "onupdate",
            (System.Action<object>)((object newVal) => {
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

        // Fades from the current alpha rather than from 1, over 0.3 s.
        iTween.ValueTo(obj_SpeechBox.gameObject, iTween.Hash("from", obj_SpeechBox.alpha, "to", 0.0f, "time", 0.3f, "easeType", iTween.EaseType.easeOutSine, "onupdate",
            (System.Action<object>)((object newVal) => {
                obj_SpeechBox.alpha = (float)newVal;
            })));
    }
}
