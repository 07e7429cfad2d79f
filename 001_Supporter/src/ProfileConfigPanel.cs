/*
 * Runs the profile settings panel, where the player picks an avatar, edits a short "today" message
 * and chooses a card-back deck. init_ProfileConfig shows the current avatar and sends three
 * independent web requests: avatar inventory, card deck list and Facebook avatar. Each reply comes
 * back in a handler that parses JSON, treats ReturnCode 0 as success and then updates the widgets.
 * The inventory reply and the Facebook avatar reply can arrive in either order, and
 * _strPendingFacebookUrl carries the Facebook URL until the grid slot for it exists. Selecting an
 * empty Facebook slot runs Facebook login, stores the Facebook ID on the server, fetches the
 * avatar again and selects it automatically. The message edit is applied locally first and rolled
 * back if the server rejects it, while the config window slides and fades in and out with iTween.
 */
using Facebook.Unity;
using SimpleJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All serialized widget references must be assigned in the inspector, because every method uses
/// them without null checks.
/// </summary>
public class ProfileConfigPanel : MonoBehaviour
{
    [SerializeField]
    UIWidget con_ConfigPanel;
    [SerializeField]
    UIWidget con_ConfigWindow;
    //-----------------------------
    [Header("Change Avatar")]
    [SerializeField]
    UITexture _tex_Profile;
    [SerializeField]
    private item_Avatar _ref_item_Avatar;
    [SerializeField]
    private UIScrollView _scr_AvatarList;
    [SerializeField]
    private UIGrid _grid_AvatarList;
    public UIButton btnFunc;
    public UILabel[] lblButtonState;

    //-----------------------
    private List<CAvatarInvenItem> _listAvatar = new List<CAvatarInvenItem>();
    /// <summary>
    /// Holds every slot widget created for the grid, with the Facebook slot first. A non-empty list
    /// tells SetAvatarList the grid is already built.
    /// </summary>
    private List<item_Avatar> _listItem = new List<item_Avatar>();
    private item_Avatar _SelectItem;
    public item_Avatar _curAvatar;
    private string selectedAvatarURL = "";
    private int equipSeq;
    private int selectedSeq;
    int selectedAvatarType = 0;
    //------------------------------
    [Header("Change Today Say")]
    [SerializeField]
    UIInput _input_TodaySay;
    [SerializeField]
    UILabel _lblTodayTextByte;
    //------------------------------
    [Header("Change Card Deck")]
    [SerializeField]
    UIScrollView _scrCardBack;
    [SerializeField]
    UIGrid _gridCardBack;
    [SerializeField]
    UISprite _sprSelectCard;
    [SerializeField]
    UILabel _lblSelectCardLimitDay;
    [SerializeField]
    itemCardDeck _refCardDeck;


    /// <summary>
    /// Copied from the global user number in init_ProfileConfig, and must be set before
    /// SetCurAvatar reads it.
    /// </summary>
    private int _myUsn = 0;
    private string _strCurrentTodayThinking = "";
    /// <summary>
    /// Keeps the last accepted message so SetTodaySay can restore it when the server rejects the
    /// new one or the request fails.
    /// </summary>
    private string _strPrevTodayThinking = "";
    /// <summary>
    /// Null means no Facebook URL is waiting. Any non-null value, even "", means the Facebook reply
    /// arrived before SetAvatarList created the slot.
    /// </summary>
    private string _strPendingFacebookUrl = null;
    /// <summary>
    /// Setting this before init_ProfileConfig makes it the input field's starting text.
    /// </summary>
    public string strCurrentTodayThinking
    {
        set
        {
            _strCurrentTodayThinking = value;
        }
        get
        {
            return _strCurrentTodayThinking;
        }
    }

