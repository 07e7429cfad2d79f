/// <summary>
/// A seat view that ObserverUserCommunication hands table messages and emoticons to.
/// </summary>
public interface IUserCommunicationReceiver
{
	sbyte GetUserSeat(int __iUsn);
	void OnReceiveMsg(sbyte __cSeatReceiver, MPBT_DefinedMsg.Type __eType);
	void OnReceiveMsg(sbyte __cSeatSender, sbyte __cSeatReceiver, MPBT_DefinedMsg.Type __eType);
	void OnReceiveFromUsn(int __iUsnSender, int __iUsnReceiver, MPBT_DefinedMsg.Type __eType);
	void OnReceiveActionEmoticonFromUsn(int __iUsnSender, int __iUsnReceiver, MPBT_DefinedMsg.Type __eType, uint indexActionEmoticon);
}
