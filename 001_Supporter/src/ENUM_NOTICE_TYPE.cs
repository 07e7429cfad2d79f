/// <summary>
/// Notice type codes as byte constants, numbered 0 through 5 without gaps.
/// </summary>
public static class ENUM_NOTICE_TYPE
{
	public const byte REWARD = 0;
	public const byte WINNER = 1;
	public const byte NINUN = 2;
	public const byte STICKER = 3;
	public const byte DAILY_COMBO_COMPLETE = 4;
	public const byte DAILY_COMBO_OBSERVER = 5;
}
