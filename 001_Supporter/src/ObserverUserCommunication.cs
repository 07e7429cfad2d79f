/*
 * Fans user-communication events out to every registered receiver in _listObserverItem, and looks
 * up a user's seat by asking each receiver in turn.
 */
using UnityEngine;



//====================================================================================
// 옵저버 유저 통신
//====================================================================================
public class ObserverUserCommunication : ObserverBase<ObserverUserCommunication, IUserCommunicationReceiver>
{
    //====================================================================================
    // 임시: 기본 메소드 호출 방지
    //====================================================================================
    public override void Execute()
    {
        // The inherited no-argument broadcast is not used here; it only logs an error.
        Debug.LogError("not call");
    }

    // 특정 usn의 SeatNo 읽음. 
    public sbyte GetUserSeat( int __iUsn )
    {
        // Returns the first non-negative seat any receiver reports for the usn, or -1 when none
        // does, including when the list is empty.
        for( int i = 0; i < _listObserverItem.Count ; i++ )
        {
            sbyte cUserSeat = _listObserverItem[ i ].GetUserSeat( __iUsn );
            if( cUserSeat >= 0 )
                return cUserSeat;
        }

        return -1;
    }

    /// <summary>
    /// Each Execute_ method calls the matching handler on every receiver in list order, without
    /// filtering by seat or usn.
    /// </summary>
    public void Execute_FromSeatNum( sbyte __cSeatReceiver, MPBT_DefinedMsg.Type __eType )
    {
        for( int i = 0; i < _listObserverItem.Count ; i++ )
        {
            _listObserverItem[ i ].OnReceiveMsg( __cSeatReceiver, __eType );
        }
    }

    public void Execute_FromSeatNum( sbyte __cSeatSender, sbyte __cSeatReceiver, MPBT_DefinedMsg.Type __eType )
    {
        for( int i = 0; i < _listObserverItem.Count ; i++ )
        {
            _listObserverItem[ i ].OnReceiveMsg( __cSeatSender, __cSeatReceiver, __eType );
        }
    }

    public void Execute_FromUsn( int __iUsnSender, int __iUsnReceiver, MPBT_DefinedMsg.Type __eType )
    {
        for( int i = 0; i < _listObserverItem.Count ; i++ )
        {
            _listObserverItem[ i ].OnReceiveFromUsn( __iUsnSender, __iUsnReceiver, __eType );
        }
    }

    /// <summary>
    /// index is passed through unchanged along with the sender, receiver and message type.
    /// </summary>
    public void Execute_ActionEmoticonFromUsn( int __iUsnSender, int __iUsnReceiver, MPBT_DefinedMsg.Type __eType, uint index )
    {
        for( int i = 0; i < _listObserverItem.Count ; i++ )
        {
            _listObserverItem[ i ].OnReceiveActionEmoticonFromUsn( __iUsnSender, __iUsnReceiver, __eType, index );
        }
    }
}
