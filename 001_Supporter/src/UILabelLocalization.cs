/*
 * Sets the label's text once in Awake from the string that matches GlobalDefine.eLanguage. Korean
 * and both Chinese variants have their own strings, and any other language shows strEnglish.
 */
using UnityEngine;

public class UILabelLocalization : MonoBehaviour 
{
	public string strEnglish		= string.Empty;
	public string strChina_SC		= string.Empty;
	public string strChina_TC		= string.Empty;
	public string strRusia			= string.Empty;
	public string strKor			= string.Empty;
	
	void Awake () 
	{
		UILabel uiLabel 		= gameObject.GetComponent<UILabel>();
		
		if(uiLabel != null)
		{
			if ( GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Kor ) {
				uiLabel.text = strKor;
			}
			else if( E_LANGUAGE.eLanguage_Chn_TC == GlobalDefine.eLanguage ) {
				uiLabel.text = strChina_TC;
			}
			else if( E_LANGUAGE.eLanguage_Chn_SC == GlobalDefine.eLanguage ) {
				uiLabel.text = strChina_SC;
			}
			else {
				uiLabel.text =  strEnglish;
			}
		}
	}
}
