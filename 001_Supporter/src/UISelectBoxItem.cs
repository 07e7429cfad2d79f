/*
 * A list entry that keeps a display name, mirrors it onto its UILabel, and passes its clicks on to
 * callback_OnClick.
 */
using UnityEngine;

public class UISelectBoxItem : MonoBehaviour {

	public delegate void CallBack_OnClick( UISelectBoxItem item) ;
	public CallBack_OnClick callback_OnClick ;
	public string name = "" ;
	public int height = 36 ;
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void SetName(string strName)
	{
		name = strName;
		gameObject.GetComponent <UILabel> (). text = name ;
	}

	public void OnClick()
	{
		callback_OnClick (this) ;
	}
}
