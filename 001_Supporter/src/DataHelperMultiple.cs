using System.Collections.Generic;

/// <summary>
/// A DataHelper per key (a game server id; -999 is the one the screens share).
/// </summary>
public class DataHelperMultiple : DataHelper
{
	private static Dictionary<int, DataHelperMultiple> _dicInstance = new Dictionary<int, DataHelperMultiple>();

	public static DataHelperMultiple Instance(int __iKey = -999)
	{
		DataHelperMultiple instance;
		if (_dicInstance.TryGetValue(__iKey, out instance) == false)
		{
			instance = new DataHelperMultiple();
			_dicInstance.Add(__iKey, instance);
		}
		return instance;
	}
}
