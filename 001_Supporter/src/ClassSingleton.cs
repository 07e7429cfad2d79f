/// <summary>
/// Lazy singleton for plain classes: the first read of Instance builds the object with new() and
/// runs its Init once.
/// </summary>
public abstract class ClassSingleton<T> where T : new()
{
	private static T _instance;
	private static bool _bCreated = false;

	public static T Instance
	{
		get
		{
			if (_bCreated == false)
			{
				_bCreated = true;
				_instance = new T();
				ClassSingleton<T> singleton = (object)_instance as ClassSingleton<T>;
				if (singleton != null)
				{
					singleton.Init();
				}
			}
			return _instance;
		}
	}

	protected virtual void Init()
	{
	}
}
