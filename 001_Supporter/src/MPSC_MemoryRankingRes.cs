/*
 * Reads a memory game ranking page and merges it into the copy kept by DataHelperMultiple: a full
 * page replaces it, and a partial page appends entries to it. Entries are parsed one after another
 * by MS_MemoryRakingInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;


public class MPSC_MemoryRankingRes : HS_PK_HEADER
{
	public ushort wRankingCount;
	public byte bSendAll;		// 1 이면 all in all fields  0 이면 append
	public List<MS_MemoryRakingInfo> infos;
		
	public override int	ReadContent (byte[] buff, int index)
	{
		// The header is 3 bytes. Each entry is 41 bytes, so a count of 3 consumes 3 + 3 × 41 = 126
		// bytes.
		wRankingCount = BitConverter.ToUInt16(buff, index);			index += 2;
		bSendAll = (byte)buff[index];								index += 1;
			
		// With a count of 0 no list is created, so infos keeps its prior value (null on a fresh
		// object).
		if (wRankingCount > 0)
		{
			infos = new List<MS_MemoryRakingInfo>();
			for(int i=0; i < wRankingCount; i++)
			{
				MS_MemoryRakingInfo info = new MS_MemoryRakingInfo();
				index = info.ReadContent(buff, index);
				infos.Add(info);
			}
		}
		// When bSendAll passes the bit-1 test, the whole packet replaces the stored one. Otherwise
		// the new entries are appended to the stored list, and nothing happens if none were read.
		if(Define.BITCOMPARE(bSendAll, 1))
			DataHelperMultiple.Instance().Overwrite<MPSC_MemoryRankingRes>(this);
		else if (infos != null)
			DataHelperMultiple.Instance().Find<MPSC_MemoryRankingRes>().infos.AddRange(infos);

		return index;
	}

	public override void	WriteContent (ArrayList buffer)
	{
		
	}
}
