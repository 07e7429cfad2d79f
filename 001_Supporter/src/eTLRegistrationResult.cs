public static class eTLRegistrationResult
{
	public const byte TLRR_SUCCESS = 0;
	public const byte TLRR_NOTOURNAMENTSERVER = 1;
	public const byte TLRR_WRONGTOURNAMENT = 2;
	public const byte TLRR_TIMEOVER = 3;
	public const byte TLRR_MAXREGISTERED = 4;
	public const byte TLRR_ALREADYREGISTERED = 5;
	public const byte TLRR_MONEYERROR = 6;
	public const byte TLRR_DBERROR = 7;
	public const byte TLRR_NOPASSWORD = 8;
	public const byte TLRR_PASSWORDNOMATCH = 9;
	public const byte TLRR_NOTICKET = 10;
	public const byte TLRR_NOBUYIN = 11;
	public const byte TLRR_JUST_ONEGAME_FOR_KOR = 12;
}
