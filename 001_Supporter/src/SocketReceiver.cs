/// <summary>
/// Told by a Networker when its socket has connected.
/// </summary>
public interface SocketReceiver
{
	void OnConnected(int id);
}
