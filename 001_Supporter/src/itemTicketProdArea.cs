/*
 * Drives one row of a ticket-production list. SetItemInfo finds the row's child widgets and wires
 * both button listeners. reFreshItemInfo then works out how many material tickets the row needs
 * and enables or dims the buttons from the player's count. SetItemBigTourna switches sprites and
 * colors between two styles. All numbers come from TicketProdInfo arrays at _ticketIndex, and the
 * click handlers copy them into static fields before opening the production popup. InitUI must run
 * before the refresh and styling methods, since they use the widgets it finds.
 */
using UnityEngine;

public class itemTicketProdArea : MonoBehaviour
{
	private UISprite	_sprBg;
	private UISprite	_sprTicket;
	private UISprite	_sprStroke;
	private UISprite	_sprBgTicket;
	private UISprite	_sprBgEffect;
	private UISprite	_sprBgValue;
	private UISprite	_sprBarValue;
	private UILabel		_lblMatType;
	private UILabel		_lblMatValuse;

	private UILabel		_lblTournaTitle;
	private UILabel		_lblFinishType;
	private UILabel		_lblTicketTitle;
	
	private UISprite	_sprBgTicketType;
	private UISprite	_sprBgPattern;

	/// <summary>
	/// Found at the same path as _sprNorBg, so this is the collider on the normal button's
	/// background; disabling it stops that button from receiving clicks.
	/// </summary>
	private BoxCollider	_bcNorBg;
	private UISprite	_sprNorBg;
	private UISprite	_sprNorLight1;
	private UISprite	_sprNorLight2;
	private UILabel		_lblNor;

	/// <summary>
	/// Collider on the special button's background, at the same path as _sprSpeBg; reFreshItemInfo
	/// and the last-tier rule switch it off.
	/// </summary>
	private BoxCollider	_bcSpeBg;
	private UISprite	_sprSpeBg;
	private UISprite	_sprSpeLight1;
	private UISprite	_sprSpeLight2;
	private UISprite	_sprSpeLight3;
	private UILabel		_lblSpe;
	private GameObject  _effectPanel;

	private UIEventListener m_NormalEvent;
	private UIEventListener m_SpecialEvent;

	private TicketListEvent.OnTicketListEvent _cbTicketListEvent;

	private int			_ticketIndex;
	/// <summary>
	/// Material tickets needed for one production at this row; set by reFreshItemInfo and passed to
	/// TicketProdResultPopup on click.
	/// </summary>
	private int			matTicketCount;
	private TicketProdInfo _info;

