/*
 * Decodes four incoming messages from a raw byte buffer. Each ReadContent starts at the given
 * offset, reads its fields in declaration order, moves the offset past each one and returns the
 * offset just after the last byte, so the caller can continue parsing from there. Multi-byte
 * values come through BitConverter in the machine's byte order. A buffer that ends early makes the
 * read throw rather than return a partial result. The table message hands its nested records to
 * their own ReadContents and uses the offset each returns as the start of the next field.
 */
using System;
using System.Collections;

public class MPSC_OFC_ResultUsersInfo : HS_PK_HEADER
{
    public byte[] bChangedLevel = new byte[3];
    public byte[] bRingWinningRate = new byte[3];
    public long n64LevelUpBonusMoney;
    public long n64AchievementBonusMoney;
    public long n64AchievementBonusFP;

    /// <summary>
    /// Consumes 30 bytes: three level bytes, three rate bytes, then three 8-byte values. Called
    /// with index 10, it returns 40.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        for (int i = 0;i < 3;i++)
        {
            bChangedLevel[i] = buff[index];
            index += 1;
        }
        for (int i = 0;i < 3;i++)
        {
            bRingWinningRate[i] = buff[index];
            index += 1;
        }
        n64LevelUpBonusMoney = System.BitConverter.ToInt64(buff, index);
        index += 8;
        n64AchievementBonusMoney = System.BitConverter.ToInt64(buff, index);
        index += 8;
        n64AchievementBonusFP = System.BitConverter.ToInt64(buff, index);
        index += 8;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}

public class MPSC_OFC_ResultSubTotal : HS_PK_HEADER
{
    /// <summary>
    /// Filled row by row, so the value at [j, i] comes from offset index + (j * 3 + i) * 8. For
    /// example, [1, 2] is read 40 bytes in, and the whole grid takes 72 bytes.
    /// </summary>
    public long[,] n64SubTotalMoney = new long[3, 3];

    public override int ReadContent(byte[] buff, int index)
    {
        for (int j = 0; j < 3; j++)
        {
            for (int i = 0; i < 3; i++)
            {
                n64SubTotalMoney[j, i] = System.BitConverter.ToInt64(buff, index);
                index += 8;
            }
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}



public class MPSC_OFC_TableInfo : HS_PK_HEADER
{
    public UInt32 dwActionId;
    public UInt32 dwTableNo;
    public UInt32 dwStageNo;
    public sbyte cSeat;
    public UInt32 dwTableState;
    public sbyte cDealerSeat;
    public byte bWaitList;
    public UInt16[] wTime = new UInt16[3];
    public byte[] bCurrentSeatLock = new byte[3];
    public MS_SeatData2[] rSeatData = new MS_SeatData2[3];
    public DRATATIA_OFCHCardF[] rHCardF = new DRATATIA_OFCHCardF[3];
    public DRATATIA_OFCHCardFPos[] rHCardFPos = new DRATATIA_OFCHCardFPos[3];
    public DRATATIA_OFCBCard[] rBCard = new DRATATIA_OFCBCard[3];
    public DRATATIA_OFCHCard rThrowCard;

    /// <summary>
    /// The fixed part is 28 bytes: 19 bytes of scalars, 6 of timers and 3 of locks. The seat and
    /// card records after it take whatever length their own ReadContents consume, so the final
    /// offset depends on them.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        dwActionId = System.BitConverter.ToUInt32(buff, index);
        index += 4;
        dwTableNo = System.BitConverter.ToUInt32(buff, index);
        index += 4;
        dwStageNo = System.BitConverter.ToUInt32(buff, index);
        index += 4;
        // The byte is reinterpreted as signed, so 0xFF gives -1.
        cSeat = (sbyte)buff[index];
        index += 1;
        dwTableState = System.BitConverter.ToUInt32(buff, index);
        index += 4;
        cDealerSeat = (sbyte)buff[index];
        index += 1;
        bWaitList = buff[index];
        index += 1;

        for( int i = 0 ;i < 3;i++)
        {
            wTime[i] = System.BitConverter.ToUInt16(buff, index);
            index += 2;
        }

        for (int i = 0; i < 3; i++)
        {
            bCurrentSeatLock[i] = buff[index];
            index += 1;
        }
        for (int i = 0; i < 3; i++)
        {
            // The array starts out holding nulls, so each slot needs a new record before its
            // ReadContents can be called.
            rSeatData[i] = new MS_SeatData2();
            index = rSeatData[i].ReadContents(buff, index);
        }
             
        for (int i = 0; i < 3; i++)
        {
            rHCardF[i] = new DRATATIA_OFCHCardF();
            index = rHCardF[i].ReadContents(buff, index);
        }
         
        for (int i = 0; i < 3; i++)
        {
            rHCardFPos[i] = new DRATATIA_OFCHCardFPos();
            index = rHCardFPos[i].ReadContents(buff, index);
        }
          
        for (int i = 0; i < 3; i++)
        {
            rBCard[i] = new DRATATIA_OFCBCard();
            index = rBCard[i].ReadContents(buff, index);
        }
        rThrowCard = new DRATATIA_OFCHCard();
        index = rThrowCard.ReadContents(buff, index);
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }


}

public class MPSC_OFC_WinnerposInfo : HS_PK_HEADER
{
    public short[,,] nScore = new short[3, 3, 4];
    public short[] nTotalScore = new short[3];
    public long[] n64IncomeAccount = new long[3];

    /// <summary>
    /// Reads 102 bytes. First come 36 two-byte scores with k varying fastest, so nScore[1, 2, 3]
    /// sits at offset (12 + 8 + 3) * 2 = 46. Then come three totals and three 8-byte incomes.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        for( int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                for(int k = 0; k < 4; k++)
                {
                    nScore[i, j, k] = System.BitConverter.ToInt16(buff, index);
                    index += 2;
                }
            }
        }
        for (int i = 0; i < 3; i++)
        {
            nTotalScore[i] = System.BitConverter.ToInt16(buff, index);
            index += 2;
        }

        for (int i = 0; i < 3; i++)
        {
            n64IncomeAccount[i] = System.BitConverter.ToInt64(buff, index);
            index += 8;
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}
