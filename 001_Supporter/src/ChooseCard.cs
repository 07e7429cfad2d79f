using UnityEngine;

public class ChooseCard : MonoBehaviour
{
    /// <summary>
    /// Object that receives the "OnCompleteCardAnimation" and "OnEventCardSelect" messages; when it
    /// is null, neither is sent.
    /// </summary>
    public GameObject _goEvent;
    
    public UISprite    _sprCard;

    private byte _bIdx;

    public void Init( byte idx, byte bCardNum )
    {
        _bIdx = idx;
        // Putting the sprite back at the origin gives each raise a fixed start, so a card at y=0
        // rises to y=15.
        _sprCard.gameObject.transform.localPosition = Vector3.zero;
        _sprCard.spriteName = GameManager.Instance.GetCardFileName( bCardNum, false );
    }

    public void OnCompleteAnimation()
    {
        if( _goEvent != null )
        {
            _goEvent.SendMessage( "OnCompleteCardAnimation", SendMessageOptions.DontRequireReceiver );
        }
    }

    public void OnEventClick()
    {
        Debug.Log( "OnEventClick" );
        // The raise tween starts before the selection message carries _bIdx out.
        OnEventUpAnimation();
        if( _goEvent != null )
        {
            _goEvent.SendMessage( "OnEventCardSelect", _bIdx, SendMessageOptions.DontRequireReceiver );
        }
    }

    public void OnEventUpAnimation()
    {
        Debug.Log( "OnEventClick" );
        TweenPosition tween = _sprCard.gameObject.AddComponent<TweenPosition>();
        Vector3 orgPosition = _sprCard.gameObject.transform.localPosition;
        tween.from = orgPosition;
        tween.to = new Vector3( orgPosition.x, orgPosition.y + 15.0f, orgPosition.z );
        tween.duration = 0.3f;
        tween.eventReceiver = this.gameObject;
        tween.callWhenFinished = "OnCompleteAnimation";
        // The one-second delay outlasts the 0.3 second tween, so its finish callback to
        // OnCompleteAnimation can still fire.
        GameObject.Destroy( tween, 1.0f );

    }
}
