using UnityEngine;

/// <summary>Voice (dealer and action calls)</summary>
public class AudioModelVoice : AudioModelBase<AudioModelVoice.E_Voice>
{
	/// <summary>
	/// Each value picks the clip at the same index of _arrClip.
	/// </summary>
	public enum E_Voice
	{
		ACTION_CHECK,
		ACTION_BET,
		ACTION_CALL,
		ACTION_RAISE,
		ACTION_ALLIN,
		ACTION_FOLD,
		TIERUP,
		LEVELUP,
		BREAKTIME,
		START,
		RANK_ROYALFLUSH,
		RANK_STRAIGHTFULSH,
		RANK_FOUROFAKIND,
		RANK_FULLHOUSE,
		RANK_FLUSH,
		RANK_STRAIGHT,
		RANK_THREEOFAKIND,
		RANK_TWOPAIR,
		RANK_ONEPAIR,
		RANK_HIGHCARD,
		TOURNAMENT_REGISTER,
		DEALER_GREET5,
		DEALER_GREET1,
		DEALER_GREET7,
		DEALER_GREET3,
		DEALER_GREET4,
		DEALER_GREET6,
		DEALER_SHAME1,
		DEALER_SHAME2,
		FINALTABLE1,
		SHOWDOWN,
		CHIPLEADER,
		TABLEBOSS,
		TABLEKILLER,
		DOUBLEUP,
		BLUFFING,
	}

	[SerializeField] AudioClip[] _arrClip;

	/// <summary>
	/// Null (nothing plays) for a voice without a clip.
	/// </summary>
	protected override AudioClip GetAudioClip(E_Voice __t)
	{
		int index = (int)__t;
		if (_arrClip == null || index < 0 || index >= _arrClip.Length)
		{
			return null;
		}
		return _arrClip[index];
	}

	/// <summary>
	/// A muted source (volume 0) plays nothing.
	/// </summary>
	protected override void Play()
	{
		if (_audioSource.volume <= 0f)
		{
			return;
		}
		_audioSource.PlayOneShot(_clip);
	}
}
