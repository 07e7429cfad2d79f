/*
 * Reads one memory game ranking entry of 41 bytes: rank, a 33-byte ASCII nickname, clear time,
 * combo count and score. MPSC_MemoryRankingRes calls it repeatedly, passing back each returned
 * index.
 */
using System;
using System.Collections;

public class MS_MemoryRakingInfo
{
	public ushort wRank;					// 등수
	public string osNickName = "";			// 랭킹에 오른 아이디.
	public byte bClearTime;					// 클리어 소요시간
	public byte bComboCount;				// 콤보
	public uint dwGamePoint;				// 게임스코어 포인트

	public virtual int	ReadContent(byte[] buff, int index)
	{
		wRank = BitConverter.ToUInt16(buff, index);									index += 2;
		// The index advances by the full 33 bytes regardless of the decoded name's length.
		osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33);					index += 33;
		bClearTime = (byte)buff[index];												index += 1;
		bComboCount = (byte)buff[index];											index += 1;
		dwGamePoint = BitConverter.ToUInt32(buff, index);							index += 4;
		return index;
	}

	public virtual void	WriteContent(ArrayList buffer)
	{ }
}
