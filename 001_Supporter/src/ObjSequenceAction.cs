/*
 * Plays a chain of color tweens one after another while the component is enabled. Each tween is
 * restarted from its beginning, with sequenceSpeed seconds between starts, and the whole chain
 * replays every sequenceDelay seconds until disable cancels the repeat. Start copies
 * objectDuriation into every tween's duration. Both loops stop at the first null entry, so later
 * tweens are skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjSequenceAction : MonoBehaviour
{
    public TweenColor[] tweenObj;
    public float objectDuriation;
    public float sequenceSpeed;
    public float sequenceDelay;

    public Color deafultColor;
    public Color fromColor;
    public Color toColor;

    void Start () 
    {
        for(int i=0; i < tweenObj.Length; i++)
        {
            if(tweenObj[i] == null)
            {
                break;
            }
            
            tweenObj[i].duration = objectDuriation;
            tweenObj[i].from = tweenObj[i].from;
            tweenObj[i].to = tweenObj[i].to;
        }
    }

    private void OnEnable()
    {
        StartRepeatAction();
    }

    private void OnDisable()
    {
        StopRepeatAction();
    }

    IEnumerator Scheduler_Action()
    {
        WaitForSeconds wfs = YieldCache.WaitForSeconds(sequenceSpeed); // converts float to WaitForSeconds
        for (int i = 0; i < tweenObj.Length; i++)
        {
            if (tweenObj[i] == null)
                break;

            tweenObj[i].ResetToBeginning();
            tweenObj[i].PlayForward();
            yield return wfs;
        }
    }

    private void StartScheduler()
    {
        StartCoroutine("Scheduler_Action");      
    }   

    private void StartRepeatAction()
    {
        StartScheduler();
        // Clearing pending invokes first keeps repeated enables from stacking several repeat
        // schedules.
        CancelInvoke("StartScheduler");
        // If sequenceDelay is shorter than the chain's length, a new pass starts while the
        // previous coroutine is still stepping.
        InvokeRepeating("StartScheduler", sequenceDelay, sequenceDelay);
    }

    private void StopRepeatAction()
    {
        CancelInvoke();
    }

}
