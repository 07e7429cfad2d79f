/*
 * Runs a quick-start popup where the player picks a game kind (Hold'em, Omaha or Sit and Go) and a
 * stake on a six-position slider, then joins a table, registers for a Sit and Go, or opens the
 * shop when funds fall short. The choices live in PlayerPrefs under "GameQuickStart_*" keys, and
 * most methods read their inputs from there rather than from fields. A game-kind change saves the
 * kind number (1, 3 or 16), rebuilds dic_BuyIn, and then moves the slider. A slider change writes
 * the chosen option's number and money to prefs, refreshes the labels and the buy-in list, and
 * rebinds the OK button.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameQuickStart : PopupBase, IPopupOption_NonCurtain {

    public UIPopupList GameKindPopupList;
    public UIPopupList BuyInPopupList;

    public GameObject goGameKindSpreadFlag;
    public GameObject goBuyInSpreadFlag;

    public UILabel lblGameKind;
    public UILabel lblBuyIn;
    public UILabel lblGameKindTagContents;
    public UILabel lblBuyInTitle;
    public UILabel lblBuyInContents;

    public UIButton btnOk;
    public UILabel lblOk;
    public UISlider sliderUI;

    public BoxCollider sprCollider;

    /// <summary>
    /// Maps option number to seed money (Hold'em and Omaha) or register money (Sit and Go);
    /// setPlayerPrefs picks entries by position through ToList(), so a slider index depends on the
    /// order the entries were added.
    /// </summary>
    Dictionary<int, long> dic_BuyIn = new Dictionary<int, long>();
    /// <summary>
    /// Sit and Go options from SitAndGoList; once initBuyInDictionarySITGO sorts it, index i lines
    /// up with position i in dic_BuyIn and with QuarevanListIsUseTicket[i].
    /// </summary>
    private List<MS_QuarevanOption> QuarevanList = new List<MS_QuarevanOption>();    
    /// <summary>
    /// Parallel to QuarevanList by index; true when the player holds a ticket whose register money
    /// matches that Sit and Go option.
    /// </summary>
    private List<bool> QuarevanListIsUseTicket = new List<bool>();

    /// <summary>
    /// Display string of the last seen game kind; isChangeGameKind compares against it to detect a
    /// switch.
    /// </summary>
    private string sPreGameKind;
    /// <summary>
    /// Slider step from 0 to 5 last written by setPlayerPrefs; ClosePopup saves it so the next
    /// opening can restore the stake.
    /// </summary>
    private int nSliderIndex = 0;
    /// <summary>
    /// Set by isChangeGameKind and cleared by onChangeSliderUI after it forces the slider back to
    /// step 0.
    /// </summary>
    private bool bIsChangeGameKind = false;
    /// <summary>
    /// Raised by setlblBuyIn so that setBuyInPopupList resets the buy-in selection to the cash
    /// entry.
    /// </summary>
    private bool bIsChangeSlider = false;

    #region Start/Update
    void Start() {
        // Loads the Sit and Go options first, so a later Sit and Go selection has them when
        // building its dictionary.
        initQuarevanList();

        GetComponent<UIPanel>().depth = 329;

        // Item strings map to kind numbers 1, 3 and 16 through getPopupListType and
        // getPopupListString.
        GameKindPopupList.items.Add(StringPack.GetString("STRING_HOLDEM_U"));
        GameKindPopupList.items.Add(StringPack.GetString("STRING_OMAHA_U"));
        GameKindPopupList.items.Add(StringPack.GetString("STRING_SITANDGO_U"));

        EventDelegate.Add(GameKindPopupList.onChange, onChangeGameKindPopupList);
        EventDelegate.Add(GameKindPopupList.onOpen, openGameKindPopupList);
        EventDelegate.Add(GameKindPopupList.onClose, closeGameKindPopupList);

        // If no kind has been saved yet, GetInt returns 0 and getPopupListString falls back to the
        // Hold'em string.
        sPreGameKind = getPopupListString(PlayerPrefs.GetInt("GameQuickStart_bSINo"));

        EventDelegate.Add(sliderUI.onChange, onChangeSliderUI);
        // A buy-in choice re-checks the OK button, because the ticket entry lets a Sit and Go
        // start without enough money.
        EventDelegate.Add(BuyInPopupList.onChange, setlblOk);
        EventDelegate.Add(BuyInPopupList.onOpen, openBuyInPopupList);
        EventDelegate.Add(BuyInPopupList.onClose, closeBuyInPopupList);

        lblGameKindTagContents.text = GameManager.Instance.ToStringMoney_FullExp(GlobalData.lAccountMoney + GlobalData.lPlayMoney, Define.eMoneyType.MONEY_DEFAULT, false);

        // Binds the OK button for the stored stake before the player touches anything.
        setlblOk();

        TrackingManager.Instance.InAppEvent("quick_setting");
    }

    void Update() {

    }
    #endregion Start/Update

    #region GameKindPopupList Event
    /// <summary>
    /// An empty value means nothing is selected yet, so the saved kind is restored, or Hold'em on
    /// first use. After the kind is saved, the dictionary is rebuilt. A changed kind sends the
    /// slider to step 0 through onChangeSliderUI; an unchanged kind restores the saved slider step.
    /// </summary>
    void onChangeGameKindPopupList() {
        if (PlayerPrefs.HasKey("GameQuickStart_bSINo")) {
            if (GameKindPopupList.value == "") {
                GameKindPopupList.value = getPopupListString(PlayerPrefs.GetInt("GameQuickStart_bSINo"));
                lblGameKind.SetCurrentSelection();
            }
            // getPopupListType returns 0 for an unknown string; initBuyInDictionary then only logs
            // an error and leaves dic_BuyIn as it was.
            PlayerPrefs.SetInt("GameQuickStart_bSINo", getPopupListType(GameKindPopupList.value));

            Debug.Log("[Robin] GameQuickStart_bSINo1! : " + getPopupListString(PlayerPrefs.GetInt("GameQuickStart_bSINo")));
        } else {
            if (GameKindPopupList.value == "") {
                GameKindPopupList.value = getPopupListString(1);
                lblGameKind.SetCurrentSelection();
            } else {
                Debug.LogError("[Robin] Check If.");
            }
            PlayerPrefs.SetInt("GameQuickStart_bSINo", 1);
        }

        initBuyInDictionary();

        isChangeGameKind();
        if (bIsChangeGameKind) {
            onChangeSliderUI();
        } else {
            // On first use, the current step (0 when freshly opened) is stored, so the restore
            // below has a value.
            if (!PlayerPrefs.HasKey("GameQuickStart_nBuyInPopupListIndex")) {
                PlayerPrefs.SetInt("GameQuickStart_nBuyInPopupListIndex", nSliderIndex);
            }
            // For example, saved step 3 sets the slider to 0.6.
            sliderUI.value = stepToValue(PlayerPrefs.GetInt("GameQuickStart_nBuyInPopupListIndex"));
        }
    }

    /// <summary>
    /// Attached to BuyInPopupList.onChange only while the list is enabled (Sit and Go). After a
    /// slider move it selects the cash entry, then stores 1 for the cash entry (index 0) and 3 for
    /// any other index, including -1 when the value is not in the list; joinRecommendTable sends
    /// that byte.
    /// </summary>
    void setBuyInPopupList() {
        if (bIsChangeSlider) {
            // The cash entry is the register money times 1.1, truncated: 10000 gives 11000.
            BuyInPopupList.value = GameManager.Instance.ToStringMoney((long)(PlayerPrefs.GetInt("GameQuickStart_nSnGmoney") * 1.1), Define.eMoneyType.MONEY_DEFAULT,true,false,true);
            lblBuyIn.SetCurrentSelection();
            bIsChangeSlider = false;
        }
        if (BuyInPopupList.items.IndexOf(BuyInPopupList.value) == 0) {
            PlayerPrefs.SetInt("GameQuickStart_bUseTicketBuyinYn", 1);
        } else {
            PlayerPrefs.SetInt("GameQuickStart_bUseTicketBuyinYn", 3);
        }
    }
    #endregion GameKindPopupList Event

    #region SliderUI Event
    /// <summary>
    /// setPlayerPrefs must run before the three refresh calls, because they read the prefs it
    /// writes.
    /// </summary>
    public void onChangeSliderUI() {
        Debug.Log("[Robin] SliderValue : " + sliderUI.value + ", " + valueToIndex(sliderUI.value));
        if (bIsChangeGameKind) {
            // After a kind switch the slider goes to step 0, the first entry added to dic_BuyIn.
            sliderUI.value = 0;
            bIsChangeGameKind = false;
        }
        setPlayerPrefs(sliderUI.value);
        setlblBuyIn();
        setlblBuyInTitleContents();
        setlblOk();
    }
    #endregion SliderUI Event

    #region BuyInPopupList Event
    void openBuyInPopupList() {
        // Flips the arrow and enables sprCollider while the list is open; closeBuyInPopupList
        // reverses both.
        goBuyInSpreadFlag.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
        sprCollider.enabled = true;
    }

    void closeBuyInPopupList() {
        goBuyInSpreadFlag.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        sprCollider.enabled = false;
    }
    #endregion BuyInPopupList Event

    /// <summary>
    /// Chooses the dictionary builder from the stored kind number; any other value logs an error
    /// and leaves dic_BuyIn untouched.
    /// </summary>
    public void initBuyInDictionary() {
        if (PlayerPrefs.GetInt("GameQuickStart_bSINo") == 1) {
            initBuyInDictionaryHO();
        } else if (PlayerPrefs.GetInt("GameQuickStart_bSINo") == 3) {
            initBuyInDictionaryOH();
        } else if (PlayerPrefs.GetInt("GameQuickStart_bSINo") == 16) {
            initBuyInDictionarySITGO();
        } else {
            Debug.LogError("[Robin] Wrong initBuyInDictionary()");
        }
    }

    //HOLDEM_OPTION
    public void initBuyInDictionaryHO() {
        // Hold'em has no ticket entry, so the buy-in list is disabled. Options are fetched by kind
        // number and added from the last sorted element to the first. Option numbers must be
        // unique, because Dictionary.Add throws on a repeated key; a null list leaves dic_BuyIn
        // empty.
        dic_BuyIn.Clear();
        onOffBuyInPopupList(false);
       
        List<TableOption> list = DataHelper.Instance().Find<TableOptions>().GetList((byte)PlayerPrefs.GetInt("GameQuickStart_bSINo"));
        if (list != null) {
            list.Sort(AssignManager.Instance.Sort_OptionSeed_Descending);
            for (int i = list.Count - 1; i >= 0; i--) {
                dic_BuyIn.Add(list[i].wTableOptionNo, list[i].n64SeedMoney);
            }
        }
    }
    //OMAHA
    public void initBuyInDictionaryOH() {
        dic_BuyIn.Clear();
        onOffBuyInPopupList(false);
        // Same steps as the Hold'em builder, looked up with kind number 3.
        List<TableOption> list = DataHelper.Instance().Find<TableOptions>().GetList((byte)PlayerPrefs.GetInt("GameQuickStart_bSINo"));
        if (list != null) {
            list.Sort(AssignManager.Instance.Sort_OptionSeed_Descending);
            for (int i = list.Count - 1; i >= 0; i--) {
                dic_BuyIn.Add(list[i].wTableOptionNo, list[i].n64SeedMoney);
            }
        }
    }
    //QUAREVAN
    public void initBuyInDictionarySITGO() {
        // Enables the buy-in list and fills dic_BuyIn and the ticket flags in one pass, keeping
        // both index-aligned with the sorted QuarevanList.
        dic_BuyIn.Clear();
        QuarevanListIsUseTicket.Clear();
        onOffBuyInPopupList(true);
        QuarevanList.Sort(AssignManager.Instance.Sort_QuarevanMoney_Ascending);
        for (int i = 0; i < QuarevanList.Count; i++) {
            dic_BuyIn.Add(QuarevanList[i].wQuarevanOptionNo, QuarevanList[i].n64RegisterMoney);

            QuarevanListIsUseTicket.Add(false);

            Debug.Log("QuarevanList LMSC_QuarevanOptionListRes i:" + i
                                            + " wQuarevanOptionNo:" + QuarevanList[i].wQuarevanOptionNo
                                            + " n64RegisterMoney:" + QuarevanList[i].n64RegisterMoney
                                            + " n64RegisterFee:" + QuarevanList[i].n64RegisterFee
                                            + " bMaxSeat:" + QuarevanList[i].bMaxSeat
                                            + " bUserCnt:" + QuarevanList[i].bUserCnt
                                            + " bTicketBuyinYn:" + QuarevanList[i].bTicketBuyinYn);
        }
        // Each held ticket flags every option with equal register money: a 5000 ticket against
        // options 1000 and 5000 gives flags false, true.
        LobbyManager.Instance._listTicket.ForEach((item) => {
            for (int i = 0; i < QuarevanList.Count; i++) {
                if (item.n64RegisterMoney == QuarevanList[i].n64RegisterMoney) {
                    QuarevanListIsUseTicket[i] = true;
                }
            }
        });
    }

    /// <summary>
    /// Slider value to index: 0.6 gives 3 and 1.0 gives 5, so dic_BuyIn needs at least index+1
    /// entries.
    /// </summary>
    void setPlayerPrefs(float _value) {
        int index = valueToIndex(_value);
        nSliderIndex = index;
        if (PlayerPrefs.GetInt("GameQuickStart_bSINo") == 16) {
            PlayerPrefs.SetInt("GameQuickStart_wOptionNo", dic_BuyIn.ToList()[index].Key);
            // Register money is cast from long to int for storage.
            PlayerPrefs.SetInt("GameQuickStart_nSnGmoney", (int)dic_BuyIn.ToList()[index].Value);

            // Valid because QuarevanList is index-aligned with dic_BuyIn.
            PlayerPrefs.SetInt("GameQuickStart_bMaxSeat", QuarevanList[index].bMaxSeat);
            PlayerPrefs.SetInt("GameQuickStart_bTicketBuyinYn", (QuarevanListIsUseTicket[index]) ? 1 : 0);
        } else {
            PlayerPrefs.SetInt("GameQuickStart_wOptionNo", dic_BuyIn.ToList()[index].Key);
            PlayerPrefs.SetInt("GameQuickStart_nSeedMoney", (int)dic_BuyIn.ToList()[index].Value);

            // The Sit and Go keys are deleted so a later read of them for another kind does not
            // see stale values.
            PlayerPrefs.DeleteKey("GameQuickStart_nSnGmoney");
            PlayerPrefs.DeleteKey("GameQuickStart_bMaxSeat");
            PlayerPrefs.DeleteKey("GameQuickStart_bTicketBuyinYn");
        }
    }
    void openGameKindPopupList() {
        goGameKindSpreadFlag.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
        sprCollider.enabled = true;
    }

    void closeGameKindPopupList() {
        goGameKindSpreadFlag.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        sprCollider.enabled = false;
    }

    /// <summary>
    /// Compares display strings; on a change it records the new kind, so the next call reports no
    /// change.
    /// </summary>
    void isChangeGameKind() {
        if (sPreGameKind == getPopupListString(PlayerPrefs.GetInt("GameQuickStart_bSINo"))) {
            bIsChangeGameKind = false;
        } else {
            bIsChangeGameKind = true;
            sPreGameKind = getPopupListString(PlayerPrefs.GetInt("GameQuickStart_bSINo"));
        }
    }

    void setlblBuyInTitleContents() {
        if (PlayerPrefs.GetInt("GameQuickStart_bSINo") == 1) {
            lblBuyInTitle.text = StringPack.GetString("STRING_STAKE_U");
            // Shows seed and double seed as the stakes: seed 100 gives 100/200, formatted by
            // ToStringMoney.
            lblBuyInContents.text = string.Format("{0}/{1}", GameManager.Instance.ToStringMoney(PlayerPrefs.GetInt("GameQuickStart_nSeedMoney"), Define.eMoneyType.MONEY_DEFAULT, true, false, true),
                                                 GameManager.Instance.ToStringMoney(PlayerPrefs.GetInt("GameQuickStart_nSeedMoney") * 2, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
        } else if (PlayerPrefs.GetInt("GameQuickStart_bSINo") == 3) {
            lblBuyInTitle.text = StringPack.GetString("STRING_STAKE_U");
            lblBuyInContents.text = string.Format("{0}/{1}", GameManager.Instance.ToStringMoney(PlayerPrefs.GetInt("GameQuickStart_nSeedMoney"), Define.eMoneyType.MONEY_DEFAULT, true, false, true),
                                                 GameManager.Instance.ToStringMoney(PlayerPrefs.GetInt("GameQuickStart_nSeedMoney") * 2, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
        } else if (PlayerPrefs.GetInt("GameQuickStart_bSINo") == 16) {
            lblBuyInTitle.text = StringPack.GetString("STRING_LOBBY_QUICKSTART_TOTALPRIZE_PLAYERS");
            // Total prize is register money times seats: 1000 and 6 seats give 6000 (6).
            lblBuyInContents.text = string.Format("{0} ({1})", GameManager.Instance.ToStringMoney(PlayerPrefs.GetInt("GameQuickStart_nSnGmoney") * PlayerPrefs.GetInt("GameQuickStart_bMaxSeat"), Define.eMoneyType.MONEY_DEFAULT, true, false, true),
                                                   PlayerPrefs.GetInt("GameQuickStart_bMaxSeat"));
        } else {
            // Unknown kind: only the contents become "?"; the title keeps its previous text.
            lblBuyInContents.text = "?";
        }
    }

    /// <summary>
    /// Rebuilds the buy-in list before the label is set, so the Sit and Go cash entry reflects the
    /// newly saved register money.
    /// </summary>
    void setlblBuyIn() {
        initBuyInPopupList();
        if (PlayerPrefs.GetInt("GameQuickStart_bSINo") == 16) {
            bIsChangeSlider = true;
            if (bIsChangeSlider) {
                setBuyInPopupList();
            }
            if (lblBuyIn.text != GameManager.Instance.ToStringMoney((long)(PlayerPrefs.GetInt("GameQuickStart_nSnGmoney") * 1.1), Define.eMoneyType.MONEY_DEFAULT, true, false, true)) {
                lblBuyIn.text = GameManager.Instance.ToStringMoney((long)(PlayerPrefs.GetInt("GameQuickStart_nSnGmoney") * 1.1), Define.eMoneyType.MONEY_DEFAULT, true, false, true);
            }
        } else {
            // Required buy-in is 40 times the big stake: seed 100 needs 100*2*40 = 8000.
            lblBuyIn.text = GameManager.Instance.ToStringMoney(PlayerPrefs.GetInt("GameQuickStart_nSeedMoney") * 2 * 40, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
        }
    }

    /// <summary>
    /// Both handlers are removed and added on every slider or buy-in change, so each branch removes
    /// the other handler first and the button keeps one action.
    /// </summary>
    public void setlblOk() {
        long playMoney = GlobalData.lAccountMoney + GlobalData.lPlayMoney;
        Debug.Log("[Robin] 어카운트머니 : " + GlobalData.lAccountMoney + " , 플레이머니 : " + GlobalData.lPlayMoney);

        long lobbyMoney;
        if (PlayerPrefs.GetInt("GameQuickStart_bSINo") == 16) {
            lobbyMoney = (long)(PlayerPrefs.GetInt("GameQuickStart_nSnGmoney") * 1.1);
        } else {
            lobbyMoney = PlayerPrefs.GetInt("GameQuickStart_nSeedMoney") * 2 * 40;
        }

        // Enough money starts the game. So does a Sit and Go with the ticket entry (index 1)
        // selected. For example, seed 50 needs 4000, and 3000 in hand gives the shop label.
        if (playMoney >= lobbyMoney || (PlayerPrefs.GetInt("GameQuickStart_bSINo") == 16 && BuyInPopupList.items.IndexOf(BuyInPopupList.value) == 1)) {
            lblOk.text = "[FFFFFFFF]" + StringPack.GetString("STRING_QUICKSTART_START") + "[-]";
            if (btnOk.onClick != null) {
                EventDelegate.Remove(btnOk.onClick, openShopPopup);
            }
            EventDelegate.Add(btnOk.onClick, joinRecommendTable);
        } else {
            lblOk.text = "[FED269FF]" + StringPack.GetString("STRING_POPUP_TOURNAMENT_ADDON_GETCHIP_BUTTON") + "[-]";
            if (btnOk.onClick != null) {
                EventDelegate.Remove(btnOk.onClick, joinRecommendTable);
            }
            EventDelegate.Add(btnOk.onClick, openShopPopup);
        }
        lblGameKindTagContents.text = GameManager.Instance.ToStringMoney_FullExp(GlobalData.lAccountMoney + GlobalData.lPlayMoney, Define.eMoneyType.MONEY_DEFAULT, false);
    }

    /// <summary>
    /// For a Sit and Go whose option matches the in-play tournament's option, this asks for
    /// reconnect info. Otherwise it records rebuy money and the table option and sends a
    /// registration. Either path shows a loading popup; the other kinds join a recommended table by
    /// option number.
    /// </summary>
    void joinRecommendTable() {
        if (PlayerPrefs.GetInt("GameQuickStart_bSINo") == 16) {//SITGO
            if ((ushort)PlayerPrefs.GetInt("GameQuickStart_wOptionNo") == DataHelper.Instance().Find<SitAndGoList>().wInplayQuarevanOptionNo) {
                SendPacketManager.Send_LMCS_QuarevanInplayConnectInfoReq(DataHelper.Instance().Find<SitAndGoList>().nInplayQuarevanTournamentNo);

                PopupManager.Instance.AddLoading();
            } else {
                Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
                GameManager.Instance.lTournamentRebuyMoney = (long)(PlayerPrefs.GetInt("GameQuickStart_nSnGmoney") * 1.1);
				LobbyManager.Instance._wGameTableOptionNo = (ushort)PlayerPrefs.GetInt("GameQuickStart_wOptionNo");                

                ushort wQuarevanTournamentOptionNoVALUE = (ushort)PlayerPrefs.GetInt("GameQuickStart_wOptionNo");
                // 1 means cash and 3 means ticket, as written by setBuyInPopupList; cash is the
                // default when the key was never set.
                int bUseTicketBuyinYnVALUE = (PlayerPrefs.HasKey("GameQuickStart_bUseTicketBuyinYn")) ? (byte)PlayerPrefs.GetInt("GameQuickStart_bUseTicketBuyinYn") : 1;
                SendPacketManager.Send_LMCS_QuarevanRegistrationReq(wQuarevanTournamentOptionNoVALUE, (byte)bUseTicketBuyinYnVALUE);

                PopupManager.Instance.AddLoading();
            }
        } else {
            LobbyManager.Instance.OnJoinRecommendTable(PlayerPrefs.GetInt("GameQuickStart_wOptionNo"), false);
        }
        TrackingManager.Instance.InAppEvent("quick_join");
    }

    /// <summary>
    /// Reached when setlblOk finds too little money; opens the normal shop.
    /// </summary>
    void openShopPopup() {
        PopupManager.Instance.CreatePopup<ShopPopup>(PopupManager.Popup_Type.SHOP_POPUP, PopupManager.Popup_ActionType.ScaleAction).NormalShop();
    }

    #region sliderUI
    /// <summary>
    /// Step to slider value: step 4 gives 0.8.
    /// </summary>
    void setSlider(int index) {
        sliderUI.value = stepToValue(index);
    }

    /// <summary>
    /// Each press adds one 0.2 step; at 1.0 or above the value is clamped to 1.0.
    /// </summary>
    public void onClickPlus() {
        if (sliderUI.value >= 1.0f) {
            sliderUI.value = 1.0f;
        } else {
            sliderUI.value += 0.2f;
        }
    }

    /// <summary>
    /// Each press removes one step; at 0 or below the value stays at 0.
    /// </summary>
    public void onClickMinus() {
        if (sliderUI.value <= 0) {
            sliderUI.value = 0;
        } else {
            sliderUI.value -= 0.2f;
        }
    }

    float stepToValue(float nStep) {
        return nStep * 0.2f;
    }

    /// <summary>
    /// Truncates toward zero, so any value from 0.4 up to below 0.6 gives index 2.
    /// </summary>
    int valueToIndex(float fValue) {
        return (int)(fValue * 5.0f);
    }
    #endregion sliderUI

    #region Util
    /// <summary>
    /// Any number other than 1, 3 or 16, including 0 from a missing pref, falls back to Hold'em.
    /// </summary>
    string getPopupListString(int bSINo) {
        if (bSINo == 1) {
            return StringPack.GetString("STRING_HOLDEM_U");
        } else if (bSINo == 3) {
            return StringPack.GetString("STRING_OMAHA_U");
        } else if (bSINo == 16) {
            return StringPack.GetString("STRING_SITANDGO_U");
        } else {
            Debug.Log("[Robin] First Click GameQuickStart");
            return StringPack.GetString("STRING_HOLDEM_U");
        }
    }

    /// <summary>
    /// Inverse of getPopupListString; an unrecognised string returns 0.
    /// </summary>
    int getPopupListType(string str) {
        if (str == StringPack.GetString("STRING_HOLDEM_U")) {
            return 1;
        } else if (str == StringPack.GetString("STRING_OMAHA_U")) {
            return 3;
        } else if (str == StringPack.GetString("STRING_SITANDGO_U")) {
            return 16;
        } else {
            Debug.LogError("[Robin] Wrong str : " + str);
            return 0;
        }
    }

    void initQuarevanList() {
        if (QuarevanList != null) {
            // Replaces the field with the list returned by SitAndGoList.
            QuarevanList = DataHelper.Instance().Find<SitAndGoList>().GetList();
        }
    }

    //true = SITGO, false != SITGO
    void onOffBuyInPopupList(bool _state) {
        // The spread arrow shows only while the list can be opened.
        BuyInPopupList.enabled = _state;
        goBuyInSpreadFlag.SetActive(_state);
    }

    /// <summary>
    /// While the list is enabled, attaches setBuyInPopupList and rebuilds the items: the cash
    /// entry, then the ticket entry when the option's ticket flag is 1. The ticket entry's index 1
    /// is what setlblOk and setBuyInPopupList test. While the list is disabled, the handler is
    /// detached.
    /// </summary>
    void initBuyInPopupList() {
        if (BuyInPopupList.enabled) {
            EventDelegate.Add(BuyInPopupList.onChange, setBuyInPopupList);
            BuyInPopupList.Clear();
            BuyInPopupList.items.Add(GameManager.Instance.ToStringMoney((long)(PlayerPrefs.GetInt("GameQuickStart_nSnGmoney") * 1.1), Define.eMoneyType.MONEY_DEFAULT, true, false, true));
            if (PlayerPrefs.GetInt("GameQuickStart_bTicketBuyinYn") == 1) {
                BuyInPopupList.items.Add(StringPack.GetString("STRING_TICKET_U"));
            }
        } else {
            EventDelegate.Remove(BuyInPopupList.onChange, setBuyInPopupList);
        }
    }
    #endregion Util    

    public override void ClosePopup() {
        FindObjectOfType<LobbyScene>().GetController<BottomController>().InitGameQuickStartName();
        // Saves the slider step that onChangeGameKindPopupList restores on the next opening.
        PlayerPrefs.SetInt("GameQuickStart_nBuyInPopupListIndex", nSliderIndex);

        base.ClosePopup();
    }
}
