/*
 * The lobby top bar: holds serialized references to its buttons, labels and spin and shop visuals,
 * and exposes them to controlling code. Handlers are attached by adding a UIEventTrigger to a
 * button's first child and registering on onPress, so they fire when the press begins rather than
 * on release. Other methods show the reconnect prefab and switch the store between its basic and
 * special looks. They also toggle the spin icon between the idle sprite and Spine, and return the
 * parents for notices, sub-menus and profile info. Awake hides the spin count and rewinds the ad
 * red-dot tween.
 */
using System;
using UnityEngine;
using static FPDefineMC;
using Spine.Unity;

/// <summary> Top view </summary>
public class View_Top : ViewBase
{
    [HeaderAttribute("Object")]
    [SerializeField]
    private Transform _Notice;      // 하위 팝업(이벤트)

    [HeaderAttribute("Fileds")]
    [SerializeField]
    private ChildPrefabSystem _trReconnect;

    [SerializeField]
    private GameObject _btnProfile;

    [SerializeField]
    private GameObject _btnBonusPackage;

    [SerializeField]
    private GameObject _btnAdvertising;

    [SerializeField]
    private GameObject _btnSpin;

    [SerializeField]
    private GameObject _btnStore;

    [SerializeField]
    private UISprite _Spr_Name;     // "STORE"   lobby_shop_text_2

    [SerializeField]
    private GameObject _Spr_Special;    // "Special Event!"

    [SerializeField]
    private UILabel _lblSpin;       // 스핀 횟수.

    [SerializeField]
    private GameObject _SpriteBack;     // 스핀 체크용 아이들 이미지

    [SerializeField]
    private GameObject _Spine_Icon_Spin; // 스핀 체크용 스파인 Prefabs.

    [SerializeField]
    private GameObject _btn_SafeBox;    // 보관함.

    [SerializeField]    
    private TweenAlpha _sprAdRedDot;       // 광고 RedDot.

    [SerializeField]
    private UILabel _lblAdvertising;       // 광고 RedDot. (사용시 우선 사용안함)

    [SerializeField]
    private GameObject _Group_SubMenu;  // 서브 메뉴(상점, 프로필 등..)

    [SerializeField]
    public Transform _parentProfileInfo;

    [SerializeField]
    public Transform _parentSubMenu;

    /// <summary>
    /// The store button's Spine animation, looked up on the first UpdateStoreAnimation call and
    /// cached.
    /// </summary>
    SkeletonAnimation _SkeletonAniShop;

    void GradeColor()
    {
    }

    public void SetActiveReconnect(int __iDisconnectServerId)
    {
        // Shows the reconnect prefab and passes the server id by SendMessage; DontRequireReceiver
        // means no error if nothing handles OnDisconnect.
        _trReconnect.listChildPrefabModel[0].prefabInstance.SetActive(true);
        _trReconnect.listChildPrefabModel[0].prefabInstance.SendMessage("OnDisconnect", (int)__iDisconnectServerId, SendMessageOptions.DontRequireReceiver);
    }

    public TweenAlpha sprAdRedDot
    {
        get { return _sprAdRedDot;}
    }

    public UILabel lblSpin
    {
        get { return _lblSpin; }
    }

    public UILabel lblAdvertising
    {
        get { return _lblAdvertising; }
    }

    GameObject btnProfile
    {
        get { return _btnProfile; }
    }

    public GameObject btnStore
    {
        get { return _btnStore; }
    }

    public void Add_OnClickEvent_btnProfile(EventDelegate.Callback callBack)
    {
        Add_OnClickEventChild(_btnProfile, callBack);
    }

    public void Add_OnClickEvent_btnBonusPackage(EventDelegate.Callback callBack)
    {
        Add_OnClickEventChild(_btnBonusPackage, callBack);
    }

    public void Add_OnClickEvent_btnAdvertising(EventDelegate.Callback callBack)
    {
        Add_OnClickEventChild(_btnAdvertising, callBack);
    }

    public void Add_OnClickEvent_btnSpin(EventDelegate.Callback callBack)
    {
        Add_OnClickEventChild(_btnSpin, callBack);
    }

    public void Add_OnClickEvent_btnStore(EventDelegate.Callback callBack)
    {
        Add_OnClickEventChild(_btnStore, callBack);
    }

    public void Add_OnClickEvent_btnSafeBox(EventDelegate.Callback callBack)
    {
        Add_OnClickEventChild(_btn_SafeBox, callBack);
    }

    public void Add_OnClickEventChild(GameObject btnObj, EventDelegate.Callback callBack)
    {
        Transform t = btnObj.transform.GetChild(0);
        if (null == t)
        {
            Debug.LogError("[View_Top] Add_OnClickEventChild None: " + btnObj.name);
            return;
        }

        // Each call adds another UIEventTrigger instead of reusing one, so binding the same button
        // twice registers the callback twice.
        UIEventTrigger et = t.gameObject.AddComponent<UIEventTrigger>();
        if (null != et)
        {
            EventDelegate.Add(et.onPress, callBack);
        }
    }

    /// <summary>
    /// Same as Add_OnClickEventChild, but the trigger goes on the button object itself rather than
    /// on its first child.
    /// </summary>
    public void Add_OnClickEventOnlyCallBack(GameObject btnObj, EventDelegate.Callback callBack)
    {
        UIEventTrigger et = btnObj.AddComponent<UIEventTrigger>();
        if (null != et)
        {
            EventDelegate.Add(et.onPress, callBack);
        }
    }

    void InitViewTop()
    {
        lblSpin.gameObject.SetActive(false);
        // Rewinds the red-dot tween to its starting state.
        _sprAdRedDot.ResetToBeginning();
    }

    public void UpdateStoreAnimation(bool isEvent)
    {
        /// 스파인 버젼.
        if( null == _SkeletonAniShop )
        {
            _SkeletonAniShop = btnStore.GetComponentInChildren<SkeletonAnimation>();
        }

        if( null != _SkeletonAniShop )
        {
            string aniName = (isEvent) ? "shop_special" : "shop_basic";
            // Assigning only when the name differs avoids restarting the looping animation on
            // every call.
            if( !aniName.Equals(_SkeletonAniShop.AnimationName) )
            {
                _SkeletonAniShop.loop = true;
                _SkeletonAniShop.AnimationName = aniName;
            }
        }

        // The text sprite and the special badge change even when there is no Spine component.
        string sprName = ( isEvent ) ? "lobby_shop_text_2" : "lobby_shop_text_1";
        _Spr_Name.spriteName = sprName;

        _Spr_Special.gameObject.SetActive(isEvent);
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

    /// <summary> SpinSpine On Off Tweener </summary>
    public void OnOffSpinSpine(bool b)
    {
        // Sprite 표시됨.
        _SpriteBack.SetActive(!b);

        // Spine -> 표시 될 때, Spine 중지 시키면 stop 보이게 됨.
        _Spine_Icon_Spin.SetActive(b);
    }

    /// <summary>
    /// Runs once, when the object first becomes active and before any Start.
    /// </summary>
    public void Awake()
    {
        InitViewTop();
    }
}
