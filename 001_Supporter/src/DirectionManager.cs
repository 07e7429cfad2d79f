/*
 * Creates and animates short-lived popup effect objects on a shared overlay layer. Instance builds
 * the manager lazily under PopupManager's Camera, with its own UIPanel and an anchored child that
 * serves as the default parent; an in-game parent can be registered separately. CreateDirObject
 * and CreateCloneObject instantiate objects under one of those parents, and Move, MovePath, Scale,
 * Alpha and Rotation drive them with iTween or NGUI tweens. When a PassParam is given, the end of
 * the tween is routed to OnComplete, which records the end position, destroys or hands back the
 * object, and runs the callback once.
 */
using UnityEngine;
using System.Collections;

public class DirectionManager : MonoBehaviour
{
	public enum DIR {
		MOVE = 0,
		SCALE,
		ALPHA,
	}

	public enum DIR_OBJECT_TYPE {
		LABEL = 0,
		MIX,
		SPRITE,

		LABLE_FX,
		MIX_FX,
		SPRIT_FX,
	}

	//=================================================================
	// static
	//=================================================================	
	static DirectionManager m_Instance;
	public static DirectionManager Instance
	{
		get { 
			// Returns null and logs an error while PopupManager.Instance is missing, so callers
			// must check the result. Once the manager is created, the same instance is returned
			// every time.
			if( null == m_Instance )
			{
				if ( null != PopupManager.Instance )
				{
                    GameObject obj = new GameObject("DirectionManager");
                    Util.ChangeLayerAll(obj, "PopUp");
                    obj.transform.parent = PopupManager.Instance.transform.Find("Camera").transform;
                    obj.transform.localScale = new Vector3(1, 1, 1);
                    obj.transform.localPosition = new Vector3(0, 0, 0);
                    m_Instance = obj.AddComponent<DirectionManager>();
                    m_Instance.InitComponent();
                }
                else
                {
                    Debug.LogError( " Error!! DirectionManager Create Fail " );
                    return null;
                }
            }
			
			return m_Instance;
		}
	}

	void InitComponent()
	{
		// Gives the manager its own panel and an "Anchor-Center" child whose widget is anchored to
		// the manager with zero offsets. That child is the default parent for created objects and
		// the space that GetCalculatePos converts into.
		UIPanel p = this.gameObject.AddComponent<UIPanel>();
		p.depth = 2000;
		p.useSortingOrder = true;


		GameObject obj = new GameObject("Anchor-Center");
		Util.ChangeLayerAll(obj, "PopUp");
		obj.transform.parent = this.transform;
		obj.transform.localScale = new Vector3(1, 1, 1);
		obj.transform.localPosition = new Vector3(0, 0, 0);
		m_BoxCollider = obj.AddComponent<BoxCollider>();
		var widget = obj.AddComponent<UIWidget>();
		widget.updateAnchors = UIRect.AnchorUpdate.OnEnable;
		widget.SetAnchor(this.gameObject, 0, 0, 0, 0);
		widget.autoResizeBoxCollider = true;

		m_AnchorTF = obj.transform;
		// The collider is sized from the widget right away and kept in step by
		// autoResizeBoxCollider, but it stays disabled until OnOffCollider(true) is called.
		m_BoxCollider.size = new Vector3( widget.width, widget.height );
		OnOffCollider( false );
	}

	Transform m_AnchorTF;
	Transform m_AnchorIngameTF;
	BoxCollider m_BoxCollider;

	//=================================================================
	// public
	//=================================================================
	public void OnOffCollider( bool b )
	{
		if ( null != m_BoxCollider )
		{
			m_BoxCollider.enabled = b;
		}
	}

	// 현재 계산중인 poS.
	Transform _DummyObj = null;
	public Vector3 GetCalculatePos( GameObject subTFs )
	{
		if ( null == subTFs )
		{
			// Callers receive NO_POSITION as the marker for a missing target, the same value
			// OnComplete treats as unset.
			return Define.NO_POSITION;
		}

		Vector3 s = Vector3.zero;

		if ( null == _DummyObj)		// dummy
		{
			_DummyObj= new GameObject( "DestPos" ).transform;
		}

		// Setting Transform.parent keeps the world position. Placing the dummy at the target's
		// origin and then reparenting it under the anchor therefore leaves its localPosition equal
		// to the target's position in anchor space. The dummy is reused and stays under the anchor
		// afterwards.
		_DummyObj.parent = subTFs.transform;
		_DummyObj.localPosition = Vector3.zero;
		
		_DummyObj.parent = m_AnchorTF;
		s = _DummyObj.localPosition;

		return s;
	}