	private void InitUI()
	{
		// Paths are relative to this row's transform, so moving or renaming a child in the prefab
		// means changing the matching string here.
		Util.SafeFindComponent(ref _sprBg,		transform, "Grp_Label/spr_bg");
		Util.SafeFindComponent(ref _sprTicket,	transform, "Grp_Label/spr_Ticket");
		Util.SafeFindComponent(ref _sprStroke,	transform, "Grp_Label/spr_stroke");
		Util.SafeFindComponent(ref _sprBgTicket, transform, "Grp_Label/spr_bgTicket");
		Util.SafeFindComponent(ref _sprBgEffect, transform, "Grp_Label/spr_bgEffect");
		Util.SafeFindComponent(ref _sprBgValue,	transform, "Grp_Label/grb_value/spr_bg_value");
		Util.SafeFindComponent(ref _sprBarValue, transform, "Grp_Label/grb_value/spr_bar_value");
		Util.SafeFindComponent(ref _lblMatType,	transform, "Grp_Label/grb_value/lbl_MaterialType");
		Util.SafeFindComponent(ref _lblMatValuse, transform, "Grp_Label/grb_value/lbl_MaterialValue");
		
		Util.SafeFindComponent(ref _lblTournaTitle,	transform, "Grp_Label/grb_ticketType/lbl_tournaTitle");
		Util.SafeFindComponent(ref _lblFinishType,	transform, "Grp_Label/grb_ticketType/lbl_FinishType");
		Util.SafeFindComponent(ref _lblTicketTitle,	transform, "Grp_Label/grb_ticketType/lbl_ticketTitle");
		
		Util.SafeFindComponent(ref _sprBgTicketType, transform, "Grp_Label/grb_ticketType/spr_bg_ticketType");
		Util.SafeFindComponent(ref _sprBgPattern, transform, "Grp_Label/grb_ticketType/spr_bg_pattern");
		
		Util.SafeFindComponent(ref _bcNorBg,		transform, "Grp_Label/grb_ticketType/btn_normal/spr_bg");
		Util.SafeFindComponent(ref _sprNorBg,		transform, "Grp_Label/grb_ticketType/btn_normal/spr_bg");
		Util.SafeFindComponent(ref _sprNorLight1,	transform, "Grp_Label/grb_ticketType/btn_normal/spr_light_01");
		Util.SafeFindComponent(ref _sprNorLight2,	transform, "Grp_Label/grb_ticketType/btn_normal/spr_light_02");
		Util.SafeFindComponent(ref _lblNor,			transform, "Grp_Label/grb_ticketType/btn_normal/lbl_normal");
	
		Util.SafeFindComponent(ref _bcSpeBg,		transform, "Grp_Label/grb_ticketType/btn_special/spr_bg");
		Util.SafeFindComponent(ref _sprSpeBg,		transform, "Grp_Label/grb_ticketType/btn_special/spr_bg");
		Util.SafeFindComponent(ref _sprSpeLight1,	transform, "Grp_Label/grb_ticketType/btn_special/spr_light_01");
		Util.SafeFindComponent(ref _sprSpeLight2,	transform, "Grp_Label/grb_ticketType/btn_special/spr_light_02");
		Util.SafeFindComponent(ref _sprSpeLight3,	transform, "Grp_Label/grb_ticketType/btn_special/spr_light_03");
		Util.SafeFindComponent(ref _lblSpe,			transform, "Grp_Label/grb_ticketType/btn_special/lbl_special");
		Util.SafeFindGameObject(ref _effectPanel,	transform, "Grp_Label/grb_ticketType/btn_special/Panel");

		// Listeners come from the same background objects whose colliders get toggled. Assigning
		// onClick replaces any earlier handler, so running InitUI again does not stack callbacks.
		m_NormalEvent = _sprNorBg.GetComponent<UIEventListener>( );
		m_NormalEvent.onClick = OnClickNormalEvent;
		
		m_SpecialEvent = _sprSpeBg.GetComponent<UIEventListener>( );
		m_SpecialEvent.onClick = OnClickSpecialEvent;
	}

	void Update()
	{

	}

