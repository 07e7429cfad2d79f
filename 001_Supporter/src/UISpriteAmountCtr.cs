/*
 * Fills a UISprite's fillAmount linearly from 0 to 1 with iTween, then calls an optional callback.
 * AnimationTime and DelayTime set the tween's length and delay, so they must be set before OnPlay.
 * When the tween finishes, iTween sends the "CompleteAnimation" message to this object, which
 * invokes the stored callback.
 */
using UnityEngine;

public class UISpriteAmountCtr : MonoBehaviour
{
    private UISprite _spr;
    float _fAniTime = 1.0f;
    private float _fDelayTime;
    System.Action _oncomplete;

    public float AnimationTime
    {
        get
        {
            return _fAniTime;
        }

        set
        {
            _fAniTime = value;
        }
    }

    public float DelayTime
    {
        get
        {
            return _fDelayTime;
        }

        set
        {
            _fDelayTime = value;
        }
    }

    void Start()
    {
    }

    public void OnPlay(System.Action oncomplete = null )
    {
        // Fetched on every play, so the sprite can be added after Start.
        _spr = GetComponent<UISprite>();
        
        Debug.Log("UISpriteAmountCtr OnPlay name:" + this.gameObject.name + "spr:" + (_spr != null));
        if (_spr != null)
        {
            // Stored only when a sprite exists; without a UISprite there is no tween and no
            // callback.
            _oncomplete = oncomplete;
            iTween.ValueTo(this.gameObject, iTween.Hash(
                "from", 0f,
                "to", 1f,
                "delay", DelayTime,
                "time", AnimationTime,
                "easeType", iTween.EaseType.linear,
                "loopType", iTween.LoopType.none,
                "onupdate", (System.Action<System.Object>)((param) =>
                {
                    _spr.fillAmount = (float)param;
                }),
                "oncompletetarget", this.gameObject,
                "oncomplete", "CompleteAnimation"));
        }
    }

    /// <summary>
    /// Called by name through iTween's oncomplete string, so the name must not change.
    /// </summary>
    public void CompleteAnimation()
    {
        if (_oncomplete != null)
        {
            _oncomplete();
        }
    }

    public void OnStop()
    {

    }

    public void OnPause()
    {

    }
}
