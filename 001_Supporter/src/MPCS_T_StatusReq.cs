/*
 * Writes a six-byte tournament status request: type, data byte, 4-byte int. Reading consumes
 * nothing.
 */
using System;
using System.Collections;


public class MPCS_T_StatusReq : HS_PK_HEADER
{
	
	public enum Type
	{
		/// <summary>
		/// The only named type value is 1, so a bType of 0 has no name here.
		/// </summary>
		eSR_OPEN_LUCKEY	= 1
	};

	public byte	bType;
	public byte	bData;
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
