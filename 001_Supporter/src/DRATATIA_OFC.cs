/*
 * Fixed-size binary records for the OFC card game messages. Each one copies bytes out of a
 * received buffer and, except DRATATIA_OFC_WinnerPos, appends them back in the same order to an
 * ArrayList. Every ReadContents takes a start index, reads its fields in a fixed order and returns
 * the index just past the record, so a caller chains records by passing that return value to the
 * next reader. Array lengths come from FPDefineOFC, so changing one of those constants changes the
 * byte size of every record that uses it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 언 히어로 카드

public class DRATATIA_OFCHCard
{
    public byte[]    bCard = new byte[FPDefineOFC.OFC_MAX_HCARD];
    public byte	    bCount;

    /// <summary>
    /// Reads 1 count byte, then all OFC_MAX_HCARD (5) card bytes, 6 bytes in total. All five slots
    /// are read whatever bCount holds, so the record size never varies.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bCount = buff[index++];
        for (int i = 0; i < FPDefineOFC.OFC_MAX_HCARD; i++)
            bCard[i] = buff[index++];
        return index;
    }

	/// <summary>
	/// Mirrors ReadContents: the count goes first, then each byte of bCard becomes its own element
	/// in the ArrayList.
	/// </summary>
	public void WriteContents(ArrayList buffer)
    {
        buffer.Add(bCount);
        buffer.AddRange(bCard);
    }
} // End of DRATATIA_OFCHCard

// 언 히어로 카드 위치
public class DRATATIA_OFCHCardPos
{
    public byte[]	bPos = new byte[FPDefineOFC.OFC_MAX_HCARD];
    public byte	    bCount;

    /// <summary>
    /// Same 6-byte layout as DRATATIA_OFCHCard, with positions in place of cards.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bCount = buff[index];
        index++;

        for (int i = 0; i < FPDefineOFC.OFC_MAX_HCARD; i++)
        {
            bPos[i] = buff[index];
            index++;
        }

        return index;
    }

    public void WriteContents(ArrayList buffer)
    {
        buffer.Add(bCount);
        buffer.AddRange(bPos);
    }
} // End of DRATATIA_OFCHCardPos

//
// 핸드 카드
//
public class DRATATIA_OFCBCard
{
    public byte[]	bCard = new byte[FPDefineOFC.OFC_MAX_BCARD];
    public byte	    bHandState;
    public byte    bCount;

    public enum eOFCBCard
    {
        eHS_Foul = 1,
        eHS_NextFantasyLand = 2
    }

    /// <summary>
    /// Reads the hand state, the count, then 13 card bytes, 15 bytes in all. The state byte comes
    /// before the count here, unlike the other card records, and WriteContents keeps that order.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bHandState = buff[index];
        index++;
        bCount = buff[index];
        index++;

        for (int i = 0; i < FPDefineOFC.OFC_MAX_BCARD; i++)
        {
            bCard[i] = buff[index];
            index++;
        }

        return index;
    }

	public void WriteContents(ArrayList buffer)
    {
        buffer.Add(bHandState);
        buffer.Add(bCount);
        buffer.AddRange(bCard);
    }
} // End of DRATATIA_OFCBCard

//
// 언 히어로 카드
//

public class DRATATIA_OFCHCardF
{
    public byte[]	bCard = new byte[FPDefineOFC.OFC_MAX_HCARDF];
    public byte		bCount;

    /// <summary>
    /// The 14-slot version of the card record: 1 count byte plus OFC_MAX_HCARDF (14) card bytes, 15
    /// bytes read.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bCount = buff[index++];
        for (int i = 0; i < FPDefineOFC.OFC_MAX_HCARDF; i++)
            bCard[i] = buff[index++];
        return index;
    }

    public void WriteContents(ArrayList buffer)
    {
        buffer.Add(bCount);
        buffer.AddRange(bCard);
    }
} // End of DRATATIA_OFCHCard

// 언 히어로 Fantasyland 카드 위치
public class DRATATIA_OFCHCardFPos
{
    public byte[]	bPos = new byte[FPDefineOFC.OFC_MAX_HCARDF];
    public byte		bCount;

    public int ReadContents(byte[] buff, int index)
    {
        bCount = buff[index];
        index++;

        for (int i = 0; i < FPDefineOFC.OFC_MAX_HCARDF; i++)
        {
            bPos[i] = buff[index];
            index++;
        }

        return index;
    }

    public void WriteContents(ArrayList buffer)
    {
        buffer.Add(bCount);
        buffer.AddRange(bPos);
    }
} // End of DRATATIA_OFCHCardFPos

//
// 핸드 카드 정보
// 
public class DRATATIA_OFC_CardHand
{
    public byte[]	bCardHi = new byte[FPDefineOFC.OFC_MAX_HCARD];
    public byte	    bEnableHi;
    public UInt32 	dwPKHandHi;
    public byte	    bHandPoint;

    /// <summary>
    /// The layout is the enable byte, 5 cards, a 4-byte dwPKHandHi in the machine's byte order (via
    /// BitConverter), then bHandPoint, 11 bytes in all. The read order differs from the field
    /// declaration order, so a new field must be placed by its position in the bytes.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bEnableHi = buff[index];
        index++;

        for (int i = 0; i < FPDefineOFC.OFC_MAX_HCARD; i++)
        {
            bCardHi[i] = buff[index];
            index++;
        }

        dwPKHandHi = BitConverter.ToUInt32(buff, index);
        index += sizeof(UInt32);

        bHandPoint = buff[index];
        index++;
        return index;
    }

    public void WriteContents(ArrayList buffer)
    {
        buffer.Add(bEnableHi);
        buffer.AddRange(bCardHi);
        buffer.AddRange(BitConverter.GetBytes(dwPKHandHi));
        buffer.Add(bHandPoint);
    }
} // End of DRATATIA_OFC_CardHand

//
// 승리한 핸드들
//
public class DRATATIA_OFC_WinnerPos
{
    public byte		bWin;
    public byte []	bCardPos = new byte[FPDefineOFC.OFC_MAX_BCARD];

    /// <summary>
    /// Reads bWin, then 13 position bytes (OFC_MAX_BCARD), 14 bytes in all; this record has a
    /// reader only.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bWin = buff[index];
        index++;

        for (int i = 0; i < FPDefineOFC.OFC_MAX_BCARD; i++)
        {
            bCardPos[i] = buff[index];
            index++;
        }

        return index;
    }
} // End of DRATATIA_OFC_WinnerPos
