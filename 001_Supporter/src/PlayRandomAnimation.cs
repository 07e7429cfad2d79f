/*
 * Plays a random looping Spine animation from aniNames and picks again every WaitForSeconds
 * seconds while the object is enabled; disabling it stops the cycle.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;

[RequireComponent(typeof(SkeletonAnimation))]
public class PlayRandomAnimation : MonoBehaviour
{
    [SerializeField]
    private string[] aniNames;
    [SerializeField]
    private string curAniNames;
    [SerializeField]
    private SkeletonAnimation sa;
    [SerializeField]
    private float WaitForSeconds = 2f;

    private void OnEnable()
    {
        if (null == sa)
        {
            sa = GetComponent<SkeletonAnimation>();
        }

        if (null != sa && aniNames.Length > 0)
        {
            ChangeAnimation();
            StartCoroutine("IEPlayRandomAnimation");
        }
    }

    private void OnDisable()
    {
        StopCoroutine("IEPlayRandomAnimation");
    }


    IEnumerator IEPlayRandomAnimation()
    {
        while(true)
        {
            ChangeAnimation();
            yield return YieldCache.WaitForSeconds(WaitForSeconds);
        }
    }

    void ChangeAnimation()
    {
        // The integer Range excludes its upper bound, so every index is valid; a pick equal to the
        // current animation leaves it playing without a restart.
        int index = UnityEngine.Random.Range(0, aniNames.Length);
        string _aniName = aniNames[index];

        if (!curAniNames.Equals(_aniName))
        {
            sa.AnimationState.SetAnimation(0, _aniName, true);
            curAniNames = _aniName;
        }
    }
}
