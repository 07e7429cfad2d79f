/*
 * Fills one tournament-list row from an MS_M_EnableRegTourInfo record and routes its two buttons.
 * Clicks either report back through the callback given to SetItemInfo or send a registration
 * request.
 */
using UnityEngine;

public class itemTournaListArea : MonoBehaviour
{
	private UILabel		_lblStartTime;
	private UILabel		_lblRegEndTime;
	private UILabel		_lblTotalPrize;
	private UILabel		_lblKind;
	private UILabel		_lblEntranceCnt;
	private UIButton	_btnJoin;
	private UIButton	_btnReg;
	public Color		colFont;
	public Color		colShadow;

	private MS_M_EnableRegTourInfo _data;
	private int _nTicketNo;

	/// <summary>
	/// Reads _data, so it is only usable after SetItemInfo has stored a record.
	/// </summary>
	public int nTournaNo { get{ return _data.nTournamentNo; } }

	private TicketListEvent.OnTicketListEvent _cbTicketListEvent;

	private void InitUI()
	{
		Util.SafeFindComponent(ref _lblStartTime,		transform, "Grp_Label/lbl_StartTime");
		Util.SafeFindComponent(ref _lblRegEndTime,	transform, "Grp_Label/lbl_RegEndTime");
		Util.SafeFindComponent(ref _lblTotalPrize,	transform, "Grp_Label/lbl_TotalPrize");
		Util.SafeFindComponent(ref _lblKind,				transform, "Grp_Label/lbl_Kind");
		Util.SafeFindComponent(ref _lblEntranceCnt,	transform, "Grp_Label/lbl_EntranceCnt");
		
		Util.SafeFindComponent(ref _btnJoin,				transform, "Grp_Label/btn_Join");
		Util.SafeFindComponent(ref _btnReg,					transform, "Grp_Label/btn_Reg");

		_lblStartTime.effectColor = colShadow;
		_lblStartTime.color = colFont;
		_lblRegEndTime.effectColor = colShadow;
		_lblRegEndTime.color = colFont;
		_lblTotalPrize.effectColor = colShadow;
		_lblTotalPrize.color = colFont;
		_lblKind.effectColor = colShadow;
		_lblKind.color = colFont;
		_lblEntranceCnt.effectColor = colShadow;
		_lblEntranceCnt.color = colFont;

		EventDelegate.Add( _btnJoin.onClick, OnClickJoin );
		EventDelegate.Add( _btnReg.onClick, OnClickReg );
	}

	private void OnClickJoin()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

		_cbTicketListEvent( TicketListEvent.eEvent.Evt_TicketJoin, this );
	}

	private void OnClickReg()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

		// QUAREVAN tournaments go back through the callback as a sit-and-go event. Every other
		// type sends a registration request directly and shows a loading indicator.
		if(_data.bTournamentType == (int)Define.eTournamentType.QUAREVAN)
		{
			_cbTicketListEvent( TicketListEvent.eEvent.Evt_TicketSitAndGo, this );
		}
		else
		{
			SendPacketManager.Send_LMCS_TLRegistrationReq( _data.nTournamentNo, 3, "" );
			PopupManager.Instance.AddLoading( );
		}
	}

	public void SetItemInfo( MS_M_EnableRegTourInfo data, int nTicketNo, TicketListEvent.OnTicketListEvent cb )
	{
		InitUI();

		_data = data;

		_nTicketNo = nTicketNo;

		_cbTicketListEvent = cb;

		// The stored prize is multiplied by 1000 before formatting, e.g. 25 becomes 25000.
		_lblTotalPrize.text = GameManager.Instance.ToStringMoney(_data.n64TotalPrize * 1000, Define.eMoneyType.MONEY_DEFAULT, true, false , true);
		_lblKind.text = TicketListPopup.GetStringTournaType(_data.bTournamentType);
		_lblEntranceCnt.text = _data.wTotalEntrantCnt.ToString();

		// QUAREVAN rows show a dash for both times and do not change which button is visible.
		if(_data.bTournamentType == (int)Define.eTournamentType.QUAREVAN)
		{
			string strValue = "-";
			_lblStartTime.text = strValue;
			_lblRegEndTime.text = strValue;
		}
		else
		{
			// Times are Unix seconds. This DateTime has unspecified kind, which ToLocalTime treats
			// as UTC, so 86400 becomes 1970-01-02 00:00 UTC, shown in local time as date over
			// time.
			System.DateTime originDT = new System.DateTime(1970, 01, 01, 0, 0, 0);
			System.DateTime startTime = originDT.AddSeconds(_data.tStartTime);
			System.DateTime regEndTime = originDT.AddSeconds(_data.tRegistEndTime);

			_lblStartTime.text = startTime.ToLocalTime().ToString("MM/dd(ddd)\nHH:mm");
			_lblRegEndTime.text = regEndTime.ToLocalTime().ToString("MM/dd(ddd)\nHH:mm");

			// Join shows only when the player has not participated and the eEnabledReg bit is set
			// in the current state. Otherwise Reg shows, clickable only if the player has not
			// participated.
			if(_data.bParticipated == 0 && Define.BITCOMPARE((int)Define.eTournamentState.eEnabledReg, _data.bCurrentState))
			{
				_btnJoin.gameObject.SetActive(true);
				_btnReg.gameObject.SetActive(false);
			}
			else
			{
				_btnReg.isEnabled = _data.bParticipated == 0;

				_btnJoin.gameObject.SetActive(false);
				_btnReg.gameObject.SetActive(true);
			}
		}
	}
}
