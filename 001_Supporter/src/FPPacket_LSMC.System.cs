/*
 * Defines packets of the HSD_PK_SYSTEM group for keep-alive and a secret number exchange. The
 * three request types set HWord and LWord in their constructors, so WritePacket emits the right
 * header for them with no body. MPSC_SecretNumRes only reads.
 */
using System;
using System.Collections;

///////////////////////////////////////////////////////////////////////////////

public class HSD_AlivePing : HS_PK_HEADER
{
	/// <summary>
	/// The packet is header only: ReadContent and WriteContent both leave the body empty.
	/// </summary>
	public HSD_AlivePing()
	{		
		this.HWord = FPPacket_LSMC.HSD_PK_SYSTEM;
		this.LWord = FPPacket_LSMC.HSD_PK_ALIVE_PING;
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
	
}

///_________________________________________________________
/// @brief        Secret Number Request Packet
///////////////////////////////////////////////////////////////////////////////
public class MPCS_SecretNumReq : HS_PK_HEADER
{
	public MPCS_SecretNumReq()
	{		
		this.HWord = FPPacket_LSMC.HSD_PK_SYSTEM;
		this.LWord = FPPacket_LSMC.HSD_PK_REQ_SECRET_NUM;
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}

}
///_________________________________________________________
/// @brief        Secret Number Response Packet
///////////////////////////////////////////////////////////////////////////////
public class MPSC_SecretNumRes : HS_PK_HEADER
{
	/// <summary>
	/// Holds exactly eight entries, which ReadContent fills in place.
	/// </summary>
	public uint[] dwSecretNum = new uint[8];
	
	public override int ReadContent(byte[] buff, int index)
	{
		// Reads 8 x 4 = 32 bytes after the header.
		for( int i=0; i < 8; i++ )
		{
			this.dwSecretNum[i] = System.BitConverter.ToUInt32(buff, index);
			index +=sizeof(UInt32);			
		}
		
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}

}

///_________________________________________________________
/// @brief        Secret CLRPT Packet
///////////////////////////////////////////////////////////////////////////////
public class MPCS_SecretCLRPT : HS_PK_HEADER
{
    /// <summary>
    /// Like the two requests above, it sends only a header, because WriteContent adds nothing.
    /// </summary>
    public MPCS_SecretCLRPT()
    {		
        this.HWord = FPPacket_LSMC.HSD_PK_SYSTEM;
        this.LWord = FPPacket_LSMC.HSD_PK_RPT_CL_SECRET;
    }

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}
