/*
 * Decodes table, result, winner-position and winning-rate packets for a nine-seat table from a
 * byte buffer. Each class overrides ReadContent, which reads its fields in a fixed order starting
 * at index, advances by each field's width, and returns the index just past the last byte so the
 * caller can continue from there. Nested records such as seat data, card blocks, winner positions
 * and card hands are read by their own ReadContents, which take and return the running index in
 * the same way. MPCS_HO_ResultUsersInfo is the only class whose WriteContent appends anything, and
 * it does so in the same order that its ReadContent reads. MPSC_HO_TableInfo2 chooses between two
 * layouts based on the header's Length.
 */
using System.Collections;
using BitConverter = System.BitConverter;


/// <summary>
/// Reads two nine-entry Int64 arrays back to back, 144 bytes in total: 72 bytes for n64Account,
/// then 72 bytes for n64IncomeAccount, each in index order 0 to 8.
/// </summary>
public class MPSC_HO_ResultInfo : HS_PK_HEADER {
    public long[] n64Account		= new long[9];
    public long[] n64IncomeAccount	= new long[9];

    public override int ReadContent(byte[] buff, int index) {
        for (int i = 0; i < 9; i++) {
            n64Account[i] = BitConverter.ToInt64(buff, index);
            index += 8;
        }

        for (int i = 0; i < 9; i++) {
            n64IncomeAccount[i] = BitConverter.ToInt64(buff, index);
            index += 8;
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }
}

/// <summary>
/// Uses a fixed 42-byte layout: 9 bytes of bChangedLevel, 9 bytes of bRingWinningRate, then three
/// Int64 values. ReadContent and WriteContent use the same order, so a packet that is written reads
/// back into the same fields.
/// </summary>
public class MPCS_HO_ResultUsersInfo : HS_PK_HEADER {
    public byte[] bChangedLevel             = new byte[9];
    public byte[] bRingWinningRate          = new byte[9];
    public long n64LevelUpBonusMoney;
    public long n64AchievementBonusMoney;
    public long n64AchievementBonusFP;

    public override int ReadContent(byte[] buff, int index) {
        for (int i = 0; i < 9; i++) {
            bChangedLevel[i] = buff[index];
            index++;
        }

        for (int i = 0; i < 9; i++) {
            bRingWinningRate[i] = buff[index];
            index++;
        }

        n64LevelUpBonusMoney = BitConverter.ToInt64( buff, index );
        index += 8;

        n64AchievementBonusMoney = BitConverter.ToInt64( buff, index );
        index += 8;

        n64AchievementBonusFP = BitConverter.ToInt64( buff, index );
        index += 8;

        return index;
    }

    public override void WriteContent(ArrayList buffer) {
        // AddRange appends every element of each byte array. Both arrays must still hold exactly
        // nine entries, or the written layout stops matching the 9 + 9 bytes that ReadContent
        // expects.
        buffer.AddRange( bChangedLevel );
        buffer.AddRange( bRingWinningRate );
        buffer.AddRange( BitConverter.GetBytes( n64LevelUpBonusMoney ) );
        buffer.AddRange( BitConverter.GetBytes( n64AchievementBonusMoney ) );
        buffer.AddRange( BitConverter.GetBytes( n64AchievementBonusFP ) );
    }
}

/// <summary>
/// The layout is an 18-byte fixed header (two UInt32, two bytes, one UInt32, four bytes), then nine
/// seat records, nine player card blocks, one board card block, and two nine-entry Int64 arrays of
/// 72 bytes each. The total width depends on how many bytes each nested ReadContents consumes.
/// </summary>
public class MPSC_HO_TableInfo : HS_PK_HEADER
{
    public uint dwTableNo;
    public uint dwStageNo;
    public sbyte cSeat;
    public byte bTime;
    public uint dwTableState;
    public sbyte cDealerSeat;
    public sbyte cCurrentSeat;
    public byte bCurrentSeatLock;
    public byte bWaitList;
    public MS_SeatData[] rSeatData = new MS_SeatData[9];
    public DRATATIA_HO_PCARD[] rPCard = new DRATATIA_HO_PCARD[9];
    /// <summary>
    /// This object is created once with the packet and refilled in place by every ReadContent. The
    /// seat and player-card arrays, by contrast, get new objects on every read.
    /// </summary>
    public DRATATIA_HO_BCARD rBCard = new DRATATIA_HO_BCARD();
    public long[]	n64CurPot=new long[9];
    public long[]	n64PBet=new long[9];

