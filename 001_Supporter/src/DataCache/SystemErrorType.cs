namespace DataCache
{
	// Codes the login screen's OnSysError tells apart: IDS_BLOCK_USER is a system error code
	// (LMSC_SysError.dwCode, an FPDefineString.IDS_* value); RE_CONNECT is a failed login's code
	// (LMSC_LoginRes.Code): a saved password the server refuses asks for a new login.
	public static class SystemErrorType
	{
		public const int RE_CONNECT = (int)LMSC_LoginRes.Code.ER_PASSWORD;
		public const int IDS_BLOCK_USER = FPDefineString.IDS_BLOCK_USER;
	}
}
