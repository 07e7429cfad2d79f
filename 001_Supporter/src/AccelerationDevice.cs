/*
 * Moves this object's local position each frame in response to the accelerometer's x and y tilt,
 * offset from the position captured at Start. Each axis reading is clamped to the range -1 to 1,
 * eased through a quadratic curve scaled by _vecMaxWeight, and given back its sign. SmoothDamp
 * then pulls the object toward the resulting target; z stays at its original value.
 */
using UnityEngine;

/// <summary>
/// Test for mobile version of GyroController
/// </summary>
public class AccelerationDevice : MonoBehaviour
{
    public float _fSmoothTime = 0.2f;
    public Vector3 _vecMaxWeight;
    public Vector3 _vecResult;

    Vector3 _vecOriPos;
    Vector3 _vecAcceleration;


    // Use this for initialization
    void Start()
    {
        // Captures the starting local position once; every later target is an offset from it.
        _vecOriPos = new Vector3( this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z );
    }

    // Update is called once per frame
    void Update()
    {
        _vecAcceleration.x = Input.acceleration.x;
        _vecAcceleration.y = Input.acceleration.y;

        _vecAcceleration.x = Mathf.Clamp( _vecAcceleration.x, -1, 1 );
        _vecAcceleration.y = Mathf.Clamp( _vecAcceleration.y, -1, 1 );

        float dirX = _vecAcceleration.x < 0 ? -1 : 1;
        float dirY = _vecAcceleration.y < 0 ? -1 : 1;

        // Example: with _vecMaxWeight.x = 10 and a tilt of -0.5, easeOutQuad gives -10 * 0.5 *
        // (0.5 - 2) = 7.5, and multiplying by dirX = -1 gives -7.5.
        _vecResult.x = easeOutQuad( 0, _vecMaxWeight.x, Mathf.Abs( _vecAcceleration.x ) ) * dirX;
        _vecResult.y = easeOutQuad( 0, _vecMaxWeight.y, Mathf.Abs( _vecAcceleration.y ) ) * dirY;

        Vector3 vecTarget = new Vector3( _vecOriPos.x + _vecResult.x, _vecOriPos.y + _vecResult.y, _vecOriPos.z );
        // vel is reset to zero every frame, so SmoothDamp keeps no velocity from one frame to the
        // next.
        Vector3 vel = Vector3.zero;

        //// 부드러운 이동 (y 축 마이너스 값은 flip되니까 이런경우 Lerp로 하면 떨린다.)
        this.gameObject.transform.localPosition = Vector3.SmoothDamp( this.gameObject.transform.localPosition, vecTarget, ref vel, _fSmoothTime );
    }

    /// <summary>
    /// Quadratic ease-out: a value of 0 returns start and 1 returns end, and the curve changes
    /// fastest near 0.
    /// </summary>
    float easeOutQuad( float start, float end, float value )
    {
        end -= start;
        return -end * value * (value - 2) + start;
    }
}
