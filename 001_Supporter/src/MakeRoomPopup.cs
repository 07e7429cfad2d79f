/*
 * Popup for creating a gold-game room. The player picks a game kind, a seat count, a stake from a
 * dropdown, the turbo and unload-chip options and a password shown in four slots, then confirms.
 * Start wires each toggle, button and input to its handler and fills the labels. Each game-kind
 * change runs Reset_byGameKind, which rebuilds seat availability, picks an affordable stake and
 * enables or disables the OK button and the options. The stake dropdown is filled with item
 * objects when it opens and released when it closes, and a picked item reports its client type and
 * stake back. OnClick_OK turns the selection into a table option number and option bits, then Join
 * either connects to an empty matching table or sends a create-room request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MakeRoomPopup : PopupBase, IPopupOption_CloseOnCurtainClick
{
    [Header(" **   Only MakeRoom   **")]
    [Header(" -- GameKind")]
    [SerializeField] private UIToggle   _toggle_GameKind_Holdem;
    [SerializeField] private UIToggle   _toggle_GameKind_Omaha;
    [SerializeField] private UIToggle   _toggle_GameKind_Private;
    [SerializeField] private UILabel[]  _lblList_GameKind_Holdem;
    [SerializeField] private UILabel[]  _lblList_GameKind_Omaha;
    [SerializeField] private UILabel[]  _lblList_GameKind_Private;

    [Header(" -- MaxSeat")]
    [SerializeField] private UIToggle[] _toggleList_MaxSeat;
    [SerializeField] private UILabel[]  _lblList_MaxSeat;
    [SerializeField] private UILabel[]  _lblList_MaxSeat_Selected;

    [Header(" -- Buyin")]
    [SerializeField] private UIButton          _btn_Buyin;
    [SerializeField] private UILabel           _lbl_Buyin_Money;
    [SerializeField] private UISprite          _spr_Buyin_SpreadFlag;
    [SerializeField] private GameObject        _spr_Buyin_BgList;
    [SerializeField] private GameObject        _obj_Buyin_List_Root;
    [SerializeField] private UIGrid            _grid_Buyin_List;
    /// <summary>
    /// Copied once per stake each time the list opens, and each copy is parented under
    /// _grid_Buyin_List.
    /// </summary>
    [SerializeField] private GameObject        _prfb_Buyin_ListItem;
    [SerializeField] private GameObject        _obj_Buyin_List_Curtain;

    [Header(" -- Option")]
    [SerializeField] private UIToggle   _toggle_Option_Turbo;
    [SerializeField] private GameObject _obj_Option_Turbo_Not;
    [SerializeField] private GameObject _obj_Option_Turbo_OK;
    [SerializeField] private UILabel[]  _lblList_Option_Turbo;
    [SerializeField] private UIToggle   _toggle_Option_UnloadChip;
    [SerializeField] private GameObject _obj_Option_UnloadChip_Not;
    [SerializeField] private GameObject _obj_Option_UnloadChip_OK;
    [SerializeField] private UILabel[]  _lblList_Option_UnloadChip;

    [Header(" -- Password")]
    [SerializeField] private UILabel        _lbl_Password_Message;
    [SerializeField] private UILabel[]      _lblList_Password_Input;
    [SerializeField] private UIInput_Event  _input_Password;

    [Header(" -- Default")]
    [SerializeField] private UIButton       _btn_OK;
    [SerializeField] private UIButton       _btn_Close;

    /// <summary>
    /// Stays NONE until the first game-kind tap. Reset_byGameKind compares against it to skip
    /// repeated taps and to force a seat reset the first time.
    /// </summary>
    private MakeRoom.GameKind.TYPE  _GameTab = MakeRoom.GameKind.TYPE.NONE;
    /// <summary>
    /// -1 means no seat toggle has been picked yet. The value is passed to
    /// MakeRoom.MaxSeat.Get_Count as is.
    /// </summary>
    private int                     _selectedIndex_MaxSeat = -1;
    private int         SELIDX_MaxSeat
    {
        get { return _selectedIndex_MaxSeat; }
        set { _selectedIndex_MaxSeat = value; }
    }

    /// <summary>
    /// 0 means no stake is chosen. OnClick_OK then does nothing, and Reset_byGameKind disables the
    /// OK button.
    /// </summary>
    private long    _selected_Buyin = 0;
    private byte    _selected_ClientType = (byte)FieldGameRule.ENUM_FIELD_TYPE.FIELD_NORMAL;    // 방생성시 기본 필드타입
    /// <summary>
    /// Any non-empty value adds bit 8 to the option bits in OnClick_OK and stops Join from reusing
    /// an existing table.
    /// </summary>
    private string  _password = "";


    // --------------------------------------------------
    //
    // Unity
    //
    // --------------------------------------------------
    private void Awake()
    {
    }

    protected override void Start()
    {
        base.Start();

        // Events are wired before the labels are filled. The first entry of each game-kind label
        // list is colored as enabled, every seat label gets its normal text, and the password
        // slots are cleared.
        Init_EventDelegate();

        // ** toggle : GameKind
        MakeRoom.GameKind.SetString_GameLabel(MakeRoom.GameKind.TYPE.holdem     ,  _lblList_GameKind_Holdem);
        MakeRoom.GameKind.SetString_GameLabel(MakeRoom.GameKind.TYPE.omaha      ,  _lblList_GameKind_Omaha);
        MakeRoom.GameKind.SetString_GameLabel(MakeRoom.GameKind.TYPE.private_   ,  _lblList_GameKind_Private);
        int default_gameTabIdx = 0;
        MakeRoom.COMM.Change_Color_ToggleLabel(_lblList_GameKind_Holdem[default_gameTabIdx], true);
        MakeRoom.COMM.Change_Color_ToggleLabel(_lblList_GameKind_Omaha[default_gameTabIdx], true);
        MakeRoom.COMM.Change_Color_ToggleLabel(_lblList_GameKind_Private[default_gameTabIdx], true);


        // ** toggle : MaxSeat + label
        for (int i = 0; i < _lblList_MaxSeat.Length; ++i)
            SetString_MaxCount_Labels(i);


        // ** toggle : Option + label
        MakeRoom.Option.SetString_OptionLabel(MakeRoom.Option._t.turbo,       _lblList_Option_Turbo);
        MakeRoom.Option.SetString_OptionLabel(MakeRoom.Option._t.unloadchip,  _lblList_Option_UnloadChip);

        // ** password label
        for (int i = 0; i < _lblList_Password_Input.Length; ++i)
            _lblList_Password_Input[i].text = "";
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }


    public void Init(LobbyManager.eLobby_Gold_Tab_Type __tab)
    {
        // The Omaha lobby tab starts on the Omaha toggle, and any other tab starts on Hold'em.
        // Setting startsActive only matters if it happens before that toggle applies its starting
        // state.
        UIToggle targetToggle = _toggle_GameKind_Holdem;
        if (LobbyManager.eLobby_Gold_Tab_Type.Tab_Omaha == __tab)
            targetToggle = _toggle_GameKind_Omaha;
        
        if (targetToggle)
            targetToggle.startsActive = true;
    }

    private void OnTap_GameKind()
    {
        // All three game-kind toggles share this handler, so UIToggle.current tells which one
        // changed. Toggles outside group 82 are ignored, and only the toggle turning on acts, so
        // the one turning off in the same group does nothing.
        if (82 != UIToggle.current.group)
            return;

        if (UIToggle.current.value)
        {
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0);
            // The kind comes from the toggle's object name: the integer after the first dot. A
            // toggle named "Kind.2" maps to TYPE value 2. A name without a dot, or with a
            // non-numeric part, throws.
            MakeRoom.GameKind.TYPE kind = (MakeRoom.GameKind.TYPE)int.Parse(UIToggle.current.name.Split('.')[1]);
            Reset_byGameKind(kind);
        }
    }

    private void OnTap_MaxSeat()
    {
        if (83 != UIToggle.current.group)
            return;

        if (UIToggle.current.value)
        {
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0);
            // Same naming rule as the game-kind toggles: the number after the first dot is the
            // seat index.
            int index = int.Parse(UIToggle.current.name.Split('.')[1]);
            SELIDX_MaxSeat = index;
        }
    }

    private void OnClick_Buyin()
    {
        // Opens the stake list when it is closed and closes it when it is open.
        Open_Buyin_List( !_obj_Buyin_List_Root.activeSelf);
    }

    private void OnClick_Buyin_ListItem(byte __clientType, long __buyin)
    {
        // Called by a stake list item. An item whose client type does not fit the current game tab
        // is ignored and leaves the list open.
        if ( ! MakeRoom.GameKind.IsValid_Tab(_GameTab, __clientType))
            return;

        _selected_ClientType = __clientType;
        _selected_Buyin = __buyin;

        _lbl_Buyin_Money.text = MakeRoom.Buyin.GetStr_Blind(__buyin);

        Open_Buyin_List(false);
    }

    private void OnTap_Option_Turbo()
    {
        // Events from other toggles are filtered out by object name, then the not-set and set
        // markers are swapped to follow the toggle.
        if ( ! UIToggle.current.name.Equals(_toggle_Option_Turbo.name))
            return;

        _obj_Option_Turbo_Not.SetActive(! UIToggle.current.value);
        _obj_Option_Turbo_OK.SetActive(UIToggle.current.value);
    }

    private void OnTap_Option_UnloadChip()
    {
        if ( ! UIToggle.current.name.Equals(_toggle_Option_UnloadChip.name))
            return;

        _obj_Option_UnloadChip_Not.SetActive(! UIToggle.current.value);
        _obj_Option_UnloadChip_OK.SetActive(UIToggle.current.value);
    }

    public void OnChange_Input_Password()
    {
        // The label text becomes _password, and its first four characters are spread over the
        // display slots, e.g. "12" gives "1", "2", "", "". _lblList_Password_Input needs at least
        // four entries.
        _password = UIInput.current.label.text;

        for (int i = 0; i < 4; ++i)
        {
            if (_password.Length <= i)
                _lblList_Password_Input[i].text = "";
            else 
                _lblList_Password_Input[i].text = _password[i].ToString();
        }
    }

    public void OnSubmit_Input_Password()
    {
    }

    private void OnSelect_Input_Password(bool isSelected)
    {
    }

    private void OnClick_OK()
    {
        // Private rooms use client type 24, the private stake and option bits 128. Other kinds
        // combine turbo (bit 1) and unload-chip (bit 2). Bit 8 is added later when a password is
        // set, so turbo plus a password gives 1 | 8 = 9.
        if (0 == _selected_Buyin)
            return;

        byte clientType = _selected_ClientType;
        long _buyin = _selected_Buyin;
        byte bUseCardType = 0;
        int wTableOptionNo = -1;
        byte bMaxSeat = (byte)5;

        #region Private
        // ** Private
        if (MakeRoom.GameKind.TYPE.private_ == _GameTab)
        {
            clientType = 24;
            _buyin = MakeRoom.Buyin.Blind_Private;
            bUseCardType = 128;
        }
        #endregion Private
        else
        {
            #region Default
            // ** Default
            bUseCardType = 0;

            if (_toggle_Option_Turbo.value)
                bUseCardType |= 1;
            if (_toggle_Option_UnloadChip.value)
                bUseCardType |= 2;
            #endregion Default
        }
        // The seat count is read from the selected index, with private limits when the private tab
        // is active.
        bMaxSeat = MakeRoom.MaxSeat.Get_Count(_selectedIndex_MaxSeat, (MakeRoom.GameKind.TYPE.private_ == _GameTab));

        // Holdem:24,Omaha:25,OmahaHiLo:25
        byte eFieldType = clientType;

        // The field type used to look up table options follows the game bits in the client type.
        // Hold'em types map to the elite field, Omaha hi-lo types to the hi-lo field, and any
        // other value is used as is.
        if (Define.BITGAMEKIND((uint)Define.SERVICEGAME.HOLDEM, clientType))
        {
            eFieldType = (byte)FieldGameRule.ENUM_FIELD_TYPE.FIELD_ELITE;
        }
        else if (Define.BITGAMEKIND((uint)Define.SERVICEGAME.OMAHAHILO, clientType))
        {
            eFieldType = (byte)FieldGameRule.ENUM_FIELD_TYPE.FIELD_OHILO;
        }

        // The first table option whose seed money converts to the chosen stake supplies the table
        // option number. When none matches, a toast is shown and no request is sent.
        var bb_list = DataHelper.Instance().FindOrCreateNew<TableOptions>().GetList_GoldGame(eFieldType);
        for (int i = 0; i < bb_list.Count; ++i)
        {
            TableOption option = bb_list[i];
            
            if(MakeRoom.Buyin.Calc_Buyin(option.n64SeedMoney) == _buyin)
            {
                wTableOptionNo = option.wTableOptionNo;
                break;
            }
        }

        if(-1 == wTableOptionNo)
        {
            Singleton<ToastPopup>.Instance.toastMessage("해당 블라인드로 방생성이 불가하오", ToastPopup.ePos.ePos_Center, false);
            return;
        }

        if (0 < _password.Length)
            bUseCardType |= 8;

        TrackingManager.Instance.InAppEvent("gold_table_create_done");
        Join(clientType, (ushort)wTableOptionNo, bMaxSeat, bUseCardType, _buyin, _password);
    }

    public override void ClosePopup()
    {
        base.ClosePopup();
    }

    public override void OnClickedCurtain()
    {
    }

    /// <summary>
    /// Closes the stake list the same way picking an item does.
    /// </summary>
    public void OnClick_BuyinList_Curtain()
    {
        Open_Buyin_List(false);
    }

    // --------------------------------------------------
    //
    // Private
    //
    // --------------------------------------------------
    private void Reset_byGameKind(MakeRoom.GameKind.TYPE __kind)
    {
        // Rebuilds every control that depends on the game kind. Tapping the kind already shown
        // does nothing.
        if (_GameTab == __kind)
            return;

        // The seat choice goes back to index 0 when moving into or out of the private tab, on the
        // first kind ever set, or when moving to Omaha with seat index 2 or no seat picked. Going
        // from Hold'em to Omaha with index 1 keeps index 1.
        bool isReset_maxSeat = false;

        // Reset - MaxSeat
        if (MakeRoom.GameKind.TYPE.private_ == _GameTab || MakeRoom.GameKind.TYPE.private_ == __kind)
            isReset_maxSeat = true;
        else
        {
            if (MakeRoom.GameKind.TYPE.omaha == __kind)
            {
                if (2 == SELIDX_MaxSeat ||  -1 == SELIDX_MaxSeat)                    
                    isReset_maxSeat = true;
            }
            if (MakeRoom.GameKind.TYPE.NONE == _GameTab)
                isReset_maxSeat = true;
        }

        if (isReset_maxSeat)
        {
            SELIDX_MaxSeat = 0;
            _toggleList_MaxSeat[0].value = true;
        }

        // All seat toggles are enabled first, then Omaha loses index 2 and private loses indexes 1
        // and 2. This is why the reset above moves those selections to index 0.
        for (int i = 0; i < _toggleList_MaxSeat.Length; ++i)
            Enable_MaxCount(i, true);
        
        if (MakeRoom.GameKind.TYPE.omaha == __kind)
            Enable_MaxCount(2, false);
        else if (MakeRoom.GameKind.TYPE.private_ == __kind)
        {
            Enable_MaxCount(1, false);
            Enable_MaxCount(2, false);
        }
        SetString_MaxCount_Labels(0, (MakeRoom.GameKind.TYPE.private_ == __kind));

        // Reset - Buyin
        _btn_Buyin.enabled = !(MakeRoom.GameKind.TYPE.private_ == __kind);
        if (MakeRoom.GameKind.TYPE.private_ == __kind)
        {
            _lbl_Buyin_Money.text = MakeRoom.Buyin.GetStr_Blind_Private();

            if(MakeRoom.Buyin.Blind_Private > GlobalData.lAccountGold)
            {
                _lbl_Buyin_Money.text = MakeRoom.Buyin.GetStr_Blind(0);
                _selected_Buyin = 0;
            }
        }
        else
        {            
            // For other kinds, the stake is chosen from the kind's stake-to-client-type table,
            // read highest first.
            Dictionary<long, byte> dict_list = new Dictionary<long, byte>();            

            if (0 == _selected_Buyin)
            {
                MakeRoom.Buyin.TakeOut_BuyinDict(__kind, ref dict_list);
                foreach (var item in dict_list.OrderByDescending(item => item.Key))
                {
                    if(GlobalData.lAccountGold >= item.Key)
                    {
                        _selected_Buyin = item.Key;
                        _selected_ClientType = item.Value;
                        break;
                    }
                }
            }
            else
            {
                // Keeps the current stake when the new kind also offers it and updates only its
                // client type. If the stake is not offered, the highest affordable stake of the new
                // kind is picked instead, or the stake becomes 0 if none is affordable.
                MakeRoom.Buyin.TakeOut_BuyinDict(__kind, ref dict_list);

                if(dict_list.ContainsKey(_selected_Buyin))
                {
                    _selected_ClientType = dict_list[_selected_Buyin];
                }
                else
                {
                    _selected_Buyin = 0;
                    foreach (var item in dict_list.OrderByDescending(item => item.Key))
                    {
                        if(GlobalData.lAccountGold >= item.Key)
                        {
                            _selected_Buyin = item.Key;
                            _selected_ClientType = item.Value;
                            break;
                        }
                    }
                }
            }

            _lbl_Buyin_Money.text = MakeRoom.Buyin.GetStr_Blind(_selected_Buyin);
        }
        _spr_Buyin_SpreadFlag.enabled = ! (MakeRoom.GameKind.TYPE.private_ == __kind);

        // Reset - Ok
        if (0 < _selected_Buyin)
        {
            _btn_OK.enabled = true;
            _btn_OK.SetState(UIButtonColor.State.Normal, true);
        }
        else
        {
            _btn_OK.enabled = false;
            _btn_OK.SetState(UIButtonColor.State.Disabled, true);
        }
        
        // Reset - Options
        _toggle_Option_Turbo.enabled = ! (MakeRoom.GameKind.TYPE.private_ == __kind);
        if (_toggle_Option_Turbo.enabled)
        {
            _obj_Option_Turbo_Not.SetActive(! _toggle_Option_Turbo.value);
            _obj_Option_Turbo_OK.SetActive(_toggle_Option_Turbo.value);
        }
        else
        {
            _obj_Option_Turbo_Not.SetActive(false);
            _obj_Option_Turbo_OK.SetActive(false);
        }
        
        _toggle_Option_UnloadChip.enabled = ! (MakeRoom.GameKind.TYPE.private_ == __kind);
        if (_toggle_Option_UnloadChip.enabled)
        {
            _obj_Option_UnloadChip_Not.SetActive(! _toggle_Option_UnloadChip.value);
            _obj_Option_UnloadChip_OK.SetActive(_toggle_Option_UnloadChip.value);
        }
        else
        {
            _obj_Option_UnloadChip_Not.SetActive(false);
            _obj_Option_UnloadChip_OK.SetActive(false);
        }
        
        // Stored last, so the checks above still see the previous kind.
        _GameTab = __kind;
    }

    private void Enable_MaxCount(int __index, bool __enable)
    {
        // Enables or disables one seat toggle and recolors its label to match. The index must be
        // valid for both _toggleList_MaxSeat and _lblList_MaxSeat.
        _toggleList_MaxSeat[__index].enabled = __enable;

        MakeRoom.COMM.Change_Color_ToggleLabel(_lblList_MaxSeat[__index], __enable);
    }

    private void SetString_MaxCount_Labels(int __index, bool __isPrivate = false)
    {
        MakeRoom.MaxSeat.SetString_LabelList(__index, _lblList_MaxSeat, _lblList_MaxSeat_Selected, __isPrivate);
    }

    private void Open_Buyin_List(bool __open)
    {
        // The curtain, background and list are shown or hidden together.
        _obj_Buyin_List_Curtain.SetActive(__open);
        _spr_Buyin_BgList.SetActive(__open);
        _obj_Buyin_List_Root.SetActive(__open);

        if(__open)
        {
            // Opening builds one item per stake of the current kind, highest first. Items above
            // the account gold are marked unusable, and the item equal to the current stake is
            // marked selected.
            Dictionary<long, byte> dict_list = new Dictionary<long, byte>();            
            
            MakeRoom.Buyin.TakeOut_BuyinDict(_GameTab, ref dict_list);

            foreach (var item in dict_list.OrderByDescending(item => item.Key))
            {
                GameObject _item = Instantiate(_prfb_Buyin_ListItem.gameObject) as GameObject;
                _item.transform.SetParent (_grid_Buyin_List.transform);
                _item.transform.localScale = Vector3.one;
                _item.transform.position = Vector3.zero;
                
                byte client_type = item.Value;
                long money = item.Key;

                MakeRoom_BuyinList_Item.State state = MakeRoom_BuyinList_Item.State.normal;            

                if (GlobalData.lAccountGold < item.Key)
                    state = MakeRoom_BuyinList_Item.State.notuse;
                else if (_selected_Buyin == item.Key)
                    state = MakeRoom_BuyinList_Item.State.selected;
                _item.GetComponent<MakeRoom_BuyinList_Item>().Set_Data(state, client_type, money, new MakeRoom_BuyinList_Item.Callback_OnClick(OnClick_Buyin_ListItem));
            }
            
            // Lays the new children out in grid order.
            _grid_Buyin_List.Reposition();
        }
        else
        {
            // Closing releases every item under the grid, and each item destroys itself.
            for (int i = 0; i < _grid_Buyin_List.transform.childCount; ++i)
            {
                _grid_Buyin_List.transform.GetChild(i).GetComponent<MakeRoom_BuyinList_Item>().Release();
            }
        }
    }

    private void Join(byte __SINo, ushort __tableOptionNo, byte __maxSeat,  byte __optionType, long __lBuyin, string __password)
    {
        // The loading indicator is shown before either path and removed in OnDestroy. An empty
        // matching table is joined if one exists. Otherwise the stake is stored on LobbyManager
        // and a create-room request is sent.
        PopupManager.Instance.AddLoading();
        if (EnterExistRoom(__SINo, __tableOptionNo, __maxSeat, __optionType, __password))
            return;

        Debug.Log("SendPacket CreateRoomReq __maxSeat:" +  __maxSeat+ " __optionType:" + __optionType + " Buyin:" + __lBuyin + " __SINo:" + __SINo + " __tableOptionNo:" + __tableOptionNo);
        LobbyManager.Instance._lFriendMatchBuyinMoney = __lBuyin;
        SendPacketManager.Send_LMCS_CreateRoomReq(__maxSeat, __optionType, __SINo, __tableOptionNo, -1, 1, __password);
    }

    private bool EnterExistRoom(byte __SINo, ushort __tableOptionNo, byte __maxSeat, byte __optionType, string __password)
    {
        // Private rooms and password rooms never reuse a listed table.
        if (MakeRoom.GameKind.TYPE.private_ == _GameTab)
            return false;
        if (!__password.Equals(""))
            return false;

        GameTableList game_table_list = DataHelper.Instance().Find<GameTableList>();
        if (game_table_list == null)
            return false;
        
        List<GameTable> table_list = new List<GameTable>();
        game_table_list.FilteredList(__SINo, ref table_list);
        if (table_list == null)
            return false;

        // A table matches when it has the same client type, table option, seat count and option
        // bits, and no seated players. On a match, connecting to that table's game server starts
        // and true is returned.
        foreach (var item in table_list)
        {
            if (__SINo == item.bSINo &&
                __tableOptionNo == item.wTableOptionNo &&
                __maxSeat == item.bMaxSeat &&
                __optionType == item.bOptionType &&
                0 == item.bSeatCount)
            {
                MS_GSInfo serverInfo = DataHelper.Instance().Find<GameServerList>().Find(item.bGSNo);
                ClassSingleton<ConnectGameInfo>.Instance.ConnectGameServerInfo(serverInfo, item.wTableNo, item.bGSNo, item.bSINo, (byte)FieldGameRule.ENUM_FIELD_TYPE.FIELD_NORMAL, 1, item.wTableOptionNo, 0, null);

                return true;
            }
        }

        return false;
    }


    // --------------------------------------------------
    //
    // Etc
    //
    // --------------------------------------------------
    protected override void OnDestroy()
    {
        // Removes the handlers that Init_EventDelegate added to the toggles, the stake button and
        // the password input, then removes the loading indicator that Join may have added.
        EventDelegate.Remove(_toggle_GameKind_Holdem.onChange,    new EventDelegate.Callback(OnTap_GameKind));
        EventDelegate.Remove(_toggle_GameKind_Omaha.onChange,     new EventDelegate.Callback(OnTap_GameKind));
        EventDelegate.Remove(_toggle_GameKind_Private.onChange,   new EventDelegate.Callback(OnTap_GameKind));
        
        for (int i = 0; i < _toggleList_MaxSeat.Length; ++i)
            EventDelegate.Remove(_toggleList_MaxSeat[i].onChange, new EventDelegate.Callback(OnTap_MaxSeat));

        EventDelegate.Remove(_btn_Buyin.onClick,                new EventDelegate.Callback(OnClick_Buyin));

        _input_Password.onSelect    -= OnSelect_Input_Password;
        _input_Password._onSubmit   -= OnSubmit_Input_Password;
        _input_Password._onChange   -= OnChange_Input_Password;

        EventDelegate.Remove(_toggle_Option_Turbo.onChange,       new EventDelegate.Callback(OnTap_Option_Turbo));
        EventDelegate.Remove(_toggle_Option_UnloadChip.onChange,  new EventDelegate.Callback(OnTap_Option_UnloadChip));
        
        base.OnDestroy();
        PopupManager.Instance.DeleteLoading();
    }

    /// <summary>
    /// Called from Start. The game-kind toggles share one handler and so do the seat toggles, and
    /// each handler tells the sender apart through UIToggle.current. The password input uses its
    /// own C# events instead of EventDelegate lists.
    /// </summary>
    private void Init_EventDelegate()
    {
        EventDelegate.Add(_toggle_GameKind_Holdem.onChange,   new EventDelegate.Callback(OnTap_GameKind));
        EventDelegate.Add(_toggle_GameKind_Omaha.onChange,    new EventDelegate.Callback(OnTap_GameKind));
        EventDelegate.Add(_toggle_GameKind_Private.onChange,  new EventDelegate.Callback(OnTap_GameKind));

        for (int i = 0; i < _toggleList_MaxSeat.Length; ++i)
            EventDelegate.Add(_toggleList_MaxSeat[i].onChange, new EventDelegate.Callback(OnTap_MaxSeat));

        EventDelegate.Add(_btn_Buyin.onClick,                new EventDelegate.Callback(OnClick_Buyin));

        EventDelegate.Add(_toggle_Option_Turbo.onChange,       new EventDelegate.Callback(OnTap_Option_Turbo));
        EventDelegate.Add(_toggle_Option_UnloadChip.onChange,  new EventDelegate.Callback(OnTap_Option_UnloadChip));

        _input_Password._onChange += OnChange_Input_Password;
        _input_Password._onSubmit += OnSubmit_Input_Password;
        _input_Password.onSelect += OnSelect_Input_Password;

        EventDelegate.Add(_btn_OK.onClick,                new EventDelegate.Callback(OnClick_OK));
        EventDelegate.Add(_btn_Close.onClick,             new EventDelegate.Callback(this.ClosePopup));
    }
}