    /// <summary>
    /// Set when Facebook login succeeds and cleared by SetFaceBookAvatar once it has auto-selected
    /// the Facebook slot, so the selection happens only once.
    /// </summary>
    bool _isFacebookLogin = false;
    /// <summary>
    /// Stays null until SetAvatarList instantiates the Facebook slot; SetFaceBookAvatar uses that
    /// null to decide whether to defer.
    /// </summary>
    item_Avatar _objFacebookAvatar = null;
    /// <summary>
    /// Chosen in OnSelectItem, read by ChageAvatar to build the request and read again by
    /// CBApiAvatarChange to load the profile image.
    /// </summary>
    CAvatarInvenItem _infoSelect = null;
    // Use this for initialization
    public void Start()
    {

    }

    //------------------------------------------------------------------------------------
    //아바타, 투데이 말, 게시판 카드를 세팅한다.
    public void init_ProfileConfig()
    {
        // Must come before SetCurAvatar, which requests the avatar for _myUsn.
        _myUsn = GlobalData.g_iMyUserNo;

        SetCurAvatar();

        // The three requests below do not wait for each other, so their handlers may run in any
        // order.
        GetAvatarList();

        GetCardDeckList();

        FacebookAvater_Get();

        // The input starts with the last accepted message, whether it came from the property
        // setter or a successful save.
        _input_TodaySay.value = _strCurrentTodayThinking;
    }
    //--------" 아바타 교체" ---------------
    public void SetCurAvatar()
    {
        // While the panel object is inactive no avatar load is queued, so calling
        // init_ProfileConfig before activation leaves the profile texture unchanged.
        if (gameObject.activeSelf)
        {
            Singleton<AvatarManager>.Instance.EnqueueReadyAvata(_myUsn, _tex_Profile, null);
        }
    }
    private void GetAvatarList()
    {
        OnApiAvatarInvenListReq();
    }
    private void OnApiAvatarInvenListReq()
    {
        // For user number 1234 this produces "USN=1234".
        string Param = string.Format("USN={0}", GlobalData.g_iMyUserNo);
        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_AvatarInvenListReq, Param);

