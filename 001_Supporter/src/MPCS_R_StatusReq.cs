/*
 * Writes a six-byte status request: type byte, data byte, then a 4-byte int. Reading consumes
 * nothing.
 */
using System;
using System.Collections;


public class MPCS_R_StatusReq : HS_PK_HEADER
{
	
	public enum Type
	{
		eSR_ICON_INDEX,
		eSR_OPEN_LUCKEY,
		/// <summary>
		/// The value 3 is set explicitly, so no member equals 2, and the next two members take 4
		/// and 5.
		/// </summary>
		eSR_STRADDLE = 3,
		eSR_NO_LOOK_ALLIN,
		eSR_ACTIVATE_150BB_CAP,
	};

	public byte		bType;
	public byte		bData;
	public int	nData;
	
		
	
	public override int	ReadContent (byte[] buff, int index)
	{
		return index;
	}

	public override void	WriteContent (ArrayList buffer)
	{
		buffer.Add(bType);											
		buffer.Add(bData);											
		buffer.AddRange(BitConverter.GetBytes(nData));				
	}
}
