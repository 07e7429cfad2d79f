/// <summary>
/// API_HEADER_REQ caches the address its subclass supplies once, at construction;
/// API_BASE_REQ&lt;TReq&gt; supplies it from APIDefine using TReq's name, and API_BASE_USN_REQ adds
/// a USN field.
/// </summary>
public abstract class API_HEADER_REQ
{
	private readonly string _address = null;

	protected abstract string ApiAddress();

	public API_HEADER_REQ()
	{
		// This virtual call runs the override before any derived constructor body, so an override
		// must not depend on derived instance fields.
		_address = ApiAddress();
	}

	public string Address
	{
		get { return _address; }
	}

	/// <summary>
	/// A null or empty parameter returns the cached address unchanged. Otherwise the parameter is
	/// appended with no separator, so an address ending in '?' takes 'a=1&amp;b=2' as is.
	/// </summary>
	public string GetWebUrl(string __strParam)
	{
		if (string.IsNullOrEmpty(__strParam))
		{
			return Address;
		}
		else
		{
			return string.Format("{0}{1}", Address, __strParam);
		}
	}
}

public class API_BASE_REQ<TReq> : API_HEADER_REQ
{
	protected override string ApiAddress()
	{
		return APIDefine.GetAddress<TReq>();
	}
}

public class API_BASE_USN_REQ<TReq> : API_BASE_REQ<TReq>
{
	public int USN;
}