	public void InitAnchorIngameTF( Transform ingameTFs )
	{
		m_AnchorIngameTF = ingameTFs;
	}

	public void ReleaseInitAnchorIngameTF()
	{
		m_AnchorIngameTF = null;
	}

	public Transform GetAnchorIngameTF()
	{
		return m_AnchorIngameTF;
	}

	DirPrefabs CreateDirObject( DIR_OBJECT_TYPE type = DIR_OBJECT_TYPE.LABEL, bool isIngame = false )
	{
		DirPrefabs obj = null;

		// Index into PopupManager.m_PrefabsDir: 0 for the plain types, 1 for the FX types.
		int resourceArray = 0;
		switch ( type )
		{
			case DIR_OBJECT_TYPE.LABEL:
				resourceArray = 0;
				break;

			case DIR_OBJECT_TYPE.MIX:
			case DIR_OBJECT_TYPE.SPRITE:
				resourceArray = 0;
				break;

			case DIR_OBJECT_TYPE.LABLE_FX:
			case DIR_OBJECT_TYPE.MIX_FX:
			case DIR_OBJECT_TYPE.SPRIT_FX:
				resourceArray = 1;
				break;
		}

		GameObject objs = Instantiate( PopupManager.Instance.m_PrefabsDir[resourceArray] ) as GameObject;
			obj = objs.GetComponent<DirPrefabs>();
			obj.InitStyle( type );

			// The in-game parent must have been registered with InitAnchorIngameTF first;
			// otherwise an error is logged and null is returned.
			if( isIngame )
			{
				if ( null == m_AnchorIngameTF )
				{
					Debug.LogError( "    Null AnchorIngameTF      " );
					return null;
				}

				objs.transform.parent = m_AnchorIngameTF;
				objs.transform.localScale = Vector3.one;
			}
			else
			{
				objs.transform.parent = m_AnchorTF;
				objs.transform.localScale = Vector3.one;
			}

		return obj;
	}

	public GameObject CreateDirObject( DIR_OBJECT_TYPE type, string text, string spriteName, bool isIngame = false )
	{
		return CreateDirObject( type, Define.NO_POSITION, text, spriteName, isIngame );
	}

	public GameObject CreateDirObject( DIR_OBJECT_TYPE type, Vector3 startPos, string text, string spriteName, bool isIngame = false )
	{
		DirPrefabs obj = CreateDirObject(type, isIngame);
		if ( null == obj )
		{
			return null;
		}
		obj.myTF.localPosition = startPos;

		// In-game objects are moved to the UI layer; all others are left unchanged.
		if( isIngame == true ) { 
			Util.ChangeLayerAll(obj.myTF.gameObject, "UI");
		}

		// For MIX, the sprite is named before the label so the Top-pivot label can offset by the
		// sprite's final height. The FX types fall into default, but InitStyle left their parts
		// hidden, so the label gets no offset.
		switch ( type )
		{
			case DIR_OBJECT_TYPE.LABEL:
				obj.SetLabelText( text );
				break;

			case DIR_OBJECT_TYPE.MIX:
			default:
				obj.SetSpriteName( spriteName );
				obj.SetLabelText( text, UIWidget.Pivot.Top );
				break;

			case DIR_OBJECT_TYPE.SPRITE:
				obj.SetSpriteName( spriteName );
				break;
		}

		return obj.gameObject;
	}

	public GameObject CreateCloneObject(GameObject resObj, Vector3 startPos, bool isIngame = false)
    {
        if ( null == resObj )
        {
            Debug.LogError( "    None CreateCloneObject      " );
            return null;
        }

		// Unlike CreateDirObject, this clones any object and sets its position in the chosen
		// parent's space.
		GameObject obj = Instantiate(resObj) as GameObject;

        if( isIngame )
        {
			if ( null == m_AnchorIngameTF )
			{
				Debug.LogError( "    Null AnchorIngameTF      " );
				return null;
			}

			obj.transform.parent = m_AnchorIngameTF;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = startPos;
        }
        else
        {
			obj.transform.parent = m_AnchorTF;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = startPos;
		}

        return obj;
	}

	public void Move( GameObject obj, GameObject startTF, GameObject destTF, float time, float delay = 0.0f, PassParam objParam = null, CallBackFunc callBack = null, iTween.EaseType easeType = iTween.EaseType.linear )
	{
		if ( null == obj )
		{
			return;
		}

		if ( null == startTF || null == destTF )
		{
			return;
		}


		// Both points are converted into the manager anchor's space, so the local-space move
		// matches only for objects parented there.
		Vector3 start = GetCalculatePos( startTF );
		Vector3 dest = GetCalculatePos( destTF );

		Move( obj, start, dest, time, delay, objParam, callBack, easeType );
	}

