namespace syviTia
{
	/// <summary>
	/// Gets what XmlNetwork fetched: the deserialized object, or the error text.
	/// </summary>
	public interface WWWReceiver
	{
		void ReceiveXml(object __result);
		void NetError(string __strError);
	}
}