	/// <summary>
	/// Can be called alone on an initialised row to show new info; it stores both arguments and
	/// recomputes all text and button states from them.
	/// </summary>
	public void reFreshItemInfo(TicketProdInfo info, int ticketIndex)
	{
		_info = info;
		_ticketIndex = ticketIndex;

		// Row 0 has a fixed cost of two material tickets. Other rows divide the completed value by
		// the material value, e.g. 1,000,000 / 250,000 gives 4, with any remainder dropped; a
		// material value of 0 throws DivideByZeroException.
		if(_ticketIndex == 0)
		{
			matTicketCount = 2;
		}
		else
		{
			matTicketCount = (int)_info.comTicketValue[_ticketIndex] / (int)_info.matTicketValue[_ticketIndex];
		}

		_lblMatType.text = GameManager.Instance.ToStringMoney(_info.matTicketValue[_ticketIndex],  Define.eMoneyType.MONEY_DEFAULT, true, false, true) + " " + StringPack.GetString(Define.STRING_TABLE_NAME.STRING_TICKET_U);
		// Shows owned over required, with an NGUI color tag chosen by whether enough are owned;
		// with 1 owned and 2 required the text is [FF0000]1[-] / 2, where [-] ends the color.
		_lblMatValuse.text = (_info.myTicketCount[_ticketIndex] >= matTicketCount ? "[00FFFF]" : "[FF0000]") + _info.myTicketCount[_ticketIndex] + "[-] / " + matTicketCount;
		_lblFinishType.text = GameManager.Instance.ToStringMoney(_info.comTicketValue[_ticketIndex],  Define.eMoneyType.MONEY_DEFAULT, true, false, true);
		_lblTicketTitle.text = StringPack.GetString(Define.STRING_TABLE_NAME.STRING_TICKET_U);

		_lblNor.text = StringPack.GetString(Define.STRING_TABLE_NAME.STRING_MAKING_TICKET_SAFE);
		_lblSpe.text = StringPack.GetString(Define.STRING_TABLE_NAME.STRING_MAKING_TICKET_SPECIAL);

		// Both buttons share one test. When enough tickets are owned they are at full alpha with
		// colliders on; otherwise they are dimmed to alpha 100 or 50 out of 255 with colliders
		// off. The effect panel is hidden either way.
		if(_info.myTicketCount[_ticketIndex] >= matTicketCount)
		{
			_sprNorBg.color	 = new Color32(255, 255, 255, 255);
			_sprNorLight1.color = new Color32(255, 255, 255, 255);
			_sprNorLight2.color = new Color32(255, 255, 255, 255);
			_lblNor.color			 = new Color32(255, 255, 255, 255);
			_bcNorBg.enabled	 = true;

			_sprSpeBg.color	 = new Color32(255, 255, 255, 255);
			_sprSpeLight1.color = new Color32(255, 255, 255, 255);
			_sprSpeLight2.color = new Color32(255, 255, 255, 255);
			_sprSpeLight3.color = new Color32(255, 255, 255, 255);
			_lblSpe.color			 = new Color32(255, 255, 255, 255);
			_bcSpeBg.enabled	 = true;
			_effectPanel.SetActive(false);
		}
		else
		{
			_sprNorBg.color	 = new Color32(255, 255, 255, 100);
			_sprNorLight1.color = new Color32(255, 255, 255, 50);
			_sprNorLight2.color = new Color32(255, 255, 255, 50);
			_lblNor.color			 = new Color32(255, 255, 255, 50);
			_bcNorBg.enabled	 = false;

			_sprSpeBg.color	 = new Color32(255, 255, 255, 100);
			_sprSpeLight1.color = new Color32(255, 255, 255, 50);
			_sprSpeLight2.color = new Color32(255, 255, 255, 50);
			_sprSpeLight3.color = new Color32(255, 255, 255, 50);
			_lblSpe.color			 = new Color32(255, 255, 255, 50);
			_bcSpeBg.enabled	 = false;
			_effectPanel.SetActive(false);
		}

		// Index 11 is the last tier, as the click handlers stop at 12, so its special button is
		// always dimmed and unclickable, overriding the result above.
		if(_ticketIndex == 11)
		{
			_sprSpeBg.color	 = new Color32(255, 255, 255, 100);
			_sprSpeLight1.color = new Color32(255, 255, 255, 50);
			_sprSpeLight2.color = new Color32(255, 255, 255, 50);
			_sprSpeLight3.color = new Color32(255, 255, 255, 50);
			_lblSpe.color			 = new Color32(255, 255, 255, 50);
			_bcSpeBg.enabled	 = false;
		}
	}

	/// <summary>
	/// Finds widgets and wires listeners first, then refreshes the data and applies the style, so
	/// the style's sprite and color choices land on top of the refresh.
	/// </summary>
	public void SetItemInfo(TicketProdInfo info, TicketListEvent.OnTicketListEvent cb, int ticketIndex)
	{
		InitUI();

		_info = info;
		_cbTicketListEvent = cb;
		_ticketIndex = ticketIndex;

		reFreshItemInfo (_info, _ticketIndex);

		// Rows whose completed value is 10,000,000 or more get the big-tournament style; 9,999,999
		// gets the normal style.
		int isBigTournament = _info.comTicketValue[_ticketIndex] >= 10000000 ? 1 : 0;
		SetItemBigTourna(isBigTournament != 0);
	}

