/*
 * Runs a seat's turn-timer effect. SetTurn restarts a pulsing alpha and scale tween and a named
 * coroutine that waits out all but the last ten seconds of the turn. DisableTurn stops that
 * coroutine, hides the tween object and disables the water panel. Each call to
 * OnFinished_SideEffect restarts both tweens with a shorter duration, so the pulse speeds up.
 */
using System.Collections;
using UnityEngine;

public class UserTurnEffect : MonoBehaviour {
    [SerializeField]
    private TweenAlpha _taSideEffect;
    [SerializeField]
    private TweenScale _tsSideEffectScale;


    [SerializeField]
    private UIPanel _panelWater;
    [SerializeField]
    private GameObject[] _goWaterWave;
    [SerializeField]
    private GameObject _goWaterGradion;
    private UISpriteAnimation[] _spriteaniWave = new UISpriteAnimation[2];
    private Animation[] _aniWave = new Animation[2];
    private Animation _aniGradation = new Animation();

    private bool _isTurn, _isMe, _isTimerSoundPart_Open;
    private float _fDurationTime = 1.5f;
    private float DEFAULT_DURATION_TIME = 1.5f;

    private float _fRemainTurnTime;

    void Start() {
        for (int i = 0; i < 2; ++i) {
            _spriteaniWave[i] = _goWaterWave[i].GetComponent<UISpriteAnimation>();
            _aniWave[i] = _goWaterWave[i].GetComponent<Animation>();
        }
        _aniGradation = _goWaterGradion.GetComponent<Animation>();
    }

    public void SetTurn(float fTurnTime, bool __isMe) {
        _isMe = __isMe;
        _isTimerSoundPart_Open = true;
        _fDurationTime = DEFAULT_DURATION_TIME;
        // This is the time left before the last ten seconds. For example, a 30-second turn gives
        // 20, so the coroutine waits 20 seconds and then lowers this value to 0.
        _fRemainTurnTime = fTurnTime - 10.0f;
        _taSideEffect.gameObject.SetActive(true);

        // The coroutine is started by name so that DisableTurn's StopCoroutine, which also uses
        // the name, can stop it.
        StartCoroutine("AniHurryup", _fRemainTurnTime);

        OnFinished_SideEffect();
    }

    public void DisableTurn() {
        StopCoroutine("AniHurryup");
        _taSideEffect.gameObject.SetActive(false);
        DisableWaterEffect();
    }

    public void OnFinished_SideEffect() {
        // Timer sounds play only for the local player once this value is 6 or less, alternating
        // between open and close on each call. A turn of 16 seconds or less starts there at once.
        if (_isMe && _fRemainTurnTime <= 6.0f) {
            if (_isTimerSoundPart_Open) {
                AudioManager.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_TIMER_OPEN, 0, 0.0f);
            }
            else {
                AudioManager.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_TIMER_CLOSE, 0, 0.0f);
            }
            _isTimerSoundPart_Open = !_isTimerSoundPart_Open;
        }
        _taSideEffect.duration = _fDurationTime;
        _tsSideEffectScale.duration = _fDurationTime;
        // Successive durations go 1.5, 1.4, 1.3 and so on, then stay at 0.2.
        _fDurationTime -= 0.1f;
        if (_fDurationTime <= 0.2f) _fDurationTime = 0.2f;
        _taSideEffect.enabled = true;
        _taSideEffect.ResetToBeginning();
        _tsSideEffectScale.enabled = true;
        _tsSideEffectScale.ResetToBeginning();
    }

    private IEnumerator AniHurryup(float _fFixedTurnTime) {
        yield return new WaitForSeconds(_fFixedTurnTime);

        _fRemainTurnTime -= _fFixedTurnTime;


        StartWaterEffect();
    }

    public void StartWaterEffect() {
    }

    public void DisableWaterEffect() {
        _panelWater.enabled = false;
    }
}
