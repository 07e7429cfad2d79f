/*
 * Parses a quest's status byte, 2-byte quest number and 8-byte progress count, 11 bytes in all,
 * and returns the index after them.
 */
using System;
using System.Collections;
using UnityEngine;

public class MS_Quest
{
	/// <summary>
	/// Names the states 0, 1 and 2 as InProgress, Completed and Rewarded; bStatus keeps the raw
	/// byte and is not cast here.
	/// </summary>
	public enum Status { InProgress, Completed, Rewarded };
    public byte bStatus;
    public UInt16 wQuestNo;
    public Int64 n64ProgressCount;

	public virtual int ReadContents(byte[] buff, int index)
	{
		bStatus = buff[index];
		index += sizeof( byte );

		wQuestNo = BitConverter.ToUInt16(buff, index);
		index += sizeof( UInt16 );

		n64ProgressCount = BitConverter.ToInt64(buff, index);
		index += sizeof( Int64 );

		return index;
	}

	public virtual void WriteContents(ArrayList buffer)
	{
	}
}
