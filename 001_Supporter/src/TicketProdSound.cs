/*
 * Gives one public method per ticket-making sound effect, and each method plays its effect at once
 * through the AudioManager effect channel with both extra arguments set to 0. The methods keep no
 * state and do not depend on each other.
 */
using UnityEngine;

public class TicketProdSound : MonoBehaviour
{
    /// <summary>
    /// Each of these methods can be called in any order and repeatedly.
    /// </summary>
    public void playBigSuccess()
    {
        // Play Right Away
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_TICKETMAKING_BIGSUCCESS, 0, 0);
    }
    public void playSuccess()
    {
        // Play Right Away
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_TICKETMAKING_SUCCESS, 0, 0);
    }
    public void playFail()
    {
        // Play Right Away
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_TICKETMAKING_FAIL, 0, 0);
    }
    public void playCard()
    {
        // Play Right Away
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_TICKETMAKING_CARD, 0, 0);
    }
    public void playMaking()
    {
        // Play Right Away
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_TICKETMAKING_MAKING, 0, 0);
    }
    public void playOpening()
    {
        // Play Right Away
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_TICKETMAKING_OPENING, 0, 0);
    }
}
