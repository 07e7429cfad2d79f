/*
 * Maps a packet id pair to a new packet object and defines that packet, which carries two bytes.
 * CreateHeader matches the same HWord and LWord the constructor sets, and WriteContent appends
 * both fields in order.
 */
using System.Collections;

public class FPPacketSC_R
{
	
	public const int	HPD_RSC								= 0x2004; 
	public const int	MPCS_SC_CLIENTOPTION_INFO_TAG		= 0x0103; 
	
	
	
	public static HS_PK_HEADER CreateHeader(int HWord,int LWord,int Length)
	{
		
		if( HWord == HPD_RSC)
		{
		 	switch(LWord)
		 	{
				
		 		
		 		
		 		case MPCS_SC_CLIENTOPTION_INFO_TAG: return new MPCS_SC_ClientOptoinInfo();
						
			}
		}

		// Any unmatched pair gives null, so callers must check the result.
		return null; 
	}
	
}

public class MPCS_SC_ClientOptoinInfo : HS_PK_HEADER
{
    public byte		bUseAutoRebuy;
	public byte		bRebuyPercent;
	
    public MPCS_SC_ClientOptoinInfo()
	{
		HWord = FPPacketSC_R.HPD_RSC;
		LWord = FPPacketSC_R.MPCS_SC_CLIENTOPTION_INFO_TAG;
	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		return 0;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
		// This order fixes the layout: bUseAutoRebuy comes first, then bRebuyPercent.
		buffer.Add( bUseAutoRebuy );
		buffer.Add( bRebuyPercent );
	}
		
}
