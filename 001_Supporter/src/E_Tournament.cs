/// <summary>
/// Tournament kinds with explicit values: Gold is 1 and Infinity is 255.
/// </summary>
public enum E_Tournament
{
	Gold = 1,
	Infinity = 255,
}
