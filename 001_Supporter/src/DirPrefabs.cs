/*
 * Controls one animated popup element built from a prefab that holds a Label, a Sprite and a
 * Widget child. InitStyle must run first: it fills any missing references by child name, hides
 * both parts, then turns them back on according to the type. The FX types match no case, so both
 * parts stay hidden. The text, sprite and tween calls that follow all act on those cached parts.
 */
using UnityEngine;

public class DirPrefabs : MonoBehaviour
{
	DirectionManager.DIR_OBJECT_TYPE m_DirObjectType;
	public Transform myTF;
	public Transform m_SubTF;
	public UILabel m_Label;
	public UISprite m_Sprite;

	public void InitStyle(DirectionManager.DIR_OBJECT_TYPE dType)
	{
		if ( null == myTF )
		{
			myTF = this.transform;
		}

		if ( null == m_SubTF )
		{
			m_SubTF = this.transform.Find("Widget").transform;
		}

		m_DirObjectType = dType;

		InitAllOffComponent();

		switch ( dType )
		{
			case DirectionManager.DIR_OBJECT_TYPE.LABEL:
				InitTypeLabel();
				break;

			case DirectionManager.DIR_OBJECT_TYPE.MIX:
                InitTypeMix();		
                break;

			case DirectionManager.DIR_OBJECT_TYPE.SPRITE:
                InitTypeSprite();		
                break;

		}
	}

	void InitAllOffComponent()
	{
		if ( null == m_Label )
		{
			m_Label = myTF.Find("Label").GetComponent<UILabel>();
		}

		if ( null == m_Sprite )
		{
			m_Sprite = myTF.Find("Sprite").GetComponent<UISprite>();
			
		}

		m_Label.gameObject.SetActive( false );
        m_Sprite.gameObject.SetActive(false);
    }

	void InitTypeLabel()
	{
		m_Label.gameObject.SetActive( true );
	}

	void InitTypeMix()
	{
		m_Label.gameObject.SetActive( true );
		m_Sprite.gameObject.SetActive( true );
	}

	void InitTypeSprite()
	{
		m_Sprite.gameObject.SetActive( true );
	}

	public void SetLabelText( string str, UIWidget.Pivot pivot = UIWidget.Pivot.Center )
	{
		m_Label.transform.localPosition = Vector3.zero;
		m_Label.pivot = pivot;

		// With a visible sprite and a Top pivot, the label sits below the sprite's centre by half
		// the sprite's height. For example, a height of 80 puts it at y -40, so the sprite name
		// should be set first.
		if ( m_Sprite.gameObject.activeSelf == true && pivot == UIWidget.Pivot.Top )
		{
			float f = m_Sprite.height * 0.5f;

			Vector3 vec = new Vector3( 0, -f, 0 );
			m_Label.transform.localPosition = vec;
		}

		m_Label.text = str;
	}

	public void SetSpriteName(string spriteName)
	{
		m_Sprite.spriteName = spriteName;
		m_Sprite.MakePixelPerfect();
	}

	public DirectionManager.DIR_OBJECT_TYPE GetObjectType()
	{
		return m_DirObjectType;
	}

	public Transform GetSubTransform()
	{
		return m_SubTF;
	}

	public void RotationLocal( Vector3 rot, float time = 0.5f, float delay = 0.0f )
	{
		// A new component is added on every call, so repeated calls stack looping tweens on the
		// sprite.
		TweenRotation tweenRot = m_Sprite.gameObject.AddComponent<TweenRotation>();
		tweenRot.from = rot;
		tweenRot.duration = time;
		tweenRot.delay = delay;
		tweenRot.style = UITweener.Style.Loop;

		tweenRot.ResetToBeginning();
	}
}
