/*
 * Hides its GameObject as soon as the attached UISprite shows the frame named _lastFrameName, so a
 * sprite animation plays once and disappears.
 */
using UnityEngine;

public class OnceSpriteAni : MonoBehaviour {

	public string _lastFrameName;

	// 랜더 설정
	private UISprite			_sprAnimation;

	// 초기화
	void Start () 
	{
		_sprAnimation = gameObject.GetComponent<UISprite>();
	}
	
	// 매프레임
	void Update () 
	{
		if( _sprAnimation.spriteName.Equals( _lastFrameName)  )
		{
			gameObject.SetActive(false);
		}
	}
}
