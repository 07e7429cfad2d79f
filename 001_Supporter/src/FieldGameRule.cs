public static class FieldGameRule
{
	public enum ENUM_FIELD_TYPE
	{
		FIELD_NORMAL,
		FIELD_ELITE,
		FIELD_OHILO,
	}
}
