// 패킷 필드의 바이트 수
public static class TypeSize
{
	/// <summary>
	/// Fixed by C#: BYTE 1, WORD 2, DWORD 4, INT 4, LONG 8 bytes.
	/// </summary>
	public const int BYTE = sizeof(byte);
	public const int WORD = sizeof(ushort);
	public const int DWORD = sizeof(uint);
	public const int INT = sizeof(int);
	public const int LONG = sizeof(long);
}
