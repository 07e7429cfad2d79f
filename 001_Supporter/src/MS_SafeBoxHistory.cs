/*
 * Parses one safe-box history entry: a type byte, a 4-byte unsigned date value, an 8-byte amount
 * and 8 reserved bytes, 21 bytes in total.
 */
using System;
using System.Collections;
using UnityEngine;

public class MS_SafeBoxHistory
{
    public byte bBankingType;
    public UInt32 bankingDate;
    public Int64 n64BankingAmount;
    public Int64 reserved;

    public virtual int ReadContents(byte[] buff, int index)
	{
        bBankingType = buff[index];
        index += sizeof(byte);

        bankingDate = BitConverter.ToUInt32(buff, index);
        index += sizeof(UInt32);

        n64BankingAmount = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        // Reading the reserved field keeps the returned index at the end of the 21-byte entry.
        reserved = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        return index;
	}

	public virtual void WriteContents(ArrayList buffer)
	{
	}
}
