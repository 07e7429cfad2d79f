using System.Collections.Generic;

/// <summary>
/// Typed data cache: one value per type, keyed by the type named at the call.
/// </summary>
public class DataHelper
{
	private static DataHelper _instance;

	private Dictionary<System.Type, object> _dicData = new Dictionary<System.Type, object>();

	public static DataHelper Instance()
	{
		if (_instance == null)
		{
			_instance = new DataHelper();
		}
		return _instance;
	}

	/// <summary>
	/// Returns null when nothing of this type is stored.
	/// </summary>
	public T Find<T>() where T : class
	{
		object value;
		if (_dicData.TryGetValue(typeof(T), out value))
		{
			return value as T;
		}
		return null;
	}

	public T FindOrCreateNew<T>() where T : class, new()
	{
		T value = Find<T>();
		if (value == null)
		{
			value = new T();
			_dicData[typeof(T)] = value;
		}
		return value;
	}

	public void Overwrite<T>(T __value) where T : class
	{
		_dicData[typeof(T)] = __value;
	}

	public void Remove<T>() where T : class
	{
		_dicData.Remove(typeof(T));
	}
}
