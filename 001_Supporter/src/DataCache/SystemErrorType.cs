namespace DataCache
{
	// 시스템 에러 코드(LMSC_SysError.dwCode): FPDefineString.IDS_* 와 같은 값. The login screen also
	// gets a failed login's code (LMSC_LoginRes.Code): a saved password the server refuses asks for a
	// new login, so its buttons show again.
	public static class SystemErrorType
	{
		public const int RE_CONNECT = (int)LMSC_LoginRes.Code.ER_PASSWORD;
		public const int IDS_BLOCK_USER = FPDefineString.IDS_BLOCK_USER;
	}
}