    public override int ReadContent(byte[] buff, int index)
    {
        dwTableNo = BitConverter.ToUInt32(buff, index);
        index += 4;
        dwStageNo = BitConverter.ToUInt32(buff, index);
        index += 4;
        // The signed cast means a raw byte of 0xFF is read as -1. The same applies to cDealerSeat
        // and cCurrentSeat.
        cSeat = (sbyte)buff[index];
        index++;
        bTime = buff[index];
        index++;
        dwTableState = BitConverter.ToUInt32(buff, index);
        index += 4;
        cDealerSeat = (sbyte)buff[index];
        index++;
        cCurrentSeat = (sbyte)buff[index];
        index++;
        bCurrentSeatLock = buff[index];
        index++;
        bWaitList = buff[index];
        index++;

        // Each nested reader starts at the index returned by the previous one. The order of seat
        // data, then player cards, then board card must therefore match the sender exactly, or
        // every later field is read from the wrong offset.
        for (int i = 0; i < 9; ++i)
        {
            rSeatData[i] = new MS_SeatData();
            index = rSeatData[i].ReadContents(buff, index);
        }

        for (int i = 0; i < 9; ++i)
        {
            rPCard[i] = new DRATATIA_HO_PCARD();
            index = rPCard[i].ReadContents(buff, index);
        }
        index = rBCard.ReadContents(buff, index);

        for (int i = 0; i < 9; ++i) {
            n64CurPot[i] = BitConverter.ToInt64(buff, index);
            index += 8;
        }

        for (int i = 0; i < 9; ++i) {
            n64PBet[i] = BitConverter.ToInt64(buff, index);
            index += 8;
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }
}

/// <summary>
/// This is the same layout as MPSC_HO_TableInfo, except that it uses MS_SeatData2 seats, adds a
/// bRunInTwiceState byte after bWaitList, and has two board card slots.
/// </summary>
public class MPSC_HO_TableInfo2 : HS_PK_HEADER
{
    public uint dwTableNo;
    public uint dwStageNo;
    public sbyte cSeat;
    public byte bTime;
    public uint dwTableState;
    public sbyte cDealerSeat;
    public sbyte cCurrentSeat;
    public byte bCurrentSeatLock;
    public byte bWaitList;
    public byte bRunInTwiceState;

    public MS_SeatData2[] rSeatData = new MS_SeatData2[9];
    public DRATATIA_HO_PCARD[] rPCard = new DRATATIA_HO_PCARD[9];
    public DRATATIA_HO_BCARD[] rBCard = new DRATATIA_HO_BCARD[2];
    public long[]	n64CurPot=new long[9];
    public long[]	n64PBet=new long[9];

