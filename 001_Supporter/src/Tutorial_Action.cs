/*
 * Plays and stops highlight effects for one tutorial page. Blinking adds ping-pong TweenColor
 * components to each BlinkTarget sprite and to its children. Fade-in reveals the
 * Popup_FadeInAction sprites one after another from a coroutine, and each sprite's matching
 * directionBar entry is shown once that sprite has finished fading. StopAction removes the added
 * tweens, resets the colors and hides the bars.
 */
using UnityEngine;
using System.Collections;

public class Tutorial_Action : MonoBehaviour {

	public UISprite[] BlinkTarget;
	public UISprite[] Popup_FadeInAction;
	public DirectionBar[] directionBar;

	public float popDuriation_FadeInAction;
	public float popDelay_FadeInAction;

	public void StartBlinkAction()
	{
		if(BlinkTarget.Length == 0) return;

		StartBlink();
	}

	public void StartFadeInAction()
	{
		if(Popup_FadeInAction.Length == 0) return;
		StartFadeAction();
	}

	public void StopAction()
	{
		if(BlinkTarget.Length != 0) StopBlink();
		if(Popup_FadeInAction.Length != 0) StopFadeAction();
	}


	private void StartBlink()
	{
		for(int i = 0; i < BlinkTarget.Length; ++i)
		{
			for(int j = 0; j < BlinkTarget[i].transform.childCount; ++j)
			{
				// Each child must carry a UIWidget. Its current color is the tween's start color,
				// except for children named "Name", which start from a fixed color.
				Color			tmpColor		= BlinkTarget[i].transform.GetChild(j).gameObject.GetComponent<UIWidget>().color;

				if(BlinkTarget[i].transform.GetChild(j).gameObject.name.Equals("Name"))
				{
					tmpColor = new Color(1f, 0.8f, 0f, 1f);
				}
				Debug.Log("SanLog Color : " + tmpColor);
				TweenColor		TA				= BlinkTarget[i].transform.GetChild(j).gameObject.AddComponent<TweenColor>();
				TA.from			= tmpColor;
				TA.duration		= 0.5f;
				TA.to			= new Color(0.2f, 0.2f, 0.2f, 1f);
				TA.style		= UITweener.Style.PingPong;
			}

			// The target sprite itself also pulses between its current color and the same dark
			// grey, with each half cycle taking 0.5 seconds.
			TweenColor		TA2				= BlinkTarget[i].gameObject.AddComponent<TweenColor>();
			TA2.from		= new Color(BlinkTarget[i].color.r, BlinkTarget[i].color.g, BlinkTarget[i].color.b, BlinkTarget[i].color.a);
			TA2.duration	= 0.5f;
			TA2.to			= new Color(0.2f, 0.2f, 0.2f, 1f);
			TA2.style		= UITweener.Style.PingPong;
		}
	}
	private void StopBlink()
	{
		for(int i = 0; i < BlinkTarget.Length; ++i)
		{
			// GetComponent returns only the first TweenColor on the object. Colors are reset to
			// opaque white, not to their values before the blink.
			TweenColor TA = (TweenColor)BlinkTarget[i].gameObject.GetComponent<TweenColor>();
			if(TA != null) Destroy(TA);	
			BlinkTarget[i].color = new Color(1f, 1f, 1f, 1f);

			for(int j = 0; j < BlinkTarget[i].transform.childCount; ++j)
			{
				TweenColor childTA = (TweenColor)BlinkTarget[i].transform.GetChild(j).gameObject.GetComponent<TweenColor>();
				if(childTA != null) Destroy(childTA);	
				BlinkTarget[i].transform.GetChild(j).gameObject.GetComponent<UIWidget>().color = new Color(1f, 1f, 1f, 1f);
			}
		}
	}

	private void StartFadeAction()
	{
		for(int i = 0; i < Popup_FadeInAction.Length; ++i)
		{			
			// All sprites are made fully transparent first, so none shows before its turn in the
			// staggered fade.
			Popup_FadeInAction[i].color = new Color(1f, 1f, 1f, 0f);
		}

		// Both schedulers are stopped before restarting, so an earlier run cannot add more tweens
		// or show arrows out of turn.
		StopCoroutine("Scheduler_ArrowAction");
		StopCoroutine("Scheduler_FadeAction");
		StartCoroutine("Scheduler_FadeAction");
	}
	IEnumerator Scheduler_FadeAction()
	{		
		for(int i = 0; i < Popup_FadeInAction.Length; ++i)
		{
			TweenAlpha TA 	= Popup_FadeInAction[i].gameObject.AddComponent<TweenAlpha>();
			TA.from 		= 0f;
			TA.duration 	= popDuriation_FadeInAction;;
			TA.to 			= 1f;

			// The string form of StartCoroutine passes one argument, so the duration and the index
			// are packed into a float array.
			float[] info = new float[2];

			info[0] = popDuriation_FadeInAction;
			info[1] = i;

			StartCoroutine("Scheduler_ArrowAction", info);
			// Sprite i starts fading at i times popDelay, and its arrow appears popDuriation
			// later. For example, with a delay of 1 and a duration of 0.5, sprite 1 fades at 1 s
			// and arrow 1 shows at 1.5 s.
			yield return new WaitForSeconds(popDelay_FadeInAction);
		}		
	}
	IEnumerator Scheduler_ArrowAction(float[] info)
	{
		if(info != null && info.Length == 2)
		{
			float 	fDelay 	= info[0];
			int		count	= (int)info[1];
			
			yield return new WaitForSeconds(fDelay);
			
			// When directionBar is not empty, it must have at least as many entries as
			// Popup_FadeInAction, because both are indexed by the same position.
			if(directionBar.Length != 0 && directionBar[count] != null)
			{
				directionBar[count].gameObject.SetActive(true);
				directionBar[count].StartAction();
			}
		}		
	}

	private void StopFadeAction()
	{
		StopCoroutine("Scheduler_FadeAction");
		StopCoroutine("Scheduler_ArrowAction");

		for(int i = 0; i < Popup_FadeInAction.Length; ++i)
		{
			TweenAlpha TA = (TweenAlpha)Popup_FadeInAction[i].gameObject.GetComponent<TweenAlpha>();
			if(TA != null) Destroy(TA);	

			// Alpha is set back to 0 directly, which hides the sprite whatever point its fade had
			// reached.
			Popup_FadeInAction[i].color = new Color(1f, 1f, 1f, 0f);

			if(directionBar.Length != 0 && directionBar[i] != null)
			{
				directionBar[i].gameObject.SetActive(false);
			}
		}
	}
}
