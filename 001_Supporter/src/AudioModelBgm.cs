/*
 * Plays looping lobby background music; BGM_LOBBY is the only recognised track, and any other
 * value logs an error and plays nothing. The stage set through SetScene controls playback: the
 * game stage pauses the music and blocks Play, and any other stage resumes or starts it. A source
 * volume of zero also blocks Play, and in that case RefreshBGM pauses the music instead.
 */
using UnityEngine;

public class AudioModelBgm : AudioModelBase<AudioModelBgm.E_Bgm>
{
	public enum E_Bgm
	{
		NONE = -1,

		// MAIN
		BGM_LOBBY		  ,
	}

	
	public AudioClip clip_BGM;
	protected Define.eStage _eStage;

	protected override AudioClip GetAudioClip(E_Bgm __e)
	{
		if (__e == E_Bgm.BGM_LOBBY)
		{
			return clip_BGM;
		}
		else
		{
			Debug.LogError("E_Bgm is wrong:" + __e);
			return null;
		}
	}

	public override void InitializeOnStart()
	{		
		base.InitializeOnStart();
		_audioSource.loop = true;
	}

	protected override void Play()
	{
		if(_audioSource.volume <= 0.0f)
		{
			return;
		}

		if(Define.eStage.STAGE_GAME == _eStage)
		{
			return;
		}

		// An option of zero leaves the current pitch unchanged.
		if (_fOption != 0)
		{
			_audioSource.pitch = _fOption;
		}

		if (_audioSource.clip == _clip && _audioSource.isPlaying)
		{
			return;
		}
		// A paused track of the same clip is resumed from where it stopped.
		if (_audioSource.clip == _clip && _audioSource.time > 0.0f)
		{
			_audioSource.UnPause();
			return;
		}
		_audioSource.clip = _clip;
		_audioSource.Stop();
		_audioSource.Play();
	}

	public override void RefreshBGM()
	{
		if (_audioSource.volume <= 0.0f)
		{
			_audioSource.Pause();
		}
		else
		{
			Play();
		}
	}

	public override void SetScene(Define.eStage eStage)
	{
		_eStage = eStage;
		if(Define.eStage.STAGE_GAME == eStage)
		{
			_audioSource.Pause();
		}
		else
		{
			Play();
		}
	}
}
