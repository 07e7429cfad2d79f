/*
 * Shows a score badge with a background sprite chosen by a color code, then slides it to the
 * origin of a new parent and destroys it when the slide ends. Move needs a TweenPosition component
 * already on the object.
 */
using UnityEngine;

public class OFCScore : MonoBehaviour
{
	public UISprite _sprBG;
	public UILabel _lblScore;

	public float _fMoveTime = 0.5f;

	// Use this for initialization
	void Start () {
	
	}
	
	public void SetScore( sbyte bScore , byte bColor )
	{
		_lblScore.text = "+1";

		string strTemp = string.Empty;
		if( bColor == 0)
		{
			strTemp = "score_blue";
		}
		else if( bColor == 1)
		{
			strTemp = "score_green";
		}
		else if( bColor == 2)
		{
			strTemp = "score_yellow";
		}

		_sprBG.spriteName = strTemp;
	}

	public void Move( Transform trParent )
	{
		this.transform.parent = trParent;

		TweenPosition comPos = gameObject.GetComponent<TweenPosition>();
		// From is read after reparenting, so the tween starts at the current position expressed in
		// the new parent's space.
		comPos.from = this.transform.localPosition;
		comPos.to = new Vector3(0,0,0);
		comPos.duration = _fMoveTime;

		comPos.eventReceiver = this.gameObject;
		comPos.callWhenFinished = "EvtCompleteMove";
	}

	public void EvtCompleteMove()
	{
		Destroy(this.gameObject);
	}
}
