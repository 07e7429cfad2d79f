/*
 * Holds a message label that fades with the object's TweenAlpha. Open sets a present UIWidget's
 * alpha to 0 and writes the text, FadeIn raises alpha over 2.5 seconds, and FadeOut_SpecailToolTip
 * lowers it over 0.7 seconds.
 */
using UnityEngine;

public class Item_LeagueRankingToolTip : MonoBehaviour
{
	public UILabel lbl_Message;

	private void init()
	{
		UIWidget widget = this.gameObject.GetComponent<UIWidget>();
		if(widget != null)
		{
			widget.alpha = 0.0f;
		}

		lbl_Message.text = "";
	}

	public void Open(string strMessage)
	{
		init();
		lbl_Message.text = strMessage;
	}


	public void FadeIn()
	{
		TweenAlpha ta 		= this.gameObject.GetComponent<TweenAlpha>();
		ta.enabled			= true;
		ta.from 			= 0.0f;
		ta.to				= 1.0f;
		ta.duration			= 2.5f;
		ta.ResetToBeginning();
	}

	public void FadeOut_SpecailToolTip()
	{
		TweenAlpha ta 		= this.gameObject.GetComponent<TweenAlpha>();
		ta.enabled			= true;
		ta.from 			= 1.0f;
		ta.to				= 0.0f;
		ta.duration			= 0.7f;
		ta.ResetToBeginning();
	}
}
