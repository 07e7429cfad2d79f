// LMSC_TLRegistrationRes.bErrorCode: LMSC_TLRegistrationRes.Code 와 같은 값(같은 순서로 처리된다)
public static class eTLRegistrationResult
{
	/// <summary>
	/// Each value is cast from the Code enum at compile time; a Code value above 255 would not
	/// compile as a byte const.
	/// </summary>
	public const byte TLRR_SUCCESS = (byte)LMSC_TLRegistrationRes.Code.ER_NO;
	public const byte TLRR_NOTOURNAMENTSERVER = (byte)LMSC_TLRegistrationRes.Code.ER_NO_TMS;
	public const byte TLRR_WRONGTOURNAMENT = (byte)LMSC_TLRegistrationRes.Code.ER_NO_TOURNAMENT;
	public const byte TLRR_TIMEOVER = (byte)LMSC_TLRegistrationRes.Code.ER_TIMEOVER;
	public const byte TLRR_MAXREGISTERED = (byte)LMSC_TLRegistrationRes.Code.ER_MAX_REGISTRATION;
	public const byte TLRR_ALREADYREGISTERED = (byte)LMSC_TLRegistrationRes.Code.ER_ALREADY_REGISTRATION;
	public const byte TLRR_MONEYERROR = (byte)LMSC_TLRegistrationRes.Code.ER_NO_MONEY;
	public const byte TLRR_DBERROR = (byte)LMSC_TLRegistrationRes.Code.ER_DB_ERROR;
	/// <summary>
	/// Matched by value, not by name: TLRR_NOPASSWORD equals ER_NO_GAMESERVER.
	/// </summary>
	public const byte TLRR_NOPASSWORD = (byte)LMSC_TLRegistrationRes.Code.ER_NO_GAMESERVER;
	public const byte TLRR_PASSWORDNOMATCH = (byte)LMSC_TLRegistrationRes.Code.ER_PASSWORD_NOMATCH;
	public const byte TLRR_NOTICKET = (byte)LMSC_TLRegistrationRes.Code.ER_NO_TICKET;
	/// <summary>
	/// Likewise, TLRR_NOBUYIN equals ER_BUYIN_FAIL_FOR_MONEY_OVER.
	/// </summary>
	public const byte TLRR_NOBUYIN = (byte)LMSC_TLRegistrationRes.Code.ER_BUYIN_FAIL_FOR_MONEY_OVER;
	public const byte TLRR_JUST_ONEGAME_FOR_KOR = (byte)LMSC_TLRegistrationRes.Code.ER_JUST_ONEGAME_FOR_KOR;
}
