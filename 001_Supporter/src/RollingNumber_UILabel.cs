/*
 * Shows a long in a UILabel; SetValue jumps at once, while SetValueRolling stores a start, target
 * and duration that Update steps through each frame.
 */
using UnityEngine;

/// <summary>
/// A number label that counts from its shown value to a new one over a given time.
/// </summary>
public class RollingNumber_UILabel : MonoBehaviour
{
	public string strFormat = "{0:N0}";

	private UILabel _label;
	private long _lFrom = 0;
	private long _lTo = 0;
	private long _lValue = 0;
	private float _fDuration = 0f;
	private float _fElapsed = 0f;

	public long Value
	{
		get { return _lValue; }
	}

	public void SetValue(long __lValue)
	{
		_lFrom = _lTo = __lValue;
		_fDuration = 0f;
		Show(__lValue);
	}

	public void SetValueRolling(long __lValue, float __fDuration)
	{
		// A zero or negative duration jumps straight to the value, which also keeps Update from
		// dividing by zero.
		if (__fDuration <= 0f)
		{
			SetValue(__lValue);
			return;
		}
		_lFrom = _lValue;
		_lTo = __lValue;
		_fDuration = __fDuration;
		_fElapsed = 0f;
	}

	void Update()
	{
		if (_fDuration <= 0f)
		{
			return;
		}
		_fElapsed += Time.deltaTime;
		float t = Mathf.Clamp01(_fElapsed / _fDuration);
		// For example, rolling 100 to 200 over 2 s: after 0.5 s t is 0.25 and 125 shows.
		Show(_lFrom + (long)((_lTo - _lFrom) * (double)t));
		if (t >= 1f)
		{
			_fDuration = 0f;
		}
	}

	void Show(long __lValue)
	{
		_lValue = __lValue;
		if (_label == null)
		{
			_label = GetComponent<UILabel>();
		}
		if (_label != null)
		{
			_label.text = string.Format(strFormat, __lValue);
		}
	}
}
