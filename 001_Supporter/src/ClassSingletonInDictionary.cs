using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// One instance per key, built on first request and, like ClassSingleton, given its Init once.
/// The key defaults to -999, the key the packet side and the screens share.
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
			// Init is protected on the instance's own base, so it is found by name.
			MethodInfo init = typeof(T).GetMethod("Init", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (init != null)
			{
				init.Invoke(instance, null);
			}
		}
		return instance;
	}
}
