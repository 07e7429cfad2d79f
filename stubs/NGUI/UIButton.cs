// Stand-in for NGUI's UIButtonColor, UIButton and UIButtonMessage: state, sprites, colour and onClick fired by an OnClick message.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	public GameObject tweenTarget;

	protected State mState = State.Normal;
	protected bool mColorSet;
	protected Color mDefaultColor = Color.white;

	protected UIWidget targetWidget
	{
		get
		{
			GameObject go = tweenTarget != null ? tweenTarget : gameObject;
			return go.GetComponent<UIWidget>();
		}
	}

	public Color defaultColor
	{
		get
		{
			if (!mColorSet)
			{
				UIWidget w = targetWidget;
				if (w != null) mDefaultColor = w.color;
				mColorSet = true;
			}
			return mDefaultColor;
		}
		set
		{
			mDefaultColor = value;
			mColorSet = true;
			UIWidget w = targetWidget;
			if (w != null && mState == State.Normal) w.color = value;
		}
	}

	public State state
	{
		get { return mState; }
		set { SetState(value, false); }
	}

	/// <summary>
	/// The base class here only records the state and never changes the widget's colour. NGUI's
	/// UIButtonColor tweens the colour to the hover, pressed or disabled colour.
	/// </summary>
	public virtual void SetState(State state, bool instant)
	{
		mState = state;
	}

	public void SetState(State state)
	{
		SetState(state, false);
	}
}

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string disabledSprite;

	string mNormalSprite;
	string mHoverSprite;
	string mPressedSprite;
	bool mIsEnabled = true;

	UISprite targetSprite { get { return targetWidget as UISprite; } }

	// A button with a collider is enabled while its collider is: the code may switch either.
	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return enabled && mIsEnabled && (col == null || col.enabled);
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			mIsEnabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public string normalSprite
	{
		get
		{
			if (mNormalSprite == null && targetSprite != null) mNormalSprite = targetSprite.spriteName;
			return mNormalSprite;
		}
		set
		{
			mNormalSprite = value;
			if (mState == State.Normal) SetSprite(value);
		}
	}

	public string hoverSprite
	{
		get { return mHoverSprite; }
		set
		{
			mHoverSprite = value;
			if (mState == State.Hover) SetSprite(value);
		}
	}

	public string pressedSprite
	{
		get { return mPressedSprite; }
		set
		{
			mPressedSprite = value;
			if (mState == State.Pressed) SetSprite(value);
		}
	}

	public override void SetState(State state, bool instant)
	{
		string n = normalSprite;
		base.SetState(state, instant);
		switch (state)
		{
			case State.Normal: SetSprite(n); break;
			case State.Hover: SetSprite(string.IsNullOrEmpty(mHoverSprite) ? n : mHoverSprite); break;
			case State.Pressed: SetSprite(string.IsNullOrEmpty(mPressedSprite) ? n : mPressedSprite); break;
			case State.Disabled: SetSprite(string.IsNullOrEmpty(disabledSprite) ? n : disabledSprite); break;
		}
	}

	void SetSprite(string sp)
	{
		UISprite s = targetSprite;
		if (s != null && !string.IsNullOrEmpty(sp)) s.spriteName = sp;
	}

	// Sent by a click (a test sends "OnClick" to the button's object, as NGUI's UICamera does).
	protected void OnClick()
	{
		if (current == null && isEnabled)
		{
			current = this;
			try
			{
				EventDelegate.Execute(onClick);
			}
			finally
			{
				current = null;
			}
		}
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	/// <summary>
	/// Only clicks are forwarded here. NGUI's UIButtonMessage also has a trigger choice for hover,
	/// press and double click.
	/// </summary>
	void OnClick()
	{
		GameObject go = target != null ? target : gameObject;
		if (!string.IsNullOrEmpty(functionName)) go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
