/*
 * Reads the lobby summary: three 2-byte counts, the next level byte, small blind, big blind and
 * ante as 64-bit values, and the remaining table count. This is 33 body bytes. Nothing is stored
 * elsewhere.
 */
using System;
using System.Collections;


public class MPSC_LobbyInfoRes : HS_PK_HEADER
{
	public ushort wBuyinCnt;
	public ushort wRebuyCnt;
	public ushort wAddonCnt;
	public byte bNextLevel;
	public long n64SBlind;
	public long n64BBlind;
	public long n64Ante;
    public ushort wRemainTables;

	public override int	ReadContent (byte[] buff, int index)
	{
		wBuyinCnt				= BitConverter.ToUInt16(buff, index);				index += 2;
		wRebuyCnt				= BitConverter.ToUInt16(buff, index);				index += 2;
		wAddonCnt				= BitConverter.ToUInt16(buff, index);				index += 2;
		bNextLevel			= (byte)buff[index];								index++;
		n64SBlind			= BitConverter.ToInt64(buff, index);				index += 8;
		n64BBlind			= BitConverter.ToInt64(buff, index);				index += 8;
		n64Ante				= BitConverter.ToInt64(buff, index);				index += 8;
		wRemainTables			= BitConverter.ToUInt16(buff, index);				index += 2;

		return index;
	}

	public override void	WriteContent (ArrayList buffer)
	{
		
	}
}
