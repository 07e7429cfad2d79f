/*
 * Fixed-layout records for the SC game messages: a player's 7-card set, a high/low result hand
 * pair, ante data, betting limits and winner positions. Each reader takes a start index into the
 * received bytes, fills its fields in order and returns the index just past the record, so records
 * can be parsed back to back. Writers append the same bytes to an ArrayList in the same order.
 * Sizes follow FPDefineSC, where SC_RESULT_CARD is SC_MAX_PCARD minus 2, that is 5.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 핸드 카드
public class DRATATIA_SC_PCARD
{
    public byte[]	bCard = new byte[FPDefineSC.SC_MAX_PCARD];
    public byte	    bCount;

    /// <summary>
    /// Reads a count byte, then all 7 card bytes, 8 bytes whatever bCount holds.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bCount = buff[index];
        index++;

        for (int i = 0; i < FPDefineSC.SC_MAX_PCARD; i++)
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
} // End of DRATATIA_SC_PCATD

// 언 히어로 카드
public class DRATATIA_SC_CARDHAND
{
    public byte[]	bCardHi = new byte[FPDefineSC.SC_RESULT_CARD];
    public byte	    bEnableHi;
    public UInt32 	dwPKHandHi;
    public byte[]	bCardLo = new byte[FPDefineSC.SC_RESULT_CARD];
    public byte	    bEnableLo;
    public UInt32 	dwPKHandLo;

    /// <summary>
    /// Reads two identical 10-byte halves, high then low, each being an enable byte, 5 cards and a
    /// 4-byte hand value. That is 20 bytes in all, so a read from index 0 returns 20.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bEnableHi = buff[index];
        index++;

        for (int i = 0; i < FPDefineSC.SC_RESULT_CARD; i++)
        {
            bCardHi[i] = buff[index];
            index++;
        }

        dwPKHandHi = BitConverter.ToUInt32(buff, index);
        index += sizeof(UInt32);

        bEnableLo = buff[index];
        index++;

        for (int i = 0; i < FPDefineSC.SC_RESULT_CARD; i++)
        {
            bCardLo[i] = buff[index];
            index++;
        }

        dwPKHandLo = BitConverter.ToUInt32(buff, index);
        index += sizeof(UInt32);

        return index;
    }

    /// <summary>
    /// Emits the whole high half before the low half, matching the order ReadContents expects.
    /// </summary>
    public void WriteContents(ArrayList buffer)
    {
        buffer.Add(bEnableHi);
        buffer.AddRange(bCardHi);
        buffer.AddRange(BitConverter.GetBytes(dwPKHandHi));
        buffer.Add(bEnableLo);
        buffer.AddRange(bCardLo);
        buffer.AddRange(BitConverter.GetBytes(dwPKHandLo));
    }
} // End of DRATATIA_SC_CARDHAND


// 안티 정보
public class DRATATIA_SC_Ante
{
    public UInt32 dwBtnFlags;
    public Int64 n64Ante;

    /// <summary>
    /// Reads 4-byte flags, then an 8-byte ante, 12 bytes in all.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        dwBtnFlags = BitConverter.ToUInt32(buff, index);
        
        index += sizeof(UInt32);

        n64Ante = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        return index;
    }

    public void WriteContents(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(dwBtnFlags));
        buffer.AddRange(BitConverter.GetBytes(n64Ante));
    }
}

// 베팅 액션 정보
public class DRATATIA_SC_SELECT
{
    public UInt32 dwBtnFlags;
    public Int64 n64TopStakes;		// 4헨드 팟 드로우 된 바이인 이후 최고 배팅액
    public Int64 n64Bet;			// 마지막 딜러의 베팅액
    public Int64 n64Raise;			// 마지막 베터의 인상액
    public Int64 n64MaxRaise;		// 인상액의 최대값
    public Int64 n64HighPot;		// 하이팟 모의 최대 칩 수
    public Int64 n64MiddlePot;		// 중간 팟 모의 최대 칩 수
    public Int64 n64LowPot;			// 로우 팟 모의 최대 칩 수

    /// <summary>
    /// Same 60-byte layout as DRATATIA_OH_SELECT: flags followed by seven 8-byte amounts.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        dwBtnFlags = BitConverter.ToUInt32(buff, index);
        index += sizeof(UInt32);

        n64TopStakes = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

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

	/// <summary>
	/// Writes the 60 bytes in the same order ReadContents reads them.
	/// </summary>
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

} // End of DRATATIA_SC_SELECT

//
// 승리한 핸드 선택
//
public class DRATATIA_SC_WINNERPOS
{
    public byte		bWin;
    public byte []	bCardPos = new byte[FPDefineSC.SC_RESULT_CARD];

    /// <summary>
    /// Reads bWin, then SC_RESULT_CARD (5) positions, 6 bytes in all. The array is sized by the
    /// result cards, not by the 7 player cards.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bWin = buff[index];
        index++;

        for (int i = 0; i < FPDefineSC.SC_RESULT_CARD; i++)
        {
            bCardPos[i] = buff[index];
            index++;
        }

        return index;
    }
} // End of DRATATIA_SC_WINNERPOS
