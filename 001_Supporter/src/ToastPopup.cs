/*
 * Shows toast messages in up to three slots, one per ePos value. Each slot's integer value indexes
 * both the live toast array and movePath, and a new message for an occupied slot destroys the old
 * toast before instantiating the prefab under that slot's path.
 */
using UnityEngine;
using System.Collections;

public class ToastPopup : Singleton<ToastPopup>
{
    public enum ePos
    {
        ePos_Center = 0,
        ePos_Top = 1,
        ePOs_Bottom = 2
        
    }

	public GameObject   _refToast = null;
	public Transform[]	movePath = null;

	public float        time_fade;
	public float        time_move;

	private Toast[]	objToastUnit = new Toast[3];
	private float[]     fLiveTime = new float[3];


	public Queue        messageQueue = null;

    private UIPanel m_UIPanel;

    // Use this for initialization
    void Start ()
	{
		messageQueue = new Queue(objToastUnit.Length);

        m_UIPanel = GetComponent<UIPanel>();
	}


    public void toastMessage(string message, ePos pos = ePos.ePos_Center, bool isSort = false)
    {
        // This is set on every call, so the last caller's isSort applies to all toasts on this
        // panel. m_UIPanel is cached in Start, which must have run first.
        m_UIPanel.useSortingOrder = isSort;

        byte temp = (byte)pos;
        if (objToastUnit[temp] != null)
            Destroy(objToastUnit[temp].gameObject);

        GameObject objToast = Instantiate(_refToast);

        objToast.gameObject.transform.parent = movePath[temp];
        objToast.gameObject.transform.localPosition = Vector3.zero;

        objToastUnit[temp] = objToast.GetComponent<Toast>();
        objToastUnit[temp].Init(message);
    }
    private void ChangeAlpha(float _alpha, GameObject targetObj)
	{
		Color color = new Color(1f, 1f, 1f, _alpha);
		targetObj.GetComponent<UILabel>().color = color;
    }
}
