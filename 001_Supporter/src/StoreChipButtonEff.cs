/*
 * Animates a store chip button. Play and Stop switch a secondary particle effect on and off.
 * StartAction spins one object while the other swells, settles and then keeps pulsing. StopAction
 * halts both tweens and shrinks the scale target to zero.
 */
using UnityEngine;
using System.Collections;

public class StoreChipButtonEff : MonoBehaviour {
    public GameObject rotationAxis;
    public GameObject scaleActionTarget;
    bool isEnable = false;
    public ParticleSystem eff_SecondEff;

	void Start () {
	}

    public void Play()
    {
        eff_SecondEff.gameObject.SetActive(true);
        eff_SecondEff.Play();
    }

    public void Stop()
    {
        eff_SecondEff.Stop();
        eff_SecondEff.gameObject.SetActive(false);
    }

    IEnumerator StartAction()
    {
        // Stopping first keeps an earlier scale tween, such as StopAction's shrink, from fighting
        // the new one.
        iTween.Stop(scaleActionTarget);

        // iTween's RotateBy counts in full turns, so this is one backward turn every 5 s, looping
        // at constant speed.
        iTween.RotateBy(rotationAxis, iTween.Hash("z", -1, "time", 5, "looptype", iTween.LoopType.loop, "easeType", iTween.EaseType.linear));
        iTween.ScaleTo(scaleActionTarget, iTween.Hash("x", 5, "y", 5, "time", 0.8f, "easeType", iTween.EaseType.easeOutSine));
        
        yield return YieldCache.WaitForSeconds(1.0f);

        iTween.ScaleTo(scaleActionTarget, iTween.Hash("x", 4.5f, "y", 4.5f, "time", 0.8f, "easeType", iTween.EaseType.easeInSine));

        yield return YieldCache.WaitForSeconds(1.0f);

        // The scale is read once here, so after the 4.5 step the pulse runs between about 4.5 and
        // 4.95, ping-ponging each second.
        iTween.ScaleTo(scaleActionTarget, iTween.Hash("x", scaleActionTarget.transform.localScale.x * 1.1f, "y", scaleActionTarget.transform.localScale.y * 1.1f,
                                                            "time", 1, "looptype", iTween.LoopType.pingPong, "easeType", iTween.EaseType.easeInOutSine));
    }

    void ChangeColor(float colorVal)
    {

    }

    void StopAction()
    {
        iTween.Stop(rotationAxis);
        iTween.Stop(scaleActionTarget);

        iTween.ScaleTo(scaleActionTarget, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easeType", iTween.EaseType.easeInBack));
    }
}
