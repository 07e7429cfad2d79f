using UnityEngine;

/// <summary>
/// A button that reports the end of a press (to let a scroll view finish its drag) and carries
/// an option number.
/// </summary>
public class UICustomButton : MonoBehaviour
{
	public delegate void OnPressEnd();

	public int iOption;
	public OnPressEnd OnPressEndEvent;

	void OnPress(bool __isPressed)
	{
		if (__isPressed == false && OnPressEndEvent != null)
		{
			OnPressEndEvent();
		}
	}
}
