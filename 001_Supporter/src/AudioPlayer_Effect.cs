/*
 * Records the chosen effect and plays it through the shared audio manager's effect player.
 */
using UnityEngine;

public class AudioPlayer_Effect : MonoBehaviour {

    public AudioModelEffect.E_Effect effect;

    public void PlayAudio_OneShot(AudioModelEffect.E_Effect _effect)
    {
        effect = _effect;
        Singleton<AudioManager>.Instance.EFFECT.Play(effect);
    }

   
}
