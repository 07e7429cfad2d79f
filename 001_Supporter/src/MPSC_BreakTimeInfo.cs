/*
 * Reads a six-byte break-time notice: show-message flag, break index, then a 4-byte unsigned
 * duration. Log prints all three fields to the Unity console.
 */
using System;
using System.Collections;
using UnityEngine;

public class MPSC_BreakTimeInfo : HS_PK_HEADER
{
	public byte		bShowMsg;					// 브레이크 타임 메시지를 보일것인지.
	public byte		bBreakTimeIndex;
	public uint		dwBreakTime;				// 브레이크타임 시간초
	
	public override int	ReadContent (byte[] buff, int index)
	{
		bShowMsg				= (byte)buff[index];			index++;
		bBreakTimeIndex			= (byte)buff[index];			index++;
		// Being unsigned, a duration read from the 4-byte field cannot be negative.
		dwBreakTime				= BitConverter.ToUInt32(buff, index);	index += 4;
		
		return index;
	}

	public override void	WriteContent (ArrayList buffer)
	{
		
	}

	public void Log()
	{
		Debug.Log("MPSC_BreakTimeInfo " + "bShowMsg:" + bShowMsg + " dwBreakTime:" + dwBreakTime + " bBreakTimeIndex:" + bBreakTimeIndex);
	}
}
