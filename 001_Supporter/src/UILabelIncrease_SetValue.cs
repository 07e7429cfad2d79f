/*
 * Restarts the inherited counting animation every time the object becomes enabled.
 */
using UnityEngine;

public class UILabelIncrease_SetValue : UILabelIncrease {
    void OnEnable()
    {
        StartAni();
    }
}
