/*
 * A check box that shows its mark by setting the sprite alpha to 1 or 0. It can be disabled, which
 * turns off its BoxCollider and shows an optional disable sprite. Awake fetches the collider and
 * then applies the serialized start states.
 */
using UnityEngine;

/// <summary>
/// <c> UIToogleButton </c>
/// </summary>
public class UIToogleButton : MonoBehaviour
{
	public UISprite	_sprMark = null;
	public UISprite	_sprDisable = null;

	[SerializeField]
	protected bool _isStartCheck;
	[SerializeField]
	protected bool _isStartDisable;

	/// <summary>
	/// Because this starts as true, a start check of true leaves the mark's alpha as it was set in
	/// the editor.
	/// </summary>
	protected bool _check_state = true;
	protected bool _isEnable = true;
	protected BoxCollider _boxCol;

	public bool isEnable
	{
		get
		{
			return _isEnable;
		}

		set
		{
			_isEnable = value;
			// This needs _boxCol, so isEnable must not be set before Awake has run.
			_boxCol.enabled = value;
			if (_sprDisable != null)
			{
				_sprDisable.enabled = !_isEnable;
			}
		}
	}

	#region FUNCTION
	void Awake()
	{
		_boxCol = gameObject.GetComponent<BoxCollider>();
        // Check is set before isEnable because the Check setter ignores new values while the
        // button is disabled.
        Check = _isStartCheck;
        isEnable = !_isStartDisable;
    }

    public bool Check
	{
		get
		{
			return _check_state;
		}

		set
		{
			if (!_isEnable)
			{
				return;
			}

			// Alpha is written only when the state changes.
			if (_check_state != value)
			{
				_check_state = value;
				_sprMark.alpha = _check_state? 1.0f : 0.0f;
			}
		}
	}
	#endregion
}
