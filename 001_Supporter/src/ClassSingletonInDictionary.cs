using System.Collections.Generic;

/// <summary>
/// One instance per key, built on first request. The key defaults to -999, the key the
/// packet side and the screens share.
/// </summary>
public abstract class ClassSingletonInDictionary<T> where T : class
{
	private static Dictionary<int, T> _dicInstance = new Dictionary<int, T>();

	public static T Instance(int __iKey = -999)
	{
		T instance;
		if (_dicInstance.TryGetValue(__iKey, out instance) == false)
		{
			instance = System.Activator.CreateInstance<T>();
			_dicInstance.Add(__iKey, instance);
		}
		return instance;
	}
}
