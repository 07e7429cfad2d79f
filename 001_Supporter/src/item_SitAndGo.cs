/*
 * Shows one sit-and-go option in the lobby list and handles joining it. SetItem stores a
 * Client_QuarevanOption and fills in the name, prize, buy-in and player count. It then sets the
 * register button text and the ticket toggle, both of which depend on whether the player is
 * already in this game. The ticket toggle writes its state back into the shared option object.
 * OnClickItem reconnects to a running game, sends a registration paid by money or ticket, or opens
 * the store when funds fall short.
 */
using UnityEngine;

public class item_SitAndGo : MonoBehaviour
{
	public enum StateType
	{
		REGISTER = 0,
		LATEREGI,
		REGISTERING,
		PLAYING,
		FINISH,
		CANCELABLE
	}

	[SerializeField]
	private UIButton _btnEnter = null;
    [SerializeField]
    private UILabel _lblName = null;
    [SerializeField]
    private UILabel _lblPrizeValue = null;
    [SerializeField]
    private UILabel _lblParticipantsCount = null;
    [SerializeField]
    private UILabel _lblBuyin = null;
	[SerializeField]
	private UILabel _lbl_Register = null;
    [SerializeField]
    private UIToggle _togCheckTicket = null;

    [Header("Ticket Check Color"), SerializeField]
    private UISprite    _sprCheckTicket = null;
    [SerializeField]
    private UILabel     _lblCheckTicket = null;
    /// <summary>
    /// Reads through _option, so it is valid only after SetItem has stored an option.
    /// </summary>
    public long n64RegisterMoney { get { return _option.n64RegisterMoney; } }

    private long _lPrize = 0;
	/// <summary>
	/// True when the player is already in this game. It switches the button text, locks the ticket
	/// toggle and makes a click reconnect instead of register.
	/// </summary>
	private bool _isInplaying = false;
    private Client_QuarevanOption _option;

    void Start()
	{
        EventDelegate.Add(_btnEnter.onClick, OnClickItem);
    }

    void OnDisable()
    {
        // Stops any iTween on the first child, so the item needs at least one child.
        iTween.Stop(transform.GetChild(0).gameObject);
    }

    void UpdateRegsterButtonState()
    {
        if(_isInplaying)
        {
            _lbl_Register.text = StringPack.GetString("STRING_LOBBY_SITANDGO_BUTTON1");
        }
        else
        {
            // A ticket allows registering outright; otherwise the account balance must cover money
            // plus fee. Example: 1000 plus a 100 fee needs a balance of at least 1100.
            if (_option.isTicketUse || (GlobalData.GetDBLoginInfo().n64TotalAccount >= _option.n64RegisterMoney + _option.n64RegisterFee))
                _lbl_Register.text = StringPack.GetString("STRING_LOBBY_SITANDGO_BUTTON2");
            else
                _lbl_Register.text = StringPack.GetString("STRING_LOBBY_SITANDGO_BUTTON3");
        }
    }

	public void SetItem(Client_QuarevanOption option, bool isInplay = false)
	{
        // A null option is logged and ignored, and the previous display stays.
        if(option == null)
        {
            Debug.Log("Option Null");
            return;
        }

        _option = option;
        // The prize is seat count times registration money, without the fee. Example: 6 seats at
        // 1000 gives 6000.
        _lPrize = _option.bMaxSeat * _option.n64RegisterMoney;

        string strName = string.Format("{0}{1}", _option.bMaxSeat, StringPack.GetString("STRING_SITANDGO_TITLE"));

        _lblName.text               = strName;
        _lblPrizeValue.text         = GameManager.Instance.ToStringMoney(_lPrize);
		_lblBuyin.text              = string.Format("{0}", string.Format(StringPack.GetString("STRING_SITANDGO_BUYIN"), GameManager.Instance.ToStringMoney(_option.n64RegisterMoney + _option.n64RegisterFee)));
		// Must be set before UpdateRegsterButtonState and TicketButtonEffect, because both read
		// it.
		_isInplaying                = isInplay;
        _togCheckTicket.value       = _option.isTicketUse;

        UpdateRegsterButtonState();
        TicketButtonEffect(_option.bTicketBuyinYn);
        SetParticipantsCount(option.bUserCnt);
    }

