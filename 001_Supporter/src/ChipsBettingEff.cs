/*
 * Shows a stack of chip sprites whose count follows a betting slider. Start records each chip's
 * resting height and the chip count, so slider changes must come after it. Each slider change
 * shows the first chips in order up to the slider fraction, drops newly shown chips into place and
 * hides the rest, playing a sound per chip that appears or disappears.
 */
using UnityEngine;

public class ChipsBettingEff : MonoBehaviour
{
	public UISprite[] chips;
	float[] chipsOriginYPos;
	public ParticleSystem particle;
	public ParticleSystem particle_Fire;
	int maxChips;
	public UISlider _Slider;
	public AudioSource[] Snd_chip;

	float _fSoundScale = 0f;

	void Start()
	{
		// World-space heights, matching the world-space y that iTween.MoveTo targets in
		// TweenAction.
		chipsOriginYPos = new float[chips.Length];
		maxChips = chips.Length;
		for (int index = 0; index < chipsOriginYPos.Length; index++)
		{
			chipsOriginYPos[index] = chips[index].transform.position.y;
		}
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
		for (int index = 0; index < maxChips; index++)
			chips[index].gameObject.SetActive(false);
	}

	public void OnSliderValueChange()
	{
		float fData = _Slider.value;
		
		if(0f < fData)
		{
			// Truncates, so with 10 chips a value of 0.45 shows chips 0 to 3.
			int iChangeVal = (int)Mathf.Abs(maxChips * fData);
			for (int index = 0; index < iChangeVal; index++)
			{
				if (chips[index].gameObject.activeSelf == false)
				{
					chips[index].transform.localPosition = new Vector3(0f, chips[index].transform.localPosition.y, chips[index].transform.localPosition.z);
					// The last argument grows from 0.3 at an empty slider to 1.0 at a full one.
					Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BETGUAGE, GameManager.Instance.ActiveServerID, fData*0.7f+0.3f);
					chips[index].transform.localPosition = new Vector3(Random.Range(-10f, 10f), chips[index].transform.localPosition.y, chips[index].transform.localPosition.z);
					chips[index].gameObject.SetActive(true);
					TweenAction(chips[index].gameObject, index);
				}
			}

			for (int index = iChangeVal; index < maxChips; index++)
			{
				if (chips[index].gameObject.activeSelf == true)
				{
					Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BETGUAGE, GameManager.Instance.ActiveServerID, fData*0.7f+0.3f);
				}
				chips[index].gameObject.SetActive(false);
			}
		}
		else if(0f == fData && chips[0]!=null)
		{
			for (int index = 0; index < maxChips; index++)
			{
				chips[index].gameObject.SetActive(false);
			}
		}
	}

	void TweenAction(GameObject tweenTarget, int index)
	{
		// Starts 20 units above and falls back to the recorded height in 0.3 seconds.
		tweenTarget.transform.localPosition = new Vector3(tweenTarget.transform.localPosition.x, tweenTarget.transform.localPosition.y + 20f, tweenTarget.transform.localPosition.z);
		iTween.MoveTo(tweenTarget, iTween.Hash("y", chipsOriginYPos[index], "time", 0.3f, "easeType", iTween.EaseType.easeInExpo));
	}

	void Update()
	{

	}
}
