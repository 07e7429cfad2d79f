using UnityEngine;

/// <summary>Effect sound</summary>
public class AudioModelEffect : AudioModelBase<AudioModelEffect.E_Effect>
{
	#region PublicMethod
	/// <summary>
	/// Each value is turned into a clip by GetAudioClip. A new entry needs a matching case there,
	/// or playing it logs an error and gives null.
	/// </summary>
	public enum E_Effect
	{
		/// <summary>
		/// NONE has no case in GetAudioClip. Asking for it logs an error and yields a null clip.
		/// </summary>
		NONE = -1,

		/// <summary>카드를 나누어줄때</summary>
		CARD_DEALING = 0,/*--------------------------------------------------------------------------------------------------------------------*/
							/// <summary>카드 폴드시, 카드가 퇴장할 때</summary>
		CARD_FOLD,
		/// <summary>
		/// Flop, turn and river stay separate values even though they map to one clip, so callers
		/// can name the street.
		/// </summary>
		CARD_FLOP,
		CARD_TURN,
		CARD_RIVER,/*--------------------------------------------------------------------------------------------------------------------*/
		/// <summary>블라인드를 배팅할 때</summary>
		CHIP_SMALL_BLIND,
		/// <summary>배팅 칩이 들어갈때</summary>		
		CHIP_BIG_BLIND,
		/// <summary>콜시 사용</summary>
		CHIP_CALL,
		/// <summary>레이즈 시 사용</summary>		
		CHIP_RAISE,
		/// <summary>올인 시 사용</summary>
		CHIP_ALL_IN, 
		/// <summary>배팅 칩이 포트로 들어갈 때, 뱅크러프 시</summary>
		CHIP_MOVE_POT,
		/// <summary>배팅금액으로 칩 이동할 때</summary>
		CHIP_MOVE_BET,/*--------------------------------------------------------------------------------------------------------------------*/
		/// <summary>버튼 클릭시</summary>
		GAME_BUTTON_CLICK,
		/// <summary>체크 했을때</summary>
		GAME_CHECK, 
		/// <summary>내 차례가 시작될때</summary>
		GAME_TURN, 
		/// <summary>승리</summary>
		GAME_WINNER,
		/// <summary>파산</summary>
		GAME_BANKRUPTCY,
		/// <summary>서머리</summary>
		GAME_SHOW_DOWN, 
		/// <summary>버튼 타이머 오픈</summary>
		GAME_TIMER_OPEN, 
		/// <summary>버튼 타이머 클로즈</summary>
		GAME_TIMER_CLOSE,
		// 타이머 파트 1 - 4
		GAME_TIMER_PART_1, GAME_TIMER_PART_2, GAME_TIMER_PART_3, GAME_TIMER_PART_4, 
		GAME_MISSION_COMPLETE, 
		GAME_BONUS_COLLECT,
		GAME_NOTICE,
		
		GAME_TOURNEY_WINS,
		/// <summary>
		/// GAME_IN_THE_MONEY and GAME_ELIMINATED share a line but get separate values and separate
		/// clips.
		/// </summary>
		GAME_IN_THE_MONEY, GAME_ELIMINATED,
		
		GAME_BIG_WIN,
		GAME_MEGA_WIN,
		GAME_ULTRA_WIN,
		/// <summary>로비 버튼</summary>
		GAME_LOBBY_BUTTON,

		/// <summary>
		/// GAME_BETGUAGE is the only effect drawn from an array rather than a single field.
		/// </summary>
		GAME_BETGUAGE,
		/// <summary>[GAME_MOVETABLE] : 유저 지목</summary>
		GAME_MOVETABLE,
		/// <summary>[GAME_SHUFFLE] : 셔플</summary>
		GAME_SHUFFLE,
		/// <summary>[GAME_OTHERPLAYER_ALLIN] : 다른 사람의 ALLIN 애니메이션 실행될 때</summary>
		GAME_OTHERPLAYER_ALLIN,
		/// <summary>[GAME_SHOWDOWN_REACTION] : ALLIN 상황인 사람이 3초 경과 되었을 경우, effectShowdown 작동 -> 보여줄 카드가 있을 때만 증폭해야 함</summary>
		GAME_SHOWDOWN_REACTION,
		/// <summary>[ARROW_SOUND] : 바닥 카드를 드래그 했을 때, Floop 아이콘이 나타나면서 발생되는 Sound</summary>
		ARROW_SOUND,
		/// <summary>[ADD_ON] : 애드온 성공 후 테이블 위에 칩 쏟아질 때</summary>
		ADD_ON,
		/// <summary>[POPUP_SLIDE] : 로비 버튼 배너, 히스토리 없이 오픈/클로즈, 이벤트</summary>
		POPUP_SLIDE,
		/// <summary>[PURCHASE_COMPLETE] : 아이템 구매 시 display상에 뜨는 Image 알림과 함께 실행(1.2초/1.4초)</summary>
		PURCHASE_COMPLETE,
		/// <summary>[BONUSSPIN_LOBBYBUTTON] : 로비에 보너스 아이콘에 최초 등장할 때 실행됨</summary>
		BONUSSPIN_LOBBYBUTTON,
		/// <summary>[BONUSSPIN_MEGASPIN_OPEN] : 보너스 아이콘에 MEGASPIN이 등장하여 실행 가능해질 때 실행됨</summary>
		BONUSSPIN_MEGASPIN_OPEN,
		/// <summary>[BONUSSPIN_OPEN] : 보너스 버튼 클릭 시 보너스룰렛이 실행되는 팝업 애니메이션이 시작될 때 실행됨</summary>
		BONUSSPIN_OPEN,
		/// <summary>[BONUSSPIN_RUN] : 보너스 버튼 클릭 시 보너스룰렛이 실행되어 원하는 항목이 당첨될 때까지 실행됨</summary>
		BONUSSPIN_RUN,
		/// <summary>[BONUSSPIN_WIN1] : COIN 이나 MegaSpin이 당첨되었을 때 실행 됨</summary>
		BONUSSPIN_WIN1,
		/// <summary>[BONUSSPIN_WIN2] : VIP나 CHIPS가 당첨되었을 때 실행 됨</summary>
		BONUSSPIN_WIN2,
		/// <summary>[BONUSSPIN_COLLECT] : 보너스룰렛의 당첨 상품이 정산될 때 실행됨</summary>
		BONUSSPIN_COLLECT,
		/// <summary>[LEAGUERANKING_PROMOTION] : 승급일 때</summary>
		LEAGUERANKING_PROMOTION,
		/// <summary>[LEAGUERANKING_RELEGATION] : 강등일 때</summary>
		LEAGUERANKING_RELEGATION,
		/// <summary>[LEAGUERANKING_SAFE] : 유지일 때</summary>
		LEAGUERANKING_SAFE,
		MOUSE_OVER,

