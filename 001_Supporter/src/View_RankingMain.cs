/*
 * Runs the ranking popup's main view, which switches between the my league, shop and rules tabs.
 * init registers the handlers on enable, and they are removed on disable. initWith_MyLeague and
 * initWith_Rules store the ranking info, fill the header panel and turn on a tab toggle.
 * onChange_Menu then shows the matching subviews and loads that tab's data from the stored info.
 */
using UnityEngine;

public class View_RankingMain : MonoBehaviour 
{
    public RankingPopup _base_RankingPopup;

    [Header("Buttons")]
    public UIToggle toggle_menu_myLeague;
    public UIToggle toggle_menu_Shop;
    public UIToggle toggle_menu_Rules;
    public UIButton btn_Close;
    [Header("Controllable Containers")]
    public SubView_LeagueRules subview_LeagueRules;
    public UIWidget con_Menus;
    public SubView_RankingMainInfo subview_MainInfo;
    public SubView_MyLeagueRanking subview_MyLeague;
    public Subview_RankingShop subview_Shop;

    [Header("MainInfo")]
    private SubView_RankingMainInfo subView_RankingMainInfo;

    /// <summary>
    /// Info from the last initWith call; the my league and shop tabs load data only when it is set,
    /// and the rules tab receives it as is.
    /// </summary>
    private LMSC_LeagueRankingInfoRes _curInfo;
	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        init();
    }
    void OnDisable()
    {
        EventDelegate.Remove(toggle_menu_myLeague.onChange, onChange_Menu);
        EventDelegate.Remove(toggle_menu_Shop.onChange, onChange_Menu);
        EventDelegate.Remove(toggle_menu_Rules.onChange, onChange_Menu);
        EventDelegate.Remove(btn_Close.onClick, OnClick_Close);
    }
    private bool isInit = true;
    private void init()
    {
        EventDelegate.Add(toggle_menu_myLeague.onChange, onChange_Menu);
        EventDelegate.Add(toggle_menu_Shop.onChange, onChange_Menu);
        EventDelegate.Add(toggle_menu_Rules.onChange, onChange_Menu);
        EventDelegate.Add(btn_Close.onClick, OnClick_Close);
        // Close is wired both to the button's click and to a press trigger added to the same
        // object.
        UIEventTrigger trigger = (UIEventTrigger)btn_Close.gameObject.AddComponent<UIEventTrigger>();
        if (null != trigger)
        {
            EventDelegate.Add(trigger.onPress, OnClick_Close);
        }
    }
    public void onChange_Menu()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);
        // UIToggle.current is the toggle that fired; a toggle switching off matches no branch, so
        // only the newly selected tab changes visibility.
        if (UIToggle.current.name.Contains("myLeague") && UIToggle.current.value)
        {
            if (_curInfo != null)
            {
                subview_MyLeague.Start_RankPlacement();
            }
            subview_LeagueRules.gameObject.SetActive(false);
            con_Menus.gameObject.SetActive(true);
            subview_MainInfo.gameObject.SetActive(true);
            subview_MyLeague.gameObject.SetActive(true);
            subview_Shop.gameObject.SetActive(false);
        }
        else if(UIToggle.current.name.Contains("Shop") && UIToggle.current.value)
        {
            if (_curInfo != null)
            {
                subview_Shop.SetProductInfo(_curInfo.bRankGrade);
            }
            subview_LeagueRules.gameObject.SetActive(false);
            con_Menus.gameObject.SetActive(true);
            subview_MainInfo.gameObject.SetActive(true);
            subview_MyLeague.gameObject.SetActive(false);
            subview_Shop.gameObject.SetActive(true);
        }
        else if (UIToggle.current.name.Contains("Rules") && UIToggle.current.value)
        {
            // The rules tab hides the menus and the header panel and shows the rules view alone.
            subview_LeagueRules.gameObject.SetActive(true);
            con_Menus.gameObject.SetActive(false);
            subview_MainInfo.gameObject.SetActive(false);
            subview_MyLeague.gameObject.SetActive(false);
            subview_Shop.gameObject.SetActive(false);
            subview_LeagueRules.StartRule(_curInfo);
        }
    }
    public void OnClick_Close()
    {
        _base_RankingPopup.ClosePopup();
    }

    
    public void initWith_Rules(LMSC_LeagueRankingInfoRes __info)
    {
        init();
        // The info is stored before the toggle is set, so the tab handler that the toggle may fire
        // already finds it.
        _curInfo = __info;
        // A null info returns before any toggle changes, leaving the current tab as it was.
        if (_curInfo == null)
            return;
        toggle_menu_Rules.enabled = true;
        toggle_menu_Rules.value = true;
        subview_MainInfo.SetInfo((LMSC_LeagueRankingInfoRes)_curInfo);
    }
    public void initWith_MyLeague(LMSC_LeagueRankingInfoRes _info)
    {
        init();
        _curInfo = _info;
        if (_curInfo == null)
            return;
        toggle_menu_myLeague.enabled = true;
        toggle_menu_myLeague.value = true;
        subview_MainInfo.SetInfo((LMSC_LeagueRankingInfoRes)_curInfo);
    }
}
