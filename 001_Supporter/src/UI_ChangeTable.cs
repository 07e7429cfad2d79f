/*
 * Drives an in-game panel for moving to a table with a lower, higher or the same blind, switching
 * between default, select and cancel views through four animation clips. SetInfo sorts the table
 * options for the given bSINo by ascending seed money, finds the current blind and keeps its
 * neighbours as the up and down choices. Opening the panel runs Check_ButtonState, which flags
 * each choice whose entry fee exceeds the player's money. A choice first passes a daily loss-limit
 * web check in CheckMoneyOver, then sets isOnChangeTable and iDirection. It either closes the
 * connection at once or waits in the cancel view. JoinTable later reads iDirection to pick which
 * option number to join.
 */
using UnityEngine;
using SimpleJSON;
using System;

public class UI_ChangeTable : MonoBehaviour
{
    [SerializeField]
    UISprite _spr_Bg;
    [SerializeField]
    UIWidget _point_SpawnSpecialTollTip; //! 출현 포인트

    [Header("Animation")]
    [SerializeField]
    Animation Anim_UI_ChangeTable;

    [Header("UI - Defalut")]
    [SerializeField]
    UIWidget _con_Default;
    [SerializeField]
    UILabel _lbl_curBlind;
    [SerializeField]
    UIButton _btn_ChangeTable;

    [Header("UI - Select")]
    [SerializeField]
    UIWidget _con_Select;
    [SerializeField]
    UILabel _lbl_DownBlind_value;
    [SerializeField]
    UILabel _lbl_CurrentBlind_value;
    [SerializeField]
    UILabel _lbl_UpBlind_value;
    [SerializeField]
    UIButton _btn_Down;
    [SerializeField]
    UIButton _btn_ReSearch;
    [SerializeField]
    UIButton _btn_Up;
    [SerializeField]
    UISprite _spr_btn_Down;
    [SerializeField]
    UISprite _spr_btn_ReSearch;
    [SerializeField]
    UISprite _spr_btn_Up;

    [Header("UI - Cancel")]
    [SerializeField]
    UIWidget _con_Cancel;
    [SerializeField]
    UILabel _lbl_TargetBlind_value;
    [SerializeField]
    UIButton _btn_Cancel;

    GameSceneManager _gameSceneManager;

    /// <summary>
    /// Size passed to every ToolTip.Open call in this class.
    /// </summary>
    readonly Vector2 SIZE_TOOLTIP_CHANGE_TABLE = new Vector2(510, 280);

    /// <summary>
    /// Up and Down are the neighbours of Current in the sorted option list and stay null at the
    /// ends of that list; Current is only assigned when SetInfo finds a matching blind.
    /// </summary>
    TableOption option_Up, option_Current, option_Down;

    /// <summary>
    /// Chosen move: 1 means up, -1 means down, 0 means the current blind; JoinTable reads it to
    /// choose the option.
    /// </summary>
    int iDirection;
    /// <summary>
    /// Kept from SetInfo for CloseConnect and the seat lookup.
    /// </summary>
    int _serverID;

    /// <summary>
    /// Set by Check_ButtonState when the entry fee is above the player's money; the click callbacks
    /// read these to show the not-enough-money tooltip instead of moving.
    /// </summary>
    bool isBlockUp;
    bool isBlockCurrent;
    bool isBlockDown;


    /// <summary>
    /// Full-area button that is active only while the select view is shown; clicking it animates
    /// the panel back to the default view.
    /// </summary>
    public UIButton btn_collider;

    /// <summary>
    /// Start runs once per component, so each handler is added only once.
    /// </summary>
    void Start()
    {
        EventDelegate.Add(_btn_ChangeTable.onClick, OnClick_ChangeTable);
        EventDelegate.Add(_btn_Down.onClick, OnClick_Down);
        EventDelegate.Add(_btn_Up.onClick, OnClick_Up);
        EventDelegate.Add(_btn_ReSearch.onClick, OnClick_ReSearch);
        EventDelegate.Add(_btn_Cancel.onClick, OnClick_Cancel);

        EventDelegate.Add(btn_collider.onClick, OnClick_Collider);
    }

