/// <summary>
/// Adds no members; derived classes get ClassSingletonInDictionary's behavior through it.
/// </summary>
public abstract class ObserverBaseParamInDictionary<TDictionaryCollector> : ClassSingletonInDictionary<TDictionaryCollector> where TDictionaryCollector : class
{
	// Nothing Code
}
