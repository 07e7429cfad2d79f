/*
 * On start, sets this object's UILabel to the StringPack text for stringID. If the text is missing
 * because the string pack is still loading, the label is registered with a localization observer
 * together with its key.
 */
using UnityEngine;

public class LocalizeUILabelFromXML : MonoBehaviour
{
    public  string stringID = "";

	// Use this for initialization
	void Start ()
    {
        UILabel tempLBL = gameObject.GetComponent<UILabel>();

        if (tempLBL != null && stringID != "")
        {
            string temp = StringPack.GetString(stringID);

            if (string.IsNullOrEmpty(temp) || temp.Length <= 0 || temp.Equals(":)"))    // 해당 문자열이 없었다.
            {
                if (!Singleton<StringPack>.Instance.isLoaded)    // XML 파일 로딩이 다 되지 않은 상태.
                {
                    Debug.Log("StringXml Not Loaded. stringID = " + stringID + " will be async localization");
                    ClassSingleton<ObserverType_Localization_UILabel>.Instance.Attach(new ObserverItem_Localization_UILabel() { lbl = tempLBL, strKey = stringID});
                }
                else
                {
                    Debug.Log("Not Found stringID = " + stringID + " XML Table check please.");
                }
            }
                        
            // This runs even when the lookup failed, so the label shows whatever the lookup
            // returned until something updates it.
            tempLBL.text = temp;
        }

	}
}
