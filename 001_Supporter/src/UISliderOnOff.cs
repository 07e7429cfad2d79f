/*
 * Uses a slider as an on/off switch where a slider value of 0 means on, and swaps the on and off
 * sprite names to match.
 */
using UnityEngine;

public class UISliderOnOff : MonoBehaviour {
    public UISlider _sldSlider;
    public UISprite _sprOn;
    public UISprite _sprOff;

    private bool _isOn;
    public bool value
    {
        get
        {
            return _isOn;
        }
        set
        {
            // The setter only moves the slider, so _isOn and the getter keep the old state until
            // OnChangeSliderButton runs.
            _sldSlider.value = value ? 0 : 1;
        }
    }

    // Use this for initialization
    void Start () {

	}

    public void OnChangeSliderButton()
    {
        Debug.Log("OnChangeSliderButton name:" + gameObject.name + " value:" + _sldSlider.value);
        // This is an exact comparison with 0, so any slider value other than exactly 0 counts as
        // off.
        _isOn = (_sldSlider.value == 0) ? true : false;
        if(_isOn)
        {
            _sprOn.spriteName = "option_slide_on_1";
            _sprOff.spriteName = "option_slide_off_2";
        }
        else
        {
            _sprOn.spriteName = "option_slide_on_2";
            _sprOff.spriteName = "option_slide_off_1";
        }
    }
}
