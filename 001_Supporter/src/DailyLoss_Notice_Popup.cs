/*
 * Shows the in-game loss-limit notice with the limit that was set and the amount already lost, and
 * leaves the game room when it closes if a game was passed to Set_Data.
 */
using UnityEngine;

public class DailyLoss_Notice_Popup : PopupBase
{ 
    [Header("   -- Only DailyLoss_Notice_Popup")]
    [SerializeField] private UILabel _lbl_State;
    [SerializeField] private UILabel _lbl_SetMoney;
    [SerializeField] private UILabel _lbl_CurrentMoney;

    private BaseGame _ref_BaseGame;

    protected override void Start()
    {
        Init();
        base.Start();
    }

    protected override void OnEnable()
    {
        Init();
        base.OnEnable();
    }

    private void Init()
    {
    }

    public void Set_Data(long __setMoney, long __currentMoney, string __strKey_State, BaseGame __GC = null)
    {
        _lbl_State.text = StringPack.GetString(__strKey_State);
        _lbl_SetMoney.text = string.Format(StringPack.GetString("STRING_DAILY_LOSSMONEY_INGAMEPOPUP3"), GameManager.Instance.ToStringMoney(__setMoney));
        // The loss is shown as a minus sign plus setMoney minus currentMoney; for example, 70e6
        // and 20e6 display as "-" followed by 50e6 formatted.
        _lbl_CurrentMoney.text = string.Format(StringPack.GetString("STRING_DAILY_LOSSMONEY_INGAMEPOPUP4"), "-" + GameManager.Instance.ToStringMoney(__setMoney - __currentMoney));
        _ref_BaseGame = __GC;
    }

    public void OnClick_OK()
    {
        ClosePopup();
    }

    /// <summary>
    /// OK and every other close path come through here, so a popup given a BaseGame always exits
    /// that room before closing.
    /// </summary>
    public override void ClosePopup()
    {
        if (null != _ref_BaseGame)
        {
            _ref_BaseGame.OnExitGameRoom();
        }
        base.ClosePopup();
    }
}
