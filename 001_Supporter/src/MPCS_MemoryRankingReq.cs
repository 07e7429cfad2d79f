/*
 * Request tagged HPD_PLAY_T/154 whose body is empty in both directions; the constructor alone sets
 * its routing tags.
 */
using System.Collections;

public class MPCS_MemoryRankingReq : HS_PK_HEADER
{
	public MPCS_MemoryRankingReq()
	{
		HWord = FPPacket_T.HPD_PLAY_T;
		LWord = FPPacket_T.MPCS_MEMORY_RANKING_REQ_TAG;
	}
		
	public override int	ReadContent (byte[] buff, int index)
	{
		return index;
	}

	public override void	WriteContent (ArrayList buffer)
	{ }
}
