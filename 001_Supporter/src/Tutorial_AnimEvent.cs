/*
 * Forwards animation events to speechBox: show the box at an index, or hide it.
 */
using UnityEngine;

public class Tutorial_AnimEvent : MonoBehaviour {

	public TutorialSpeechBox speechBox;
	
	
	public void StartAnim(int index)
	{
		speechBox.OnChange_ShowSpeechBox(index);
	}

	public void StopAnim()
	{
		speechBox.OnChange_HideSpeechBox();
	}

}
