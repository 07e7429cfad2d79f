/// <summary>
/// Something the back key can close; ObserverEscapeKey calls the last one attached.
/// </summary>
public interface IEscapeKey
{
	void RunEscapeKeyEvent();
}
