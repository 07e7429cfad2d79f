/*
 * Shakes a target object's position with iTween when StartShake is called, using the set amount
 * and time.
 */
using UnityEngine;

public class ShakeObject : MonoBehaviour
{
    public GameObject shakeTarget;
    public Vector3 amount;
    public float time;
    public void OnEnable()
    {

    }
    public void StartShake()
    {
        if(shakeTarget == null)
        {

            return;
        }

        // Stops any tweens already running on the target first, so the new shake starts cleanly.
        iTween.Stop(shakeTarget);
        iTween.ShakePosition(shakeTarget, amount, time);
    }

    void Update()
    {
	
	}
}
