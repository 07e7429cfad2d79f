/// <summary>
/// FIELD_NORMAL is 0; the other two reuse FPDefine's MD_CLIENTTYPE_GOLD_HO and
/// MD_CLIENTTYPE_GOLD_OH values.
/// </summary>
public static class FieldGameRule
{
	public enum ENUM_FIELD_TYPE
	{
		FIELD_NORMAL,
		FIELD_ELITE = FPDefine.MD_CLIENTTYPE_GOLD_HO,
		FIELD_OHILO = FPDefine.MD_CLIENTTYPE_GOLD_OH,
	}
}
