/*
 * Stores a serialized on/off flag behind the Check property; the setter writes only when the value
 * changes.
 */
using UnityEngine;

public class UICheckButtons : MonoBehaviour {

	[SerializeField()]
	protected bool				_check_state = false;
	[SerializeField()]
	public GameObject			goMark;
	void OnClick()
	{
	}

	public bool Check
	{
		get
		{
			return _check_state;
		}
		set
		{
			if (_check_state != value)
			{
				_check_state = value;
			}
		}
	}
}
