/*
 * Blocks repeated clicks: each click disables the button for _fDelayTime seconds (3 by default)
 * and then enables it again. Start registers the click handler, and _bDelaying tracks whether a
 * delay is running so that OnEnable can restore the button.
 */
using UnityEngine;
using System.Collections;

public class UIButtonDelayEnable : MonoBehaviour {

    public float _fDelayTime = 3f;
    UIButton _btn;
    bool _bDelaying;

    void OnEnable()
    {
        // The delay coroutine does not survive deactivation, so restore the button when shown again.
        if (_bDelaying && _btn != null)
        {
            _bDelaying = false;
            _btn.isEnabled = true;
        }
    }

    void Start()
    {
        _btn = GetComponent<UIButton>();

        if (_btn != null)
        {
            EventDelegate.Add(_btn.onClick, DelayEnable);
        }
    }

    void DelayEnable()
    {
        if (_btn != null)
        {
            StartCoroutine("IEDelayEnable");
        }
    }

    IEnumerator IEDelayEnable()
    {
        _bDelaying = true;
        _btn.isEnabled = false;
        yield return YieldCache.WaitForSeconds(_fDelayTime);
        _btn.isEnabled = true;
        _bDelaying = false;
    }

}