	/// <summary>
	/// Sets only appearance: sprite names, the background gradient, label text and effect colors.
	/// _colCode is reused, so each assignment takes the most recently parsed color.
	/// </summary>
	public void SetItemBigTourna(bool isBigTour)
	{
		Color _colCode;

		if(isBigTour)
		{
			ColorUtility.TryParseHtmlString ( "#191C32FF", out _colCode );
			// The big style gives both gradient ends the same color, making a flat background; the
			// normal style gives the two ends different colors.
			_sprBg.gradientTop = _colCode;
			_sprBg.gradientBottom = _colCode;
			_sprTicket.spriteName = "ticket_bigtourna";
			_sprStroke.spriteName = "box_02";
			_sprBgTicket.spriteName = "bg_bigtourna";
			_sprBgEffect.spriteName = "pattern_02";
			_sprBgValue.spriteName = "bg_02";
			_sprBarValue.spriteName = "bg_04";
			ColorUtility.TryParseHtmlString ( "#2E2E2FFF", out _colCode );
			_lblMatType.effectColor = _colCode;
			_lblMatValuse.effectColor = _colCode;
			_lblTournaTitle.text = StringPack.GetString(Define.STRING_TABLE_NAME.STRING_MAKING_TICKET_BIGTOURNAMENT);
			ColorUtility.TryParseHtmlString ( "#C02400FF", out _colCode );
			_lblTournaTitle.effectColor = _colCode;
			ColorUtility.TryParseHtmlString ( "#FFF79DFF", out _colCode );
			_lblTournaTitle.color = _colCode;
			ColorUtility.TryParseHtmlString ( "#C02400FF", out _colCode );
			_lblFinishType.effectColor = _colCode;
			_lblTicketTitle.effectColor = _colCode;

			_sprBgTicketType.spriteName = "box_04";
			_sprBgPattern.spriteName = "pattern_01";
			ColorUtility.TryParseHtmlString ( "#29251F95", out _colCode );
			_sprBgPattern.color = _colCode;

			// 노말 버튼
			_sprNorBg.spriteName = "btn_02";
			_sprNorLight1.spriteName = "btnsource_02";
			_sprNorLight2.spriteName = "btnsource_02";
			ColorUtility.TryParseHtmlString ( "#B27201FF", out _colCode );
			_lblNor.effectColor = _colCode;

			// 특수 버튼
			_sprSpeBg.spriteName = "btn_04";
			_sprSpeLight1.spriteName = "btnsource_02";
			_sprSpeLight2.spriteName = "btnsource_02";
			_sprSpeLight3.spriteName = "btnsource_02";
			ColorUtility.TryParseHtmlString ( "#FFFFFF35", out _colCode );
			// Replaces the color reFreshItemInfo gave the third special light, because SetItemInfo
			// applies the style after the refresh; a later reFreshItemInfo call sets it again.
			_sprSpeLight3.color = _colCode;
			ColorUtility.TryParseHtmlString ( "#B27201FF", out _colCode );
			_lblSpe.effectColor = _colCode;
		}
		else
		{
			// 노말 토너먼트
			ColorUtility.TryParseHtmlString ( "#1B1E41FF", out _colCode );
			_sprBg.gradientTop = _colCode;
			ColorUtility.TryParseHtmlString ( "#141152FF", out _colCode );
			_sprBg.gradientBottom = _colCode;
			_sprTicket.spriteName = "ticket_tourna";
			_sprStroke.spriteName = "box_01";
			_sprBgTicket.spriteName = "bg_tourna";
			_sprBgEffect.spriteName = "pattern_02";
			_sprBgValue.spriteName = "bg_01";
			_sprBarValue.spriteName = "bg_03";
			ColorUtility.TryParseHtmlString ( "#120FEAFF", out _colCode );
			_lblMatType.effectColor = _colCode;
			_lblMatValuse.effectColor = _colCode;
			_lblTournaTitle.text = StringPack.GetString(Define.STRING_TABLE_NAME.STRING_TOURNAMENT_U);
			ColorUtility.TryParseHtmlString ( "#011FFFFF", out _colCode );
			_lblTournaTitle.effectColor = _colCode;
			ColorUtility.TryParseHtmlString ( "#D3D5FBFF", out _colCode );
			_lblTournaTitle.color = _colCode;
			ColorUtility.TryParseHtmlString ( "#2508B9FF", out _colCode );
			_lblFinishType.effectColor = _colCode;
			_lblTicketTitle.effectColor = _colCode;

			_sprBgTicketType.spriteName = "box_03";
			_sprBgPattern.spriteName = "pattern_01";
			ColorUtility.TryParseHtmlString ( "#574C6977", out _colCode );

			// 노말 버튼
			_sprNorBg.spriteName = "btn_01";
			_sprNorLight1.spriteName = "btnsource_01";
			_sprNorLight2.spriteName = "btnsource_01";
			ColorUtility.TryParseHtmlString ( "#306CEFFF", out _colCode );
			_lblNor.effectColor = _colCode;

			// 특수 버튼
			_sprSpeBg.spriteName = "btn_03";
			_sprSpeLight1.spriteName = "btnsource_01";
			_sprSpeLight2.spriteName = "btnsource_01";
			_sprSpeLight3.spriteName = "btnsource_01";
			ColorUtility.TryParseHtmlString ( "#306CEFFF", out _colCode );
			_lblSpe.effectColor = _colCode;
		}
	}

