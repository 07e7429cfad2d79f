/*
 * Holds one channel entry parsed from a byte buffer. ReadContents consumes a fixed 32-byte record
 * and returns the index after it, and Log prints the parsed fields through Debug.Log.
 */
using System;
using System.Collections;
using UnityEngine;

public class MS_MCChannelInfo
{
	public UInt16   wTableOptionNo;
	public Int64	n64SeedMoney;
	public Int64    n64TableMoney;
    public int	    nUserCnt;
    public int      nUsableTableCnt;
    public byte     bMaxSeat;
    public char[] szReserve;

	/// <summary>
	/// Reads 2 + 8 + 8 + 4 + 4 + 1 bytes of fields, then skips 5 bytes, 32 in total; a read at
	/// index 0 returns 32.
	/// </summary>
	public virtual int ReadContents(byte[] buff, int index)
	{
		wTableOptionNo = BitConverter.ToUInt16(buff, index);
		index += sizeof(UInt16);

		n64SeedMoney = BitConverter.ToInt64(buff, index);
		index += sizeof( Int64 );

        n64TableMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        nUserCnt = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);

        nUsableTableCnt = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);

        bMaxSeat = buff[index];
        index += sizeof(byte);

        // Skips 5 trailing bytes without storing them, so the next record starts at the right
        // place; szReserve is not filled here.
        index += 5;

        return index;
	}

	public virtual void WriteContents(ArrayList buffer)
	{
	}

    public void Log()
    {
        Debug.Log( "MS_MCChannelInfo wTableOptionNo: " + wTableOptionNo + " n64SeedMoney: " + n64SeedMoney + " n64TableMoney: " + n64TableMoney + " nUserCnt: " + nUserCnt + " nUsableTableCnt: " + nUsableTableCnt + " bMaxSeat:" + bMaxSeat );
    }
}
