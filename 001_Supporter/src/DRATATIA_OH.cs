/*
 * Fixed-layout records for the OH game messages: card sets, a result hand, blind amounts, betting
 * limits and winner positions. Each ReadContents reads its fields from a byte buffer starting at
 * index and returns the index past the last byte it consumed, which lets callers parse several
 * records in sequence. Each WriteContents, where present, appends the same fields in the same
 * order to an ArrayList. Card arrays are sized from FPDefineOH, and multi-byte values go through
 * BitConverter, so both sides must agree on byte order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DRATATIA_OH_PCARD
{
    public byte[]	bCard = new byte[FPDefineOH.OH_MAX_PCARD];
    public byte	    bCount;

    /// <summary>
    /// Reads a count byte, then all OH_MAX_PCARD (4) card bytes, 5 bytes whatever bCount says.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bCount = buff[index];
        index++;

        for (int i = 0; i < FPDefineOH.OH_MAX_PCARD; i++)
        {
            bCard[i] = buff[index];
            index++;
        }

        return index;
    }
    
	public void WriteContents(ArrayList buffer)
    {
        buffer.Add(bCount);
        buffer.AddRange(bCard);
    }
} // End of DRATATIA_OH_PCARD

//
// 핸드 카드
//
public class DRATATIA_OH_BCARD
{
    public byte[]	bCard = new byte[FPDefineOH.OH_MAX_BCARD];
    public byte		bCount;

    /// <summary>
    /// Reads a count byte plus 5 board slots (OH_MAX_BCARD), 6 bytes in all.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bCount = buff[index];
        index++;

        for (int i = 0; i < FPDefineOH.OH_MAX_BCARD; i++)
        {
            bCard[i] = buff[index];
            index++;
        }

        return index;
    }

	public void WriteContents(ArrayList buffer)
    {
        buffer.Add(bCount);
        buffer.AddRange(bCard);
    }

} // End of DRATATIA_OH_BCARD


public class DRATATIA_OH_CARDHAND
{
    public byte[]	bCardHi = new byte[FPDefineOH.OH_RESULT_CARD];
    public byte	    bEnableHi;
    public UInt32 	dwPKHandHi;

    /// <summary>
    /// Reads the enable byte, OH_RESULT_CARD (5) cards, then a 4-byte unsigned dwPKHandHi, 10 bytes
    /// in all.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bEnableHi = buff[index];
        index++;

        for (int i = 0; i < FPDefineOH.OH_RESULT_CARD; i++)
        {
            bCardHi[i] = buff[index];
            index++;
        }

        dwPKHandHi = BitConverter.ToUInt32(buff, index);
        index += sizeof(UInt32);
        return index;
    }

    public void WriteContents(ArrayList buffer)
    {
        buffer.Add(bEnableHi);
        buffer.AddRange(bCardHi);
        buffer.AddRange(BitConverter.GetBytes(dwPKHandHi));
    }
} // End of DRATATIA_OH_CARDHAND

//
// 블라인드 데이타
//
public class DRATATIA_OH_BLIND
{
    public UInt32			dwBtnFlags;
    public Int64 n64Bet;
    public Int64 n64Dead;

    /// <summary>
    /// Reads 4-byte flags followed by two signed 8-byte amounts, 20 bytes in all; a record read at
    /// index 100 returns 120.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        dwBtnFlags = BitConverter.ToUInt32(buff, index);
        index += sizeof(UInt32);
        n64Bet = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        n64Dead = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        return index;
    }

	public void WriteContents(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(dwBtnFlags));
        buffer.AddRange(BitConverter.GetBytes(n64Bet));
        buffer.AddRange(BitConverter.GetBytes(n64Dead));
    }
} // End of DRATATIA_OH_BLIND

//
// 베팅 액션 정보
//
public class DRATATIA_OH_SELECT
{
    public UInt32			dwBtnFlags;
    public Int64 n64TopStakes;		// 3헨드 팟 드로우 된 바이인 이후 최고 배팅액
    public Int64 n64Bet;			// 마지막 딜러의 베팅액
    public Int64 n64Raise;			// 마지막 베터의 인상액
    public Int64 n64MaxRaise;		// 인상액의 최대값
    public Int64 n64HighPot;		// 하이팟 모의 최대 칩 수
    public Int64 n64MiddlePot;		// 중간 팟 모의 최대 칩 수
    public Int64 n64LowPot;			// 로우 팟 모의 최대 칩 수

    /// <summary>
    /// Reads 4-byte flags plus seven 8-byte amounts, 60 bytes in all. The order of these reads is
    /// the byte order of the record, and WriteContents must keep the same sequence or the other
    /// side misreads every later amount.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        dwBtnFlags = BitConverter.ToUInt32(buff, index);
        index  += sizeof(UInt32);
        n64TopStakes = BitConverter.ToInt64(buff, index);
        index  += sizeof(Int64);
        n64Bet = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        n64Raise = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        n64MaxRaise = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        n64HighPot = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        n64MiddlePot = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        n64LowPot = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        return index;
    }

	public void WriteContents(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(dwBtnFlags));
        buffer.AddRange(BitConverter.GetBytes(n64TopStakes));
        buffer.AddRange(BitConverter.GetBytes(n64Bet));
        buffer.AddRange(BitConverter.GetBytes(n64Raise));
        buffer.AddRange(BitConverter.GetBytes(n64MaxRaise));
        buffer.AddRange(BitConverter.GetBytes(n64HighPot));
        buffer.AddRange(BitConverter.GetBytes(n64MiddlePot));
        buffer.AddRange(BitConverter.GetBytes(n64LowPot));
    }

} // End of DRATATIA_OH_SELECT


//
// 승리한 핸드들
//
public class DRATATIA_OH_WINNERPOS
{
    public byte		bWin;
    public byte []	bCardPos = new byte[FPDefineOH.OH_MAX_BCARD];
    /// <summary>
    /// Reads bWin, then 5 position bytes, 6 bytes in all; only a reader is provided.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bWin = buff[index];
        index++;

        for (int i = 0; i < FPDefineOH.OH_MAX_BCARD; i++)
        {
            bCardPos[i] = buff[index];
            index++;
        }

        return index;
    }
} // End of DRATATIA_OH_WINNERPOS
