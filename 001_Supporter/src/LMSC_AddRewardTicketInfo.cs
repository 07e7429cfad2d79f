using System.Collections;

/// <summary>
/// Lobby notice that a reward ticket was added. It carries no body.
/// </summary>
public class LMSC_AddRewardTicketInfo : HS_PK_HEADER
{
	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
