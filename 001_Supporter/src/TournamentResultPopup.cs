using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Final result popup; picks one of five sub groups by rank and prize type and decides what happens
/// on close.
/// </summary>
public class TournamentResultPopup : PopupBase
{
	private enum E_Prize
	{
		NON_PRIZE,
		CHIP,
		TICKET,
	}

	[SerializeField] private GameObject[] _arrSubGroup;
	private TournamentResultSubGroup _subGroup;
	/// <summary>
	/// Static and shared by every instance; holds seven card bytes copied in by SetVictoryCard.
	/// </summary>
	[SerializeField] private static byte[] _arrBCard = new byte[ 7 ];	// hand 5, board 2
	public static byte[] arrBCard { get { return _arrBCard; } }
	[SerializeField] private static List<sTournaResultUser> _listKnockedOut = new List<sTournaResultUser>();	// me KO
	public static List<sTournaResultUser> listKnockedOut { get { return _listKnockedOut; } }
	public static System.Action _cbOnClickAgainButton;
	
	private int _iServerId		= 0;
	private int _iRank			= 0;
	private long _lMoney		= 0L;
	private int _nGameKind		= 0;
	private bool _isGoldMoneyType	= false;

	public static void SetKnockedMeOut(List<sTournaResultUser> __listKnockedOut)
	{
		if (__listKnockedOut == null)
		{
			Debug.LogError("[Debug:Alder]__listKnockedOut is null.");
			return;
		}
		_listKnockedOut.Clear();
		_listKnockedOut.AddRange(__listKnockedOut);
	}

	/// <summary>
	/// The source must hold at least seven bytes; only the first seven are copied.
	/// </summary>
	public static void SetVictoryCard(byte[] __arrHandAndBoardCard)
	{
		for (int i = 0; i < _arrBCard.Length; i++)
		{
			_arrBCard[i] = __arrHandAndBoardCard[ i ];
		}
	}

	protected override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// Sub group index: 0 to 2 for ranks 1 to 3 with a prize, 3 for a prize beyond rank 3, 4 for no
	/// prize whatever the rank. A rank below 1 with a prize gives a negative index.
	/// </summary>
	private void SetSubGroup(int __iRank, E_Prize __ePrize)
	{
		if (__ePrize == E_Prize.NON_PRIZE)
		{
			_subGroup = _arrSubGroup[ 4 ].GetComponent<TournamentResultSubGroup>();
			return;
		}
		if (__iRank > 3)
		{
			_subGroup = _arrSubGroup[ 3 ].GetComponent<TournamentResultSubGroup>();
		}
		else
		{
			_subGroup = _arrSubGroup[ __iRank - 1 ].GetComponent<TournamentResultSubGroup>();
		}
	}

	/// <summary>
	/// Game kinds with bit flag 16 get the play-again button; all others get the social share
	/// button.
	/// </summary>
	private TournamentResultSubGroup.E_BUTTON_FLAG GetTypeButtonFlag(int __iSINo)
	{
		if (Define.BITGAMEKIND(16u, (uint)__iSINo))
		{
			return  TournamentResultSubGroup.E_BUTTON_FLAG.BUTTON_FLAG_AGAIN;
		}
		else
		{
			return  TournamentResultSubGroup.E_BUTTON_FLAG.BUTTON_FLAG_FACEBOOK;
		}
	}
	
	/// <summary>
	/// 경기 최종 결과 칩 정보
	/// </summary>
	/// <param name="__iRank">시상 수상자의  rank</param>
	/// <param name="__lMoney">경기결과 최종 칩. 포식자 1위 경우</int64 dwTotalChip</param>
	/// <param name="__serverID">게임 종류 및 ui 보여주기 위해서 필요한 정보</param>
	/// <param name="_iSiNo">게임 종류 및 ui 보여주기 위해서 필요한 정보</param>
	/// <param name="isGoldMoney">traing day 인비테이션 상금이면 false,  라이브 골드 대회면 true, 일반 대회 false.</param>
	public void SetData_PrizeChip(int __iRank, long __lMoney, bool __isGoldMoney, int __serverID, int _iSiNo, int _bShowReEntry)
	{
		_iServerId			= __serverID;
		_iRank				= __iRank;
		_lMoney				= __lMoney;
		_nGameKind			= _iSiNo;
		_isGoldMoneyType	= __isGoldMoney;

		Debug.Log("[Debug:Alder]SetData_PrizeChip.__iRank:" + __iRank + ", __lMoney:" + __lMoney);

		// group.
		SetSubGroup(__iRank, E_Prize.CHIP);
		_subGroup.SetPrizeUI_Chip(__iRank, __lMoney, __isGoldMoney);
		_subGroup.ActiveButtonFlag(GetTypeButtonFlag(_iSiNo));
	}