		/// <summary>
		/// The event values are in a different order here than the cases in GetAudioClip. Only the
		/// value matters to the switch, not the order.
		/// </summary>
		EVENT_HORSE_MOVE,
		EVENT_INGAME_DESCRIPTION_ICON,
		EVENT_INGAME_DESCRIPTION_STAMP,
		EVENT_LOBBY_ICON,
		EVENT_LOBBY_REWARD_POPUP,
		EVENT_REWARD_POPUP1,
		EVENT_REWARD_POPUP2,
		EVENT_SPIN_BUTTON,
		EVENT_SPIN_MOVE,
		EVENT_SPIN_MOVE2,
		EVENT_SPIN_SELECTION_BUTTON,
		EVENT_SPINNUMBER_WIN,
		EVENT_TREASUREBOX_WIN,
		
		// Ticket Making
		EVENT_TICKETMAKING_BIGSUCCESS,
		EVENT_TICKETMAKING_SUCCESS,
		EVENT_TICKETMAKING_FAIL,
		EVENT_TICKETMAKING_CARD,
		EVENT_TICKETMAKING_MAKING,

		// Event Themes
		THEME_EVENT_INGAME_HALLOWEEN,		// Halloween

		// Event Break time mini game
		EVENT_BREAKTIMEMINIGAME_2COMBO,
		EVENT_BREAKTIMEMINIGAME_3COMBO, 
		EVENT_BREAKTIMEMINIGAME_4COMBO,
		EVENT_BREAKTIMEMINIGAME_5COMBO, 
		EVENT_BREAKTIMEMINIGAME_6COMBO,
		EVENT_BREAKTIMEMINIGAME_7COMBO, 
		EVENT_BREAKTIMEMINIGAME_8COMBO, 
		EVENT_BREAKTIMEMINIGAME_9COMBO, 
		EVENT_BREAKTIMEMINIGAME_CARDCLICK,

		/* FELT */

		/// <summary> [ActionEmoticon] Beer Sound </summary>
		ACTION_EMOTICON_BEER = 100000,		
		/// <summary> [ActionEmoticon] Bomb Sound </summary>
		ACTION_EMOTICON_BOMB,				
		/// <summary> [ActionEmoticon] Cake Sound </summary>
		ACTION_EMOTICON_CAKE,			
		/// <summary> [ActionEmoticon] Claw Sound </summary>
		ACTION_EMOTICON_CLAW,			
		/// <summary> [ActionEmoticon] Coffee Sound </summary>
		ACTION_EMOTICON_COFFEE,		
		/// <summary> [ActionEmoticon] Congrats Sound </summary>
		ACTION_EMOTICON_CONGRATS,		
		/// <summary> [ActionEmoticon] Gun Sound </summary>
		ACTION_EMOTICON_GUN,				
		/// <summary> [ActionEmoticon] Hammer Sound </summary>
		ACTION_EMOTICON_HAMMER,			
		/// <summary> [ActionEmoticon] Kiss Sound </summary>
		ACTION_EMOTICON_KISS,				
		/// <summary> [ActionEmoticon] Poop Sound </summary>
		ACTION_EMOTICON_POOP,			
		/// <summary> [ActionEmoticon] Rose Sound </summary>
		ACTION_EMOTICON_ROSE,				
		/// <summary> [ActionEmoticon] Snowball Sound </summary>
		ACTION_EMOTICON_SNOWBALL,
		/// <summary> [ActionEmoticon] Move Sound </summary>
		ACTION_EMOTICON_MOVE = 200000,

		/// <summary>
		/// This value is written out even though it equals MOVE + 1, so it stays fixed even if
		/// entries are added between them. Entries without an explicit number take the previous
		/// value plus one. Inserting anywhere above BEER renumbers everything after it up to BEER,
		/// which resets to 100000.
		/// </summary>
		EVENT_TICKETMAKING_OPENING = 200001,
	};
		
	#endregion
		
	#region Private_Var
	
	/* FELT v2.0 변경 */

