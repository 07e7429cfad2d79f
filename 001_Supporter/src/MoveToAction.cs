/*
 * Moves a target object with iTween each time the component is enabled, toward trTargetPos when it
 * is set and otherwise toward the targetPos vector. Awake records the target's starting world
 * position, and OnEnable puts the target back there before starting, so each enable replays the
 * move from the same place. OnDisable stops the tween.
 */
using UnityEngine;

public class MoveToAction : MonoBehaviour
{
	public GameObject objActionTarget;				// 이동 타깃
	public Transform	trTargetPos;				// 위치 타깃
	public Vector3		targetPos;					// 로컬 위치
	public bool			isLocal;					// 로컬 액션 체크

	public float		time;
	public float		delay;
	public iTween.LoopType loopType;
	public iTween.EaseType easeType = iTween.EaseType.linear;

	Vector3 posLocalOrigin = Vector3.zero;
	Vector3 posGlobalOrigin = Vector3.zero;

    void Awake()
    {
        // With no target assigned, the component moves its own object.
        if(objActionTarget == null)
		{
			objActionTarget = this.gameObject;
		}

		posGlobalOrigin = objActionTarget.transform.position;
		posLocalOrigin = objActionTarget.transform.localPosition;
	}

	void OnEnable()
	{
		iTween.Stop(objActionTarget);
		objActionTarget.transform.position = posGlobalOrigin;

		if(trTargetPos != null)
		{
			iTween.MoveTo(objActionTarget, iTween.Hash(	"position",		trTargetPos,
														"time",			time,
														"delay",		delay,
														"loopType",		loopType,
														"easeType",		easeType,
														"isLocal",		isLocal));
		}
		else
		{
			iTween.MoveTo(objActionTarget, iTween.Hash(	"position",		targetPos,
														"time",			time,
														"delay",		delay,
														"loopType",		loopType,
														"easeType",		easeType,
														"isLocal",		isLocal));
		}
	}

	void OnDisable()
	{
		iTween.Stop(objActionTarget);
	}
}
