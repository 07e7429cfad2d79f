namespace DataCache
{
	// 시스템 에러 코드(LMSC_SysError.dwCode): FPDefineString.IDS_* 와 같은 값
	public static class SystemErrorType
	{
		public const int RE_CONNECT = FPDefineString.IDS_NONE;
		public const int IDS_BLOCK_USER = FPDefineString.IDS_BLOCK_USER;
	}
}
