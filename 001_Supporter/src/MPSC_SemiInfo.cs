using System;
using System.Collections;
using UnityEngine;


/// <summary>
/// Summary of tournament progress. Reading it stores it and notifies observers.
/// </summary>
public class MPSC_SemiInfo : HS_PK_HEADER
{
    public ushort wRemaining;
    public ushort wEntrants;
    public ushort wRank;
	public uint tInBreakTime;

	/// <summary>
	/// Reads 10 bytes: three UInt16s, then a UInt32.
	/// </summary>
	public override int	ReadContent (byte[] buff, int index)
	{
	    wRemaining				= BitConverter.ToUInt16(buff, index);				index += 2;
	    wEntrants				= BitConverter.ToUInt16(buff, index);				index += 2;
	    wRank					= BitConverter.ToUInt16(buff, index);				index += 2;
		tInBreakTime			= BitConverter.ToUInt32(buff, index);				index += 4;

		// Store the packet before notifying, so observers can look it up.
		DataHelperMultiple.Instance().Overwrite<MPSC_SemiInfo>(this);//	여기서 안보내면 ClassSingle에서 DonotExist 일수 있음.

		ClassSingletonInDictionary<ObserverParam_MPSC_SemiInfo>.Instance().Execute(this);

		return index;
	}

	public override void	WriteContent (ArrayList buffer)
	{
		
	}

	public void Log()
	{
		Debug.Log("MPSC_SemiInfo " + "wRemaining:" + wRemaining + " wEntrants:" + wEntrants + " wRank:" + wRank + " tInBreakTime:" + tInBreakTime);
	}
}