        // The two strings match the success and failure handler method names below, so renaming a
        // handler means changing its string here too.
        DownManager.Add(EDownManagerType.API, url, false, this.gameObject, "CBApiAvatarInvenList", "CBApiFailAvatarInvenList");
    }

    private void CBApiAvatarInvenList(CDownManagerItem json)
    {
        JSONNode jsonNode = JSON.Parse(json.objDownloaded as string);

        // A body that does not parse ends the handler with no list and no grid.
        if (jsonNode == null)
            return;

        int nReturnCode = jsonNode["ReturnCode"].AsInt;

        // Any non-zero code leaves _listAvatar untouched and the avatar grid unbuilt.
        if (nReturnCode == 0) //성공 
        {
            JSONNode avatarList = jsonNode["Avatar"];
            // Each array element becomes one entry; for example, three elements give three entries
            // and, with the Facebook slot, four grid items.
            for (int nIndex = 0; nIndex < avatarList.Count; ++nIndex)
            {
                CAvatarInvenItem info = new CAvatarInvenItem();
                info.strCode = avatarList[nIndex]["AvatarCode"].Value;
                info.strUrl = avatarList[nIndex]["AvatarImage"].Value;
                info.iLimitDate = avatarList[nIndex]["AvatarDate"].AsInt;
                _listAvatar.Add(info);
            }

            SetAvatarList();
        }
    }

    private void CBApiFailAvatarInvenList()
    {

    }

    void SetAvatarList()
    {
        if (_listAvatar == null) return;
        // The grid is shown even when it was already built.
        _grid_AvatarList.gameObject.SetActive(true);

        // A second call returns here, so slots are not duplicated, and later inventory replies do
        // not rebuild the grid.
        if (_listItem.Count > 0)
        {
            return;
        }

        // Unity's Destroy takes effect at the end of the frame, so DetachChildren below also
        // removes the old children from the grid at once, keeping Reposition from laying them out.
        for (int i = 0; i < _grid_AvatarList.transform.childCount; i++)
        {
            Destroy(_grid_AvatarList.transform.GetChild(i).gameObject);
        }

        _grid_AvatarList.transform.DetachChildren();

        // The Facebook slot is always created first, so it is always the first entry in _listItem
        // and the first child of the grid. SetFaceBookAvatar fills it in later by reference; a
        // Facebook avatar response that arrives earlier is kept and applied once the slot exists.
        _objFacebookAvatar = Instantiate(_ref_item_Avatar) as item_Avatar;
        _objFacebookAvatar.transform.parent = _grid_AvatarList.transform;
        _objFacebookAvatar.transform.localScale = new Vector3(1, 1, 1);
        _objFacebookAvatar.transform.position = new Vector3(0, 0, 0);
        _objFacebookAvatar.transform.GetChild(0).gameObject.SetActive(true);
        _objFacebookAvatar.InitItems();
        _listItem.Add(_objFacebookAvatar);
        // Applies a Facebook URL that arrived before this slot existed.
        if (_strPendingFacebookUrl != null)
        {
            // The pending value is cleared first; because _objFacebookAvatar is now set,
            // SetFaceBookAvatar applies the URL instead of storing it again.
            string pendingUrl = _strPendingFacebookUrl;
            _strPendingFacebookUrl = null;
            SetFaceBookAvatar(pendingUrl);
        }

        for (int i = 0; i < _listAvatar.Count; i++)
        {
            item_Avatar item_ = Instantiate(_ref_item_Avatar) as item_Avatar;
            item_.transform.parent = _grid_AvatarList.transform;
            item_.transform.localScale = new Vector3(1, 1, 1);
            item_.transform.position = new Vector3(0, 0, 0);
            item_.transform.GetChild(0).gameObject.SetActive(true);
            item_.InitItems();
            // OnSelectItem is passed as the slot's selection callback.
            item_.SetItem(OnSelectItem, _listAvatar[i]);
            _listItem.Add(item_);
        }

        // Lays out the children only after all of them exist, then scrolls the list back to its
        // start.
        _grid_AvatarList.Reposition();
        _scr_AvatarList.ResetPosition();
    }

    //////////////////////////////   Face Book아바타 변경 //////////////////////////////////
    void FacebookAvater_Get()
    {
        string Param = string.Format("USN={0}", GlobalData.g_iMyUserNo);
        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_FacebookAvatar_Get, Param);

        DownManager.Add(EDownManagerType.API, url, false, this.gameObject, "CBApiFacebookAvatar_Get", "CBApiFailFacebookAvatar_Get");
    }

    private void CBApiFacebookAvatar_Get(CDownManagerItem json)
    {
        JSONNode jsonNode = JSON.Parse(json.objDownloaded as string);

        if (jsonNode == null)
            return;

        int nReturnCode = jsonNode["ReturnCode"].AsInt;

        if (nReturnCode == 0) //성공
        {
            string FacebookAvatarUrl = (string)jsonNode["FacebookAvatarImage"];
            // A null value becomes "" inside SetFaceBookAvatar, which leaves the slot without a
            // URL, so tapping it starts Facebook login.
            SetFaceBookAvatar(FacebookAvatarUrl);
        }
        PopupManager.Instance.DeleteLoading();
    }

    private void CBApiFacebookAvatar_GetChange(CDownManagerItem json)
    {
        JSONNode jsonNode = JSON.Parse(json.objDownloaded as string);

        if (jsonNode == null)
            return;

        int nReturnCode = jsonNode["ReturnCode"].AsInt;

        if (nReturnCode == 0) //성공
        {
            string FacebookAvatarUrl = (string)jsonNode["FacebookAvatarImage"];
        }
        PopupManager.Instance.DeleteLoading();
    }

    private void CBApiFailFacebookAvatar_Get(CDownManagerItem json)
    {
        PopupManager.Instance.DeleteLoading();
    }

    void SetFaceBookAvatar(string avatarUrl)
    {
        // Null is turned into "" so the stored or applied URL is never null, and OnSelectItem
        // treats the slot as not yet linked.
        if (avatarUrl == null)
            avatarUrl = "";

        // The slot does not exist yet, so the URL is kept for SetAvatarList to apply.
        if (_objFacebookAvatar == null)
        {
            _strPendingFacebookUrl = avatarUrl;
            return;
        }

        CAvatarInvenItem info = new CAvatarInvenItem();
        info.iLimitDate = 0;
        // OnSelectItem checks this exact code to recognise the Facebook slot when its URL is
        // empty.
        info.strCode = "Facebook";
        info.strUrl = avatarUrl;
        _objFacebookAvatar.SetItem(OnSelectItem, info);

        // Runs only right after a Facebook login, so the newly linked avatar is applied without a
        // second tap. Ordinary refreshes do not change the selection.
        if (_isFacebookLogin == true)
        {
            OnSelectItem(_objFacebookAvatar);
            _isFacebookLogin = false;
        }
    }
    //변경 아바타 선택
    public void OnSelectItem(item_Avatar item)
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0);
        // An entry with no image URL is not sent to the server. The Facebook slot starts login
        // instead, and any other empty entry is ignored.
        if (string.IsNullOrEmpty(item.info.strUrl) == true)
        {
            if(item.info.strCode.Equals("Facebook") == true)
            {
                OnClickFacebookAuth();

            }
            return;
        }

        _infoSelect = item.info;
        ChageAvatar();
    }

    public void ChageAvatar()
    {
        // Only an entry with a non-empty code is sent; otherwise no loading popup is shown either.
        if (null != _infoSelect && string.IsNullOrEmpty(_infoSelect.strCode) == false)
        {
            PopupManager.Instance.AddLoading();

            // The image URL is escaped because characters such as '&', '?' and '/' would otherwise
            // break this query string. The code and user number are inserted as they are.
            string Param = string.Format("USN={0}&AvatarCode={1}&AvatarImage={2}", GlobalData.g_iMyUserNo, _infoSelect.strCode, UnityEngine.WWW.EscapeURL(_infoSelect.strUrl));
            string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_AvatarChangeReq, Param);
            DownManager.Add(EDownManagerType.API,
                            url, false, this.gameObject, "CBApiAvatarChange", "CBApiFailAvatarChange");
        }
    }
    private void CBApiAvatarChange(CDownManagerItem json)
    {
        // The loading popup is removed before parsing, so it is cleared even when the body does
        // not parse or the code is non-zero.
        PopupManager.Instance.DeleteLoading();

        JSONNode jsonNode = JSON.Parse(json.objDownloaded as string);

        if (jsonNode == null) return;

        int nReturnCode = jsonNode["ReturnCode"].AsInt;

        if (nReturnCode == 0) //성공 
        {
            // Other listeners are told about the change, then the profile texture here is loaded
            // from the selected entry's URL.
            EventManager.Instance.OnEvtPut(EParam.Evt_ChangeAvatar, null);
            Singleton<TextureManager>.Instance.WebDownloadCacheMemory(_infoSelect.strUrl, _tex_Profile, null, true);
        }
    }

    private void CBApiFailAvatarChange(CDownManagerItem p_item)
    {
        PopupManager.Instance.DeleteLoading();
    }

    //---------------" 투데이 말 변경"---------------------

    public void OnChagneInputTodaySay()
    {
        // Counts characters with string.Length; for example, "hello" gives "5/20". The 20 is only
        // printed here and is not enforced by this method.
        _lblTodayTextByte.text = string.Format("{0}/20",_input_TodaySay.value.Length);
    }

    public void OnClickClearTodayText()
    {
        // Clearing only empties the field; nothing is saved until SetTodaySay runs.
        _input_TodaySay.value = "";
    }

    public void SetTodaySay()
    {
        // Unchanged text sends no request and shows no loading popup.
        if (_strCurrentTodayThinking.Equals(_input_TodaySay.value))
            return;

        PopupManager.Instance.AddLoading();

        // The new text is applied locally before the reply, with the old text kept for rollback.
        _strPrevTodayThinking = _strCurrentTodayThinking;
        _strCurrentTodayThinking = _input_TodaySay.value;

        //투데이 말 변경
        string Param_ = string.Format("USN_Type=1&USN={0}&Thinking={1}", GlobalData.GetDBLoginInfo().nUserNo
                                     , UnityEngine.WWW.EscapeURL(_strCurrentTodayThinking));

        // This request takes the user number from GlobalData.GetDBLoginInfo rather than from
        // _myUsn.
        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_TodayThinking_Set, Param_);

        DownManager.Add(EDownManagerType.API, url, false, this.gameObject, "CBApiSetToday", "CBApiFailSetToday");
    }

    void CBApiSetToday(CDownManagerItem p_item)
    {
        PopupManager.Instance.DeleteLoading();
        JSONNode objJsonNode = JSON.Parse(p_item.objDownloaded as string);
        int iReturnCode = objJsonNode["ReturnCode"].AsInt;

        if (iReturnCode == 0)
        {
            // Puts the accepted text back into the input, then refreshes the message shown in the
            // open profile popup.
            _input_TodaySay.value = _strCurrentTodayThinking;

            (PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.PROFILE_POPUP) as ProfilePopup).UpdateOneDaySay();
        }
        else
        {
            // On a rejected save only the stored text is restored; the input still shows what the
            // user typed.
            _strCurrentTodayThinking = _strPrevTodayThinking;
        }
    }

    void CBApiFailSetToday(CDownManagerItem p_item)
    {
        PopupManager.Instance.DeleteLoading();
        // A failed request is rolled back the same way as a rejected one.
        _strCurrentTodayThinking = _strPrevTodayThinking;
    }


    void CBApiSailGetToday() { }
    //--------- "카드 교체" --------------
    public void OnClickSelectCardDeck()
    {
        // UIButton.current is the button whose click is being handled, so this only works as the
        // click handler of a card item. OrderCardItem wires it up that way.
        int iSelectCardIdx = UIButton.current.gameObject.GetComponent<itemCardDeck>().GetCardDeckNum();
        //change
        ApiCardDeckSet(iSelectCardIdx);
    }
    void GetCardDeckList()
    {
        //현재 카드 보여주기
        _sprSelectCard.spriteName = GameManager.Instance.strCardBackFileName;
        _lblSelectCardLimitDay.text = StringPack.GetString("STRING_CARD_DECK_FREE_DAY");
        //카드 전체 리스트 가져오기
        ApiCardDeckList();
    }
    public void ApiCardDeckSet(int iCardIdx)
    {
        // For user 1234 and deck 3 this produces "USN=1234&CardDeckNo=3".
        string Param = string.Format("USN={0}&CardDeckNo={1}", GlobalData.GetDBLoginInfo().nUserNo, iCardIdx);

        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_CardDeckSelect_Set, Param);

        DownManager.Add(EDownManagerType.API, url, false, this.gameObject, "CBApiCardDeckSet", "CBApiFailCardDeckSet");
    }
    /// <summary>
    /// Nothing changes locally before the reply; the sprite, label and globals come only from the
    /// CardDeckNo and EndDateCount the server returns.
    /// </summary>
    void CBApiCardDeckSet(CDownManagerItem p_item)
    {
        JSONNode objJsonNode = JSON.Parse(p_item.objDownloaded as string);
        int iReturnCode = objJsonNode["ReturnCode"].AsInt;

        if (iReturnCode == 0)
        {
            int iCardDeckNum = objJsonNode["CardDeckNo"].AsInt;
            int iCardDeckEndDate = objJsonNode["EndDateCount"].AsInt;

            _sprSelectCard.spriteName = itemCardDeck.GetCardDeckFileName(iCardDeckNum);

            // An EndDateCount of 0 shows the free label; any other value, for example 7, is placed
            // into the limit-day text.
            if (iCardDeckEndDate == 0)
            {
                _lblSelectCardLimitDay.text = StringPack.GetString("STRING_CARD_DECK_FREE_DAY");
            }
            else
            {
                _lblSelectCardLimitDay.text = string.Format(StringPack.GetString("STRING_CARD_DECK_LIMIT_DAY"), iCardDeckEndDate);
            }

            //설정한 카드 전역변수에 저장
            GameManager.Instance.strCardBackFileName = string.Format("card_back_00{0}", iCardDeckNum);
            GameManager.Instance.iCardBackEndDateCount = iCardDeckEndDate;
        }
    }
    void CBApiFailCardDeckSet(CDownManagerItem p_item)
    {
        string str = p_item.objDownloaded as string;
    }
    public void ApiCardDeckList()
    {
        string Param = string.Format("USN={0}", GlobalData.GetDBLoginInfo().nUserNo);

        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_CardDeckList, Param);

        DownManager.Add(EDownManagerType.API, url, false, this.gameObject, "CBApiCardDeckList", "CBApiFailCardDeckList");
    }
    void CBApiCardDeckList(CDownManagerItem p_item)
    {
        JSONNode objJsonNode = JSON.Parse(p_item.objDownloaded as string);
        int iReturnCode = objJsonNode["ReturnCode"].AsInt;

        if (iReturnCode == 0)
        {
            // Old card items are removed first, so repeated list replies do not stack duplicates.
            NGUITools.DestroyChildren(_gridCardBack.transform);
            var tListCardInfo = new List<itemCardDeck.CardDeckInfo>();

            JSONNode objCardDeckInfoes = objJsonNode["CardDeck"];

            for (int i = 0; i < objCardDeckInfoes.Count; ++i)
            {
                int iCardIdx = objCardDeckInfoes[i]["CardDeckNo"].AsInt;
                int iLimitDay = objCardDeckInfoes[i]["EndDateCount"].AsInt;

                itemCardDeck.CardDeckInfo tInfo = new itemCardDeck.CardDeckInfo();
                tInfo.iIndex = iCardIdx;
                tInfo.iLimitDay = iLimitDay;

                tListCardInfo.Add(tInfo);

                // When an entry matches the deck in use, its limit updates the global count and
                // replaces the placeholder label.
                if (itemCardDeck.GetCardDeckFileName(iCardIdx).Equals(GameManager.Instance.strCardBackFileName) == true)
                {
                    GameManager.Instance.iCardBackEndDateCount = iLimitDay;

                    if (iLimitDay == 0)
                    {
                        _lblSelectCardLimitDay.text = StringPack.GetString("STRING_CARD_DECK_FREE_DAY");
                    }
                    else
                    {
                        _lblSelectCardLimitDay.text = string.Format(StringPack.GetString("STRING_CARD_DECK_LIMIT_DAY"), iLimitDay);
                    }
                }
            }

            //마지막 아이템은 기본 start deck
            itemCardDeck.CardDeckInfo tDefultInfo = new itemCardDeck.CardDeckInfo();
            tDefultInfo.iIndex = 0;
            tDefultInfo.iLimitDay = 0;
            tListCardInfo.Add(tDefultInfo);

            OrderCardItem(tListCardInfo);
        }
    }

    void CBApiFailCardDeckList(CDownManagerItem p_item)
    {
        string str = p_item.objDownloaded as string;
    }

    void OrderCardItem(List<itemCardDeck.CardDeckInfo> __list)
    {
        foreach (itemCardDeck.CardDeckInfo tInfo in __list)
        {
            // Each card is created directly under the grid with OnClickSelectCardDeck as its click
            // handler, then the grid is laid out once at the end.
            var tItem = Instantiate(_refCardDeck, _gridCardBack.transform) as itemCardDeck;
            tItem.SetInfo(tInfo, OnClickSelectCardDeck);
        }
        _gridCardBack.Reposition();
        _scrCardBack.ResetPosition();
    }

    //------------- "페이스북 아바타 변경 " ------------------
    private void OnClickFacebookAuth()
    {
        // Hands login to LoginProcess; only success continues the linking chain.
        Singleton<LoginProcess>.Instance.FBLogin_CallBackFun(FacebookAuthSuccess, FacebookAuthFail);
    }
    private void FacebookAuthSuccess()
    {
        // Set before the Graph request so the Facebook avatar reply reached through FacebookID_Set
        // selects the slot automatically.
        _isFacebookLogin = true;
        FB.API("/me?fields=id", HttpMethod.GET, GetFBInfoList);
    }

    private void FacebookAuthFail()
    {

    }

    public void GetFBInfoList(IGraphResult _result)
    {
        // On an error nothing is sent and _isFacebookLogin stays true, so the next Facebook avatar
        // reply that reaches SetFaceBookAvatar will still auto-select.
        if (_result.Error == null)
        {
            string facebookID = _result.ResultDictionary["id"].ToString();
            FacebookID_Set(facebookID);
           
            selectedSeq = 0;

          
        }
        
    }
    //--------- " 페이스북 ID 설정 "
    void FacebookID_Set(string facebookID)
    {
        string Param = string.Format("USN={0}&FacebookID={1}", GlobalData.g_iMyUserNo, facebookID);
        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_FacebookID_Set, Param);

        DownManager.Add(EDownManagerType.API, url, false, this.gameObject, "CBApiFacebookID_Set", "CBApiFailFacebookID_Set");
    }

    private void CBApiFacebookID_Set(CDownManagerItem json)
    {
        JSONNode jsonNode = JSON.Parse(json.objDownloaded as string);

        if (jsonNode == null)
            return;

        int nReturnCode = jsonNode["ReturnCode"].AsInt;

        if (nReturnCode == 0) //성공
        {
            // Success fetches the Facebook avatar again; its handler fills the slot and, with
            // _isFacebookLogin set, selects it, which sends the avatar change.
            FacebookAvater_Get();         

        }
    }

    private void CBApiFailFacebookID_Set(CDownManagerItem json)
    {
        
    }
    //--------- " 페이스북 아바타 연결 종료 "    


    //--------- " 컨피그 on/off " -------------
    public void EnableControllPanel()
    {
        // The window is activated before its fade starts, otherwise the alpha changes would not be
        // visible.
        con_ConfigWindow.gameObject.SetActive(true);

        // Stopping the panel's tweens cancels a close still in progress, including its completion
        // call that would deactivate the window just opened.
        iTween.Stop(con_ConfigPanel.gameObject);
        // Slides the panel to local x 1190 over 0.5 s while the window fades from 0 to 1 over 0.2
        // s.
        iTween.MoveTo(con_ConfigPanel.gameObject, iTween.Hash(
            "x", 1190,
            "time", 0.5f,
            "easeType", iTween.EaseType.easeInOutQuad,
            "isLocal", true,
            "space", Space.Self
            ));

        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", 0f,
            "to", 1f,
            "time", 0.2f,
            "easeType", iTween.EaseType.easeInOutQuad,
            "onupdate", (System.Action<System.Object>)((newVal) =>
            {
                con_ConfigWindow.alpha = (float)newVal;
            })));
    }

    //Config 닫기버튼. 
    public void DisableControllPanel()
    {
        iTween.Stop(con_ConfigPanel.gameObject);
        // The slide back to x 0 takes 0.3 s; when it finishes it calls EndAction_ConfigPanel on
        // this object by name.
        iTween.MoveTo(con_ConfigPanel.gameObject, iTween.Hash(
            "x", 0,
            "time", 0.3f,
            "easeType", iTween.EaseType.easeInOutQuad,
            "oncompletetarget", this.gameObject,
            "oncomplete", "EndAction_ConfigPanel",
            "isLocal", true,
            "space", Space.Self
            ));

        // Starts after 0.2 s and lasts 0.1 s, so the fade ends with the slide at 0.3 s. It runs on
        // the panel object, so the Stop in EnableControllPanel also cancels it.
        iTween.ValueTo(con_ConfigPanel.gameObject, iTween.Hash(
            "from", 1f,
            "to", 0f,
            "delay", 0.2f,
            "time", 0.1f,
            "easeType", iTween.EaseType.easeInOutQuad,
            "onupdate", (System.Action<System.Object>)((newVal) =>
            {
                con_ConfigWindow.alpha = (float)newVal;
            })));
    }

    public void EndAction_ConfigPanel()
    {
        // Deactivates the window only after the closing slide has finished.
        con_ConfigWindow.gameObject.SetActive(false);
    }
    //--------- " 컨피그 on/off 종료" -------------

}
