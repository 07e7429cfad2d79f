using UnityEngine;

/// <summary>
/// An animatable widget size: each LateUpdate copies it onto the object's widget.
/// </summary>
public class AnimatedWidget : MonoBehaviour
{
	public float width = 1f;
	public float height = 1f;

	private UIWidget _widget;

	void OnEnable()
	{
		_widget = GetComponent<UIWidget>();
		LateUpdate();
	}

	void LateUpdate()
	{
		if (_widget != null)
		{
			_widget.width = Mathf.RoundToInt(width);
			_widget.height = Mathf.RoundToInt(height);
		}
	}
}
