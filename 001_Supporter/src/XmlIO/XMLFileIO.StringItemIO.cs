/*
 * Reads and writes localized string tables stored under a StringList root. Each StringItem element
 * has an ID attribute as its key, and its Ko, En, Ct, Cs and Ru children hold the translations.
 * Write saves items to a file, GetConvertList turns the text back into StringItem objects, and
 * Read builds a key-to-text lookup for one language.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace XmlIO {
	public class StringItem {
		public string Name    = "";
		public string Value_Ko = "";
		public string Value_En = "";
		public string Value_Ct = "";
		public string Value_Cs = "";
		public string Value_Ru = "";
	}
 
	public class StringItemIO{
		public static void Write(List<StringItem> itemList, string filePath) {
			XmlDocument pXmlDoc  = new XmlDocument();
			XmlElement pXmlElemt = pXmlDoc.CreateElement("StringList");
			pXmlDoc.AppendChild(pXmlElemt);

			foreach (StringItem item in itemList) {
				XmlElement ws_item_elemt = pXmlDoc.CreateElement("StringItem");
				ws_item_elemt.SetAttribute("ID", item.Name);
				ws_item_elemt.AppendChild(pXmlDoc.CreateElement("Ko")).InnerText = item.Value_Ko;
				ws_item_elemt.AppendChild(pXmlDoc.CreateElement("En")).InnerText = item.Value_En;
				ws_item_elemt.AppendChild(pXmlDoc.CreateElement("Ct")).InnerText = item.Value_Ct;
				ws_item_elemt.AppendChild(pXmlDoc.CreateElement("Cs")).InnerText = item.Value_Cs;
				ws_item_elemt.AppendChild(pXmlDoc.CreateElement("Ru")).InnerText = item.Value_Ru;
				pXmlElemt.AppendChild(ws_item_elemt);
			}

			pXmlDoc.Save(filePath);
		}

		public static List<StringItem> GetConvertList(string xml)
		{
			List<StringItem> result = new List<StringItem>();

			XmlDocument pXmlDoc = new XmlDocument();
			pXmlDoc.XmlResolver = null;
			pXmlDoc.LoadXml(xml);
			
			// If the root is not StringList, xmlElemt is null and the loop throws; nothing in this
			// method catches it.
			XmlElement xmlElemt = pXmlDoc["StringList"];
			foreach (XmlElement pChild in xmlElemt.ChildNodes) {
				StringItem StringItem = new StringItem();
				StringItem.Name       = pChild.GetAttribute("ID");
				// Each value comes through the helper below, so a missing tag gives an empty
				// string rather than an error.
				StringItem.Value_Cs = GetElementsByTagName(pChild, "Cs");
				StringItem.Value_Ct = GetElementsByTagName(pChild, "Ct");
				StringItem.Value_En = GetElementsByTagName(pChild, "En");
				StringItem.Value_Ko = GetElementsByTagName(pChild, "Ko");
				result.Add(StringItem );
			}
			
			return result;
		}

		static string GetElementsByTagName(XmlElement __xmlElement, string __strTagName)
		{
			// Item(0) returns null when no descendant has the tag, and the check turns that into
			// an empty string.
			XmlNode pNode = __xmlElement.GetElementsByTagName(__strTagName).Item(0);
			if (pNode == null)
			{
				return "";
			}
			else
			{
				return pNode.InnerText;
			}
		}

		public static Dictionary<string, string> Read(string xml, E_LANGUAGE lan)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();
			
			XmlDocument pXmlDoc = new XmlDocument();
			pXmlDoc.XmlResolver = null;
			pXmlDoc.LoadXml(xml);
			
			XmlElement xmlElemt = pXmlDoc["StringList"];
			foreach (XmlElement pChild in xmlElemt.ChildNodes)
			{
				StringItem StringItem = new StringItem();
				StringItem.Name       = pChild.GetAttribute("ID");

				XmlNodeList itemList;
				// eLanguage_Kor, eLanguage_Chn_TC and eLanguage_Chn_SC map to Ko, Ct and Cs. Any
				// other value reads En.
				switch(lan)
				{
				case E_LANGUAGE.eLanguage_Kor:
					itemList = pChild.GetElementsByTagName("Ko");
					break;
				case E_LANGUAGE.eLanguage_Chn_TC:
					itemList = pChild.GetElementsByTagName("Ct");
					break;
				case E_LANGUAGE.eLanguage_Chn_SC:
					itemList = pChild.GetElementsByTagName("Cs");
					break;
				default:
					itemList = pChild.GetElementsByTagName("En");
					break;
				}

                // A duplicate ID is logged, and only the first entry for that key is kept.
                if (result.ContainsKey(StringItem.Name) == true)
                {
                    UnityEngine.Debug.LogError("String Xml Error Same Name:" + StringItem.Name);
                }
                else
				{
					try
					{
						// When the chosen tag is absent, Item(0) is null and InnerText throws. The
						// catch logs this and stores an empty string, so the key still resolves.
						result.Add(StringItem.Name, itemList.Item(0).InnerText);
					}
					catch
					{
						UnityEngine.Debug.LogError("Not Language:" + lan.ToString() + " Key:" + StringItem.Name);
						result.Add(StringItem.Name, "");
					}
				}
               // Xml Key 가 StringItem.Name 의것은 Dictionary 의 Key가 Name, 값이 itemList.InnerText
			}
			return result;
		}
	}
}