    public override int ReadContent(byte[] buff, int index)
    {
        // When the header Length is 871, the packet has no bRunInTwiceState byte and only one
        // board card block. In that case bRunInTwiceState keeps its previous value (0 on a new
        // object) and rBCard[1] is not touched, so it stays null on a new object.
        if (Length == 871)
        {
            dwTableNo = BitConverter.ToUInt32(buff, index);
            index += 4;
            dwStageNo = BitConverter.ToUInt32(buff, index);
            index += 4;
            cSeat = (sbyte)buff[index];
            index++;
            bTime = buff[index];
            index++;
            dwTableState = BitConverter.ToUInt32(buff, index);
            index += 4;
            cDealerSeat = (sbyte)buff[index];
            index++;
            cCurrentSeat = (sbyte)buff[index];
            index++;
            bCurrentSeatLock = buff[index];
            index++;
            bWaitList = buff[index];
            index++;

            for (int i = 0; i < 9; ++i)
            {
                rSeatData[i] = new MS_SeatData2();
                index = rSeatData[i].ReadContents(buff, index);
            }

            for (int i = 0; i < 9; ++i)
            {
                rPCard[i] = new DRATATIA_HO_PCARD();
                index = rPCard[i].ReadContents(buff, index);
            }
            rBCard[0] = new DRATATIA_HO_BCARD();
            index = rBCard[0].ReadContents(buff, index);

            for (int i = 0; i < 9; ++i) {
                n64CurPot[i] = BitConverter.ToInt64(buff, index);
                index += 8;
            }

            for (int i = 0; i < 9; ++i) {
                n64PBet[i] = BitConverter.ToInt64(buff, index);
                index += 8;
            }

            return index;
        }

        // Any other Length uses the 19-byte fixed header, which includes bRunInTwiceState, and
        // reads two board card blocks.
        dwTableNo = BitConverter.ToUInt32(buff, index);
        index += 4;
        dwStageNo = BitConverter.ToUInt32(buff, index);
        index += 4;
        cSeat = (sbyte)buff[index];
        index++;
        bTime = buff[index];
        index++;
        dwTableState = BitConverter.ToUInt32(buff, index);
        index += 4;
        cDealerSeat = (sbyte)buff[index];
        index++;
        cCurrentSeat = (sbyte)buff[index];
        index++;
        bCurrentSeatLock = buff[index];
        index++;
        bWaitList = buff[index];
        index++;
        bRunInTwiceState = buff[index];
        index++;

        for (int i = 0; i < 9; ++i)
        {
            rSeatData[i]=new MS_SeatData2();
            index = rSeatData[i].ReadContents(buff, index);
        }

        for (int i = 0; i < 9; ++i)
        {
            rPCard[i] = new DRATATIA_HO_PCARD();
            index = rPCard[i].ReadContents(buff, index);
        }

        // Both board slots receive new objects here and are read back to back, each starting where
        // the previous one ended.
        for(int i=0;i<2;i++)
        {
            rBCard[i] = new DRATATIA_HO_BCARD();
            index = rBCard[i].ReadContents(buff,index);
        }

        for (int i = 0; i < 9; ++i) {
            n64CurPot[i] = BitConverter.ToInt64(buff, index);
            index += 8;
        }

        for (int i = 0; i < 9; ++i) {
            n64PBet[i] = BitConverter.ToInt64(buff, index);
            index += 8;
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }
}

/// <summary>
/// Reads nine winner-position records in sequence. Each record's ReadContents decides its own width
/// and returns the index for the next one.
/// </summary>
public class MPSC_HO_WinnerposInfo:HS_PK_HEADER
{
    public DRATATIA_HO_WINNERPOS[] rWinnerPos = new DRATATIA_HO_WINNERPOS[9];

    public override int ReadContent(byte[] buff, int index)
    {
        for (int i = 0; i < 9; ++i)
        {
            rWinnerPos[i] = new DRATATIA_HO_WINNERPOS();
            index = rWinnerPos[i].ReadContents(buff, index);
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

/// <summary>
/// Reads 36 bytes of single-precision winning rates and 36 bytes of tie rates, then nine
/// DRATATIA_HO_CARDHAND records into rWinnerPos.
/// </summary>
public class MPSC_HO_WinningRateInfo:HS_PK_HEADER
{
    public float[]	fWinningRate	= new float[9];
    public float[]	fTieRate		= new float[9];
    public DRATATIA_HO_CARDHAND[] rWinnerPos = new DRATATIA_HO_CARDHAND[9];

    public override int ReadContent(byte[] buff, int index) {
        for (int i = 0; i < 9; i++) {
            // BitConverter.ToSingle reads four bytes per float in the machine's byte order, as
            // every BitConverter call in these classes does.
            fWinningRate[i] = BitConverter.ToSingle(buff,index);
            index += 4;
        }
        for (int i = 0; i < 9; i++) {
            fTieRate[i] = BitConverter.ToSingle( buff, index );
            index += 4;
        }

        for (int i = 0; i < 9; i++) {
            rWinnerPos[i] = new DRATATIA_HO_CARDHAND();
            index = rWinnerPos[i].ReadContents(buff,index);
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }
}
