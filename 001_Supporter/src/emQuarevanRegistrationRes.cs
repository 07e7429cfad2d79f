// LMSC_QuarevanRegistrationRes.bErrorCode: LMSC_QuarevanRegistrationRes.E_ResultCode 와 같은 값,
// 안내 문자열이 같은 코드끼리 짝지었다(STRING_TNRES_NO_TMS 를 띄우는 코드는 ER_NO_TMS, ER_NO_GAMESERVER)
public static class emQuarevanRegistrationRes
{
	/// <summary>
	/// Values are cast from E_ResultCode at compile time; a member above 255 would not compile.
	/// </summary>
	public const byte ER_INVALID_OPTION_INFO = (byte)LMSC_QuarevanRegistrationRes.E_ResultCode.ER_NO_TMS;
	public const byte ER_TN_NO_TOURNAMENT = (byte)LMSC_QuarevanRegistrationRes.E_ResultCode.ER_NO_TOURNAMENT;
	public const byte ER_TN_TIMEOVER = (byte)LMSC_QuarevanRegistrationRes.E_ResultCode.ER_TIMEOVER;
	public const byte ER_TN_MAX_REGISTRATION = (byte)LMSC_QuarevanRegistrationRes.E_ResultCode.ER_MAX_REGISTRATION;
	public const byte ER_TN_ALREADY = (byte)LMSC_QuarevanRegistrationRes.E_ResultCode.ER_ALREADY_REGISTRATION;
	public const byte ER_TN_MONEY = (byte)LMSC_QuarevanRegistrationRes.E_ResultCode.ER_NO_MONEY;
	public const byte ER_TN_DB_ERROR = (byte)LMSC_QuarevanRegistrationRes.E_ResultCode.ER_DB_ERROR;
	public const byte ER_TN_ALREADY_IN_PAY = (byte)LMSC_QuarevanRegistrationRes.E_ResultCode.ER_NO_GAMESERVER;
	public const byte ER_TN_PASSWORD_NOMATCH = (byte)LMSC_QuarevanRegistrationRes.E_ResultCode.ER_PASSWORD_NOMATCH;
	public const byte ER_TN_NO_TICKET = (byte)LMSC_QuarevanRegistrationRes.E_ResultCode.ER_NO_TICKET;
	/// <summary>
	/// ER_TN_DAYLIMIT takes the value of ER_BUYIN_FAIL_FOR_MONEY_OVER.
	/// </summary>
	public const byte ER_TN_DAYLIMIT = (byte)LMSC_QuarevanRegistrationRes.E_ResultCode.ER_BUYIN_FAIL_FOR_MONEY_OVER;
	public const byte ER_TN_JUST_ONEGAME_FOR_KOR = (byte)LMSC_QuarevanRegistrationRes.E_ResultCode.ER_JUST_ONEGAME_FOR_KOR;
	public const byte ER_TN_SITE_DOWN = (byte)LMSC_QuarevanRegistrationRes.E_ResultCode.ER_SITE_DOWN;
	/// <summary>
	/// Not taken from E_ResultCode: it is ER_TN_SITE_DOWN + 1, so it follows that value, e.g. 14 if
	/// ER_SITE_DOWN is 13, and the sum must stay at most 255.
	/// </summary>
	public const byte ER_TN_RESTRICTED_SSNO = ER_TN_SITE_DOWN + 1;
}
