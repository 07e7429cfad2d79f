// 패킷 필드의 바이트 수
public enum SIZE
{
	BYTE = sizeof(byte),
	USHORT = sizeof(ushort),
	INT = sizeof(int),
	UINT = sizeof(uint),
	LONG = sizeof(long),
}
