/*
 * Shows a message as an animated label. Init resets the label to transparent, half width and 60
 * units below its parent's origin, then sizes the backing sprite to fit. It then queues iTween
 * tweens on the label's object: a 0.3 s fade-in, a 0.3 s widen to full width, a 3 s slide to the
 * origin, and a fade-out from 2.5 s to 3 s.
 */
using System;
using UnityEngine;

public class UILog : MonoBehaviour
{
    [SerializeField()]
    private UILabel     _lbl;
    [SerializeField()]
    private UISprite    _spr;

    GameObject _goTarget;

    public void Init(string message)
    {

        _goTarget = _lbl.gameObject;
        // Stops the previous message's tweens so that a repeated Init restarts cleanly instead of
        // mixing with them.
        iTween.Stop(_goTarget);
        _lbl.text = message;
        _lbl.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        _goTarget.transform.localScale = new Vector3(0.5f, 1.0f, 1.0f);

        Vector3 pos = new Vector3(0.0f, -60.0f, 0.0f);
        _goTarget.transform.localPosition = pos;

        // Read after the text is set, so the sprite tracks the new message width plus 40 units.
        _spr.width = _lbl.width + 40;

        // @note Fade in
        FadeIn(_goTarget, 0.3f);

        // @note transform
        iTween.MoveTo(_goTarget, iTween.Hash("position", Vector3.zero, "time", 3.0f,
            "islocal", true, "movetopath", false, "easeType", iTween.EaseType.easeOutExpo));

        iTween.ScaleTo(_goTarget, iTween.Hash("x", 1, "time", 0.3f,
            "easeType", iTween.EaseType.linear));

        // @note Fade out
        FadeOut(_goTarget, 0.5f, 2.5f);
    }

    public void FadeIn(GameObject targetObj, float fTime = 1.0f, float delay = 0.0f)
    {
        // Only alpha is tweened; each update rebuilds the colour as white and fetches UILabel from
        // targetObj, so the target must carry one.
        iTween.ValueTo(targetObj, iTween.Hash(
                                    "from", 0,
                                    "to", 1,
                                    "delay", delay,
                                    "time", fTime,
                                    "easeType", iTween.EaseType.linear,
                                    "onupdate", (System.Action<System.Object>)((newVal) =>
                                    {
                                        targetObj.GetComponent<UILabel>().color = new Color(1.0f, 1.0f, 1.0f, (float)newVal);
                                    })));
    }

    public void FadeOut(GameObject targetObj, float fTime = 1.0f, float delay = 0.0f)
    {
        iTween.ValueTo(targetObj, iTween.Hash(
                                    "from", 1,
                                    "to", 0,
                                    "time", fTime,
                                    "delay", delay,
                                    "easeType", iTween.EaseType.linear,
                                    "onupdate", (System.Action<System.Object>)((newVal) =>
                                    {
                                        targetObj.GetComponent<UILabel>().color = new Color(1.0f, 1.0f, 1.0f, (float)newVal);
                                    })));
    }
}
