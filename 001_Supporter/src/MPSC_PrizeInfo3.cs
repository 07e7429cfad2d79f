/*
 * Extends the MPSC_PrizeInfo2 body by one trailing byte. The base fields are read first, so this
 * flag is always the last byte.
 */
using System.Collections;


public class MPSC_PrizeInfo3 : MPSC_PrizeInfo2
{
	public byte bShowReEntry;				// Tournament ReEntry Show Popup Flag

	public override int	ReadContent (byte[] buff, int index)
	{
		index = base.ReadContent (buff, index);
		bShowReEntry = (byte)buff[index];					index++;
		return index; 
	}

	public override void	WriteContent (ArrayList buffer)
	{
		
	}
}
