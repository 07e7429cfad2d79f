/*
 * Shows the tournaments a ticket can register for as a scrolling list, with a type filter, a
 * 30-second reload cooldown and a switch back to the ticket list. Start wires the widgets.
 * SetScrollList stores the received entries in _listData and draws them as received, while
 * choosing a filter or finishing a registration rebuilds the rows from _listData through
 * SortingAndAgreement. _bGameType is the filter state shared by that step and the drop-down
 * highlight. _scroll, _grid, _lblNoItem and _cbTicketListEvent are not declared here, so they come
 * from TicketListAreaBase.
 */
using DragonPlus.Setting;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TournaListArea : TicketListAreaBase
{
    /// <summary>
    /// Sent with each reload request and passed to every row.
    /// </summary>
    public int iTicketNo { set; get; }

    // UI Items
    public itemTournaListArea _refItem;
    UIButton _btnGameType;
    UIButton _btnMoveTicketList;
    UIButton _btnListReload;
    UILabel _lblListReload;
    UISprite _sprTimer;
    UILabel _lblTimerSec;

    // Save List Data
    List<MS_M_EnableRegTourInfo> _listData;
    List<itemTournaListArea> _listScrollItem = new List<itemTournaListArea>();

    // DropDownMenu List
    UIPanel _panelDropDown = null;
    UIButton[] _btnDropMenu = new UIButton[(int)eTournaType.eType_Max];
    UILabel[] _lblDropMenu = new UILabel[(int)eTournaType.eType_Max];
    /// <summary>
    /// Tournament type byte for each drop-down slot, in eTournaType order; ShowDropDown compares
    /// these bytes to _bGameType to pick the highlighted label.
    /// </summary>
    byte[] _arrBDropType = new byte[(int)eTournaType.eType_Max];
    /// <summary>
    /// Current filter; it stays 0 until a menu entry is chosen.
    /// </summary>
    byte _bGameType;
    Color colSelect = new Color32(255, 213, 43, 255);

    private enum eTournaType
    {
        eType_All = 0,
        eType_GTD,
        eType_BIG,
        eType_SitGo,
        eType_Max
    }

    void InitUI()
    {
        Util.SafeFindComponent<UIScrollView>(ref _scroll, this.transform, "Scroll");
        Util.SafeFindComponent<UIGrid>(ref _grid, this.transform, "Scroll/grid");
        Util.SafeFindComponent<UIButton>(ref _btnGameType, this.transform, "SubTitle/Header/trGameType/btnGameType");
        Util.SafeFindComponent<UILabel>(ref _lblNoItem, this.transform, "lbl_NoneTournament");
        Util.SafeFindComponent<UIButton>(ref _btnMoveTicketList, this.transform, "btnTicketList");
        Util.SafeFindComponent<UIButton>(ref _btnListReload, this.transform, "btnListReload");
        Util.SafeFindComponent<UILabel>(ref _lblListReload, this.transform, "btnListReload/lblTicketList");
        Util.SafeFindComponent<UISprite>(ref _sprTimer, this.transform, "btnListReload/sprTimer");
        Util.SafeFindComponent<UILabel>(ref _lblTimerSec, this.transform, "btnListReload/sprTimer/lblTime");

        Util.SafeFindComponent<UIPanel>(ref _panelDropDown, this.transform, "DropDownMenu/panel");
        Util.SafeFindComponent<UIButton>(ref _btnDropMenu[0], this.transform, "DropDownMenu/panel/btnAll");
        Util.SafeFindComponent<UIButton>(ref _btnDropMenu[1], this.transform, "DropDownMenu/panel/btnGTD");
        Util.SafeFindComponent<UIButton>(ref _btnDropMenu[2], this.transform, "DropDownMenu/panel/btnBIG");
        Util.SafeFindComponent<UIButton>(ref _btnDropMenu[3], this.transform, "DropDownMenu/panel/btnSitGo");

        Util.SafeFindComponent<UILabel>(ref _lblDropMenu[0], this.transform, "DropDownMenu/panel/btnAll/lbl");
        Util.SafeFindComponent<UILabel>(ref _lblDropMenu[1], this.transform, "DropDownMenu/panel/btnGTD/lbl");
        Util.SafeFindComponent<UILabel>(ref _lblDropMenu[2], this.transform, "DropDownMenu/panel/btnBIG/lbl");
        Util.SafeFindComponent<UILabel>(ref _lblDropMenu[3], this.transform, "DropDownMenu/panel/btnSitGo/lbl");


        EventDelegate.Add(_btnGameType.onClick, OnClickDropDown);
        EventDelegate.Add(_btnMoveTicketList.onClick, OnClickTicketList);
        EventDelegate.Add(_btnListReload.onClick, OnClickListReload);

        // Slot 0 stores eType_All's own value, 0, while the other slots store tournament type
        // values that match the buttons found above.
        _arrBDropType[0] = (byte)eTournaType.eType_All;
        _arrBDropType[1] = (byte)DataContainer.eTournamentType.GAME_TYPE_GUARANTEE;
        _arrBDropType[2] = (byte)DataContainer.eTournamentType.GAME_TYPE_BIG_SLAM;
        _arrBDropType[3] = (byte)DataContainer.eTournamentType.GAME_TYPE_SIT_N_GO;

        for (int i = 0; i < (int)eTournaType.eType_Max; ++i)
            EventDelegate.Add(_btnDropMenu[i].onClick, OnClickDropDownMenu);

        _sprTimer.gameObject.SetActive(false);
    }

    void Start()
    {
        InitUI();
    }

    public void OnClickDropDown()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        ShowDropDown();
    }

    public void OnClickDropDownMenu()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        // The clicked entry is told apart by its GameObject name. A name outside the switch leaves
        // _bGameType unchanged but still closes the menu and rebuilds the list.
        string strName = UIButton.current.gameObject.name;
        Debug.Log("TournaListArea::OnClickDropDownMenu Click ObjectName:" + strName);
        switch (strName)
        {
            case "btnAll":
                this._bGameType = (byte)DataContainer.eTournamentType.GAME_TYPE_ALL;
                break;
            case "btnGTD":
                this._bGameType = (byte)DataContainer.eTournamentType.GAME_TYPE_GUARANTEE;
                break;
            case "btnBIG":
                this._bGameType = (byte)DataContainer.eTournamentType.GAME_TYPE_BIG_SLAM;
                break;
            case "btnSitGo":
                this._bGameType = (byte)DataContainer.eTournamentType.GAME_TYPE_SIT_N_GO;
                break;
        }

        HideDropDown();
        // Filters the stored _listData, so SetScrollList must have run first.
        List<MS_M_EnableRegTourInfo> listResult = SortingAndAgreement(_listData);
        ScrollList(listResult);
    }

    public void OnClickTicketList()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        if (_cbTicketListEvent != null)
            _cbTicketListEvent(TicketListEvent.eEvent.Evt_ChangeTicketList, null);
    }

    public void OnClickListReload()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        // Sends the request and disables the button at once; the disabled button blocks further
        // reloads until the coroutine turns it back on.
        SendPacketManager.Send_LMCS_MEnableRegTourReq(this.iTicketNo);

        StartCoroutine("DisableDelayButton");
        ButtonListReload_Enable(false);
        _sprTimer.gameObject.SetActive(true);
    }

    public void OnRegComplete(int nTournaNo)
    {
        // Marks every entry with the matching tournament number, so a number listed more than once
        // is marked in each place.
        for (int i = 0; i < _listData.Count; ++i)
        {
            if (_listData[i].nTournamentNo == nTournaNo)
            {
                _listData[i].bParticipated = 1;
            }
        }

        // The rebuilt list keeps the selected type filter and the end-time sort.
        ScrollList(SortingAndAgreement(_listData));
    }

    void ButtonListReload_Enable(bool isEnable)
    {
        _btnListReload.isEnabled = isEnable;
        // The enabled colour has the same RGBA as colSelect; disabled uses gray.
        _lblListReload.color = isEnable ? NGUIMath.HexToColor(0xFFD52BFF) : Color.gray;
    }

    /// <summary>
    /// Counts down from 30: the timer label shows 30, 29 and so on to 1, each for one second, so
    /// the button comes back after about 30 seconds with the renew text.
    /// </summary>
    IEnumerator DisableDelayButton()
    {
        int iCurrentTime = 30;

        while (true)
        {
            if (0 >= iCurrentTime)
            {
                _lblListReload.text = StringPack.GetString("STRING_TOURNAMENTLIST_RENEW");
                ButtonListReload_Enable(true);
                _sprTimer.gameObject.SetActive(false);
                yield break;
            }

            _lblTimerSec.text = string.Format("{0}", iCurrentTime);
            iCurrentTime--;
            yield return YieldCache.WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Returns a new list and leaves the input untouched. Entries pass when the filter is
    /// GAME_TYPE_ALL or equals bTournamentType, then they sort by tRegistEndTime from latest to
    /// earliest; end times 100, 300, 200 come out as 300, 200, 100. List.Sort is not stable, so
    /// entries with equal end times may change order between rebuilds.
    /// </summary>
    List<MS_M_EnableRegTourInfo> SortingAndAgreement(List<MS_M_EnableRegTourInfo> list)
    {
        List<MS_M_EnableRegTourInfo> listEnd = new List<MS_M_EnableRegTourInfo>();
        list.ForEach(delegate (MS_M_EnableRegTourInfo item) {
            if (_bGameType == (byte)DataContainer.eTournamentType.GAME_TYPE_ALL || _bGameType == item.bTournamentType)
            {
                listEnd.Add(item);
            }
        });

        listEnd.Sort(delegate(MS_M_EnableRegTourInfo item1, MS_M_EnableRegTourInfo item2) {
            if (item1.tRegistEndTime > item2.tRegistEndTime)
                return -1;
            else if (item1.tRegistEndTime < item2.tRegistEndTime)
                return 1;

            return 0;
        });

        return listEnd;
    }

    void ScrollList(List<MS_M_EnableRegTourInfo> list)
    {
        // Drops the old row references and the grid's children first, so each rebuild replaces the
        // whole list.
        _listScrollItem.Clear();
        if (_grid.transform.childCount > 0)
            NGUITools.DestroyChildren(_grid.transform);

        for (int i = 0; i < list.Count; ++i)
        {
            GameObject obj = GameObject.Instantiate(_refItem.gameObject);
            obj.transform.SetParent(_grid.transform);
            obj.transform.localScale = Vector3.one;
            obj.transform.position = Vector3.zero;
            _listScrollItem.Add(obj.GetComponent<itemTournaListArea>());
            // Each row also gets iTicketNo and the shared callback, so its own actions report to
            // the same owner.
            obj.GetComponent<itemTournaListArea>().SetItemInfo(list[i], iTicketNo, _cbTicketListEvent);

            // Toggling the copy off and on runs its OnDisable and OnEnable after it has been
            // parented and filled.
            obj.SetActive(false);
            obj.SetActive(true);
        }
        _grid.Reposition();
        _scroll.ResetPosition();

        // An empty list, including one emptied by the filter, shows the no-tournament label.
        if (list.Count == 0)
        {
            _lblNoItem.gameObject.SetActive(true);
        }
        else
        {
            _lblNoItem.gameObject.SetActive(false);
        }
    }


    public void SetScrollList(List<MS_M_EnableRegTourInfo> list)
    {
        // Keeps the reference rather than a copy, so OnRegComplete changes bParticipated on the
        // caller's items too; this first draw is neither filtered nor sorted.
        _listData = list;

        ScrollList(_listData);
    }

    void HideDropDown()
    {
        _panelDropDown.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the menu and colours the slot whose type byte equals _bGameType with colSelect, and
    /// every other slot white.
    /// </summary>
    void ShowDropDown()
    {
        _panelDropDown.gameObject.SetActive(true);

        for (int i = 0; i < (int)eTournaType.eType_Max; ++i)
        {
            if (this._bGameType == _arrBDropType[i])
            {
                _lblDropMenu[i].color = colSelect;
            }
            else
            {
                _lblDropMenu[i].color = Color.white;
            }
        }
    }
}