    void TicketButtonEffect(int __iCnt)
    {
        Color colorEnable;
        // The toggle is usable only when the player holds tickets and is not already in the game;
        // otherwise it is greyed out.
        if (__iCnt > 0 && !_isInplaying)
        {
            _togCheckTicket.enabled = true;
            ColorUtility.TryParseHtmlString("#FFFFFFFF", out colorEnable);
            _lblCheckTicket.color   = colorEnable;
            _sprCheckTicket.color   = colorEnable;
            _lblCheckTicket.text    = string.Format(StringPack.GetString("STRING_SITANDGO_USE_TICKET"), __iCnt);
        }
        else
        {
            TweenColor tmpTween = _lblCheckTicket.gameObject.GetComponent<TweenColor>();
            // If the label has a colour tween, it is switched off, along with the sprite's, so the
            // grey set below is not animated away.
            if (tmpTween)
            {
                tmpTween.enabled        = false;
                tmpTween                = _sprCheckTicket.gameObject.GetComponent<TweenColor>();
                tmpTween.enabled        = false;
            }
            _togCheckTicket.enabled = false;
            ColorUtility.TryParseHtmlString("#6f6f6f", out colorEnable);
            _sprCheckTicket.color   = colorEnable;
            _lblCheckTicket.color = colorEnable;
            _lblCheckTicket.text = string.Format(StringPack.GetString("STRING_SITANDGO_USE_TICKET"), __iCnt);
        }
    }

    public void SetParticipantsCount(int __iCount)
    {
        // Pads to three digits. Example: 7 shows 007.
        _lblParticipantsCount.text  = string.Format("{0:d3}", __iCount);
    }

    public void SetUserPossibleTicket(int __iCnt)
    {
        TicketButtonEffect(__iCnt);
    }

    public void OnToggleTicket()
    {
        Debug.Log("item_SitAndGo::OnToggleTicket value:" + _togCheckTicket.value);
        // Client_QuarevanOption is a class, so every holder of the same option object sees this
        // change.
        _option.isTicketUse = _togCheckTicket.value;
        // The buy-in label shows the ticket word while the toggle is on, and money plus fee
        // otherwise.
        if (_togCheckTicket.value)
            _lblBuyin.text = string.Format(StringPack.GetString("STRING_SITANDGO_BUYIN"), StringPack.GetString("STRING_TICKET_U"));
        else
            _lblBuyin.text = string.Format(StringPack.GetString("STRING_SITANDGO_BUYIN"), GameManager.Instance.ToStringMoney(_option.n64RegisterMoney + _option.n64RegisterFee));
        UpdateRegsterButtonState();
    }

	public void OnClickItem()
	{
		// In-play items reconnect to the running game using the tournament number held by
		// SitAndGoList.
		if(_isInplaying)
		{
			//진행중 대회 입장
			SendPacketManager.Send_LMCS_QuarevanInplayConnectInfoReq(DataHelper.Instance().Find<SitAndGoList>().nInplayQuarevanTournamentNo);
			PopupManager.Instance.AddLoading();
		}
		else
		{
            //SIT_AND_GO_TOURNAMENT 신청
            long lTotalMoney = GlobalData.GetDBLoginInfo().n64TotalAccount + GlobalData.GetDBLoginInfo().n64TotalPlayMoney;
            Debug.Log("[SetJoinAble] : " + lTotalMoney);
            // Affordability here counts account money plus play money. Example: register 1000 and
            // fee 100, with 800 in the account and 400 in play money, gives 1200, which is enough.
            if (_togCheckTicket.value || lTotalMoney >= _option.n64RegisterMoney + _option.n64RegisterFee)
            {
                // 현재 판돈/리바이 비용 세팅.
                Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
                // Stores the full entry cost and the option number before sending. The packet flag
                // marks a ticket registration or a money registration.
                GameManager.Instance.lTournamentRebuyMoney = (long)_option.n64RegisterMoney + (long)_option.n64RegisterFee;
                LobbyManager.Instance._wGameTableOptionNo = _option.wQuarevanOptionNo;
                SendPacketManager.Send_LMCS_QuarevanRegistrationReq(_option.wQuarevanOptionNo, (byte)(_togCheckTicket.value ? (int)PACKET_BIT_FORMAT_G_SIT_AND_GO_TOURNAMENT.FORMAT_G_QUAREVAN_FREE_USE_TICKET
                                                                                               : (int)PACKET_BIT_FORMAT_G_SIT_AND_GO_TOURNAMENT.FORMAT_G_QUAREVAN_FREE_REGISTRATION));
                PopupManager.Instance.AddLoading();
            }
            else
            {
                // Without a ticket or enough money, the store opens instead.
                PopupManager.Instance.ShowStore();
            }
        }
	}

    void CallBack_OnGroupItemAnimationAppearEnd()
    {
        // Turns the enter button's collider back on so it can be clicked again.
        _btnEnter.GetComponent<BoxCollider>().enabled = true;
    }
}
