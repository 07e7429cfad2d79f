/*
 * Carries state through the end of a tween. PassParam holds the object, start position, a data
 * string and whether to destroy the object, and OnCompleteparams bundles the tweened object, that
 * PassParam and the callback for DirectionManager.OnComplete.
 */
using UnityEngine;

public class PassParam
{
	public GameObject m_Obj;
	public Vector3 m_StartPos;
	public string m_PassData;

	// 삭제할꺼면 저장할 필요 없음.
	public bool m_IsDelObject;

	public PassParam(Vector3 m_StartPos, string m_PassData, bool m_IsDelObject = true )
	{
		this.m_StartPos = m_StartPos;
		this.m_PassData = m_PassData;
		this.m_IsDelObject = m_IsDelObject;
	}

	public PassParam(string m_PassData, bool m_IsDelObject = true )
	{
		// NO_POSITION here lets OnComplete fill in the object's final position.
		this.m_StartPos = Define.NO_POSITION;
		this.m_PassData = m_PassData;
		this.m_IsDelObject = m_IsDelObject;
	}

	public PassParam(bool m_IsDelObject)
	{
		this.m_StartPos = Define.NO_POSITION;
		this.m_PassData = "0";
		this.m_IsDelObject = m_IsDelObject;
	}
}

public class OnCompleteparams
{
	public GameObject m_Obj;
	public PassParam m_PassParams;
	public CallBackFunc m_CallBack;

	public OnCompleteparams(GameObject obj, PassParam passParams, CallBackFunc callBack)
	{
		this.m_Obj = obj;
		this.m_PassParams = passParams;
		this.m_CallBack = callBack;
	}
}
