/*
 * On each enable, plays the sound for the message this object shows, as chosen in the inspector
 * through eAnimation. Chip leader, table boss, table killer, double up and bluffing each have a
 * voice line. In-the-money and MAX_COUNT share the in-the-money effect, and NONE and nice bet play
 * nothing.
 */
using UnityEngine;

public class TournamentSituationallyMsgVoice : MonoBehaviour {

    public TournamentSituationallyMsgAnimController.E_Animation eAnimation;

    /// <summary>
    /// Runs on every activation, so the sound plays again each time this object is switched on.
    /// </summary>
    void OnEnable()
    {
        switch (eAnimation)
        {
            case TournamentSituationallyMsgAnimController.E_Animation.CHIP_LEADER:
				AudioManager.Instance.VOICE.Play(AudioModelVoice.E_Voice.CHIPLEADER);
                break;

            case TournamentSituationallyMsgAnimController.E_Animation.TABLE_BOSS:
                AudioManager.Instance.VOICE.Play(AudioModelVoice.E_Voice.TABLEBOSS);
                break;

            case TournamentSituationallyMsgAnimController.E_Animation.TABLE_KILLER:
                AudioManager.Instance.VOICE.Play(AudioModelVoice.E_Voice.TABLEKILLER);
                break;

            case TournamentSituationallyMsgAnimController.E_Animation.DOUBLE_UP:
                AudioManager.Instance.VOICE.Play(AudioModelVoice.E_Voice.DOUBLEUP);
                break;
            case TournamentSituationallyMsgAnimController.E_Animation.BLUFFING:
                AudioManager.Instance.VOICE.Play(AudioModelVoice.E_Voice.BLUFFING);
                break;

            case TournamentSituationallyMsgAnimController.E_Animation.IN_THEMONEY:
            case TournamentSituationallyMsgAnimController.E_Animation.MAX_COUNT:
				AudioManager.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_IN_THE_MONEY);
                break;

            case TournamentSituationallyMsgAnimController.E_Animation.NONE:
            case TournamentSituationallyMsgAnimController.E_Animation.NICEBET:
                break;
        }
    }
}
