/*
 * Runs the lobby's pop-out submenu: a group of buttons (attendance, options, social, inbox,
 * tickets, quests) shown behind a curtain object. The curtain's active state is the open/closed
 * flag. InitReference must be called first: it closes the menu, attaches UIEventTrigger handlers
 * and requests the quest list. Opening and closing swap the Spine button animation, change panel
 * sorting and swing _GroupDir with iTween. Closing also recounts the inbox and quest red dots into
 * the parent badge. While enabled, the menu listens to ObserverDailyQuest and sets the quest red
 * dot from the stored quest list.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;


public class SubMenu : MonoBehaviour
{
    [SerializeField] private LobbyScene             _LobbyScene;
    [Header("SubMenu")]
    [SerializeField] private GameObject             _btnCheck;
    [SerializeField] private GameObject             _btnOption;
    [SerializeField] private GameObject             _btnSocial;
    [SerializeField] private GameObject             _btnInbox;
    [SerializeField] private GameObject             _btnTicket;
    [SerializeField] private GameObject             _btnQuest;
    [SerializeField] private GameObject             _GroupDir;
    [SerializeField] private GameObject             _btnCurtain;
    [SerializeField] private GameObject             btn_SubMenu;
    [SerializeField] private TweenAlpha             _sprInboxRedDot;
    [SerializeField] private TweenAlpha             _sprQuestRedDot;
    [SerializeField] private UILabel                _lblCount;
    [SerializeField] private SkeletonAnimation      _image_menubtn;
    [SerializeField] private UISprite               _sprParentRedDot;
    [SerializeField] private UIPanel                _UIPanel;
    [SerializeField] private UIPanel                _UIPanelChild;

    /// <summary>
    /// Call once. Each call adds new UIEventTrigger components, so repeated calls would run every
    /// handler more than once. The close plays animation 0, and InitGroup_SubMenu then replaces it
    /// with animation 1.
    /// </summary>
    public void InitReference(LobbyScene lobbyScene)
    {
        _LobbyScene = lobbyScene;
        OnOffGroup_SubMenu( false );
        
        InitButton();       
        InitGroup_SubMenu();

        SendPacketManager.Send_LMCS_QuestListReq();
    }

    public void ChangeParent(Transform parent)
    {
        gameObject.SetActive(false);
        Transform myTr = transform;
        myTr.parent = parent;

        myTr.localPosition = Vector3.zero;
        myTr.localScale = Vector3.one;

        gameObject.SetActive(true);
    }

    private void InitGroup_SubMenu()
    {
        // A click anywhere on the curtain closes the menu.
        UIEventTrigger eventTrigger             = _btnCurtain.gameObject.AddComponent<UIEventTrigger>(); 
        // 커튼
        if(null != eventTrigger)
        {
            EventDelegate.Add(eventTrigger.onClick, OnCickCloseSubMenu);
        }

        //배경인 쇼위버튼과 플랫폼  애니메이션된거를 바꾼다.
        PlaySkeletonAnimation(1);
    }    

    private void InitButton()  //각 버튼이벤트 달기
    {
        Add_OnPressEvent(_btnCheck,  OnClick_btnCheck);
        Add_OnPressEvent(_btnOption, OnClick_btnOption);
        Add_OnPressEvent(_btnSocial, OnClick_btnSocial);
        Add_OnPressEvent(_btnInbox,  OnClick_btnInbox);
        Add_OnPressEvent(_btnTicket, OnClick_btnTicketList);
        Add_OnPressEvent(_btnQuest,  OnClick_btnDailyQuest);
        OnClickEvent(btn_SubMenu.transform.GetChild(0).gameObject, OnClick_btn_SubMenu);
    }
    
    /// <summary>
    /// Fires on press rather than click. The menu closes first, then the button's own action runs,
    /// so every item closes the menu as it opens its popup.
    /// </summary>
    public void Add_OnPressEvent(GameObject btnObj, EventDelegate.Callback callBack)
    {
        UIEventTrigger eventTrigger     = btnObj.AddComponent<UIEventTrigger>();

        if(null != eventTrigger)
        {
            EventDelegate.Add(eventTrigger.onPress, OnCickCloseSubMenu);
            EventDelegate.Add(eventTrigger.onPress, callBack);
        }
    }

    /// <summary>
    /// Used for the toggle button, which reacts to clicks and does not force a close first.
    /// </summary>
    public void OnClickEvent(GameObject btnObj, EventDelegate.Callback callBack)
    {
        UIEventTrigger eventTrigger = btnObj.AddComponent<UIEventTrigger>();

        if (null != eventTrigger)
        {
            EventDelegate.Add(eventTrigger.onClick, callBack);
        }
    }

    /// <summary>
    /// SubMenu 커튼을 닫는다.
    /// </summary>
    public void OnCickCloseSubMenu()
    {
        OnOffGroup_SubMenu(false);
    }

    /// <summary>
    /// SubMenu  버튼을 누를때 호출된다.
    /// </summary>
    public void OnOffGroup_SubMenu()
    {
        // The curtain's visibility is the only open/closed state, so this flips it.
        bool bActive = _btnCurtain.activeSelf;
        // 현재 활성화 되어잇으면 닫는다.
        OnOffGroup_SubMenu(!bActive);
    }

    /// <summary>
    /// true opens (animation 2, swing in) and false closes (animation 0, swing out, red dot
    /// refresh).
    /// </summary>
    public void OnOffGroup_SubMenu( bool b)
    {
        _btnCurtain.SetActive( b );
        //닫힘
        if(!b)
        {
            PlaySkeletonAnimation(0);
            DirOFFSubMenu();
        }
        else
        {
            //배경인 쇼위버튼과 플랫폼  애니메이션된거를 바꾼다.(x)
            PlaySkeletonAnimation(2);
            DirOnSubMenu();
        }
    }

    /// <summary>
    /// SubMenu 켜짐시 연출
    /// </summary>
    private void DirOnSubMenu()
    {
        // While open, both panels use sorting orders 1 and 4; closing turns custom sorting off
        // again.
        _UIPanel.useSortingOrder = true;
        _UIPanelChild.useSortingOrder = true;
        _UIPanel.sortingOrder = 1;
        _UIPanelChild.sortingOrder = 4;

        // The group snaps to a 30-degree tilt and eases back to 0 with a slight overshoot over 0.2
        // seconds.
        _GroupDir.transform.localRotation       = Quaternion.Euler(0f, 0f, 30f);
        Vector3 vecRotate                       = Vector3.zero;
        Hashtable ht                            = iTween.Hash(
                                                             "rotation"     ,  vecRotate
                                                            ,"time"         ,  0.2f
                                                            ,"isLocal"      ,  true
                                                            ,"easeType"     ,  iTween.EaseType.easeOutBack
                                                            );

        iTween.RotateTo(_GroupDir,ht);
    }
    /// <summary>
    /// SubMenu 꺼짐시 연출
    /// </summary>
    private void DirOFFSubMenu()
    {
        _UIPanel.useSortingOrder        = false;
        _UIPanelChild.useSortingOrder   = false;

        // Closing rotates the group linearly to 90 degrees over 0.2 seconds, turning it out of
        // view.
        Vector3 vecRotate               = new Vector3(0f,0f,90f);
        Hashtable ht                    = iTween.Hash(
                                                      "rotation"     ,  vecRotate
                                                     ,"time"         ,  0.2f 
                                                     ,"isLocal"      ,  true
                                                     ,"easeType"     ,  iTween.EaseType.linear
                                                     );

        iTween.RotateTo(_GroupDir,ht);
        // The parent badge is recounted each time the menu closes.
        RefreshRedDot();
    }

    public void OnOffInboxRedDot(bool b)
    {
        _sprInboxRedDot.gameObject.SetActive(b);
    }

    public void OnOffQuestRedDot(bool b)
    {
        _sprQuestRedDot.gameObject.SetActive(b);
    }

    /// <summary>
    /// Counts the active child dots, 0 to 2. As a side effect it restarts each active dot's alpha
    /// tween, so every count restarts their blinking.
    /// </summary>
    public int GetTotalRedot()
    {
        int iRetRedDot = 0;

        if (_sprInboxRedDot.gameObject.activeSelf)
        {
            _sprInboxRedDot.ResetToBeginning();   //스프라이트의 알파연출 초기화
            ++iRetRedDot;
        }

        if(_sprQuestRedDot.gameObject.activeSelf)
        {
            _sprQuestRedDot.ResetToBeginning();
            ++iRetRedDot;
        }
        return iRetRedDot;
    }

    #region Button Events
    // 출석 체크
    public void OnClick_btnCheck()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);

        // Newbies get a loading indicator and the newbie bonus data; everyone else gets the daily
        // bonus popup.
        if (_LobbyScene.IS_NEWBIE)
        {
            PopupManager.Instance.AddLoading();
            NewbieBonusPopup.GetAPI_ReGetNewbieBonusData();
        }
        else
        {
            DailyBonusPopup.GetAPI_OpenDailyBonusPopup();
        }
    }
    // 설정
    public void OnClick_btnOption()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.OPTION_POPUP, PopupManager.Popup_ActionType.ScaleAction);
    }
    // Social
    public void OnClick_btnSocial()
    {
        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.SOCIAL_POPUP, PopupManager.Popup_ActionType.ScaleAction);
    }
    // Inbox
    public void OnClick_btnInbox()
    {
        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.INBOX_POPUP, PopupManager.Popup_ActionType.ScaleAction);
    }
    public void OnClick_btnDailyQuest()  //데일리 퀘스트 버튼  
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.QUEST_POPUP, PopupManager.Popup_ActionType.ScaleAction);
    }
    public void OnClick_btnTicketList()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.TOURNAMENT_TICKETLIST, PopupManager.Popup_ActionType.ScaleAction);
    }

    public void OnClick_btn_SubMenu() //SubMenu 연결
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        OnOffGroup_SubMenu();
    }
    #endregion

    /// <summary>
    /// 레드닷 정보를 갱신한다.
    /// </summary>
    public void RefreshRedDot()
    {
        // The badge shows only when at least one child dot is on, but the count label is set even
        // at 0.
        int iRedCount                 = GetTotalRedot();
        _sprParentRedDot.gameObject.SetActive(iRedCount>0);            //이미지 자체는 체크
        _lblCount.text                = iRedCount.ToString();    
    }

    //0 =close, 1 = main, 2 = play
    //쇼위버튼과 플랫폼 애니메이션 바꾸기
    private void PlaySkeletonAnimation(int index)
    {
        // index must be 0, 1 or 2 (close, main, play); any other value throws an index error.
        string[] skeletonNames        = { "btn_close", "btn_main","btn_play" };
        // The play animation (index 2) sets the button's mesh sorting order to 3; close and main
        // set it to 0.
        int sortingOrder              = index == 2 ? 1 + index : 0;
        _image_menubtn.GetComponent<MeshRenderer>().sortingOrder = sortingOrder;
        if (null != _image_menubtn)
        {
            string name               = skeletonNames[index];
            // The chosen animation plays at double speed.
            _image_menubtn.timeScale  = 2;
            _image_menubtn.AnimationName = name;
        }
    }
    /// <summary>
    /// The quest dot turns on if any quest has Success status. Otherwise it turns on when the daily
    /// group has no in-progress quest and its reward is unclaimed, or the monthly group does.
    /// Example: daily reward unclaimed, one daily quest in progress, no monthly quest in progress
    /// and monthly reward unclaimed gives a dot. An empty quest array never clears either flag, so
    /// it also gives a dot.
    /// </summary>
    public void DailyQuestUIRefresh(Quest.E_Event __event, System.Object __object)
    {
        IQuestListInfo questList = DataHelper.Instance().Find<IQuestListInfo>();
        if (questList == null)
            return;

        bool bCanDisplayDailyNew        = true;
        bool bCanDisplayMonthlyNew      = true;
        bool bIsQuestNew                = false;
        for (int i = 0; i < questList.rQuest.Length; ++i)
        {
            // One successful quest is enough, so the loop stops here and the daily and monthly
            // checks no longer matter.
            if (questList.rQuest[i].bStatus == (byte)Quest.E_Status.Success)
            {
                bIsQuestNew = true;
                break;
            }

            if (bCanDisplayDailyNew)
            {
                // Once a group's reward is claimed, that group can no longer light the dot,
                // whatever its quests' states.
                if (questList.bClearDailyQuestRewardYN == (byte)Quest.E_IsGetReward.Rewarded)
                {
                    bCanDisplayDailyNew = false;
                }
                else if (ClassSingleton<ObserverDailyQuest>.Instance.GetQuesType(questList.rQuest[i].wQuestNo) == Quest.E_Quest_Type.Daily && IsProgressQuest(questList.rQuest[i].bStatus))
                {
                    bCanDisplayDailyNew = false;
                }
            }

            if (bCanDisplayMonthlyNew)
            {
                if (questList.bClearMonthlyQuestRewardYN == (byte)Quest.E_IsGetReward.Rewarded)
                {
                    bCanDisplayMonthlyNew = false;
                }
                else if (ClassSingleton<ObserverDailyQuest>.Instance.GetQuesType(questList.rQuest[i].wQuestNo) == Quest.E_Quest_Type.Monthy && IsProgressQuest(questList.rQuest[i].bStatus))
                {
                    bCanDisplayMonthlyNew = false;
                }
            }
        }

        if (bCanDisplayDailyNew || bCanDisplayMonthlyNew) // 프로그레스 퀘스트가 없으면
        {
            bIsQuestNew = true;
        }

        Debug.Log("SubMenu::DailyQuestUIRefresh isQuestAlert:" + bIsQuestNew.ToString());
        OnOffQuestRedDot(bIsQuestNew);
    }

    private bool IsProgressQuest(byte __bStatus)
    {
        return __bStatus == (byte)Quest.E_Status.Progress;
    }

    private void OnEnable()
    {
        // Subscribes only while enabled; OnDisable detaches the same method, so refreshes stop
        // while the menu is inactive.
        ClassSingleton<ObserverDailyQuest>.Instance.Attach(DailyQuestUIRefresh);
    }

    private void OnDisable()
    {
        ClassSingleton<ObserverDailyQuest>.Instance.Detach(DailyQuestUIRefresh);
    }
}
