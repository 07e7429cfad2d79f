/*
 * Runs a turn timer: a sprite's fill drains from full to empty over _aniTime, a frame rotates one
 * full turn, and a colour tween steps through _listColor. StartAniColor splits the time evenly
 * into one tween segment per pair of adjacent colours. OnCompleteAniKey moves to the next pair and
 * calls DisableAni after the last one. Update drives fill and rotation from _fCurrentTurnTime,
 * capped at 100 percent.
 */
using UnityEngine;

public class UserTurnAniKey : MonoBehaviour 
{
	UISprite _spr;
	TweenColor _twColor;

	public Color[] _listColor;
	public Transform _trFlame;
    public UISprite _sprCircleEffect;
	public float _aniTime;
	public float _aniKeyTime;

	Vector3 _qStart = new Vector3(0, 0, 0);
	Vector3 _qEnd = new Vector3(0, 0, -360);

	bool _isTurn = false;
	int _keyIndex = 0;

    void Awake()
	{
		_spr = gameObject.GetComponent<UISprite>();
		_twColor = gameObject.GetComponent<TweenColor>();

	}

    float _fCurrentTurnTime = 0;    

	void Update()
	{
		if ( _isTurn )
		{
            float fDeltaTime = Time.deltaTime;
            _fCurrentTurnTime += fDeltaTime;

            float percent = _fCurrentTurnTime / _aniTime;

            if (percent > 1)
            {
                percent = 1;
            }

			_spr.fillAmount = 1 - percent ;

			// _twColor.enabled에 따라 Play 되고있어 value 체크하지 않아도 됨.
			{
				_trFlame.eulerAngles = Vector3.Lerp( _qStart, _qEnd, percent );

                // Copies the tween's current colour onto the circle effect so it follows the same
                // colour keys.
                _sprCircleEffect.color = _twColor.value;
			}
		}
	}

    float _fTimePause = 0;

    // 일시정지 예외 처리하지 않으면 누적시간이 상당량 생김.
    void OnApplicationPause(bool pause) 
    {
        Debug.Log("GameSceneManager::OnApplicationPause " + pause + " _isTurn:" + _isTurn + " time:" + Time.time);

        if (pause)                
        {            
            _fTimePause = Time.realtimeSinceStartup;
        }
        else
        {
            // On resume, the stored timestamp becomes the length of the pause and is added to
            // elapsed time, so the fill and rotation jump ahead by the paused time.
            _fTimePause = Time.realtimeSinceStartup - _fTimePause;
            _fCurrentTurnTime += _fTimePause;                     
        }
    }

	public void StartAniColor(float __fAniTime)
	{
		// Fewer than two colours cannot form a segment, so the call does nothing.
		if (_listColor.Length < 2)
			return;
		
		_trFlame.gameObject.SetActive(true);
        _fCurrentTurnTime = 0;
		
		_keyIndex = 0;
		_aniTime = __fAniTime;
		// Example: four colours over 6 seconds give three segments of 2 seconds each.
		_aniKeyTime = _aniTime / (_listColor.Length - 1);

		StartColorKey();
	}

	public void DisableAni()
	{
		_isTurn = false;

        _spr.enabled = false;
        _twColor.enabled = false;

        _trFlame.gameObject.SetActive(false);
    }

	void StartColorKey()
	{
        _isTurn = true;

        _spr.enabled = true;

        Color cStart = _listColor[_keyIndex];
        Color cEnd = _listColor[_keyIndex + 1];

        _spr.color = cStart;
		_twColor.from = cStart;
		_twColor.to = cEnd;
		_twColor.duration = _aniKeyTime;
		_twColor.enabled = true;
		_twColor.ResetToBeginning();
	}

	public void OnCompleteAniKey()
	{
		_keyIndex++;
		
		// Continues while a next colour exists; with four colours, keys 0 to 2 run and index 3
		// ends the animation.
		if (_listColor.Length > _keyIndex+1)
		{
			StartColorKey();
		}else
		{
			DisableAni();			
		}
	}
}