	/// <summary>
	/// 경기 최종 결과 상품권 정보
	/// </summary>
	/// <param name="__iRank">시상 수상자의  rank</param>
	/// <param name="__lMoney">경기결과 최종 칩. 포식자 1위 경우</int64 dwTotalChip</param>
	/// <param name="__serverID">게임 종류 및 ui 보여주기 위해서 필요한 정보</param>
	/// <param name="_iSiNo">게임 종류 및 ui 보여주기 위해서 필요한 정보</param>
	public void SetData_PrizeTicket(int __iRank, string __strTicketName, int __serverID, int _iSiNo, int _bShowReEntry)
	{
		_iServerId			= __serverID;
		_iRank				= __iRank;
		_nGameKind			= _iSiNo;
		
		Debug.Log("[Debug:Alder]SetData_PrizeTicket.__iRank:" + __iRank + ", __lMoney:" + __strTicketName);
		
		// group.
		SetSubGroup(__iRank, E_Prize.TICKET);
		_subGroup.SetPrizeUI_Ticket(__iRank, __strTicketName);
		_subGroup.ActiveButtonFlag(GetTypeButtonFlag(_iSiNo));
	}
	
	/// <summary>
	/// 경기 최종 결과 실패자 정보.
	/// </summary>
	/// <param name="__iRank">시상 수상자의  rank</param>
	/// <param name="__serverID">게임 종류 및 ui 보여주기 위해서 필요한 정보</param>
	/// <param name="_iSiNo">게임 종류 및 ui 보여주기 위해서 필요한 정보</param>
	public void SetData_NonPrize(int __iRank, int __serverID, int _iSiNo, int _bShowReEntry)
	{
		_iServerId			= __serverID;
		_iRank				= __iRank;
		_nGameKind			= _iSiNo;
		
		Debug.Log("[Debug:Alder]SetData_NonPrize.__iRank:" + __iRank + ", _iServerId:" + _iServerId);
		
		// group.
		SetSubGroup(__iRank, E_Prize.NON_PRIZE);
		_subGroup.SetNonPrizeUI(__iRank, __serverID);
		_subGroup.ActiveButtonFlag(GetTypeButtonFlag(_iSiNo), _bShowReEntry);
	}
	
	public void OnClick_Ok()
	{
		ClosePopup();
	}
	
	public void OnClick_Again()
	{
		// Throws if no callback was assigned before the button is pressed.
		_cbOnClickAgainButton();
	}
	
	public void OnClick_ReEntry()
	{
		// Re-Entry
        base.ClosePopup();

        // Currency comes from the lobby info of the current tournament room; when the tournament
        // is already over a notice is shown instead of the re-entry popup.
        LMSC_TMLobbyInfoRes _pstTM_LobbyInfo_Recv = ClassSingleton<TournamentController>.Instance.Data.FindTournaInfoByTournaNo(LobbyManager.Instance.iTournaRoomNo);
        Define.E_Currency eCurrencyType = (_pstTM_LobbyInfo_Recv.t_tour_info.bGold == 0) ? Define.E_Currency.CHIP : Define.E_Currency.GOLD;
        if (ClassSingleton<TournamentController>.Instance.bTournamentOver == true)
		{
			PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_SYS_TOUR_DESTROY"), null, 30);
			ClosePopup();
		}
		else
        TournamentGamePopup.ShowPopup_ReEntry(_iServerId, _pstTM_LobbyInfo_Recv.t_tour_info.bOptionType, eCurrencyType, _iRank, _lMoney, _isGoldMoneyType );
	}
	
	/// <summary>
	/// Game kinds with flag 16 leave the table right away; others open TournamentEnd with the same
	/// rank and money, which then does the leaving when it closes.
	/// </summary>
	public override void ClosePopup()
	{
		base.ClosePopup();
		_subGroup	= null;
		
		// remove list
		_listKnockedOut.Clear();
		
		if (Define.BITGAMEKIND(16u, (uint)_nGameKind))
		{
			//tourn_end
			PopupManager.Instance.AddLoading();
			
			if (GameManager.Instance.GetMySeatNo(_iServerId) >= 0)	// 게이밍 사이트에 참여한 상태면.
				SendPacketManager.Send_MPBT_ConnectClose(_iServerId);	// 퇴장 보내기.
			else
				SceneManager.Instance.getOpenScene.SendMessage("OnQuitGame", _iServerId, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
            TournamentEnd _TourEnd = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.TOURNAMENT_END, PopupManager.Popup_ActionType.ScaleAction) as TournamentEnd;
            if (_TourEnd != null)
			  _TourEnd.SetTournamentEnd(_iServerId, _iRank, _lMoney, _isGoldMoneyType);
		}
	}
}