    /// <summary>
    /// Resets the panel to the default view with "-" placeholders; it clears the pending-change
    /// flag and direction but not the stored options.
    /// </summary>
    public void init()
    {
        GameManager.Instance.isOnChangeTable = false;
        iDirection = 0;

        _lbl_curBlind.text = "-";
        _lbl_CurrentBlind_value.text = "-";
        _lbl_DownBlind_value.text = "-";
        _lbl_UpBlind_value.text = "-";
        _lbl_TargetBlind_value.text = "-";

        _con_Cancel.gameObject.SetActive(false);
        _con_Select.gameObject.SetActive(false);
        _con_Default.gameObject.SetActive(true);

        // The x offset equals minus half of the 197 width given to the background below.
        _con_Default.transform.localPosition = new Vector3(-98.5f, 0, 0);

        _spr_Bg.gameObject.GetComponent<AnimatedWidget>().width = 197;
    }

    /// <summary>
    /// Rebuilds the panel for a table: resets the view, loads and sorts the options for bSINo, and
    /// fills the labels and button states around the entry whose seed money equals n64SBlind.
    /// </summary>
    public void SetInfo(int ServerID, byte bSINo, long n64SBlind, GameSceneManager gameSceneManager)
    {
        init();

        btn_collider.gameObject.SetActive(false);

        isBlockUp = isBlockCurrent = isBlockDown = false;

        // 스피너 종료하기.
        Singleton<SceneLoadingUI>.Instance.Force_Hide();

        _gameSceneManager = gameSceneManager;

        iDirection = 0;
        GameManager.Instance.isOnChangeTable = false;

        _serverID = ServerID;

        // Neighbours are cleared so that ones from an earlier call cannot linger if the new blind
        // sits at an end or is not found.
        option_Down = option_Up = null;

        TableOptions T = DataHelper.Instance().Find<TableOptions>();
        // Without option data the panel stays on the "-" placeholders and the first-run guide
        // below is skipped.
        if (T == null)
            return;
        System.Collections.Generic.List<TableOption> option = T.GetList(bSINo);
        // Sorting by ascending seed money makes index - 1 the next lower blind and index + 1 the
        // next higher one.
        option.Sort(AssignManager.Instance.Sort_OptionSeed_Ascending);

        // Example: seeds 100, 200, 400 with n64SBlind 200 match index 1, so Down is 100, Up is
        // 400, and each label shows seed/seed×2, such as 100/200.
        for (int index = 0; index < option.Count; index++)
        {
            if (option[index].n64SeedMoney == n64SBlind)
            {
                // Same blind built twice: a one-line form for the default view and a form split
                // over two lines for the select view's middle label.
                string strCurBlind = string.Format("{0}/{1}", GameManager.Instance.ToStringMoney(option[index].n64SeedMoney, Define.eMoneyType.MONEY_DEFAULT, true, false, true), GameManager.Instance.ToStringMoney(option[index].n64SeedMoney * 2, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
                string strCurBlind1 = string.Format("{0}/\n{1}", GameManager.Instance.ToStringMoney(option[index].n64SeedMoney, Define.eMoneyType.MONEY_DEFAULT, true, false, true), GameManager.Instance.ToStringMoney(option[index].n64SeedMoney * 2, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
                _lbl_curBlind.text = strCurBlind;
                _lbl_CurrentBlind_value.text = strCurBlind1;
                option_Current = option[index];

                // Both arrows start enabled and normal, and the end cases below turn one of them
                // off.
                _spr_btn_Up.spriteName = "ingame_tableChange_btn_normal";
                _spr_btn_Down.spriteName = "ingame_tableChange_btn_normal";
                _btn_Up.GetComponent<BoxCollider>().enabled = true;
                _btn_Down.GetComponent<BoxCollider>().enabled = true;

                // Lowest blind: there is no lower table, and the up arrow is kept only when the
                // list has a second entry; a list of one disables both arrows.
                if (index == 0)
                {
                    if (option.Count > 1)
                        option_Up = option[index + 1];

                    _spr_btn_Down.spriteName = "ingame_tableChange_empty";
                    _btn_Down.GetComponent<BoxCollider>().enabled = false;

                    if (option_Up != null)
                        _lbl_UpBlind_value.text = string.Format("{0}/\n{1}", GameManager.Instance.ToStringMoney(option_Up.n64SeedMoney, Define.eMoneyType.MONEY_DEFAULT), GameManager.Instance.ToStringMoney(option_Up.n64SeedMoney * 2, Define.eMoneyType.MONEY_DEFAULT));
                    else
                    {
                        _spr_btn_Up.spriteName = "ingame_tableChange_empty";
                        _btn_Up.GetComponent<BoxCollider>().enabled = false;
                    }

                    _btn_Up.gameObject.SetActive(true);
                }
                else if (option.Count - 1 == index)
                {
                    // Highest blind with index above zero: the up arrow is turned off and only the
                    // lower neighbour is shown.
                    option_Down = option[index - 1];

                    _spr_btn_Up.spriteName = "ingame_tableChange_empty";
                    _btn_Up.GetComponent<BoxCollider>().enabled = false;

                    _lbl_DownBlind_value.gameObject.SetActive(true);
                    _lbl_DownBlind_value.text = string.Format("{0}/\n{1}", GameManager.Instance.ToStringMoney(option_Down.n64SeedMoney, Define.eMoneyType.MONEY_DEFAULT), GameManager.Instance.ToStringMoney(option_Down.n64SeedMoney * 2, Define.eMoneyType.MONEY_DEFAULT));
                    _btn_Down.gameObject.SetActive(true);
                }
                else
                {
                    // Middle entry: both neighbours exist, so both labels and options are filled.
                    _btn_Up.gameObject.SetActive(true);
                    _btn_Down.gameObject.SetActive(true);

                    _lbl_UpBlind_value.text = string.Format("{0}/\n{1}", GameManager.Instance.ToStringMoney(option[index + 1].n64SeedMoney, Define.eMoneyType.MONEY_DEFAULT), GameManager.Instance.ToStringMoney(option[index + 1].n64SeedMoney * 2, Define.eMoneyType.MONEY_DEFAULT));

                    _lbl_DownBlind_value.text = string.Format("{0}/\n{1}", GameManager.Instance.ToStringMoney(option[index - 1].n64SeedMoney, Define.eMoneyType.MONEY_DEFAULT), GameManager.Instance.ToStringMoney(option[index - 1].n64SeedMoney * 2, Define.eMoneyType.MONEY_DEFAULT));

                    option_Up = option[index + 1];
                    option_Down = option[index - 1];
                }

                // Only the first entry with a matching seed is used.
                break;
            }
        }

        // Only the presence of the key is tested, so the guide tooltip appears just the first time
        // this runs on the device; the stored value is never read here.
        if (!PlayerPrefs.HasKey("Show_ChangeTable_GuideToolTip"))
        {
            //--- 앱 최초실행 키생성.
            PlayerPrefs.SetString("Show_ChangeTable_GuideToolTip", "TRUE");
            Singleton<ToolTip>.Instance.Open(_point_SpawnSpecialTollTip.transform, SIZE_TOOLTIP_CHANGE_TABLE, StringPack.GetString("STRING_CHANGE_TABLE_POPUP_MSG0"), StringPack.GetString("STRING_CHANGE_TABLE_POPUP_MSG1"), UIWidget.Pivot.Right);
        }
    }

    /// <summary>
    /// Hides the event-bet display and closes all popups, then asks the lobby to join by option
    /// number. Up wins when iDirection is 1, down when it is -1, and otherwise the current option
    /// is used. A missing up or down option falls through to the current one.
    /// </summary>
    public void JoinTable()
    {
        if (_gameSceneManager != null)
        {
            _gameSceneManager.gameUI.eventBetController._objShow.gameObject.SetActive(false);
        }

        PopupManager.Instance.CloseAllPopup(false);

        if (option_Up != null && iDirection == 1)
        {
            LobbyManager.Instance.OnJoinRecommendTable(option_Up.wTableOptionNo, true);
            return;
        }

        if (option_Down != null && iDirection == -1)
        {
            LobbyManager.Instance.OnJoinRecommendTable(option_Down.wTableOptionNo, true);
            return;
        }

        if (option_Current != null)
        {
            LobbyManager.Instance.OnJoinRecommendTable(option_Current.wTableOptionNo, true);
        }
    }

    /// <summary>
    /// Compares each option's entry fee with total account plus play money. Example: 5000 + 1000 =
    /// 6000 against an up fee of 10000 gives the disabled sprite and isBlockUp. The collider stays
    /// enabled so the click still reaches OnClick_Up, which shows the not-enough-money tooltip.
    /// </summary>
    public void Check_ButtonState()
    {
        long myMoney = GlobalData.GetDBLoginInfo().n64TotalAccount + GlobalData.GetDBLoginInfo().n64TotalPlayMoney;

        if (option_Up != null && option_Up.n64EnterFee > myMoney)
        {
            _spr_btn_Up.spriteName = "ingame_tableChange_btn_disabled";
            _btn_Up.GetComponent<BoxCollider>().enabled = true;
            isBlockUp = true;
        }
        else
        {
            // An arrow showing the empty sprite has no option in that direction, so it is left
            // empty rather than restored to normal.
            if (!_spr_btn_Up.spriteName.Equals("ingame_tableChange_empty"))
                _spr_btn_Up.spriteName = "ingame_tableChange_btn_normal";
            isBlockUp = false;
        }

        if (option_Down != null && option_Down.n64EnterFee > myMoney)
        {
            _spr_btn_Down.spriteName = "ingame_tableChange_btn_disabled";
            _btn_Down.GetComponent<BoxCollider>().enabled = true;
            isBlockDown = true;
        }
        else
        {
            if (!_spr_btn_Down.spriteName.Equals("ingame_tableChange_empty"))
                _spr_btn_Down.spriteName = "ingame_tableChange_btn_normal";
            isBlockDown = false;
        }

        // The search button is dimmed through alpha instead of a sprite swap.
        if (option_Current != null && option_Current.n64EnterFee > myMoney)
        {
            _spr_btn_ReSearch.alpha = 0.5f;
            isBlockCurrent = true;
            _btn_ReSearch.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            _spr_btn_ReSearch.alpha = 1f;
            isBlockCurrent = false;
        }
    }

    /// <summary>
    /// Opens the select view; block states are recomputed on each open because the player's money
    /// can change between hands.
    /// </summary>
    void OnClick_ChangeTable()
    {
        if (isAnimated())
            return;

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK, 0, 0f);

        PlayAnim_ToSelect();

        GameManager.Instance.isOnChangeTable = false;
        iDirection = 0;

        Check_ButtonState();

        TrackingManager.Instance.InAppEvent("ingame_move");
    }

    /// <summary>
    /// Order matters. The loss-limit check comes first, and on refusal the panel returns to default
    /// with the limit tooltip. The fee block comes next. Only then are the flag and the -1
    /// direction set.
    /// </summary>
    void OnClick_Down()
    {
        if (isAnimated())
            return;

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK, 0, 0f);

        CheckMoneyOver((isSuccess, lUserLimitChips) =>
        {
            // Example: an entry fee of 50000 with 30000 chips left under the daily limit is
            // refused, as is any failed or non-positive limit result.
            if (isSuccess == false || option_Down.n64EnterFee > lUserLimitChips)
            {
                OnClick_Cancel();
                Singleton<ToolTip>.Instance.Open(_point_SpawnSpecialTollTip.transform, SIZE_TOOLTIP_CHANGE_TABLE, StringPack.GetString("STRING_CHANGE_TABLE_POPUP_MSG0"), StringPack.GetString("STRING_CHANGE_TABLE_POPUP_MSG3"), UIWidget.Pivot.Right);
                return;
            }

            if (isBlockDown)
            {
                Singleton<ToolTip>.Instance.Open(_point_SpawnSpecialTollTip.transform, SIZE_TOOLTIP_CHANGE_TABLE, StringPack.GetString("STRING_CHANGE_TABLE_POPUP_MSG0"), StringPack.GetString("STRING_CHANGE_TABLE_POPUP_MSG2"), UIWidget.Pivot.Right);
                return;
            }

            GameManager.Instance.isOnChangeTable = true;
            iDirection = -1;

            // A player with no cards in hand or already folded leaves at once; otherwise the
            // target blind is shown and the panel waits in the cancel view with the change
            // pending.
            if (_gameSceneManager.hasPlayerOwnCard() == false || _gameSceneManager.isPlayerFolded())
            {
                CloseConnect(_serverID);
                return;
            }

            string strCurBlind = string.Format("{0}/{1}", GameManager.Instance.ToStringMoney(option_Down.n64SeedMoney, Define.eMoneyType.MONEY_DEFAULT), GameManager.Instance.ToStringMoney(option_Down.n64SeedMoney * 2, Define.eMoneyType.MONEY_DEFAULT));
            _lbl_TargetBlind_value.text = strCurBlind;
            PlayAnim_ToCancel();
        });
    }

    /// <summary>
    /// Same steps as OnClick_Down, applied to option_Up with direction 1.
    /// </summary>
    void OnClick_Up()
    {
        if (isAnimated())
            return;

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK, 0, 0f);
        CheckMoneyOver((isSuccess, lUserLimitChips) =>
        {
            if (isSuccess == false || option_Up.n64EnterFee > lUserLimitChips)
            {
                OnClick_Cancel();

                Singleton<ToolTip>.Instance.Open(_point_SpawnSpecialTollTip.transform, SIZE_TOOLTIP_CHANGE_TABLE, StringPack.GetString("STRING_CHANGE_TABLE_POPUP_MSG0"), StringPack.GetString("STRING_CHANGE_TABLE_POPUP_MSG3"), UIWidget.Pivot.Right);
                return;
            }

            if (isBlockUp)
            {
                Singleton<ToolTip>.Instance.Open(_point_SpawnSpecialTollTip.transform, SIZE_TOOLTIP_CHANGE_TABLE, StringPack.GetString("STRING_CHANGE_TABLE_POPUP_MSG0"), StringPack.GetString("STRING_CHANGE_TABLE_POPUP_MSG2"), UIWidget.Pivot.Right);
                return;
            }

            GameManager.Instance.isOnChangeTable = true;
            iDirection = 1;

            if (_gameSceneManager.hasPlayerOwnCard() == false || _gameSceneManager.isPlayerFolded())
            {
                CloseConnect(_serverID);
                return;
            }

            string strCurBlind = string.Format("{0}/{1}", GameManager.Instance.ToStringMoney(option_Up.n64SeedMoney, Define.eMoneyType.MONEY_DEFAULT), GameManager.Instance.ToStringMoney(option_Up.n64SeedMoney * 2, Define.eMoneyType.MONEY_DEFAULT));
            _lbl_TargetBlind_value.text = strCurBlind;
            PlayAnim_ToCancel();
        });
    }

    /// <summary>
    /// Same steps applied to the current blind with direction 0, so JoinTable picks a table with
    /// the same option.
    /// </summary>
    void OnClick_ReSearch()
    {
        if (isAnimated())
            return;

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK, 0, 0f);

        CheckMoneyOver((isSuccess, lUserLimitChips) =>
        {
            if (isSuccess == false || option_Current.n64EnterFee > lUserLimitChips)
            {
                OnClick_Cancel();
                Singleton<ToolTip>.Instance.Open(_point_SpawnSpecialTollTip.transform, SIZE_TOOLTIP_CHANGE_TABLE, StringPack.GetString("STRING_CHANGE_TABLE_POPUP_MSG0"), StringPack.GetString("STRING_CHANGE_TABLE_POPUP_MSG3"), UIWidget.Pivot.Right);
                return;
            }

            if (isBlockCurrent)
            {
                Singleton<ToolTip>.Instance.Open(_point_SpawnSpecialTollTip.transform, SIZE_TOOLTIP_CHANGE_TABLE, StringPack.GetString("STRING_CHANGE_TABLE_POPUP_MSG0"), StringPack.GetString("STRING_CHANGE_TABLE_POPUP_MSG2"), UIWidget.Pivot.Right);
                return;
            }

            GameManager.Instance.isOnChangeTable = true;
            iDirection = 0;

            if (_gameSceneManager.hasPlayerOwnCard() == false || _gameSceneManager.isPlayerFolded())
            {
                CloseConnect(_serverID);
                return;
            }

            string strCurBlind = string.Format("{0}/{1}", GameManager.Instance.ToStringMoney(option_Current.n64SeedMoney, Define.eMoneyType.MONEY_DEFAULT), GameManager.Instance.ToStringMoney(option_Current.n64SeedMoney * 2, Define.eMoneyType.MONEY_DEFAULT));
            _lbl_TargetBlind_value.text = strCurBlind;
            PlayAnim_ToCancel();
        });
    }

