/*
 * Drives a radial progress sprite from a 0 to 1 value and can add a point marker and tail that
 * follow the fill. The point's parent is rotated to 360 times the fill and the point is colored
 * along a blend from colorLerpA to colorLerpB.
 */
using UnityEngine;

public class UICircularProgress : MonoBehaviour 
{
	public bool UsePointAndTail = false;

	[SerializeField]
	private Color colorLerpA;
	[SerializeField]
	private Color colorLerpB;

	public UISprite sprCircleProgress;
	public UISprite sprCircleProgress_tail;
	public UISprite sprCircleProgressPoint;
	public GameObject goPointRotatingParent;


	void Start () 
	{
		if (sprCircleProgress_tail) {
			sprCircleProgress_tail.color = colorLerpA;
		}
	}

	public void SetFillAmount ( float __fValue )
	{
		// Out-of-range input is clamped first, so 1.4 fills fully and -0.2 empties.
		__fValue		= Mathf.Clamp01( __fValue );

		sprCircleProgress.fillAmount	= __fValue;

		if (!UsePointAndTail) return;

		// An argument of true hides the point and tail, which happens when the fill is at most
		// 0.001.
		SetProgressVisible(sprCircleProgress.fillAmount <= 0.001f);
		SetProgressPoint();
	}

	private void SetProgressVisible(bool __isVisible) {
		if(__isVisible)
		{
			sprCircleProgressPoint.gameObject.SetActive(false);
			sprCircleProgress_tail.gameObject.SetActive(false);
		}
		else {
			sprCircleProgressPoint.gameObject.SetActive(true);
			sprCircleProgress_tail.gameObject.SetActive(true);
		}
	}

	private void SetProgressPoint() {
		
		// A fill of 0.25 gives 90 degrees and a point color one quarter of the way from colorLerpA
		// to colorLerpB.
		float eulerZ = 360 * sprCircleProgress.fillAmount;

		
		goPointRotatingParent.transform.localEulerAngles = new Vector3(0,0,eulerZ);


		sprCircleProgressPoint.color =  Color.Lerp( colorLerpA, colorLerpB, sprCircleProgress.fillAmount);
	}
}