	#region ActionEmoticon
	[Header("┌ ActionEmoticon ┐")]

	/// <summary> [ActionEmoticon] Beer Sound </summary>
	[SerializeField] AudioClip clip_Action_Sound_Private_Beer;
	/// <summary> [ActionEmoticon] Bomb Sound </summary>
	[SerializeField] AudioClip clip_Action_Sound_Private_Bomb;
	/// <summary> [ActionEmoticon] Cake Sound </summary>
	[SerializeField] AudioClip clip_Action_Sound_Private_Cake;
	/// <summary> [ActionEmoticon] Claw Sound </summary>
	[SerializeField] AudioClip clip_Action_Sound_Private_Claw;
	/// <summary> [ActionEmoticon] Coffee Sound </summary>
	[SerializeField] AudioClip clip_Action_Sound_Private_Coffee;
	/// <summary> [ActionEmoticon] Congrats Sound </summary>
	[SerializeField] AudioClip clip_Action_Sound_Private_Congrats;
	/// <summary> [ActionEmoticon] Gun Sound </summary>
	[SerializeField] AudioClip clip_Action_Sound_Private_Gun;
	/// <summary> [ActionEmoticon] Hammer Sound </summary>
	[SerializeField] AudioClip clip_Action_Sound_Private_Hammer;
	/// <summary> [ActionEmoticon] Kiss Sound </summary>
	[SerializeField] AudioClip clip_Action_Sound_Private_Kiss;
	/// <summary> [ActionEmoticon] Poop Sound </summary>
	[SerializeField] AudioClip clip_Action_Sound_Private_Poop;
	/// <summary> [ActionEmoticon] Rose Sound </summary>
	[SerializeField] AudioClip clip_Action_Sound_Private_Rose;
	/// <summary> [ActionEmoticon] Snowball Sound </summary>
	[SerializeField] AudioClip clip_Action_Sound_Private_Snowball;
	/// <summary> [ActionEmoticon] Move Sound </summary>
	[SerializeField] AudioClip clip_Action_Sound_public_Move;
	#endregion

	/// <summary>
	/// Header text is shown only in the Unity inspector and has no effect at runtime.
	/// </summary>
	[Header(" -------------------- v2.0 Sound")]

	/// <summary>카드를 나누어줄때</summary>
	[SerializeField] AudioClip clip_Dealing_Card;
	/// <summary>카드 폴드시, 카드가 퇴장할 때</summary>
	[SerializeField] AudioClip clip_Fold_Card;
	/// <summary>
	/// This one clip serves CARD_FLOP, CARD_TURN and CARD_RIVER.
	/// </summary>
	[SerializeField] AudioClip clip_Turn_Card;
	/// <summary>블라인드를 배팅할 때</summary>
	[SerializeField] AudioClip clip_SB_chips;	
	/// <summary>배팅 칩이 들어갈때</summary>		
	[SerializeField] AudioClip clip_BB_chips;	
	/// <summary>콜시 사용</summary>
	[SerializeField] AudioClip clip_Call_chips;		
	/// <summary>레이즈 시 사용</summary>		
	[SerializeField] AudioClip clip_Raise_chips;		
	/// <summary>올인 시 사용</summary>
	[SerializeField] AudioClip clip_Allin_Chips;		
	/// <summary>배팅 칩이 포트로 들어갈 때, 뱅크러프 시</summary>
	[SerializeField] AudioClip clip_Move_Pot;		
	/// <summary>배팅금액으로 칩 이동할 때</summary>
	[SerializeField] AudioClip clip_Bet_Pot;		
	/// <summary>버튼 클릭시</summary>
	[SerializeField] AudioClip clip_Button;		
	/// <summary>체크 했을때</summary>
	[SerializeField] AudioClip clip_Check;		
	/// <summary>내 차례가 시작될때</summary>
	[SerializeField] AudioClip clip_My_Turn;
	/// <summary>승리</summary>
	[SerializeField] AudioClip clip_Winner;		
	/// <summary>파산</summary>
	[SerializeField] AudioClip clip_Bankruptcy;		
	/// <summary>서머리</summary>
	[SerializeField] AudioClip clip_Showdown;		

	/// <summary>버튼 타이머 Part 1</summary>	
	[SerializeField] AudioClip clip_Timer_Part_1;
	/// <summary>버튼 타이머 Part 2</summary>	
	[SerializeField] AudioClip clip_Timer_Part_2;
	/// <summary>버튼 타이머 Part 3</summary>	
	[SerializeField] AudioClip clip_Timer_Part_3;
	/// <summary>버튼 타이머 Part 4</summary>	
	[SerializeField] AudioClip clip_Timer_Part_4;

	[SerializeField] AudioClip clip_Complete;	
	[SerializeField] AudioClip clip_Bonus_Collect;	
	[SerializeField] AudioClip clip_Notice;	
	/// <summary>
	/// GAME_TOURNEY_WINS picks this clip or clip_Tourney_Wins2 at random on each call.
	/// </summary>
	[SerializeField] AudioClip clip_Tourney_Wins1;
	[SerializeField] AudioClip clip_Tourney_Wins2;

	[SerializeField] AudioClip clip_Inthemoney;
	[SerializeField] AudioClip clip_Eliminated;

	[SerializeField] AudioClip clip_Big_win;
	[SerializeField] AudioClip clip_Mega_win;	
	[SerializeField] AudioClip clip_Ultra_win;

