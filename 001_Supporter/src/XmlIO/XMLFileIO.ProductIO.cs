/*
 * Converts product definitions between XML text and ProductInfo objects. ReadDic parses a
 * ProductList document into a dictionary keyed by each item's ID attribute. It fills fixed slots:
 * five tickets, two avatars and two card decks, each a Param of strings. Write builds the same
 * element layout from a list and saves it to a file. ReadList turns a ReadDic result into that
 * list, so data read by ReadDic can be written back.
 */
using UnityEngine;
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;

namespace XmlIO {
public class ProductInfo
{
	public string _id;
	public long _chip;
	public List<Param> _ticket = new List<Param>();
	public List<Param> _avatar = new List<Param>();
	public List<Param> _card = new List<Param>();

	/// <summary>
	/// Tickets use all three strings (value, expiry day, count). Avatars and card decks use only
	/// Param0 and Param1.
	/// </summary>
	public class Param
	{
		public string Param0;
		public string Param1;
		public string Param2;
	}
}

public class ProductIO {
	/// <summary>
	/// These slot counts are shared by ReadDic and Write. They fix how many numbered elements,
	/// counted from 0, each product has in the XML.
	/// </summary>
	const int MAX_TICKET = 5;
	const int MAX_CARDDECK = 2;
	const int MAX_AVATAR = 2;

	public static List<ProductInfo> ReadList(Dictionary<string, ProductInfo> __dicData)
	{	
		// The order follows the dictionary's enumeration, not the order in the XML.
		List<ProductInfo> result = new List<ProductInfo> (__dicData.Values);
		return result;
	}

	public static Dictionary<string, ProductInfo> ReadDic(string xml)
    {
		Dictionary<string, ProductInfo> items = new Dictionary<string, ProductInfo>();

        try
        {

			XmlDocument pXmlDoc = new XmlDocument();
			// A null resolver stops the parser from fetching external resources, such as DTDs,
			// that the text refers to.
			pXmlDoc.XmlResolver = null;
			pXmlDoc.LoadXml(xml);

			XmlElement xmlElemt = pXmlDoc["ProductList"];
			// Each child is cast to XmlElement, and its name is not checked, so any child element
			// is read as a product.
			foreach (XmlElement pChild in xmlElemt.ChildNodes)
			{				
				string info = "";

				string name = pChild.GetAttribute("ID");
				// GetElementsByTagName searches all descendants. Only the first match of each tag
				// is used.
				XmlNodeList chips = pChild.GetElementsByTagName("Chip");

				List<ProductInfo.Param> lstTicket = new List<ProductInfo.Param>();
				for(int i = 0; i < MAX_TICKET; i++ )
				{
					string nameValue = string.Format("Ticket{0}Value", i);
					string nameExpDay = string.Format("Ticket{0}ExpDay", i);
					string nameCount =  string.Format("Ticket{0}Count", i);

					XmlNodeList tValue = pChild.GetElementsByTagName(nameValue);
					XmlNodeList tExpDay = pChild.GetElementsByTagName(nameExpDay);
					XmlNodeList tCount = pChild.GetElementsByTagName(nameCount);					

					ProductInfo.Param itemTicket =  new ProductInfo.Param();
					// A missing element leaves an empty string, so every ticket slot exists even
					// when the XML leaves it out.
					itemTicket.Param0 = (tValue.Count > 0) ?  tValue.Item(0).InnerText : "";
					itemTicket.Param1 = (tExpDay.Count > 0) ? tExpDay.Item(0).InnerText : "";;
					itemTicket.Param2 = (tCount.Count > 0) ? tCount.Item(0).InnerText : "";
					
					lstTicket.Add(itemTicket);
					info +=  string.Format("\n Ticket {0}:{1} {2}:{3} {4}:{5}", nameValue, itemTicket.Param0, nameExpDay, itemTicket.Param1, nameCount, itemTicket.Param2);
				}
				
				List<ProductInfo.Param> lstAvatar = new List<ProductInfo.Param>();
				for(int i = 0; i < MAX_AVATAR; i++ )
				{
					string nameImageUrl = string.Format("Avatar{0}ImageUrl", i);
					string nameExpDay = string.Format("Avatar{0}ExpDay", i);
					
					XmlNodeList tImageUrl = pChild.GetElementsByTagName(nameImageUrl);
					XmlNodeList tExpDay = pChild.GetElementsByTagName(nameExpDay);
					
					ProductInfo.Param itemAvatar =  new ProductInfo.Param();
					itemAvatar.Param0 = (tImageUrl.Count > 0) ?  tImageUrl.Item(0).InnerText : "";
					itemAvatar.Param1 = (tExpDay.Count > 0) ? tExpDay.Item(0).InnerText : "";
					
					lstAvatar.Add(itemAvatar);		
					info +=  string.Format("\n Avatar {0}:{1} {2};{3}", nameImageUrl, itemAvatar.Param0, nameExpDay, itemAvatar.Param1 );
				}
			
				List<ProductInfo.Param> lstCard = new List<ProductInfo.Param>();
				for(int i = 0; i < MAX_CARDDECK; i++ )
				{
					string nameCardNo = string.Format("CardDeck{0}No", i);
					string nameExpDay = string.Format("CardDeck{0}ExpDay", i);
					
					XmlNodeList tCardNo = pChild.GetElementsByTagName(nameCardNo);
					XmlNodeList tExpDay = pChild.GetElementsByTagName(nameExpDay);
					
					ProductInfo.Param itemCard =  new ProductInfo.Param();
					itemCard.Param0 = (tCardNo.Count > 0) ?  tCardNo.Item(0).InnerText : "";
					itemCard.Param1 = (tExpDay.Count > 0) ? tExpDay.Item(0).InnerText : "";
					
					lstCard.Add(itemCard);
					info +=  string.Format("\n CardDeck {0}:{1} {2};{3}", nameCardNo, itemCard.Param0, nameExpDay, itemCard.Param1 );
				}

				// A repeated ID is logged and skipped, so the first product with that ID is the
				// one kept.
				if (items.ContainsKey(name) == true)
				{
					Debug.LogError("Product Xml Error Same Name:" + name);
				}
				else
				{
					ProductInfo productInfo = new ProductInfo();
					productInfo._id = "" + name;
					// Chip is required. Without a Chip element Item(0) is null and the read
					// throws, and long.Parse also throws on non-numeric text.
					productInfo._chip =  long.Parse(chips.Item(0).InnerText);
					productInfo._avatar = lstAvatar;
					productInfo._card = lstCard;
					productInfo._ticket = lstTicket;

					items.Add(name, productInfo);
				}

			}
        }
        catch( System.Exception __e )
        {
			// Any exception ends parsing. The returned dictionary holds only the products added
			// before the failing one.
			Debug.LogError("Fail Xml PurchasePack::Read e:" + __e.Message + " Source:" + __e.Source);
        }

		return items;
	}

