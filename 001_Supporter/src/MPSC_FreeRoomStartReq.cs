/*
 * Packet with no body: reading returns the index unchanged, and writing adds no bytes.
 */
using System.Collections;


public class MPSC_FreeRoomStartReq : HS_PK_HEADER
{

	public override int	ReadContent (byte[] buff, int index)
	{
		return index;
	}

	public override void	WriteContent (ArrayList buffer)
	{
		
	}
}
