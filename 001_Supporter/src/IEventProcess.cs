/// <summary>
/// Receiver of the events that EventManager sends to every registered object.
/// </summary>
public interface IEventProcess
{
	void OnEventProcess(EParam eventType, string strParam0 = null);
}