	public void Move( GameObject obj, Vector3 dest, float time, float delay = 0.0f, PassParam objParam = null, CallBackFunc callBack = null, iTween.EaseType easeType = iTween.EaseType.linear )
	{
		if ( null == obj )
		{
			return;
		}

		// With no start given, the move begins from the object's current local position.
		Hashtable ht = iTween.Hash( "position", dest, "islocal", true, "time", time, "delay", delay, "easeType", easeType );

		// The completion hook is attached only when objParam is set; a callback passed with a null
		// objParam never runs.
		if ( objParam != null )
		{
			OnCompleteparams param = new OnCompleteparams( obj, objParam, callBack );
			ht.Add("oncompletetarget", this.gameObject );
			ht.Add("oncomplete", "OnComplete" );
			ht.Add("oncompleteparams", param );
		}
		
		iTween.MoveTo( obj, ht );
	}

	public void Move( GameObject obj, Vector3 start, Vector3 dest, float time, float delay = 0.0f, PassParam objParam = null, CallBackFunc callBack = null, iTween.EaseType easeType = iTween.EaseType.linear )
	{
		if ( null == obj )
		{
			return;
		}
		obj.transform.localPosition = start;

		Hashtable ht = iTween.Hash( "position", dest, "islocal", true, "time", time, "delay", delay, "easeType", easeType );

		if ( objParam != null )
		{
			OnCompleteparams param = new OnCompleteparams( obj, objParam, callBack );
			ht.Add("oncompletetarget", this.gameObject );
			ht.Add("oncomplete", "OnComplete" );
			ht.Add("oncompleteparams", param );
		}
		
		iTween.MoveTo( obj, ht );
	}

	public void MovePath( GameObject obj, Vector3 start, Vector3[] paths, float time, float delay = 0.0f, PassParam objParam = null, CallBackFunc callBack = null, iTween.EaseType easeType = iTween.EaseType.linear )
	{
		if ( null == obj )
		{
			return;
		}
		obj.transform.localPosition = start;

		// The object is placed at start first, then follows the path points in local space without
		// turning to face the path.
		Hashtable ht = iTween.Hash( "path", paths, "movetopath", false, "orienttopath", false, "islocal", true, "time", time, "delay", delay, "easeType", easeType );

		if ( objParam != null )
		{
			OnCompleteparams param = new OnCompleteparams( obj, objParam, callBack );
			ht.Add("oncompletetarget", this.gameObject );
			ht.Add("oncomplete", "OnComplete" );
			ht.Add("oncompleteparams", param );
		}
		
		iTween.MoveTo( obj, ht );
	}

	public void MoveCurve( GameObject obj, Vector2 vMount, float time, float delay = 0.0f, float duringRange = 0.5f )
	{
		if ( null == obj )
		{
			return;
		}

		// Only the DirPrefabs' Widget child moves, so obj must carry a DirPrefabs component, and
		// obj's own position can be tweened at the same time.
		Transform sub = obj.GetComponent<DirPrefabs>().GetSubTransform();
		
		// Example: time 1, duringRange 0.5 and delay 0.2 give a 0.5 s rise to vMount, then a 0.5 s
		// fall back to zero that starts at 0.7 s.
		float up = time * duringRange;
		float dw = time * (1.0f-duringRange);
		float s = up + delay;

		Vector3 vec = Vector3.zero;
		vec.y += vMount.y;
		vec.x += vMount.x;

		Hashtable ht = iTween.Hash( "position", vec, "islocal", true, "time", up, "delay", delay, "easeType", iTween.EaseType.easeOutSine );
		iTween.MoveTo( sub.gameObject, ht );



		vec = Vector3.zero;
		ht = iTween.Hash( "position", vec, "islocal", true, "time", dw, "delay", s, "easeType", iTween.EaseType.easeInSine );
		iTween.MoveTo( sub.gameObject, ht );
	}


	public void Scale( GameObject obj, Vector3 startScale, Vector3 destScale, float time, float delay = 0.0f, PassParam objParam = null, CallBackFunc callBack = null, iTween.EaseType easeType = iTween.EaseType.linear )
	{
		if ( null == obj )
		{
			return;
		}

		// The start scale is applied at once, before any delay.
		obj.transform.localScale = startScale;

		Hashtable ht = iTween.Hash( "scale", destScale, "islocal", true, "time", time, "delay", delay, "easeType", easeType );

		if ( objParam != null )
		{
			OnCompleteparams param = new OnCompleteparams( obj, objParam, callBack );
			ht.Add("oncompletetarget", this.gameObject );
			ht.Add("oncomplete", "OnComplete" );
			ht.Add("oncompleteparams", param );
		}
		
		iTween.ScaleTo( obj, ht );
	}

