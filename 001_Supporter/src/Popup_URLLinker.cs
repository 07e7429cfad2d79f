/*
 * Sizes the BoxCollider to the UILabel so the whole text is clickable, and on click opens any URL
 * link found in the label at the point the UI camera hit.
 */
using UnityEngine;

public class Popup_URLLinker : MonoBehaviour {
	
	void Start () {
		UILabel _UILabel = GetComponent<UILabel>();

		BoxCollider _BoxCollider;
		_BoxCollider = GetComponent<BoxCollider>();
		
		_BoxCollider.size = new Vector3( _UILabel.width, _UILabel.height, 0 );
	}
	
	void OnClick ()
	{
		UILabel _UILabel = GetComponent<UILabel>();

		if ( _UILabel != null ) 
		{
			string _strTarget = _UILabel.GetUrlAtPosition(UICamera.lastHit.point);
			
			if (!string.IsNullOrEmpty(_strTarget)) 
			{
				Application.OpenURL(_strTarget);
			}
		}
			
	}
}