	/// <summary>
	/// Copies this row's values into static fields of TicketProdPopup and TicketProdResultPopup
	/// before creating the production popup, so they are in place when it opens; isNormalEvent
	/// tells the two buttons apart.
	/// </summary>
	public void OnClickNormalEvent( GameObject obj )
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

		// 예외 처리
		TicketProdPopup.lcomTicketValue = _info.comTicketValue[_ticketIndex];
		TicketProdPopup.lMatTicketValue = _info.matTicketValue[_ticketIndex];
		// Passes the next tier's completed value, e.g. row 3 passes comTicketValue[4]; row 11 has
		// no next tier and passes 0.
		if(_ticketIndex + 1 < 12)
		{
			TicketProdPopup.lBigTicketValue = _info.comTicketValue[_ticketIndex + 1];
		}
		else
		{
			TicketProdPopup.lBigTicketValue = 0;
		}

		TicketProdResultPopup.makingTicketNum = matTicketCount;

		TicketProdPopup.isNormalEvent = true;

		PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.TICKET_PRODUCTION_POPUP, PopupManager.Popup_ActionType.ScaleAction);
	}

	/// <summary>
	/// Same as OnClickNormalEvent except that isNormalEvent is false; the last row cannot reach
	/// here through its button, because reFreshItemInfo disables that collider.
	/// </summary>
	public void OnClickSpecialEvent( GameObject obj )
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

		// 예외 처리
		TicketProdPopup.lcomTicketValue = _info.comTicketValue[_ticketIndex];
		TicketProdPopup.lMatTicketValue = _info.matTicketValue[_ticketIndex];
		if(_ticketIndex + 1 < 12)
		{
			TicketProdPopup.lBigTicketValue = _info.comTicketValue[_ticketIndex + 1];
		}
		else
		{
			TicketProdPopup.lBigTicketValue = 0;
		}

		TicketProdResultPopup.makingTicketNum = matTicketCount;

		TicketProdPopup.isNormalEvent = false;
		PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.TICKET_PRODUCTION_POPUP, PopupManager.Popup_ActionType.ScaleAction);
	}
}
