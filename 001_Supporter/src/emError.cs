/// <summary>
/// Error codes as uint constants numbered 1 through 16 without gaps, so each value names exactly
/// one code, and 0 or anything above 16 matches none.
/// </summary>
public static class emError
{
	public const uint ER_NO_FIND_TABLE = 1;
	public const uint ER_WRONG_TABLE_VERSION = 2;
	public const uint ER_INVALID_SECURITY_KEY = 3;
	public const uint ER_AT_THERE = 4;
	public const uint ER_WATCH_PERSON_NUM = 5;
	public const uint ER_NO_MAX_SEAT = 6;
	public const uint ER_ALREADY_USING_SEAT = 7;
	public const uint ER_DB_ERROR = 8;
	public const uint ER_NOT_PLAYING_TIME = 9;
	public const uint ER_MONIY_MSG = 10;
	public const uint ER_JOIN_TIMEOVER = 11;
	public const uint ER_NOT_USED = 12;
	public const uint ER_IS_NOT_REGISTERED = 13;
	public const uint ER_INFO_IS_NULL = 14;
	public const uint ER_TIME_FINISH = 15;
	public const uint ER_TOURNAMENTASSASS = 16;
}
