/*
 * Parses four consecutive 8-byte signed values (daily loss limit, remaining limit, safe-box
 * balance and a reserved value) and returns the index 32 bytes further on.
 */
using System;
using System.Collections;
using UnityEngine;

public class MS_SafeBoxData
{
    public Int64 n64DailyLossLimit;
    public Int64 n64RemainLossLimit;
    public Int64 n64SafeBoxMoney;
    public Int64 reserved;

    public virtual int ReadContents(byte[] buff, int index)
	{
        n64DailyLossLimit = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        n64RemainLossLimit = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        n64SafeBoxMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        // The reserved value is still read, so the index lands past the full record.
        reserved = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        
        return index;
	}

	public virtual void WriteContents(ArrayList buffer)
	{
	}
}
