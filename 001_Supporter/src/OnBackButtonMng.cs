/// <summary>
/// Closes the topmost panel as the back key does.
/// </summary>
public class OnBackButtonMng
{
	private static OnBackButtonMng _instance;

	public static OnBackButtonMng GetInstance()
	{
		if (_instance == null)
		{
			_instance = new OnBackButtonMng();
		}
		return _instance;
	}

	public void OnCloseUpperPopup()
	{
		ClassSingleton<ObserverEscapeKey>.Instance.Execute();
	}
}
