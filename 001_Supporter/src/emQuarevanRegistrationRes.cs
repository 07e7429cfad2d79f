// bErrorCode 0 은 성공(NetworkManager), 실패 코드는 1부터
public static class emQuarevanRegistrationRes
{
	public const byte ER_INVALID_OPTION_INFO = 1;
	public const byte ER_TN_RESTRICTED_SSNO = 2;
	public const byte ER_TN_NO_TOURNAMENT = 3;
	public const byte ER_TN_TIMEOVER = 4;
	public const byte ER_TN_MAX_REGISTRATION = 5;
	public const byte ER_TN_ALREADY = 6;
	public const byte ER_TN_MONEY = 7;
	public const byte ER_TN_DB_ERROR = 8;
	public const byte ER_TN_ALREADY_IN_PAY = 9;
	public const byte ER_TN_PASSWORD_NOMATCH = 10;
	public const byte ER_TN_NO_TICKET = 11;
	public const byte ER_TN_DAYLIMIT = 12;
	public const byte ER_TN_JUST_ONEGAME_FOR_KOR = 13;
	public const byte ER_TN_SITE_DOWN = 14;
}
