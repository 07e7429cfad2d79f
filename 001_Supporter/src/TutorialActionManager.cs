/*
 * Drives per-page tutorial effects. StartAction first stops every page's effects, then restarts
 * two named coroutines that wait and trigger fade-in and blink on the matching entry in targets.
 * Restarting by name cancels a delay still pending from an earlier call, so switching pages
 * quickly leaves only the newest page's effects.
 */
using UnityEngine;
using System.Collections;

public class TutorialActionManager : MonoBehaviour {

	public float delayFadeInAction;
	public float delayBlinkAction;

	public Tutorial_Action[] targets;	
	
	public void StartAction(int pageIndex)
	{
		StopAllPageAction();

		StopCoroutine("delayAfterFadeAction");
		StartCoroutine("delayAfterFadeAction", pageIndex);

		StopCoroutine("delayAfterBlinkAction");
		StartCoroutine("delayAfterBlinkAction", pageIndex);
	}
	IEnumerator delayAfterFadeAction(int pageIndex)
	{
		// An index at or past the end of targets makes the coroutine finish at once, without
		// waiting or acting.
		if(targets.Length != 0 && pageIndex < targets.Length)
		{			
			yield return new WaitForSeconds(delayFadeInAction);
			targets[pageIndex].StartFadeInAction();
		}
	}
	IEnumerator delayAfterBlinkAction(int pageIndex)
	{
		if(targets.Length != 0 && pageIndex < targets.Length)
		{			
			yield return new WaitForSeconds(delayFadeInAction);
			targets[pageIndex].StartBlinkAction();
		}
	}

	public void StopAction(int pageIndex)
	{
		// Unlike StartAction, this has no bounds check, so pageIndex must be a valid index into
		// targets.
		targets[pageIndex].StopAction();
	}
		
	public void StopAllPageAction()
	{
		for(int i = 0; i < targets.Length; ++i)
		{			
			targets[i].StopAction();
		}
	}

}
