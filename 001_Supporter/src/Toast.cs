/*
 * Shows a short message that fades in, rises to the local origin and widens, then fades out. The
 * whole effect lasts about three seconds and is driven by iTween.
 */
using UnityEngine;
using System;



public class Toast : MonoBehaviour {

    private UILabel _lbl;
    public UISprite _spr;

    public void Init(string message)
    {
        _lbl = this.GetComponent<UILabel>();
        // Stops earlier tweens so that calling Init again restarts the effect.
        iTween.Stop(this.gameObject);
        this._lbl.text = message;
        this._lbl.color = new Color(1f, 1f, 1f, 0f);
        this.transform.localScale = new Vector3(0.5f, 1f, 1f);
        Vector3 v3 = new Vector3(0f, -60f, 0f);
        this.transform.localPosition = v3;
        // The background sprite is 40 wider than the label's text width.
        this._spr.width = this._lbl.width + 40;

        FadeIn(this.gameObject, 0.3f, 0f);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", Vector3.zero, "time", 3f, "islocal", true, "movetopath", false, "easeType", iTween.EaseType.easeOutExpo));
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1, "time", 0.3f, "easeType", iTween.EaseType.linear));
        // Fading out starts after 2.5 seconds and lasts 0.5, so the label is invisible at 3
        // seconds, when the move also ends.
        FadeOut(this.gameObject, 0.5f, 2.5f);

    }
 
    /// <summary>
    /// Tweens only the alpha of the target's UILabel, always with a white color.
    /// </summary>
    public void FadeIn(GameObject targetObj, float fTime = 1f, float delay = 0f)
    {
        iTween.ValueTo(targetObj, iTween.Hash("from", 0, "to", 1, "delay", delay, "time", fTime,
                  "easeType", iTween.EaseType.linear, "onupdate", (Action<System.Object>)((newVal) =>
                  {
                      targetObj.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, (float)newVal);
                  })));
    }
 
    public void FadeOut(GameObject targetObj, float fTime = 1f, float delay = 0f)
    {
        iTween.ValueTo(targetObj, iTween.Hash("from", 1, "to", 0, "time", fTime, "delay", delay,
                  "easeType", iTween.EaseType.linear, "onupdate", (Action<System.Object>)((newVal) =>
                  {
                      targetObj.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, (float)newVal);
                  })));
    }
}
