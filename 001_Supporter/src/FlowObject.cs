/*
 * Slides one or two objects along the X or Y axis with TweenPosition components, in a loop driven
 * by finish callbacks. Start adds the tweens and records each object's rest position, so Start
 * must run before PlayAnimation or StopAnimation. PlayAnimation moves obj0 from its rest position
 * to _iFrontLimit over _fTime and starts obj1 directly on the repeating pass. Each finish callback
 * then restarts its tween from _iStartLimit to _iFrontLimit, so both objects keep cycling until
 * StopAnimation disables the tweens and puts the objects back at rest.
 */
using UnityEngine;

public class FlowObject : MonoBehaviour
{
    public enum Coord { TYPE_X = 0, TYPE_Y }

    public float _fTime = 1f;

    protected TweenPosition _twPos0;
    protected TweenPosition _twPos1;
    protected Vector3 _vecSourcePos0;
    protected Vector3 _vecSourcePos1;
    
    public GameObject _obj0;
    public GameObject _obj1;

    public Coord _eCoordType;
    public int _iFrontLimit;
    public int _iStartLimit;

	// Use this for initialization
	void Start ()
    {
        if (_obj0 != null)
        {
            _twPos0 = _obj0.AddComponent<TweenPosition>();

            if (_eCoordType == Coord.TYPE_X)
            {
                _vecSourcePos0 = new Vector3(0, 0, 0);
            }
            else
            {
                _vecSourcePos0 = new Vector3(0, 0, 0);
            }
        }

        if (_obj1 != null)
        {
            _twPos1 = _obj1.AddComponent<TweenPosition>();

            if (_eCoordType == Coord.TYPE_X)
            {
                // obj1 rests at the start limit on the chosen axis; for example, _iStartLimit 300
                // with TYPE_X gives (300, 0, 0).
                _vecSourcePos1 = new Vector3(_iStartLimit, 0, 0);
            }
            else
            {
                _vecSourcePos1 = new Vector3(0, _iStartLimit, 0);
            }
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void PlayAnimation()
    {
        if (_obj0 != null)
        {
            _twPos0.enabled = true;
            _twPos0.from = _vecSourcePos0;
            if (_eCoordType == Coord.TYPE_X)
            {
                _twPos0.to = new Vector3(_iFrontLimit, _vecSourcePos0.y, _vecSourcePos0.z);
            }
            else
            {
                _twPos0.to = new Vector3(_vecSourcePos0.x, _iFrontLimit, _vecSourcePos0.z);
            }
            _twPos0.duration = _fTime;
            _twPos0.eventReceiver = this.gameObject;
            // The callback method names are passed as strings, so renaming CompleteAniObj0 or
            // CompleteAniObj1 silently breaks the loop.
            _twPos0.callWhenFinished = "CompleteAniObj0";
            _twPos0.ResetToBeginning();
        }

        if (_obj1 != null)
        {
            AniCompleteCommon(_twPos1, "CompleteAniObj1");            
        }
    }

    public void StopAnimation()
    {
        if (_obj0 != null)
        {
            _twPos0.enabled = false;
            _obj0.transform.localPosition = _vecSourcePos0;
        }

        if (_obj1 != null)
        {
            _twPos1.enabled = false;
            _obj1.transform.localPosition = _vecSourcePos1;
        }
    }

    public void CompleteAniObj0()
    {
        AniCompleteCommon(_twPos0, "CompleteAniObj0");
    }

    public void CompleteAniObj1()
    {
        AniCompleteCommon(_twPos1, "CompleteAniObj1");
    }

    public void AniCompleteCommon(TweenPosition tw, string strCB)
    {
        // Shared by both objects: the repeating pass runs on one axis with the other coordinates
        // at zero and takes twice _fTime, which is 2 seconds with the default _fTime of 1.
        tw.enabled = true;
        if (_eCoordType == Coord.TYPE_X)
        {
            tw.from = new Vector3(_iStartLimit, 0, 0);
            tw.to = new Vector3(_iFrontLimit, 0, 0);
        }
        else
        {
            tw.from = new Vector3(0, _iStartLimit, 0);
            tw.to = new Vector3(0, _iFrontLimit, 0);
        }
        tw.duration = _fTime * 2f;
        tw.eventReceiver = this.gameObject;
        tw.callWhenFinished = strCB;
        tw.ResetToBeginning();
    }
}
