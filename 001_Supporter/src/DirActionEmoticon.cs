/*
 * Flies an action emoticon to a seat or to the dealer, then plays its Spine effect there.
 * StartTween picks the target and starts IEMove, which eases the object each frame while in MOVE,
 * calls DirAnimation once on arrival, and then, in ANIMATION, pins the object to the target until
 * the delayed Destroy runs. Seat -1 means the dealer, whose position is read once at start. A seat
 * of 0 or more is re-read every frame, and the object destroys itself when that seat's user is
 * inactive.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;

public class DirActionEmoticon : MonoBehaviour {

    public enum STATE
    {
        NONE,
        MOVE,
        ANIMATION,
    }

    public STATE    _StateBullet;

    private float   lerpTime = 12;

    private Transform myTF;
    private UserSlot _UserSlot;
    public  sbyte        _SeatReceiver;
    private string        _RefPrefabName;
    private Vector3   _DealerPos;
    void OnDestroy()
    {
        myTF = null;
        _UserSlot = null;
    }

	void Awake () {
        myTF = transform;
    }

    public void    StartTween(string refPrefabName, sbyte seatReceiver)
    {
        // The slot container is looked up once from the open game scene; if it is still null
        // afterwards, no move starts.
        if(null == _UserSlot)
        {
            GameSceneManager mGameSceneManager = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();
            _UserSlot = mGameSceneManager.gameUI.GetCurBaseGame()._goUserSlot;    
        }
        if(seatReceiver <= -1)
        {
            GameSceneManager    mGameSceneManager = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();
            _DealerPos = mGameSceneManager.gameUI.GetCurBaseGame().GetDealerPos();
        }

        if (null != _UserSlot)
        {
            _RefPrefabName  = refPrefabName;
            _SeatReceiver   = seatReceiver;
            _StateBullet    = STATE.MOVE;
            StartCoroutine("IEMove");
        }
    }
    IEnumerator IEMove()
    {
        float currentLerpTime = 0;
        
        while (true)
        {
            if (_SeatReceiver >= 0)
            {
                if( !_UserSlot.GetUserBaseActive(_SeatReceiver))
                {
                    Destroy(gameObject);
                    yield break;
                }
            }

            if (_StateBullet == STATE.MOVE)
            {
                currentLerpTime += Time.deltaTime;
                if (currentLerpTime > lerpTime)
                {
                    currentLerpTime = lerpTime;
                }
                Vector3 userSlot = (_SeatReceiver == -1) ? _DealerPos : _UserSlot.GetUserBaseLocalPos(_SeatReceiver);
                         
                // Each frame lerps from the current position, not a fixed start, by an eased
                // fraction: after 0.016 s, t is 0.016 / 12 and Out turns it into about 0.004, and
                // the fraction keeps growing toward 1 as time passes.
                float t = currentLerpTime / lerpTime;
                t = Out(t);

                // lerp
                transform.localPosition = Vector3.Lerp(transform.localPosition, userSlot, t);
                // A squared distance of 0.1 is about 0.32 units; only the first frame under it
                // switches state, so DirAnimation runs once.
                if ((transform.localPosition - userSlot).sqrMagnitude <= 0.1f)
                {
                    // animation
                    _StateBullet = STATE.ANIMATION;
                    DirAnimation();
                }
            }
            else if (_StateBullet == STATE.ANIMATION)
            {
                Vector3 userSlot = (_SeatReceiver == -1) ? _DealerPos : _UserSlot.GetUserBaseLocalPos(_SeatReceiver);
                transform.localPosition = userSlot;
            }
            yield return null;
        }
    }

    void    DirAnimation()
    {
        AssignManager.Instance.PlaySoundActionEmoticon(_RefPrefabName);
        SkeletonAnimation eft = gameObject.GetComponentInChildren<SkeletonAnimation>();
        if (null != eft)
        {
            eft.timeScale = 1.5f;
            eft.loop = false;
            eft.AnimationName = "animation";
        }

        TweenRotation t_rot = gameObject.GetComponent<TweenRotation>();
        if (null != t_rot)
        {
            myTF.localEulerAngles = Vector3.zero;
            t_rot.enabled = false;
        }

        Destroy(gameObject, 3.5f);
    }

    /// <summary>
    /// Cubic ease-out, 1 + (k - 1)^3: 0 maps to 0, 0.5 to 0.875 and 1 to 1.
    /// </summary>
    public float Out(float k)
    {
        return 1f + ((--k) * k * k);
    }
}