	public void Scale( GameObject obj, Vector3 destScale, float time, float delay = 0.0f, PassParam objParam = null, CallBackFunc callBack = null, iTween.EaseType easeType = iTween.EaseType.linear )
	{
		if ( null == obj )
		{
			return;
		}

		Hashtable ht = iTween.Hash( "scale", destScale, "islocal", true, "time", time, "delay", delay, "easeType", easeType );

		if ( objParam != null )
		{
			OnCompleteparams param = new OnCompleteparams( obj, objParam, callBack );
			ht.Add("oncompletetarget", this.gameObject );
			ht.Add("oncomplete", "OnComplete" );
			ht.Add("oncompleteparams", param );
		}

		iTween.ScaleTo( obj, ht );
	}

	public void Alpha( GameObject obj, float startAlpha, float destAlpha, float time, float delay = 0.0f, PassParam objParam = null, CallBackFunc callBack = null )
	{
		if ( null == obj )
		{
			return;
		}

		// Begin sets up the tween, then value, from and to are overwritten so it starts from
		// startAlpha. ResetToBeginning rewinds it before playback.
		TweenAlpha tw = TweenAlpha.Begin( obj, time, destAlpha, delay );
		tw.value = startAlpha;
		tw.from = startAlpha;
		tw.to = destAlpha;
		tw.delay = delay;
		tw.ignoreTimeScale = false;

		if ( objParam != null )
		{
			OnCompleteparams param = new OnCompleteparams( obj, objParam, callBack );

			// NGUI calls OnComplete by name with the OnCompleteparams as its single argument when
			// the tween finishes.
			EventDelegate ed = new EventDelegate (this, "OnComplete");
			ed.parameters[0] = new EventDelegate.Parameter(param);
			EventDelegate.Add( tw.onFinished, ed );
		}

		tw.ResetToBeginning();
	}

	public void Rotation( GameObject obj, Vector3 startRot, Vector3 destRot, float time, float delay = 0.0f, PassParam objParam = null, CallBackFunc callBack = null, UITweener.Style style = UITweener.Style.Loop )
	{
		if ( null == obj )
		{
			return;
		}

		// The identity target passed to Begin is replaced right away by from and to; the default
		// style loops.
		TweenRotation tw = TweenRotation.Begin( obj, time, Quaternion.identity );
		tw.from = startRot;
		tw.to = destRot;
		tw.delay = delay;
		tw.style = style;
		tw.ignoreTimeScale = false;
		
		if ( objParam != null )
		{
			OnCompleteparams param = new OnCompleteparams( obj, objParam, callBack );

			EventDelegate ed = new EventDelegate (this, "OnComplete");
			ed.parameters[0] = new EventDelegate.Parameter(param);
			EventDelegate.Add( tw.onFinished, ed );
		}

		tw.ResetToBeginning();
	}

	public void Punch( GameObject obj, float aMount, float time, float delay = 0.0f )
	{
		if ( null == obj )
		{
			return;
		}

		Vector3 vec = Vector3.one * aMount;
		Hashtable ht = iTween.Hash( "aMount", vec, "islocal", true, "time", time, "delay", delay );
		iTween.PunchScale( obj, ht );
	}

	/// <summary>
	/// Needs a DirPrefabs component on obj; the rotation tween is placed on its sprite.
	/// </summary>
	public void RotationLocal( GameObject obj, Vector3 rot, float time = 0.5f, float delay = 0.0f )
	{
		if ( null == obj )
		{
			return;
		}

		DirPrefabs dirPrefabs = obj.GetComponent<DirPrefabs>();
		dirPrefabs.RotationLocal( rot, time, delay );
	}

	public void OnComplete( OnCompleteparams completeparams )
	{
		if ( completeparams.m_PassParams != null )
		{
			// An unset start position is replaced with the place the object ended up, so the
			// callback can read it.
			if ( completeparams.m_PassParams.m_StartPos == Define.NO_POSITION )
			{
				completeparams.m_PassParams.m_StartPos = completeparams.m_Obj.transform.localPosition;
			}

			// Objects not flagged for deletion are handed back to the callback through m_Obj.
			if ( completeparams.m_PassParams.m_IsDelObject == true )
			{
				Util.SafeDestroy( completeparams.m_Obj );
			}
			else
			{
				completeparams.m_PassParams.m_Obj = completeparams.m_Obj;
			}
		}

		if( completeparams.m_CallBack != null )
		{
			completeparams.m_CallBack( completeparams.m_PassParams );
			// Cleared after the call so the same params cannot fire the callback twice.
			completeparams.m_CallBack = null;
		}
	}
}
