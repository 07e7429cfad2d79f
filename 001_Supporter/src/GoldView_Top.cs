/*
 * Exposes a top-bar view's serialized parts and wires click handlers onto its buttons. Each
 * handler is attached by adding a UIEventTrigger to the button's first child. The free-gold button
 * reacts to onClick, while the profile button reacts to onPress. Getter methods return the
 * transforms under which other code places notices, sub-menus and profile info.
 */
using UnityEngine;
using static FPDefineMC;

/// <summary> Top view </summary>
public class GoldView_Top : ViewBase
{
    [SerializeField]
    private UILabel _lblFree;

    [SerializeField]
    private GameObject _BtnProfile;

    [SerializeField]
    public Transform _parentProfileInfo;

    [SerializeField]
    public Transform _parentSubMenu;
    [SerializeField]
    private GameObject _btnfreeGold;
    [SerializeField]
    private Transform _Notice;      // 하위 팝업(이벤트)

    public UILabel lblFree
    {
        get { return _lblFree; }
    }

    public void Add_OnClickEvent_btnfrrGold(EventDelegate.Callback callBack)
	{
        Add_OnClickEventChild(_btnfreeGold, callBack);
    }

    public void OnClickDelegateProfileInfo( EventDelegate.Callback callBack )
    {
        AddUIEventTrigger( _BtnProfile, callBack );
    }

    private void AddUIEventTrigger( GameObject obj, EventDelegate.Callback callBack )
    {
        // Adds a new UIEventTrigger on every call, so repeated calls attach further triggers
        // rather than reusing one.
        EventDelegate.Add( obj.transform.GetChild(0).gameObject.AddComponent<UIEventTrigger>().onPress, callBack );
    }

    public Transform GetNoticeParent()
    {
        return _Notice;
    }

    public Transform GetSubmenuParent()
    {
        return _parentSubMenu;
    }

    public Transform GetProfileParent()
    {
        return _parentProfileInfo;
    }

    public void Add_OnClickEventChild(GameObject btnObj, EventDelegate.Callback callBack)
    {
        Transform t = btnObj.transform.GetChild(0);
        if (null == t)
        {
            Debug.LogError("[GoldView_Top] Add_OnClickEventChild None: " + btnObj.name);
            return;
        }

        // This handler runs on click (onClick), unlike the profile button, which fires on press.
        UIEventTrigger et = t.gameObject.AddComponent<UIEventTrigger>();
        if (null != et)
        {
            EventDelegate.Add(et.onClick, callBack);
        }
    }
}