	[SerializeField] AudioClip clip_Lobby_button;

	[SerializeField] AudioClip clip_ADD_ON;
	[SerializeField] AudioClip clip_Popup_Slide;
	[SerializeField] AudioClip clip_Purchase_Complete;		
	[SerializeField] AudioClip clip_BonusSpin_Collect;
	[SerializeField] AudioClip clip_BonusSpin_LobbyButton;		
	[SerializeField] AudioClip clip_BonusSpin_MegaSpinOpen;		
	[SerializeField] AudioClip clip_BonusSpin_Open;		
	[SerializeField] AudioClip clip_BonusSpin_Run;
	[SerializeField] AudioClip clip_BonusSpin_Win1;
	[SerializeField] AudioClip clip_BonusSpin_Win2;
	[SerializeField] AudioClip clip_LeagueRanking_Promotion;
	[SerializeField] AudioClip clip_LeagueRanking_Relegation;
	[SerializeField] AudioClip clip_LeagueRanking_Safe;
	[SerializeField] AudioClip clip_Mouse_Over;

	[Header(" -------------------- v1.0 Sound")]
	/// <summary>배팅 금액에 따른 편차 : (-2~2)</summary>
	[SerializeField] AudioClip[] arrClip_BetGuage;		
	/// <summary>유저 지목</summary>
	[SerializeField] AudioClip clip_Move_Table;		
	/// <summary>카드 덱을 제거할 때</summary>
	[SerializeField] AudioClip clip_Shuffle;	

	/// <summary>테이블에서 카드가 내리앉는 순간</summary>
	[SerializeField] AudioClip clip_CardDrop;		
	/// <summary>테이블에서 카드가 뒤집히는 순간</summary>
	[SerializeField] AudioClip clip_CardUp;		
	/// <summary>다른 사람의 ALLIN 애니메이션 실행될 때</summary>
	[SerializeField] AudioClip clip_AllInReAction;		
	/// <summary>ALLIN 상황인 사람이 3초 경과 되었을 경우, effectShowdown 작동 -> 보여줄 카드가 있을 때만 증폭해야 함</summary>
	[SerializeField] AudioClip clip_ShowDownReAction;	
	[SerializeField] AudioClip clip_Arrow_Sound;	

	#region 9thEvent

	/// <summary>
	/// The event clips below map to the EVENT_ values, not to any value whose name contains the
	/// header text.
	/// </summary>
	[Header("┌ 9thEvent ┐")]


	[SerializeField] AudioClip clip_9thEvent_Horse_Move;
	[SerializeField] AudioClip clip_9thEvent_InGame_Description_Icon;
	[SerializeField] AudioClip clip_9thEvent_InGame_Description_Stamp;
	[SerializeField] AudioClip clip_9thEvent_Lobby_Icon;
	[SerializeField] AudioClip clip_9thEvent_Lobby_Reward_Popup;
	[SerializeField] AudioClip clip_9thEvent_Reward_Popup1;
	[SerializeField] AudioClip clip_9thEvent_Reward_Popup2;
	[SerializeField] AudioClip clip_9thEvent_Spin_Button;
	[SerializeField] AudioClip clip_9thEvent_Spin_Move;
	[SerializeField] AudioClip clip_9thEvent_Spin_Move2;
	[SerializeField] AudioClip clip_9thEvent_Spin_Selection_Button;
	[SerializeField] AudioClip clip_9thEvent_SpinNumber_Win;
	[SerializeField] AudioClip clip_9thEvent_TreasureBox_Win;

	#endregion

	[Header("[ Event Theme ]")]

	// Halloween
	[SerializeField] AudioClip clip_Theme_Ingame_Halloween;

	[Header("[ Making Ticket ]")]
	[SerializeField] AudioClip clip_TicketMaking_BigSuccess;	// 만능티켓 메이킹 : Big Success
	[SerializeField] AudioClip clip_TicketMaking_Success;		// 만능티켓 메이킹 : Success
	[SerializeField] AudioClip clip_TicketMaking_Fail;			// 만능티켓 메이킹 : Fail 
	[SerializeField] AudioClip clip_TicketMaking_Card;			// 만능티켓 메이킹 시 만능카드 미노출시 사운드
	[SerializeField] AudioClip clip_TicketMaking_Making;		// 만능티켓 메이킹 코스트 클릭시	
	/// <summary>
	/// This field is played only for EVENT_TICKETMAKING_OPENING, whose enum value is fixed at
	/// 200001.
	/// </summary>
	[SerializeField] AudioClip clip_TicketMaking_Opening;		// 만능티켓 뽑기 시

	// Event Break time mini game
	[Header("[ BreakTime MiniGame ]")]
	[SerializeField] AudioClip clip_BreakTimeMiniGame_2Combo;
	[SerializeField] AudioClip clip_BreakTimeMiniGame_3Combo;
	[SerializeField] AudioClip clip_BreakTimeMiniGame_4Combo;
	[SerializeField] AudioClip clip_BreakTimeMiniGame_5Combo;
	[SerializeField] AudioClip clip_BreakTimeMiniGame_6Combo;
	[SerializeField] AudioClip clip_BreakTimeMiniGame_7Combo;
	[SerializeField] AudioClip clip_BreakTimeMiniGame_8Combo;
	[SerializeField] AudioClip clip_BreakTimeMiniGame_9Combo;
	[SerializeField] AudioClip clip_BreakTimeMiniGame_CardClick;
	#endregion

