/*
 * Fades the attached sprite to fully transparent white when EndFrame is called, using the
 * SpriteRenderer cached in Awake.
 */
using UnityEngine;

public class AnimationControler : MonoBehaviour {
	
	private Transform myTrans;
	public Transform target;
	SpriteRenderer _sprite;
	
	void Awake()
	{
		myTrans = this.transform;
		_sprite = myTrans.GetComponent<SpriteRenderer>();
	}

	public void EndFrame()
	{
		_sprite.color = new Color(1,1,1,0);
	}
	
}
