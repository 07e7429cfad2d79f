/*
 * Forwards animation-event calls to the speech box, passing the step index that picks the bubble
 * text.
 */
using UnityEngine;

public class FunctionExplain_AnimEvent : MonoBehaviour
{
    public FunctionExplainSpeechBox speechBox;
    
    public void StartAnim(int index)
    {
        speechBox.OnChange_ShowSpeechBox(index);
    }

    public void StopAnim()
    {
        speechBox.OnChange_HideSpeechBox();
    }

    public void initAnim()
    {
       speechBox.initAnim();
    }
}
