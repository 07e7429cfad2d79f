/*
 * A quick-bet button that lights its background when a bet amount matches its own by leading
 * digits and length, and that fades and locks itself on request. Setting lMoney hides the
 * highlight, UpdateSliderValue picks LightOn or LightOff, and Disable stops that matching until
 * the button is enabled again.
 */
using UnityEngine;

public class UIQuickBetButton : MonoBehaviour {

    public GameObject _objActiveBG;
    long _lMoney;
    bool _isLight;
    bool _isDisable = false;
    public bool isDisable { get { return _isDisable; } }

    public long lMoney
    {
        get
        {
            return _lMoney;
        }
        set
        {
            _lMoney = value;
            // A zero-to-zero alpha tween hides the highlight at once; the component is removed
            // after 0.15 s, just past its 0.1 s run.
            TweenAlpha tween = _objActiveBG.AddComponent<TweenAlpha>();
            tween.duration = 0.1f;
            tween.from = 0;
            tween.to = 0;
            Destroy(tween, 0.15f);
        }
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Fades the whole button to 30% alpha and turns off its UIButton, or fades it back in from 0
    /// and turns it on; the flag set at the end makes UpdateSliderValue ignore amounts while
    /// disabled.
    /// </summary>
    public void Disable(bool isDisable)
    {
        if (isDisable)
        {
            TweenAlpha tween = gameObject.AddComponent<TweenAlpha>();
            tween.duration = 0.1f;
            tween.from = 1;
            tween.to = 0.3f;
            Destroy(tween, 0.2f);
            gameObject.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            TweenAlpha tween = gameObject.AddComponent<TweenAlpha>();
            tween.duration = 0.1f;
            tween.from = 0;
            tween.to = 1;
            Destroy(tween, 0.2f);
            gameObject.GetComponent<UIButton>().isEnabled = true;
        }

        _isDisable = isDisable;
    }

    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
        // Whether shown or hidden, the button always ends up enabled.
        Disable(false);
    }

    public void UpdateSliderValue(long Money)
    {
        if (_isDisable)
            return;

        string strGetValue = _lMoney.ToString();
        string strSetValue = Money.ToString();

        int getMoneyLen = strGetValue.Length;
        int setMoneyLen = strSetValue.Length;

        if (strGetValue.Length > 1)
        {
            strGetValue = _lMoney.ToString().Substring(0, 2);
        }

        if (strSetValue.Length > 1)
        {
            strSetValue = Money.ToString().Substring(0, 2);
        }

        // Matches when the first two digits and the digit count agree: 1500 against 1599 gives
        // "15" and length 4 for both, so it lights; against 15000 the length 5 differs, so it goes
        // dark.
        if (strGetValue.Equals(strSetValue) && getMoneyLen == setMoneyLen)
        {
            LightOn();
        }
        else {
            LightOff();
        }
    }

    public void LightOn()
    {
        // The _isLight guard keeps repeated matches from replaying the sound or restarting the
        // fade.
        if (!_isLight)
        {
            Debug.Log("UpdateSliderValue isLightOn :" + _lMoney);
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_MOVETABLE);

            _isLight = true;
            TweenAlpha tween = _objActiveBG.AddComponent<TweenAlpha>();
            tween.duration = 0.3f;
            tween.from = 0;
            tween.to = 1;
            Destroy(tween, 0.4f);

        }
    }

    public void LightOff()
    {
        if (_isLight)
        {
            Debug.Log("UpdateSliderValue isLightOf :" + _lMoney);
            _isLight = false;
            TweenAlpha tween = _objActiveBG.AddComponent<TweenAlpha>();
            tween.duration = 0.3f;
            tween.from = 1;
            tween.to = 0;
            Destroy(tween, 0.4f);
        }
    }
    
}
