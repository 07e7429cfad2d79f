namespace MonthlyArena.Data
{
	/// <summary>
	/// One arena table option listed in the lobby's event view.
	/// </summary>
	public class TableInfo
	{
		public ushort wTableOptionNo;
	}
}