    /// <summary>
    /// Drops a pending change: returns from the cancel view and clears the flag and direction, so a
    /// later JoinTable uses the current option.
    /// </summary>
    void OnClick_Cancel()
    {
        if (isAnimated())
            return;

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK, 0, 0f);

        PlayAnim_ToDefalut_FromCancel();
        GameManager.Instance.isOnChangeTable = false;
        iDirection = 0;
    }

    /// <summary>
    /// With a change pending and no reconnect running, the panel is in the cancel view and reverses
    /// from there; otherwise it reverses from the select view. The pending change is cleared in
    /// both cases.
    /// </summary>
    public void OnClick_Collider()
    {
        if (isAnimated())
            return;

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK, 0, 0f);

        if (GameManager.Instance.isOnChangeTable && !ReconnectBase.isReconnecting)
        {
            PlayAnim_ToDefalut_FromCancel();

        }
        else
        {
            PlayAnim_ToDefalut_FromSelect();
        }

        GameManager.Instance.isOnChangeTable = false;
        iDirection = 0;
    }

    /// <summary>
    /// Shows the loading spinner. A player who holds a seat (number 0 or above) sends a
    /// connection-close packet. Otherwise the open scene is told directly through the OnChangeTable
    /// message, which has no receiver requirement.
    /// </summary>
    void CloseConnect(int __ServerID)
    {
        Singleton<SceneLoadingUI>.Instance.Force_Show();

        int mySeatNo = GameManager.Instance.GetMySeatNo(_serverID);

        if (-1 < mySeatNo)
        {
            SendPacketManager.Send_MPBT_ConnectClose(_serverID);
        }

        else
        {
            SceneManager.Instance.getOpenScene.SendMessage("OnChangeTable", _serverID, SendMessageOptions.DontRequireReceiver);
            return;
        }
    }

    /// <summary>
    /// Stopping and rewinding to time 0 restarts the clip from its start even if it ran before; the
    /// select view is the only one that enables the collider.
    /// </summary>
    void PlayAnim_ToSelect()
    {
        Anim_UI_ChangeTable.Stop();
        Anim_UI_ChangeTable["Anim_UI_ChangeTable_ToSelect"].time = 0f;
        Anim_UI_ChangeTable.Play("Anim_UI_ChangeTable_ToSelect");
        btn_collider.gameObject.SetActive(true);
    }

    void PlayAnim_ToCancel()
    {
        Anim_UI_ChangeTable.Stop();
        Anim_UI_ChangeTable["Anim_UI_ChangeTable_ToCancel"].time = 0f;
        Anim_UI_ChangeTable.Play("Anim_UI_ChangeTable_ToCancel");
        btn_collider.gameObject.SetActive(false);
    }

    void PlayAnim_ToDefalut_FromSelect()
    {
        Anim_UI_ChangeTable.Stop();
        Anim_UI_ChangeTable["Anim_UI_ChangeTable_ToDefault_FromSelect"].time = 0f;
        Anim_UI_ChangeTable.Play("Anim_UI_ChangeTable_ToDefault_FromSelect");
        btn_collider.gameObject.SetActive(false);
    }

    void PlayAnim_ToDefalut_FromCancel()
    {
        Anim_UI_ChangeTable.Stop();
        Anim_UI_ChangeTable["Anim_UI_ChangeTable_ToDefault_FromCancel"].time = 0f;
        Anim_UI_ChangeTable.Play("Anim_UI_ChangeTable_ToDefault_FromCancel");
        btn_collider.gameObject.SetActive(false);
    }

    /// <summary>
    /// True while any of the four transition clips plays; each click handler returns early in that
    /// case, so transitions are never interrupted.
    /// </summary>
    bool isAnimated()
    {
        return Anim_UI_ChangeTable.IsPlaying("Anim_UI_ChangeTable_ToDefault_FromCancel") || Anim_UI_ChangeTable.IsPlaying("Anim_UI_ChangeTable_ToDefault_FromSelect") || Anim_UI_ChangeTable.IsPlaying("Anim_UI_ChangeTable_ToCancel") || Anim_UI_ChangeTable.IsPlaying("Anim_UI_ChangeTable_ToSelect");
    }

    /// <summary>
    /// Requests the daily loss-limit URL with the user number and login token. On success the
    /// callback gets (true, remaining chips) when the remaining amount is above zero, and (false,
    /// amount) otherwise. A request failure gives (false, 0).
    /// </summary>
    void CheckMoneyOver(Action<bool, long> callback = null)
    {
        string strParam = string.Format("usn={0}&loginToken={1}", GlobalData.g_iMyUserNo, GlobalData.GetDBLoginInfo().szLoginToken);
        string strUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_DailyLossLimit, strParam);

        DownManager.AddDelegateCallback(EDownManagerType.API, strUrl, false,
            (CDownManagerItem json) =>
            {
                JSONNode flagNode = JSONNode.Parse(json.objDownloaded as string);
                // When the body does not parse, the callback is never called, so the click that
                // started the check has no effect.
                if (flagNode == null) return;

                JSONNode jsonArray = flagNode["LOSS_LIMIT_REMAIN"];
                // The first element of LOSS_LIMIT_REMAIN is read as a double and truncated, for
                // example 12345.9 becomes 12345.
                var lUset_DailyLimitChips = (long)jsonArray[0]["user_daily_limit_chips"].AsDouble;

                if (lUset_DailyLimitChips > 0)
                {
                    callback(true, lUset_DailyLimitChips);
                    return;
                }

                callback(false, lUset_DailyLimitChips);
                return;
            },
            (CDownManagerItem json) =>
            {
                callback(false, 0);
                return;
            }
        );
    }

    /// <summary>
    /// Closes the shared tooltip that this panel may have opened.
    /// </summary>
    public void OnDestory()
    {
        Singleton<ToolTip>.Instance.Close();
    }
}
