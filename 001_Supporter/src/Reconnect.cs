/*
 * Reconnect prompt. SetPopup keeps a copy of the target table and shows its table number in a
 * formatted message; OK and Cancel both delete the popup through PopupManager.
 */
using UnityEngine;

public class Reconnect : MonoBehaviour 
{
	public UILabel _lblMsg;
	private TargetGameTable _table;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void SetPopup(TargetGameTable table)
    {
		Debug.Log("Reconnect::SetPopup _GSNo:"+table._GSNo + " _SINo:" +table._SINo +" _wTableNo:" + table._wTableNo);
		_table = new TargetGameTable(table);
		_lblMsg.text = string.Format(StringPack.GetString("STRING_MSG_RECONNECT"),
			table._wTableNo)
			;
    }

	public void OnClickOK()
	{
		PopupManager.Instance.DeletePopup(this.gameObject);
	}

	public void OnClickCancel()
	{
		PopupManager.Instance.DeletePopup(this.gameObject);
	}
}
