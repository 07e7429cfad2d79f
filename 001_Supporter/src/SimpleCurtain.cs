/*
 * Holds an optional click callback, runs it on OnClickCurtain, then destroys the curtain object.
 */
using UnityEngine;
using System;

public class SimpleCurtain : MonoBehaviour
{
    Action _cbClick;
    public void SetCurtain(Action cbClick)
    {
        _cbClick = cbClick;
    }

    public void OnClickCurtain()
    {
        if (_cbClick != null)
            _cbClick();

        Destroy(this.gameObject);
    }
}