	public static void Write(List<ProductInfo> itemList, string filePath) {
		XmlDocument pXmlDoc  = new XmlDocument();
		XmlElement pXmlElemt = pXmlDoc.CreateElement("ProductList");
		pXmlDoc.AppendChild(pXmlElemt);
		
		foreach (ProductInfo item in itemList) {
			XmlElement ws_item_elemt = pXmlDoc.CreateElement("ProductItem");
			ws_item_elemt.SetAttribute("ID", item._id );
			ws_item_elemt.AppendChild(pXmlDoc.CreateElement("Chip")).InnerText = item._chip.ToString();
			
			for(int i = 0; i < MAX_TICKET; i++ )
			{
				string nameValue = string.Format("Ticket{0}Value", i);
				string nameExpDay = string.Format("Ticket{0}ExpDay", i);
				string nameCount =  string.Format("Ticket{0}Count", i);	

				// Each slot is indexed directly. Every ProductInfo therefore needs at least
				// MAX_TICKET tickets, MAX_AVATAR avatars and MAX_CARDDECK cards, with non-null
				// fields; lists built by ReadDic meet this.
				ws_item_elemt.AppendChild(pXmlDoc.CreateElement(nameValue)).InnerText = item._ticket[i].Param0.ToString();
				ws_item_elemt.AppendChild(pXmlDoc.CreateElement(nameExpDay)).InnerText = item._ticket[i].Param1.ToString();
				ws_item_elemt.AppendChild(pXmlDoc.CreateElement(nameCount)).InnerText = item._ticket[i].Param2.ToString();
			}

			for(int i = 0; i < MAX_AVATAR; i++ )
			{
				string nameImageUrl = string.Format("Avatar{0}ImageUrl", i);
				string nameExpDay = string.Format("Avatar{0}ExpDay", i);

				ws_item_elemt.AppendChild(pXmlDoc.CreateElement(nameImageUrl)).InnerText = item._avatar[i].Param0.ToString();
				ws_item_elemt.AppendChild(pXmlDoc.CreateElement(nameExpDay)).InnerText = item._avatar[i].Param1.ToString();
			}

			for(int i = 0; i < MAX_CARDDECK; i++ )
			{
				string nameCardNo = string.Format("CardDeck{0}No", i);
				string nameExpDay = string.Format("CardDeck{0}ExpDay", i);
				
				ws_item_elemt.AppendChild(pXmlDoc.CreateElement(nameCardNo)).InnerText = item._card[i].Param0.ToString();
				ws_item_elemt.AppendChild(pXmlDoc.CreateElement(nameExpDay)).InnerText = item._card[i].Param1.ToString();
			}

			pXmlElemt.AppendChild(ws_item_elemt);
		}

		// Save writes the whole document in one call, replacing any file already at filePath.
		pXmlDoc.Save(filePath);
		Debug.Log("ProductIO Save File Path:" + filePath);
	}

}
}
