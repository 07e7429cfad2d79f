/*
 * A popup for choosing a ring-game table option or a tournament to join. OnEnable resets the
 * selection and empties both scroll lists. ActiveTab switches between the ring-game panel, which
 * RingGameList fills from local TableOptions data, and the tournament panel, which sends one list
 * request and is filled when TournaList is called. Rows get this object as their event target, so
 * their clicks come back to OnClickItem and OnDoubleClickItem, which highlight a row and store its
 * option or table number. OnClickAddTable and OnClickTournaInfo act on the stored number and then
 * hide the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AddTablePop : MonoBehaviour
{
    // ---------------------
    private byte _TabGameSINo = (byte) EGame.Game_NL_Texas;
    // ---------------------
    public UIToogleButton _tbRingGame;
    public UIToogleButton _tbTourna;

	public GameObject _goRingGame;

	public UILabel _lblNotJoinMsg;
	public GameObject _goScrollRingGame;
	/// <summary>
	/// Keyed by table option number. It holds the list items, so the row component is fetched on
	/// each click.
	/// </summary>
	private Dictionary<uint, UIListItem> _listTableOption = new Dictionary<uint, UIListItem>();

    public UISprite _sprGameKindArrow;
    public GameObject _goDropDown;

    public UILabel _lblActiveBtnGame;
    public UILabel[] _lblDropBtn;
    private bool _isDropdown = false;

    public GameObject _goBtnAddTable;

    public enum E_TAB_KIND { eTabKind_RingGame = 0,   eTabKind_Tourna = 1, }
    protected E_TAB_KIND _eTabKind;

	public GameObject _goTourna;

	protected ushort _wSelectOptionNo;

	public GameObject _goScrollTourna;
	/// <summary>
	/// Keyed by tournament number. Dictionary.Add throws if two tournaments share a number.
	/// </summary>
	private Dictionary<uint, AddTableItem> _listTourna = new Dictionary<uint, AddTableItem>();
	protected ushort _wSelectTableNo;

	public GameObject _goBtnTournaInfo;
    /// <summary>
    /// Set by DisableRingGameTab. OnEnable clears it, so it must be set again after each time the
    /// popup is enabled.
    /// </summary>
    private bool _isDisableRingGame = false;
	/// <summary>
	/// Stops repeat list requests until TournaList clears it.
	/// </summary>
	private bool _isListTournaReq = false;
	
	void Start()
	{
	}

    void OnEnable()
    {
        // 초기화
        _isDropdown = false;
        _wSelectTableNo = 0;

        _eTabKind = E_TAB_KIND.eTabKind_Tourna;
        _tbRingGame.Check = true;
        _tbTourna.Check = false;

        _isDisableRingGame = false;
        _isListTournaReq = false;

        // RingGameList returns early while its dictionary has entries, so clearing it here lets
        // the next ring tab rebuild its rows.
        _goScrollRingGame.GetComponent<UIDraggablePanel2>().RemoveAll();
        _listTableOption.Clear();

        _goScrollTourna.GetComponent<UIDraggablePanel2>().RemoveAll();
        _listTourna.Clear();

        // Starts the dropdown at y 300, the same place the closing tween ends.
        _goDropDown.transform.localPosition = new Vector3(0, 300, 0);
    }

    public void DisableRingGameTab()
    {
        _isDisableRingGame = true;
    }

    public void OnDoubleClickItem(GameObject objEvt)
	{
		AddTableItem comp = objEvt.GetComponent<AddTableItem>();
		// Which panel is active decides whether the row is read as a table option or as a
		// tournament.
		if (_goRingGame.activeSelf)
		{
			_wSelectOptionNo = comp.OptionNo;
			OnClickAddTable();
		}
		else
		{
			_wSelectTableNo = comp.TableNo;
			OnClickTournaInfo();
		}
	}

	public void OnClickItem(GameObject objEvt)
	{
		if (_goRingGame.activeSelf)
		{
			// Highlights the clicked row and unselects every other row, so at most one is marked.
			foreach (KeyValuePair<uint, UIListItem> element in _listTableOption)
			{
				AddTableItem comp = element.Value.Target.GetComponent<AddTableItem>();

				if ( comp.gameObject == objEvt)
				{
					comp.Select();
					_wSelectOptionNo = comp.OptionNo;
				}
				else
				{
					comp.UnSelect();
				}
			}
		}
		else
		{
			foreach(KeyValuePair<uint, AddTableItem> element in _listTourna)
			{
				AddTableItem comp = element.Value;
				
				if ( comp.gameObject == objEvt)
				{
					element.Value.Select();
					_wSelectTableNo = element.Value.TableNo;
				}
				else
				{
					element.Value.UnSelect();
				}
			}
		}
	}

	public void OnClickAddTable()
	{
		Debug.Log("OnClickAddTable _bSelectGsNo" + _wSelectOptionNo);
		// Joins with whatever option number was last stored by a click.
		LobbyManager.Instance.OnJoinRecommendTable(_wSelectOptionNo, false);
		gameObject.SetActive(false);
    }

	public void OnClickTournaInfo()
	{
		Debug.Log("OnClickTournaInfo _wSelectTableNo" + _wSelectTableNo);

		// Asks the server for the lobby info of the stored tournament number.
		SendPacketManager.Send_LMCS_TMLobbyInfoReq(_wSelectTableNo);
		gameObject.SetActive(false);
	}

    public void OnClickTab()      // tb Button에서 발생
    {
        // The tab comes from the trigger's name: "tabRingGame" means the ring tab, and any other
        // name means tournaments.
        byte bTab = (byte)((UIEventTrigger.current.name.Equals("tabRingGame")) ? E_TAB_KIND.eTabKind_RingGame : E_TAB_KIND.eTabKind_Tourna);
        
		Debug.Log("AddTablePop::OnClickTab bTab:" + bTab);
		ActiveTab(bTab);
    }

    public void OnClickGameKind()       // 드랍다운으로 나온 버튼에서 발생
    {
        // The button name is the numeric string that SetDropdownItem writes onto each label's
        // parent. A non-numeric name makes byte.Parse throw a FormatException.
        byte bSINo = byte.Parse(UIButton.current.name);

        Debug.Log("OnClickGameKind SINo:" + bSINo );
        _TabGameSINo = bSINo;
        ShowDropdown(false);

        ClickTabGame(bSINo);
    }

    private void ClickTabGame(byte bSINo)
    {
        // A game number not listed here leaves the label text unchanged.
        switch (bSINo)
        {
            case (byte)EGame.Game_NL_Texas:
                _lblActiveBtnGame.text = StringPack.GetString("STRING_KIND_HOLDEM");
                break;

            case (byte)EGame.Game_PL_Omaha:
                _lblActiveBtnGame.text = StringPack.GetString("STRING_KIND_OMAHA");
                break;

            case (byte)EGame.Game_OFC_Pineapple:
                _lblActiveBtnGame.text = StringPack.GetString("STRING_KIND_OFC");
                break;

            case (byte)EGame.Game_FL_6Plus_Hold_Em:
                _lblActiveBtnGame.text = StringPack.GetString("STRING_KIND_FL_HOLDEM_S");
                break;

            case (byte)EGame.Game_NL_AnteTexasHoldEm:
                _lblActiveBtnGame.text = StringPack.GetString("STRING_KIND_ANTE_HOLDEM_S");
                break;
        }

        _eTabKind = E_TAB_KIND.eTabKind_RingGame;
		Debug.Log("ClickTabGame _isDisableRingGame:" + _isDisableRingGame.ToString());
        // When ring games are disabled, the list and join button are hidden and the message is
        // shown instead.
        if (_isDisableRingGame)
        {   
            _goRingGame.SetActive(false);
            _goBtnAddTable.SetActive(false);
            _lblNotJoinMsg.gameObject.SetActive(true);
        }
        else
        {
            _goRingGame.SetActive(true);

            _goBtnAddTable.SetActive(true);
            _lblNotJoinMsg.gameObject.SetActive(false);

            RingGameList(bSINo);
        }
    }

    public void ActiveTab(int iTab)
    {
        Debug.Log("AddTablePop::ActiveTab bTab:" + iTab);
		// Values other than 0 and 1 do nothing.
		switch( iTab)
		{
			case (int)E_TAB_KIND.eTabKind_RingGame: // 원게임 btn
			{
				Debug.Log("OnClickTab - tabRingGame");
				_tbRingGame.Check = true;
				_tbTourna.Check = false;

				_goTourna.SetActive(false);

				// The join button and the message are opposites, both driven by the disable flag.
				_goBtnAddTable.SetActive(!_isDisableRingGame);
				_lblNotJoinMsg.gameObject.SetActive(_isDisableRingGame);
                
                // 원게임 홀덤 고정
                ClickTabGame(1);

				// ClickTabGame above already sets the kind to ring game. This repeats it.
				_eTabKind = E_TAB_KIND.eTabKind_RingGame;
			}
				break;

			case (int)E_TAB_KIND.eTabKind_Tourna: // 토너 btn
			{
				Debug.Log("OnClickTab - tabTourna");
				_lblNotJoinMsg.gameObject.SetActive(false);
				_tbRingGame.Check = false;
				_tbTourna.Check = true;

				_goRingGame.SetActive(false);

                _goTourna.SetActive(true);
				// Only the first tournament-tab visit after enable or after TournaList sends a
				// list request.
				if (!_isListTournaReq)
				{
					SendPacketManager.Send_LMCS_T_ListReq(0);
					_isListTournaReq = true;
				}
			

				_eTabKind = E_TAB_KIND.eTabKind_Tourna;
			}
				break;
		}
		
    }

    /// <summary>
    /// Slides the dropdown between y 300 (closed) and y 50 (open) over 0.3 seconds.
    /// ResetToBeginning restarts the tween from its new from value.
    /// </summary>
    private void ShowDropdown(bool isShow)
    {
        Debug.Log("ShowDropdown isShow:" + isShow);
        if (isShow)
        {
            _isDropdown = true;
            _sprGameKindArrow.spriteName = "mult_btn_up";

            SetDropdownItem();

            TweenPosition tp = _goDropDown.GetComponent<TweenPosition>();
            tp.enabled = true;
            tp.from = new Vector3(0, 300, 0);
            tp.to = new Vector3(0, 50, 0);
            tp.duration = 0.3f;
            tp.ResetToBeginning();
        }
        else
        {
            _isDropdown = false;
            _sprGameKindArrow.spriteName = "mult_btn_down";

            TweenPosition tp = _goDropDown.GetComponent<TweenPosition>();
            tp.enabled = true;
            tp.from = new Vector3(0, 50, 0);
            tp.to = new Vector3(0, 300, 0);
            tp.duration = 0.3f;
            tp.ResetToBeginning();
        }
    }

    /// <summary>
    /// Fills the dropdown labels with every game except the active one. For example, if Texas is
    /// active, labels 0 to 3 get ante hold'em, fixed-limit hold'em, Omaha and OFC. A game number
    /// outside the array would need all five labels.
    /// </summary>
    private void SetDropdownItem()
    {
        // -----------------------
        byte bActiveSINo = _TabGameSINo;

        Debug.Log("SetDropdownItem bActiveSINo:" + bActiveSINo);
        // -----------------------

        byte[] arrGameGroup =
        {
            (byte)EGame.Game_NL_Texas,
            (byte)EGame.Game_NL_AnteTexasHoldEm,
            (byte)EGame.Game_FL_6Plus_Hold_Em,
            (byte)EGame.Game_PL_Omaha,
            (byte)EGame.Game_OFC_Pineapple,
        };

        // -----------------------
        string txt = string.Empty;
		// index grows only for games that are shown, so the labels are filled with no gaps.
		int index = 0;
        for (int i = 0; i < arrGameGroup.Length; i ++)
        {
            if (bActiveSINo != arrGameGroup[i])
            {
                UILabel lbl = _lblDropBtn[index];
                switch (arrGameGroup[i])
                {
                    case (byte)EGame.Game_NL_Texas:
                        txt = StringPack.GetString("STRING_KIND_HOLDEM_S");
                        break;

                    case (byte)EGame.Game_NL_AnteTexasHoldEm:
                        txt = StringPack.GetString("STRING_KIND_ANTE_HOLDEM_S");
                        break;

                    case (byte)EGame.Game_FL_6Plus_Hold_Em:
                        txt = StringPack.GetString("STRING_KIND_FL_HOLDEM_S");
                        break;

                    case (byte)EGame.Game_PL_Omaha:
                        txt = StringPack.GetString("STRING_KIND_OMAHA");
                        break;

                    case (byte)EGame.Game_OFC_Pineapple:
                        txt = StringPack.GetString("STRING_KIND_OFC");
                        break;
                }

                lbl.text = txt;
                // Writes the game number as text so that OnClickGameKind can parse it back.
                _lblDropBtn[index].transform.parent.name = arrGameGroup[i].ToString();
				index ++;
            }
        }
    }
    
    public void RingGameList(byte bSINo)
    {
		// The list is built only once per enable. Later calls keep the existing rows.
		if (_listTableOption.Count > 0) return;

		long n64Money = GlobalData.GetDBLoginInfo().n64TotalAccount;

		TableOptions clsTableOptions = DataHelper.Instance().Find<TableOptions>();
		if (clsTableOptions == null)
		{
			return;
		}
		// The list is sorted with AssignManager's comparer before rows are made, so row order
		// follows the sorted order.
		List<TableOption> listOption = clsTableOptions.GetList(1);

		listOption.Sort(AssignManager.Instance.Sort_OptionSeed_Ascending);

		// Init creates one row per option and calls this callback with each row and its index. The
		// callback registers the row, then fills it and sets this popup as its event target.
		_goScrollRingGame.GetComponent<UIDraggablePanel2>().Init(listOption.Count, (item, index) => {
			_listTableOption.Add((uint)(listOption[index].wTableOptionNo), item);
			item.Target.SendMessage("SetItemRingGame", listOption[index], SendMessageOptions.DontRequireReceiver);
			item.Target.SendMessage("SetEventObject", this.gameObject, SendMessageOptions.DontRequireReceiver);
		});
    }


	public void TournaList()
	{
		// Clears the request flag, so the next switch to the tournament tab requests the list
		// again.
		_listTourna.Clear();
		_isListTournaReq = false;
		
		TournamentList clsTournaList = DataHelper.Instance().Find<TournamentList>();
		if (clsTournaList != null)
		{
			List<TournamentInfo> showTourna = clsTournaList.GetLobbyTournaList();
			_goScrollTourna.GetComponent<UIDraggablePanel2>().Init(showTourna.Count, (item, index) => {
				// A duplicate tournament number makes Dictionary.Add throw.
				_listTourna.Add((uint)(showTourna[index].info.nTournamentNo), item.Target.GetComponent<AddTableItem>());
				item.Target.SendMessage("SetItemTourn", showTourna[index], SendMessageOptions.DontRequireReceiver);
				item.Target.SendMessage("SetEventObject", this.gameObject, SendMessageOptions.DontRequireReceiver);
			});
		}
	}
	
	/// <summary>
	/// Orders tables by higher seed money first, then by higher seat count. For example, a 200-seed
	/// table comes before a 100-seed table.
	/// </summary>
	private class CmpTableSeedMoneyReverse : IComparer<GameTable>
	{
		public int Compare(GameTable lhs, GameTable rhs)
		{
			if (lhs.sOption.n64SeedMoney < rhs.sOption.n64SeedMoney) return 1;
			if (lhs.sOption.n64SeedMoney > rhs.sOption.n64SeedMoney) return -1;

			if (lhs.bSeatCount == rhs.bSeatCount) return 0;
			if (lhs.bSeatCount < rhs.bSeatCount) return 1;
			return -1;
		}
	}
}
