using System.Collections.Generic;

/// <summary>
/// The shop product table: the XML that GlobalDefine.szProductUrl names, read by XmlIO.ProductIO.
/// </summary>
public class ProductPack : SingletonInitialize
{
	private Dictionary<string, XmlIO.ProductInfo> _dicProduct = new Dictionary<string, XmlIO.ProductInfo>();
	private bool _isLoading = false;

	/// <summary>
	/// Fetches the table; a call while it loads is ignored.
	/// </summary>
	public void Initalize()
	{
		if (_isLoading)
		{
			return;
		}
		_isLoading = true;
		DownManager.AddDelegateCallback(EDownManagerType.STRING, GlobalDefine.szProductUrl, false, OnLoaded, OnLoadFailed);
	}

	public void LoadXml(string __strXml)
	{
		_dicProduct = XmlIO.ProductIO.ReadDic(__strXml);
	}

	/// <summary>
	/// Null when the product is not in the table.
	/// </summary>
	public XmlIO.ProductInfo GetInfo(string __strProductId)
	{
		XmlIO.ProductInfo info;
		if (__strProductId != null && _dicProduct.TryGetValue(__strProductId, out info))
		{
			return info;
		}
		return null;
	}

	void OnLoaded(CDownManagerItem __item)
	{
		_isLoading = false;
		LoadXml(__item.objDownloaded as string);
	}

	void OnLoadFailed(CDownManagerItem __item)
	{
		_isLoading = false;
	}
}