	#region ActionEmoticon
	/// <summary>
	/// Get AudioClip ActionEmoticon : [Private Data]
	/// </summary>
	AudioClip GetAudioClipActionEmoticon(E_Effect __e)
	{
		// This lookup covers only the ACTION_EMOTICON values. Anything else falls through to the
		// null return without a log, so GetAudioClip is the only place that reports an unknown
		// value.
		switch (__e)
		{
			case E_Effect.ACTION_EMOTICON_BEER: { return clip_Action_Sound_Private_Beer; }		// Slot_Casino_Sound_Beer.99
			case E_Effect.ACTION_EMOTICON_BOMB: { return clip_Action_Sound_Private_Bomb; }		// Slot_Casino_Sound_Bomb.99
			case E_Effect.ACTION_EMOTICON_CAKE: { return clip_Action_Sound_Private_Cake; }		// Slot_Casino_Sound_Cake.99
			case E_Effect.ACTION_EMOTICON_CLAW: { return clip_Action_Sound_Private_Claw; }		// Slot_Casino_Sound_Claw.99
			case E_Effect.ACTION_EMOTICON_COFFEE: { return clip_Action_Sound_Private_Coffee; }	// Slot_Casino_Sound_Coffee.99
			case E_Effect.ACTION_EMOTICON_CONGRATS: { return clip_Action_Sound_Private_Congrats; }// Slot_Casino_Sound_Congrats.99
			case E_Effect.ACTION_EMOTICON_GUN: { return clip_Action_Sound_Private_Gun; }		// Slot_Casino_Sound_Gun.99
			case E_Effect.ACTION_EMOTICON_HAMMER: { return clip_Action_Sound_Private_Hammer; }	// Slot_Casino_Sound_Hammer.99
			case E_Effect.ACTION_EMOTICON_KISS: { return clip_Action_Sound_Private_Kiss; }		// Slot_Casino_Sound_Kiss.99
			case E_Effect.ACTION_EMOTICON_POOP: { return clip_Action_Sound_Private_Poop; }		// Slot_Casino_Sound_Poop.99
			case E_Effect.ACTION_EMOTICON_ROSE: { return clip_Action_Sound_Private_Rose; }		// Slot_Casino_Sound_Rose.99
			case E_Effect.ACTION_EMOTICON_SNOWBALL: { return clip_Action_Sound_Private_Snowball; }// Slot_Casino_Sound_Snowball.99
			case E_Effect.ACTION_EMOTICON_MOVE:  return clip_Action_Sound_public_Move;	// Slot_Casino_Sound_Move.99
		}
		// A non-emoticon value returns null here silently. GetAudioClip calls this only for the
		// emoticon cases, so through that path this line is not reached.
		return null;
	}
	#endregion

