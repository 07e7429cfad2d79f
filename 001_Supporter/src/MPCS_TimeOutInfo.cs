/*
 * Outgoing timeout packet whose body is the 4-byte dwTableActionID; reading consumes no body
 * bytes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class MPCS_TimeOutInfo : HS_PK_HEADER
{
	public uint dwTableActionID;
	
	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(System.BitConverter.GetBytes(dwTableActionID));
	}
}
