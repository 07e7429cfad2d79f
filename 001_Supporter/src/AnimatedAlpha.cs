using UnityEngine;

/// <summary>
/// An animatable alpha: each LateUpdate copies it onto the object's widget or panel.
/// </summary>
public class AnimatedAlpha : MonoBehaviour
{
	[Range(0f, 1f)]
	public float alpha = 1f;

	private UIRect _rect;

	void OnEnable()
	{
		_rect = GetComponent<UIRect>();
		LateUpdate();
	}

	void LateUpdate()
	{
		if (_rect != null)
		{
			_rect.alpha = alpha;
		}
	}
}
