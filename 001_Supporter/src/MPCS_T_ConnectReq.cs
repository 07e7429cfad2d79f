/*
 * Builds the tournament connect request tagged HPD_CONNECT_T/1. WriteContent emits fields in wire
 * order, which differs from declaration order: the user ID and login token come after the table
 * number.
 */
using System;
using System.Collections;

public class MPCS_T_ConnectReq : HS_PK_HEADER
{
	public string szUserID = "";
	public string szLoginToken = "";		

	public ushort	wClientType;
	public ushort	wVersionHigh;
	public ushort	wVersionLow;
	public byte		bPlatform;
	public byte		bLanguage;
	public int		nTournamentNo;
	public ushort	wTableNo;
	public int		nMCUserNo;
	public byte		bTakeMySeat;

	public MPCS_T_ConnectReq()
	{
		HWord = FPPacket_T.HPD_CONNECT_T;
		LWord = FPPacket_T.MPCS_T_CONNECT_REQ_TAG;
	}
		
	public override int	ReadContent (byte[] buff, int index)
	{
		return index;
	}

	/// <summary>
	/// The numeric fields before the strings take 14 bytes (three ushorts, two bytes, one int, one
	/// ushort). The int and byte after the strings take 5 bytes.
	/// </summary>
	public override void	WriteContent (ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(wClientType));
		buffer.AddRange(BitConverter.GetBytes(wVersionHigh));
		buffer.AddRange(BitConverter.GetBytes(wVersionLow));
		buffer.Add(bPlatform);
		buffer.Add(bLanguage);
		buffer.AddRange(BitConverter.GetBytes(nTournamentNo));
		buffer.AddRange(BitConverter.GetBytes(wTableNo));
		// Field widths of 51 and 33 are passed for the two ASCII strings; the server reads these
		// widths, so they must not change independently of it.
		WriteASCIIArray(buffer, szUserID, 51);
		WriteASCIIArray(buffer, szLoginToken, 33);
		buffer.AddRange(BitConverter.GetBytes(nMCUserNo));
		buffer.Add(bTakeMySeat);
	}
}
