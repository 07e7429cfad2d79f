/*
 * Maps header ids in the 0x2001 group to three packet types and defines those types. CreateHeader
 * returns a new, empty packet when HWord equals HPD_RHO and LWord matches one of the three tags;
 * for any other pair it returns null. The packet it returns is then filled by ReadContent or
 * serialized by WriteContent.
 */
using System;

public class FPPacketHO_R {
    public const int HPD_RHO = 0x2001;

    public const int MPCS_HO_CLIENTOPTION_INFO_TAG       = 0x0103;
    public const int MPSC_HO_ANTE_INFO_R_TAG             = 0x0105;
    public const int MPSC_HO_WAITFORBB_TAG               = 0x0115;


    public static HS_PK_HEADER CreateHeader( int HWord, int LWord, int Length) {
        if( HWord == HPD_RHO) {
            switch(LWord) {

			case MPCS_HO_CLIENTOPTION_INFO_TAG:	return new MPCS_HO_ClientOptoinInfo();
            case MPSC_HO_ANTE_INFO_R_TAG:       return new MPSC_HO_AnteInfo_R();
            case MPSC_HO_WAITFORBB_TAG:			return new MPSC_HO_WaitForBB();

            }
        }
        return null;
    }
}

public class MPCS_HO_ClientOptoinInfo : HS_PK_HEADER {
	public byte		bUseAutoRebuy;
	public byte		bRebuyPercent;
	public ushort	wDefaultBuyinBB;
	/// <summary>
	/// MPCS_HO_ClientOptoinInfo is the only type in this group that sets HWord and LWord in its
	/// constructor, so an instance built here for sending already carries its ids.
	/// MPSC_HO_AnteInfo_R and MPSC_HO_WaitForBB leave them unset.
	/// </summary>
	public MPCS_HO_ClientOptoinInfo() {
		HWord = FPPacketHO_R.HPD_RHO ;
		LWord = FPPacketHO_R.MPCS_HO_CLIENTOPTION_INFO_TAG ;
	}

	public override int ReadContent(byte[] buff, int index) {
        return 0;

    }

	/// <summary>
	/// Appends 4 bytes: the two option bytes, then wDefaultBuyinBB as the two bytes returned by
	/// BitConverter.GetBytes.
	/// </summary>
	public override void WriteContent(System.Collections.ArrayList buffer ) {
		buffer.Add( bUseAutoRebuy );
		buffer.Add( bRebuyPercent );
		buffer.AddRange(System.BitConverter.GetBytes(wDefaultBuyinBB) );
    }
}

/// <summary>
/// Reads 180 bytes: nine UInt32 flags (36 bytes), nine Int64 ante values (72 bytes), and nine Int64
/// account values (72 bytes).
/// </summary>
public class MPSC_HO_AnteInfo_R : HS_PK_HEADER {
	public uint[]	dwFlags = new uint[9];
	public long[]	n64Ante = new long[9];
	public long[]	n64Account = new long[9];
	
	public override int ReadContent( byte[] buff, int index ) { 
		for( int i = 0 ; i < 9 ; i++ ) {
			dwFlags[i] = System.BitConverter.ToUInt32(buff,index);
			index += 4;
		}
		for( int i = 0 ; i < 9 ; i++ ) {
			n64Ante[i] = System.BitConverter.ToInt64( buff, index );
			index += 8;
		}
		for( int i = 0 ; i < 9 ; i++ ) {
			n64Account[i] = System.BitConverter.ToInt64(buff, index);
			index += 8;
		}
		return index;
	}
	
	public override void WriteContent( System.Collections.ArrayList buffer )  {
	}
}

public class MPSC_HO_WaitForBB : HS_PK_HEADER {
	public byte bShow;
	public byte bCheck;

	/// <summary>
	/// Reads two single bytes, show then check, and returns index + 2.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		bShow		= buff[index];	index++;
		bCheck		= buff[index];	index++;
        return index; 
    }

    public override void WriteContent(System.Collections.ArrayList buffer)  {
    }
}
