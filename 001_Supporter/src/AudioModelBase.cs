using UnityEngine;

/// <summary>
/// Shared audio wrapper; subclasses pick the clip and decide how to play it.
/// </summary>
public abstract class AudioModelBase<T> : MonoBehaviour
{
	[SerializeField]
	protected	AudioSource		_audioSource		= null;
	protected	AudioClip		_clip				= null;
	[Range(0, 1)]
	[SerializeField]
	private		float			_fVolumeMaximum		= 1.0f;
	protected	float			_fOption			= 0f;

	protected abstract AudioClip GetAudioClip(T __t);
	protected abstract void Play();

	public virtual void InitializeOnStart()
	{
		// A zero maximum would clamp every volume to silence, so it falls back to full volume.
		if (_fVolumeMaximum == 0)
		{
			_fVolumeMaximum = 1f;
		}
	}

	public void ReleaseOnDestry()
	{
		_audioSource.Stop();
		// After release any later call on this model throws, as the source is null.
		_audioSource = null;
	}

	/// <summary>
	/// 음소거 여부
	/// </summary>
	/// <param name="__isMute"></param>
	public void Mute(bool __isMute)
	{
		_audioSource.mute = __isMute;
	}

	public void SetVolume(float __fVolume_0_to_1)
	{
		// Volume never exceeds the inspector maximum, e.g. 1.0 with a 0.6 maximum gives 0.6.
		_audioSource.volume = Mathf.Clamp(__fVolume_0_to_1, 0, _fVolumeMaximum);
	}

	/// <summary>
	/// 해당 오디오 출력을 중단 시킨다
	/// </summary>
	public void Stop()
	{
		_audioSource.Stop();
	}

	/// <summary>
	/// 옵션에 따라 출력여부를 판단
	/// </summary>
	public virtual void RefreshBGM()
	{

	}
	
	/// <summary>
	/// 씬별로 bgm을 재생한다.
	/// </summary>
	public virtual void SetScene(Define.eStage eStage)
	{
		
	}

	/// <summary>
	/// 특정 Enum을 플래이 시킨다.
	/// </summary>
	/// <param name="__t">오디오 Enum</param>
	/// <param name="__iServerID">재생할 서버를 특정하고 싶은 경우, 0은 특정없음</param>
	/// <param name="__fOption">Bgm인 경우 pitch로 Effect인 경우 lifeTime에 쓰인다.</param>
	public void Play(T __t, int __iServerID = 0, float __fOption = 0)
	{
		// A non-zero server id only plays when it matches the active server.
		if (__iServerID != 0 && __iServerID != GameManager.Instance.ActiveServerID)
		{
			return;
		}

		AudioClip clip = GetAudioClip(__t);
		// Unknown clips are skipped, keeping the previous clip and option.
		if (clip == null)
		{
			return;
		}

		_clip = clip;
		_fOption = __fOption;
		Play();
	}
}
