/*
 * Holds one audio model each for background music, effects and voice, and exposes each through its
 * generic base type. On Start it initializes all three models. On destroy it first runs the
 * singleton's own teardown, then stops each model's audio source and clears its reference.
 */
using UnityEngine;

public class AudioManager : Singleton<AudioManager>
{
	[SerializeField]
	private AudioModelBgm		_audioModelBgm;
	[SerializeField]
	private AudioModelEffect	_audioModelEffect;
	[SerializeField]
	private AudioModelVoice		_audioModelVoice;

	public AudioModelBase<AudioModelBgm.E_Bgm> BGM
	{
		get { return _audioModelBgm; }
	}
	public AudioModelBase<AudioModelEffect.E_Effect> EFFECT
	{
		get { return _audioModelEffect; }
	}
	public AudioModelBase<AudioModelVoice.E_Voice> VOICE
	{
		get { return _audioModelVoice; }
	}

	void Start()
	{
		_audioModelBgm.InitializeOnStart();
		_audioModelEffect.InitializeOnStart();
		_audioModelVoice.InitializeOnStart();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		_audioModelBgm.ReleaseOnDestry();
		_audioModelEffect.ReleaseOnDestry();
		_audioModelVoice.ReleaseOnDestry();
	}
}
