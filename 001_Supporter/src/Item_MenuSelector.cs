/*
 * A menu entry that exposes its button and its inspector index and sets its title label.
 */
using UnityEngine;

public class Item_MenuSelector : MonoBehaviour
{
    [SerializeField]
    private UILabel _lblTitle;
    [SerializeField]
    private UIButton _btnItem;
    [SerializeField]
    private int _iIndex;

    public UIButton btnItem
    {
        get { return _btnItem; }
    }

    public int iIndex
    {
        get { return _iIndex; }
    }

	/// <summary>
	/// Runs once at start; for example, index 2 on an object named Item renames it to 2_Item.
	/// </summary>
	void Start () 
    {
        //밑해가 이름 바꿈
        name = string.Format("{0}_{1}", _iIndex, name);
	
	}
	
	void Update () 
    {
	
	}

    public void SetTitle(string __strTitle)
    {
        _lblTitle.text = __strTitle;
    }

}
