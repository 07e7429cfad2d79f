/*
 * Parses one monthly ranking row: a rank, a user number, a fixed 33-byte nickname field and a
 * win-point total.
 */
using System;
using System.Collections;
using UnityEngine;

public class MS_MonthlyRankingInfo
{
	public Int32    nMonthlyRanking;
	public Int32	nUserNo;
    public string   osNickName;
    public Int64    n64WinPoint;
  
	/// <summary>
	/// Reads 4 + 4 + 33 + 8 = 49 bytes. The index always moves past the full 33-byte name field,
	/// whatever the name's length.
	/// </summary>
	public virtual int ReadContents(byte[] buff, int index)
	{
        nMonthlyRanking = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);

        nUserNo = BitConverter.ToInt32(buff, index);
		index += sizeof(Int32);

        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33);
        index += 33;

        n64WinPoint = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        return index;
	}

	public virtual void WriteContents(ArrayList buffer)
	{
	}
}
