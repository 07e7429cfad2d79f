using System.Collections;

/// <summary>
/// Purchase request for a rebuy or add-on. The constructor sets its group and tag.
/// </summary>
public class MPCS_MoreChipsReq : HS_PK_HEADER
{
	// bButton of an add-on: bit 0x04 marks it (HoldemGame.OnMoreChipsResult), 0x08 pays by ticket.
	public enum AddData
	{
		e_ADDON			= 0x04,
		e_ADDON_TICKET	= 0x04 | 0x08,
	}

	public byte		bButton;
	public byte		bMethod;

	public MPCS_MoreChipsReq()
	{
		HWord = FPPacket_T.HPD_PLAY_T;
		LWord = FPPacket_T.MPCS_MORECHIPS_REQ_TAG;
	}
		
	public override int	ReadContent (byte[] buff, int index)
	{
		return index;
	}

	/// <summary>
	/// Writes 2 bytes, button then method.
	/// </summary>
	public override void	WriteContent (ArrayList buffer)
	{
		buffer.Add(bButton);
		buffer.Add(bMethod);		// 전채크레딧을 사용하면 1, 개별로산다면 0			
	}
}