	/// <summary>
	/// Get AudioClip
	/// </summary>
	protected override AudioClip GetAudioClip(E_Effect __e)
	{
		switch (__e)
		{
			case E_Effect.CARD_DEALING: { return clip_Dealing_Card; }					// Slot_Casino_Sound_Card_Dealing.99
			case E_Effect.CARD_FOLD: { return clip_Fold_Card; }							// Slot_Casino_Sound_Card_Fold.99
			// FLOP, TURN and RIVER share one clip. Giving a street its own sound means a new field
			// and splitting these cases.
			case E_Effect.CARD_FLOP:
				case E_Effect.CARD_TURN:
				case E_Effect.CARD_RIVER:{ return clip_Turn_Card; }						// Slot_Casino_Sound_Card_Turn.99
			case E_Effect.CHIP_SMALL_BLIND: { return clip_SB_chips; }					// Slot_Casino_Sound_Chip_SB.99
			case E_Effect.CHIP_BIG_BLIND: { return clip_BB_chips; }					// Slot_Casino_Sound_Chip_BB.99
			case E_Effect.CHIP_CALL: { return clip_Call_chips; }						// Slot_Casino_Sound_Chip_Call.99
			case E_Effect.CHIP_RAISE: { return clip_Raise_chips; }						// Slot_Casino_Sound_Chip_Raise.99
			case E_Effect.CHIP_ALL_IN: { return clip_Allin_Chips; }					// Slot_Casino_Sound_Chip_AllIn.99
			case E_Effect.CHIP_MOVE_POT: { return clip_Move_Pot; }						// Slot_Casino_Sound_Chip_Pot.99
			// CHIP_MOVE_BET reads clip_Bet_Pot, while CHIP_MOVE_POT reads clip_Move_Pot.
			case E_Effect.CHIP_MOVE_BET: { return clip_Bet_Pot; }						// Slot_Casino_Sound_Chip_Bet.99
			// GAME_BUTTON_CLICK uses the generic button clip.
			case E_Effect.GAME_BUTTON_CLICK: { return clip_Button; }					// Slot_Casino_Sound_Button.99
			case E_Effect.GAME_CHECK: { return clip_Check; }							// Slot_Casino_Sound_Check.99
			case E_Effect.GAME_TURN: { return clip_My_Turn; }							// Slot_Casino_Sound_My_Turn.99
			case E_Effect.GAME_WINNER: { return clip_Winner; }							// Slot_Casino_Sound_Winner.99
			case E_Effect.GAME_BANKRUPTCY: { return clip_Bankruptcy; }					// Slot_Casino_Sound_Bankruptcy.99
			case E_Effect.GAME_SHOW_DOWN: { return clip_Showdown; }					// Slot_Casino_Sound_Showdown.99
			case E_Effect.GAME_TIMER_OPEN:
				{
					// Random.Range with int arguments excludes the upper bound, so this picks 0 or
					// 1 with even odds. The timer-open sound is clip_Timer_Part_1 or
					// clip_Timer_Part_3, never 2 or 4.
					if (UnityEngine.Random.Range(0, 2) == 0) return clip_Timer_Part_1; return clip_Timer_Part_3;
				}																		// Slot_Casino_Sound_Turn_Time_Part1.99 ~ 3.99
			case E_Effect.GAME_TIMER_CLOSE:
				{
					// This roll is independent of the one made for GAME_TIMER_OPEN. A close after
					// a Part 1 open can still play Part 4, and a close after a Part 3 open can
					// still play Part 2.
					if (UnityEngine.Random.Range(0, 2) == 0) return clip_Timer_Part_2; return clip_Timer_Part_4;
				}																		// Slot_Casino_Sound_Turn_Time_Part2.99 ~ 4.99
			case E_Effect.GAME_MISSION_COMPLETE: { return clip_Complete; }				// Slot_Casino_Sound_Complete.99
			case E_Effect.GAME_BONUS_COLLECT: { return clip_Bonus_Collect; }			// Slot_Casino_Sound_Bonus_Collect.99
			case E_Effect.GAME_NOTICE: { return clip_Notice; }							// Slot_Casino_Sound_Notice.99

			#region Tourney
			case E_Effect.GAME_TOURNEY_WINS:											// Slot_Casino_Sound_Tourney_Wins
				{
					// The integer Range(0, 2) gives 0 or 1, so each of the two tourney-win clips
					// plays about half the time. Both fields need a clip assigned, or that half of
					// the calls returns null.
					if (UnityEngine.Random.Range(0, 2) == 0) return clip_Tourney_Wins1; return clip_Tourney_Wins2;
				}
			case E_Effect.GAME_IN_THE_MONEY: { return clip_Inthemoney; }				// Slot_Casino_Sound_Inthemoney.99
			case E_Effect.GAME_ELIMINATED: { return clip_Eliminated; }					// Slot_Casino_Sound_Eliminated.99
			#endregion
			case E_Effect.GAME_BIG_WIN: { return clip_Big_win; }						// Slot_Casino_Sound_Big_win.99
			case E_Effect.GAME_MEGA_WIN: { return clip_Mega_win; }						// Slot_Casino_Sound_Mega_win.99
			case E_Effect.GAME_ULTRA_WIN: { return clip_Ultra_win; }					// Slot_Casino_Sound_Ultra_win.99
			// GAME_LOBBY_BUTTON has its own clip, separate from GAME_BUTTON_CLICK.
			case E_Effect.GAME_LOBBY_BUTTON: { return clip_Lobby_button; }				// Slot_Casino_Sound_Lobby_button.99
			// Range(0, Length) can return any index from 0 to Length - 1. With three clips it
			// yields 0, 1 or 2 at random. The array must be assigned and hold at least one clip:
			// with Length 0 the index is 0 and the access throws.
			case E_Effect.GAME_BETGUAGE: return arrClip_BetGuage[UnityEngine.Random.Range(0, arrClip_BetGuage.Length)];
			case E_Effect.GAME_MOVETABLE: return clip_Move_Table;						// Slot_Casino_Sound_Match_Move.99
			case E_Effect.GAME_SHUFFLE: return clip_Shuffle;							// Slot_Casino_Sound_Shuffle.99
			// GAME_OTHERPLAYER_ALLIN uses clip_AllInReAction, while CHIP_ALL_IN uses
			// clip_Allin_Chips.
			case E_Effect.GAME_OTHERPLAYER_ALLIN: return clip_AllInReAction;			// Slot_Casino_Sound_Allin_Reaction.99
			// Per the enum note, this sound is meant to be boosted only when there are cards to
			// show. This method only returns the clip and does not check for that.
			case E_Effect.GAME_SHOWDOWN_REACTION: return clip_ShowDownReAction;			// Slot_Casino_Sound_Showdown_Reaction.99
			case E_Effect.ARROW_SOUND: return clip_Arrow_Sound;							// Slot_Casino_Sound_Arrow_Small.99

			#region Lobby Slot Machine
			case E_Effect.ADD_ON: return clip_ADD_ON;									// Slot_Casino_Sound_ADD_ON.99
			case E_Effect.POPUP_SLIDE: return clip_Popup_Slide;						// Slot_Casino_Sound_Popup_Slide.99 : 로비 배너, 히스토리 없이 오픈/클로즈
			#endregion

			case E_Effect.PURCHASE_COMPLETE: return clip_Purchase_Complete;				// Slot_Casino_Sound_Purchase_Complete.99

			#region BonusSpin
			case E_Effect.BONUSSPIN_LOBBYBUTTON: return clip_BonusSpin_LobbyButton;		// Slot_Casino_Sound_BonusSpin_LobbyButton.99
			case E_Effect.BONUSSPIN_MEGASPIN_OPEN: return clip_BonusSpin_MegaSpinOpen;	// Slot_Casino_Sound_BonusSpin_MegaSpinOpen.99
			case E_Effect.BONUSSPIN_OPEN: return clip_BonusSpin_Open;					// Slot_Casino_Sound_BonusSpin_Open.99
			case E_Effect.BONUSSPIN_RUN: return clip_BonusSpin_Run;						// Slot_Casino_Sound_BonusSpin_Run.99
			// WIN1 and WIN2 are separate clips, chosen by the prize type in the enum notes, not at
			// random.
			case E_Effect.BONUSSPIN_WIN1: return clip_BonusSpin_Win1;					// Slot_Casino_Sound_BonusSpin_Win1.99
			case E_Effect.BONUSSPIN_WIN2: return clip_BonusSpin_Win2;					// Slot_Casino_Sound_BonusSpin_Win2.99
			case E_Effect.BONUSSPIN_COLLECT: return clip_BonusSpin_Collect;				// Slot_Casino_Sound_BonusSpin_Collect.99
			#endregion

			#region League Ranking Update
			// Promotion, relegation and safe each return a distinct clip, one per league outcome.
			case E_Effect.LEAGUERANKING_PROMOTION: return clip_LeagueRanking_Promotion;	// Slot_Casino_Sound_LeagueRanking_Promotion.99
			case E_Effect.LEAGUERANKING_RELEGATION: return clip_LeagueRanking_Relegation;// Slot_Casino_Sound_LeagueRanking_Relegation.99
			case E_Effect.LEAGUERANKING_SAFE: return clip_LeagueRanking_Safe;			// Slot_Casino_Sound_LeagueRanking_Safe.99
			#endregion

			#region Mouse Over
			// MOUSE_OVER has its own clip, separate from GAME_BUTTON_CLICK.
			case E_Effect.MOUSE_OVER: return clip_Mouse_Over;							// Slot_Casino_Sound_Mouse_Over.99
			#endregion

			#region 9thEvent

			#region Lobby
			case E_Effect.EVENT_LOBBY_ICON: return clip_9thEvent_Lobby_Icon;											// Slot_Casino_Sound_Event_Lobby_Icon.99
			case E_Effect.EVENT_LOBBY_REWARD_POPUP: return clip_9thEvent_Lobby_Reward_Popup;							// Slot_Casino_Sound_Event_Lobby_Reward_Popup.99
			#endregion

			#region In Game
			case E_Effect.EVENT_INGAME_DESCRIPTION_ICON: return clip_9thEvent_InGame_Description_Icon;					// Slot_Casino_Sound_Event_InGame_Description_Icon.99
			case E_Effect.EVENT_INGAME_DESCRIPTION_STAMP: return clip_9thEvent_InGame_Description_Stamp;				// Slot_Casino_Sound_Event_InGame_Description_Stamp.99
			#endregion

			#region Popup
			case E_Effect.EVENT_HORSE_MOVE: return clip_9thEvent_Horse_Move;											// Slot_Casino_Sound_Event_Horse_Move.99
			#endregion

			#region Spin Popup
			case E_Effect.EVENT_SPIN_BUTTON: return clip_9thEvent_Spin_Button;											// Slot_Casino_Sound_Event_Spin_Button.99
			case E_Effect.EVENT_SPIN_MOVE: return clip_9thEvent_Spin_Move;												// Slot_Casino_Sound_Event_Spin_Move.99
			case E_Effect.EVENT_SPIN_MOVE2: return clip_9thEvent_Spin_Move2;												// Slot_Casino_Sound_Event_Spin_Move2.99
			case E_Effect.EVENT_SPINNUMBER_WIN: return clip_9thEvent_SpinNumber_Win;										// Slot_Casino_Sound_Event_SpinNumber_Win.99
			case E_Effect.EVENT_SPIN_SELECTION_BUTTON: return clip_9thEvent_Spin_Selection_Button;						// Slot_Casino_Sound_Event_Spin_Selection_Button.99
			#endregion

			#region Reward Popup
			case E_Effect.EVENT_REWARD_POPUP1: return clip_9thEvent_Reward_Popup1;										// Slot_Casino_Sound_Event_Reward_Popup1.99
			case E_Effect.EVENT_REWARD_POPUP2: return clip_9thEvent_Reward_Popup2;										// Slot_Casino_Sound_Event_Reward_Popup2.99
			case E_Effect.EVENT_TREASUREBOX_WIN: return clip_9thEvent_TreasureBox_Win;									// Slot_Casino_Sound_Event_TreasureBox_Win.99
			#endregion

			#endregion

			#region EventTheme
			// Only the Halloween theme has a value, so another theme needs its own enum entry,
			// field and case.
			case E_Effect.THEME_EVENT_INGAME_HALLOWEEN: return clip_Theme_Ingame_Halloween;								// Slot_Casino_QuestSound_HalloWeen.99
			#endregion

			#region Event Break Time MiniGame
			case E_Effect.EVENT_BREAKTIMEMINIGAME_2COMBO: return clip_BreakTimeMiniGame_2Combo;							// Slot_Casino_Sound_Event_BreakTimeMiniGame_2Combo.99
			case E_Effect.EVENT_BREAKTIMEMINIGAME_3COMBO: return clip_BreakTimeMiniGame_3Combo;                         // Slot_Casino_Sound_Event_BreakTimeMiniGame_3Combo.99
			case E_Effect.EVENT_BREAKTIMEMINIGAME_4COMBO: return clip_BreakTimeMiniGame_4Combo;                         // Slot_Casino_Sound_Event_BreakTimeMiniGame_4Combo.99
			case E_Effect.EVENT_BREAKTIMEMINIGAME_5COMBO: return clip_BreakTimeMiniGame_5Combo;                         // Slot_Casino_Sound_Event_BreakTimeMiniGame_5Combo.99
			case E_Effect.EVENT_BREAKTIMEMINIGAME_6COMBO: return clip_BreakTimeMiniGame_6Combo;                         // Slot_Casino_Sound_Event_BreakTimeMiniGame_6Combo.99
			case E_Effect.EVENT_BREAKTIMEMINIGAME_7COMBO: return clip_BreakTimeMiniGame_7Combo;                         // Slot_Casino_Sound_Event_BreakTimeMiniGame_7Combo.99
			case E_Effect.EVENT_BREAKTIMEMINIGAME_8COMBO: return clip_BreakTimeMiniGame_8Combo;                         // Slot_Casino_Sound_Event_BreakTimeMiniGame_8Combo.99
			case E_Effect.EVENT_BREAKTIMEMINIGAME_9COMBO: return clip_BreakTimeMiniGame_9Combo;                         // Slot_Casino_Sound_Event_BreakTimeMiniGame_9Combo.99
			// The combo cases map one to one from 2 to 9. There is no value for 1 combo or above
			// 9, so a count outside 2 to 9 has no value to pass here.
			case E_Effect.EVENT_BREAKTIMEMINIGAME_CARDCLICK: return clip_BreakTimeMiniGame_CardClick;
			#endregion

			#region TicketMaking

			case E_Effect.EVENT_TICKETMAKING_BIGSUCCESS: return clip_TicketMaking_BigSuccess;								// Slot_Casino_Sound_Event_TicketMaking_BigSuccess.99
			case E_Effect.EVENT_TICKETMAKING_SUCCESS: return clip_TicketMaking_Success;									// Slot_Casino_Sound_Event_TicketMaking_Success.99 : 만능티켓 메이킹 : Success
			case E_Effect.EVENT_TICKETMAKING_FAIL: return clip_TicketMaking_Fail;										// Slot_Casino_Sound_Event_TicketMaking_Fail.99	   : 만능티켓 메이킹 : Fail 
			case E_Effect.EVENT_TICKETMAKING_CARD: return clip_TicketMaking_Card;										// Slot_Casino_Sound_Event_TicketMaking_Card.99	   : 만능티켓 메이킹 : Card : 미노출시 사운드
			case E_Effect.EVENT_TICKETMAKING_MAKING: return clip_TicketMaking_Making;									// Slot_Casino_Sound_Event_TicketMaking_Making.99  : 만능티켓 메이킹 : Making
			// This case is reached for the explicit value 200001, not for a value following the
			// ticket-making group.
			case E_Effect.EVENT_TICKETMAKING_OPENING: return clip_TicketMaking_Opening;
			#endregion

			#region ActionEmoticon
			case E_Effect.ACTION_EMOTICON_BEER:
			case E_Effect.ACTION_EMOTICON_BOMB:
			case E_Effect.ACTION_EMOTICON_CAKE:
			case E_Effect.ACTION_EMOTICON_CLAW:
			case E_Effect.ACTION_EMOTICON_COFFEE:
			case E_Effect.ACTION_EMOTICON_CONGRATS:
			case E_Effect.ACTION_EMOTICON_GUN:
			case E_Effect.ACTION_EMOTICON_HAMMER:
			case E_Effect.ACTION_EMOTICON_KISS:
			case E_Effect.ACTION_EMOTICON_POOP:
			case E_Effect.ACTION_EMOTICON_ROSE:
			case E_Effect.ACTION_EMOTICON_SNOWBALL:
			// Every emoticon value, from 100000 up and 200000 for MOVE, is handed to
			// GetAudioClipActionEmoticon. A new emoticon entry needs a case both here and in that
			// method, or it ends at the error log below.
			case E_Effect.ACTION_EMOTICON_MOVE: return GetAudioClipActionEmoticon(__e);
			#endregion
		}

		// This is reached by any value without a case above, including NONE. It logs the value by
		// name and returns null, so callers must cope with a null clip.
		Debug.LogError("E_Effect is wrong:" + __e.ToString());
		return null;
	}

