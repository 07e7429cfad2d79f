/*
 * Parses a tournament re-entry entry: a 4-byte tournament number, a re-entry count byte and a
 * fixed 5-byte reserved text field, 10 bytes in all.
 */
using System;
using System.Collections;
using UnityEngine;

public class MS_TReEntryUserData
{
    public Int32 nTournamentNo;
    public byte bReEntryCount;
    public string reserved;

    public virtual int ReadContents(byte[] buff, int index)
	{
        nTournamentNo = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);

        bReEntryCount = buff[index];
        index += sizeof(byte);

        // The 5-byte reserved field is consumed in full, so the returned index lands after the
        // entry.
        reserved = HS_PK_HEADER.ReadASCIIArray(buff, index, 5);
        index += 5;
        return index;
	}

	public virtual void WriteContents(ArrayList buffer)
	{
	}
}
