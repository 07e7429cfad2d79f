/*
 * Plays a card's animation together with a chained frame fill: the highlight fill runs first, and
 * only its completion callback starts the frame fill, each over 0.5 s. Start looks up the
 * components before playing, and the chain ends in OnCompleteCardAnimation.
 */
using UnityEngine;

public class MiniGame_CardEffectAtom : MonoBehaviour {
	private Animation _animation;
	private UISpriteAmountCtr _sprCtrCardFram;
	private UISpriteAmountCtr _sprCtrCardFramHighLight;
	private float CARD_EDGE_ANIMATION_TIME = 0.5f;
	// Use this for initialization
	void Start () 
	{
		InitUI ();
		OnPlay ();

	}
	void InitUI()
	{
		_animation  = GetComponent<Animation> ();
		Util.SafeFindComponent<UISpriteAmountCtr>(ref _sprCtrCardFram, 				this.transform, "CardFrame"					);
		Util.SafeFindComponent<UISpriteAmountCtr>(ref _sprCtrCardFramHighLight, 	this.transform, "CardFrame/highlight"	);
	}
	public void OnPlay()
	{
		_animation.Play ();
		OnPlayCardEffect ();

	}
	void OnPlayCardEffect()
	{
		_sprCtrCardFramHighLight.AnimationTime = CARD_EDGE_ANIMATION_TIME;
		_sprCtrCardFramHighLight.OnPlay (()=>{
			_sprCtrCardFram.AnimationTime = CARD_EDGE_ANIMATION_TIME;
			_sprCtrCardFram.OnPlay(()=>{
				OnCompleteCardAnimation();});
		});	
	}
	public void OnCompleteCardAnimation()
	{
		
	}
}