	/// <summary>
	/// base.InitializeOnStart runs first so that _audioSource is set up before loop is changed on
	/// it.
	/// </summary>
	public override void InitializeOnStart()
	{
		base.InitializeOnStart();
		// Effects are short one-shots, so looping stays off after the base setup runs. It is set
		// after base.InitializeOnStart so that any value the base applies to _audioSource is
		// overridden here.
		_audioSource.loop = false;
	}

	/// <summary>
	/// Both guards run before PlayOneShot, so a muted source or the Loading scene stops the effect
	/// even when a clip was found.
	/// </summary>
	protected override void Play()
	{
		// A source volume of zero or less counts as muted. The method returns before the scene
		// check and before PlayOneShot, so nothing is started in that state.
		if (_audioSource.volume <= 0f)
		{
			return;
		}
		// Effects are dropped, not queued, while the Loading scene is open. A sound requested
		// during loading never plays later.
		if (SceneManager.Instance._eOpenScene == SceneManager.eScene.Loading) return;

		// A nonzero _fOption is passed as the PlayOneShot volume scale, for example 0.5 plays at
		// half the source volume. Zero is treated as "not set" and uses the default scale, so a
		// call cannot ask for a silent one-shot this way.
		if (_fOption != 0f) _audioSource.PlayOneShot(_clip, _fOption);
		else _audioSource.PlayOneShot(_clip);
	}
}
