/*
 * Request tagged HPD_PLAY_T/151 with no body: reading consumes no bytes, and writing adds nothing.
 */
using System.Collections;


public class MPCS_BreakTimeUIInfoReq : HS_PK_HEADER
{
	public MPCS_BreakTimeUIInfoReq()
	{
		HWord = FPPacket_T.HPD_PLAY_T;
		LWord = FPPacket_T.MPCS_BREAK_TIME_UI_INFO_REQ_TAG;
	}

	public override int	ReadContent (byte[] buff, int index)
	{
		return index;
	}

	public override void	WriteContent (ArrayList buffer)
	{ }
}
