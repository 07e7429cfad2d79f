/*
 * Reads and writes the messages of the protocol group whose header word is 4099, and maps an
 * incoming header pair to the object that parses it. FPPacketOH.CreateHeader returns a new
 * instance chosen by LWord. That object's ReadContent then takes fields from the buffer in
 * declaration order and returns the offset just past them, handing nested card, hand, seat, blind,
 * select and winner records to their own ReadContents. Several message types also set HWord and
 * LWord in their constructors and append their fields to an ArrayList in WriteContent, using
 * BitConverter for multi-byte values in the machine's byte order. Six-slot arrays are read in full
 * on every call, whatever count the message carries.
 */
using System;
using System.Collections;
using System.Text;

public class MPSC_OH_TableOption : HS_PK_HEADER
{
    public byte bMaxPlayer;
    public byte bGameType;
    public byte bOptionType;
    public long n64SBlind;
    public long n64BBlind;
    public byte bSelectTime;
    public byte bLockTime;

    /// <summary>
    /// Reads 21 bytes: three single bytes, two 8-byte blinds, then two single bytes. Starting at
    /// index 0, the small blind is at 3, the big blind at 11, and the method returns 21.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        bMaxPlayer = buff[index];
        index += 1;
        bGameType = buff[index];
        index += 1;
        bOptionType = buff[index];
        index += 1;
        n64SBlind = System.BitConverter.ToInt64(buff, index);
        index += 8;
        n64BBlind = System.BitConverter.ToInt64(buff, index);
        index += 8;
        bSelectTime = buff[index];
        index += 1;
        bLockTime = buff[index];
        index += 1;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}

public class MPBT_OH_CheckOptionInfo : HS_PK_HEADER
{
    /// <summary>
    /// The members take values 0 to 3 in declaration order, so inserting or reordering members
    /// renumbers the later ones.
    /// </summary>
    public enum Type
    {
        eCI_WAITFORBB = 0,
        eCI_SITOUTNEXTBLIND,
        eCI_SITOUTNEXTHAND,
        eCI_STANDUPNEXTHAND
    }

    public byte bType;
    public byte bCheck;
    public sbyte cSeat;

    /// <summary>
    /// Stamps the header words, so a locally built instance carries the same pair under which
    /// CreateHeader recognises this type.
    /// </summary>
    public MPBT_OH_CheckOptionInfo()
    {
        HWord = FPPacketOH.HPD_OH;
        LWord = FPPacketOH.MPBT_OH_CHECKOPTION_INFO_TAG;
    }

    /// <summary>
    /// Reads exactly three bytes, the same layout WriteContent produces, so the message
    /// round-trips.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        bType = buff[index];
        index += 1;
        bCheck = buff[index];
        index += 1;
        cSeat = (sbyte)buff[index];
        index += 1;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(bType);
        buffer.Add(bCheck);
        // The seat is cast to byte so that one byte is appended. A seat of -1 becomes 0xFF, which
        // ReadContent turns back into -1.
        buffer.Add((byte)cSeat);
    }
}

public class MPSC_OH_DealtCardInfo : HS_PK_HEADER
{
    /// <summary>
    /// Six slots that stay null until ReadContent fills each with a new record.
    /// </summary>
    public DRATATIA_OH_PCARD[] rPCard = new DRATATIA_OH_PCARD[6];

    public override int ReadContent(byte[] buff, int index)
    {
        for (int i = 0; i < 6; i++)
        {
            // Each record's ReadContents returns where the next record begins. A size mismatch in
            // one record therefore shifts every later slot.
            rPCard[i] = new DRATATIA_OH_PCARD();
            index = rPCard[i].ReadContents(buff, index);
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}


public class MPSC_OH_BCard3Info : HS_PK_HEADER
{
    public byte[] bCard = new byte[3];

    public override int ReadContent(byte[] buff, int index)
    {
        for (int i = 0; i < 3; i++)
        {
            // One byte per card, three bytes in all, stored as received without translation.
            bCard[i] = buff[index];
            index += 1;
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}

public class MPSC_OH_BCard1Info : HS_PK_HEADER
{
    public byte bCardIndex;
    public byte bCard;

    /// <summary>
    /// Two single bytes, position first and card second, so this message body is always 2 bytes.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        bCardIndex = buff[index];
        index += 1;
        bCard = buff[index];
        index += 1;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}

public class MPSC_OH_PCardInfo : HS_PK_HEADER
{
    public sbyte cSeat;
    /// <summary>
    /// Created together with the object and read into in place, rather than replaced on each read
    /// as the six-slot arrays are.
    /// </summary>
    public DRATATIA_OH_PCARD rPCard = new DRATATIA_OH_PCARD();

    /// <summary>
    /// The seat byte comes first and the card record starts one byte later. The returned offset is
    /// whatever the record's ReadContents gives back.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        cSeat = (sbyte)buff[index];
        index += 1;

        index = rPCard.ReadContents(buff, index);

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}

public class MPSC_OH_SelectShowPCardInfo : HS_PK_HEADER
{
    public sbyte cSeat;
    public DRATATIA_OH_PCARD rPCard = new DRATATIA_OH_PCARD();

    /// <summary>
    /// Same layout as MPSC_OH_PCardInfo: one signed seat byte followed by a card record.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        cSeat = (sbyte)buff[index];
        index += 1;

        index = rPCard.ReadContents(buff, index);

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}


public class MPSC_OH_CardHandInfo : HS_PK_HEADER
{
    public sbyte cSeat;
    public DRATATIA_OH_CARDHAND rCardHand = new DRATATIA_OH_CARDHAND();

    /// <summary>
    /// Reads the seat byte, then reads the hand into the record created with the object, so this
    /// call allocates nothing.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        cSeat = (sbyte)buff[index];
        index += 1;

        index = rCardHand.ReadContents(buff, index);

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}

public class MPSC_OH_BlindInfo : HS_PK_HEADER
{
    public sbyte cSeat;
    public long n64Account;
    public DRATATIA_OH_BLIND rBlind = new DRATATIA_OH_BLIND();
    public long n64TopStakes;

    /// <summary>
    /// Reads the seat (1 byte) and account (8 bytes), then the blind record. The 8 bytes of top
    /// stakes start wherever that record ends, so they move if its size changes.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        cSeat = (sbyte)buff[index];
        index += 1;
        n64Account = System.BitConverter.ToInt64(buff, index);
        index += 8;

        index = rBlind.ReadContents(buff, index);

        n64TopStakes = System.BitConverter.ToInt64(buff, index);
        index += 8;

		return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}

public class MPSC_OH_SelectReq : HS_PK_HEADER
{
    public sbyte cSeat;
    public long n64Account;
    public DRATATIA_OH_SELECT rSelect = new DRATATIA_OH_SELECT();
    public UInt32 dwTableActionID;

    /// <summary>
    /// Layout: the seat is at +0, the account occupies +1 to +8, the select record starts at +9,
    /// and a 4-byte action id follows the record.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        cSeat = (sbyte)buff[index];
        index += 1;
        n64Account = System.BitConverter.ToInt64(buff, index);
        index += 8;

        index = rSelect.ReadContents(buff, index);

        dwTableActionID = System.BitConverter.ToUInt32(buff, index);
        index += 4;

		return index;
    }

    /// <summary>
    /// Appends fields in the same order ReadContent reads them. The nested record writes its own
    /// bytes between the account and the action id.
    /// </summary>
    public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(cSeat);
        buffer.AddRange(System.BitConverter.GetBytes(n64Account));

        rSelect.WriteContents(buffer);

        buffer.AddRange(System.BitConverter.GetBytes(dwTableActionID));
    }

}

public class MPCS_OH_SelectRes : HS_PK_HEADER
{
    public UInt32 dwBtnFlags;
    public long n64Bet;
    public UInt32 dwTableActionID;

    public MPCS_OH_SelectRes()
    {
        HWord = FPPacketOH.HPD_OH;
        LWord = FPPacketOH.MPCS_OH_SELECT_RES_TAG;
    }

    public override int ReadContent(byte[] buff, int index)
    {
        dwBtnFlags = System.BitConverter.ToUInt32(buff, index);
        index += 4;
        n64Bet = System.BitConverter.ToInt64(buff, index);
        index += 8;
        dwTableActionID = System.BitConverter.ToUInt32(buff, index);
        index += 4;

        return index;
    }

    /// <summary>
    /// Appends 16 bytes in the order ReadContent expects: 4 of flags, 8 of bet and 4 of action id,
    /// as BitConverter.GetBytes produces them for these types.
    /// </summary>
    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(System.BitConverter.GetBytes(dwBtnFlags));
        buffer.AddRange(System.BitConverter.GetBytes(n64Bet));
        buffer.AddRange(System.BitConverter.GetBytes(dwTableActionID));
    }

}

public class MPSC_OH_SelectInfo : HS_PK_HEADER
{
    /// <summary>
    /// The members take values 0 to 4 in declaration order.
    /// </summary>
    public enum Type
    {
        eSELECT_BY_USER = 0,          //!< 유저가 선택할 경우
        eSELECT_BY_CLOSE_REQUEST,     //!< close request로 강제 선택한 경우
        eSELECT_BY_KICKOUT,           //!< 킥아웃 되어 강제 선택된 경우
        eSELECT_BY_TIMEOUT,           //!< 선택 타임 만료로 강제 선택된 경우
        eSELECT_BY_SITOUT             //!< 시트아웃되어 강제 선택된 경우
    }

    public byte bActionType;
    public sbyte cSeat;
    public long n64Account;
    public UInt32 dwBtnFlags;
    public long n64Bet;
    public long n64TopStakes;

    /// <summary>
    /// Reads 30 bytes: two single bytes, the account, 4-byte flags, the bet and the top stakes.
    /// bActionType is kept as a raw byte and is not converted to Type here.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        bActionType = buff[index];
        index += 1;
        cSeat = (sbyte)buff[index];
        index += 1;
        n64Account = System.BitConverter.ToInt64(buff, index);
        index += 8;
        dwBtnFlags = System.BitConverter.ToUInt32(buff, index);
        index += 4;
        n64Bet = System.BitConverter.ToInt64(buff, index);
        index += 8;
        n64TopStakes = System.BitConverter.ToInt64(buff, index);
        index += 8;

		return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class MPSC_OH_SpeedBtnInfo : HS_PK_HEADER
{
    public UInt32[] dwSpeedBtn = new UInt32[6];

    /// <summary>
    /// Six 4-byte values, 24 bytes in all. Entry i starts at index + 4 * i.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        for (int i = 0; i < 6; i++)
        {
            dwSpeedBtn[i] = System.BitConverter.ToUInt32(buff, index);
            index += 4;
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}

public class MPSC_OH_ShowReq : HS_PK_HEADER
{
    public sbyte cSeat;
    public UInt32 dwBtnFlags;

    public MPSC_OH_ShowReq()
    {
        HWord = FPPacketOH.HPD_OH;
        LWord = FPPacketOH.MPCS_OH_SHOW_RES_TAG;
    }


    /// <summary>
    /// Five bytes: a signed seat, then 4-byte flags, the same layout MPSC_OH_ShowInfo reads.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        cSeat = (sbyte)buff[index];
        index += 1;
        dwBtnFlags = System.BitConverter.ToUInt32(buff, index);
        index += 4;

		return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}

public class MPCS_OH_ShowRes : HS_PK_HEADER
{
    public UInt32 dwStageNo;
    public UInt32 dwBtnFlags;

    public MPCS_OH_ShowRes()
    {
        HWord = FPPacketOH.HPD_OH;
        LWord = FPPacketOH.MPCS_OH_SHOW_RES_TAG;
    }


    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    /// <summary>
    /// Appends 8 bytes: the stage number first, then the flags, each as the 4 bytes GetBytes gives
    /// for a UInt32.
    /// </summary>
    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(System.BitConverter.GetBytes(dwStageNo));
        buffer.AddRange(System.BitConverter.GetBytes(dwBtnFlags));
    }

}

public class MPCS_OH_SelectShowRes : HS_PK_HEADER
{
    public UInt32 dwStageNo;
    public UInt32 dwBtnFlags;
    public byte bSelPos;

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    /// <summary>
    /// Appends 9 bytes: the stage number and flags as 4 bytes each, then the position as one byte.
    /// </summary>
    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(dwStageNo));
        buffer.AddRange(BitConverter.GetBytes(dwBtnFlags));
        buffer.Add(bSelPos);
    }
}


public class MPSC_OH_ShowInfo : HS_PK_HEADER
{
    public sbyte cSeat;
    public UInt32 dwBtnFlags;

    public override int ReadContent(byte[] buff, int index)
    {
        cSeat = (sbyte)buff[index];
        index += 1;
        dwBtnFlags = System.BitConverter.ToUInt32(buff, index);
        index += 4;

		return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}

public class MPSC_OH_MuckCardInfo : HS_PK_HEADER
{
    public DRATATIA_OH_PCARD[] rPCardInfo = new DRATATIA_OH_PCARD[6];

    /// <summary>
    /// Six card records read back to back, each starting where the previous one's ReadContents left
    /// off.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        for (int i = 0; i < 6; i++)
        {
            rPCardInfo[i] = new DRATATIA_OH_PCARD();
            index = rPCardInfo[i].ReadContents(buff, index);
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}

public class MPSC_OH_ReturnChipInfo : HS_PK_HEADER
{
    public sbyte cSeat;
    public long n64Chips;
    public long n64Account;

    /// <summary>
    /// Reads 17 bytes: the seat at +0, the chips at +1 and the account at +9.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        cSeat = (sbyte)buff[index];
        index += 1;
        n64Chips = System.BitConverter.ToInt64(buff, index);
        index += 8;
        n64Account = System.BitConverter.ToInt64(buff, index);
        index += 8;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}

public class MPSC_OH_ChipTableInfo : HS_PK_HEADER
{
    public byte bPotCount;
    public long[] n64CurPot = new long[6];
    public long[] n64PBet = new long[6];

    /// <summary>
    /// All six pot and bet slots are read even when bPotCount is smaller, so the layout is a fixed
    /// 97 bytes: 1 count byte plus 48 bytes per array. Current pot i is at +1 + 8 * i and bet i at
    /// +49 + 8 * i.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        bPotCount = buff[index];
        index += 1;
        for (int i = 0; i < 6; i++)
        {
            n64CurPot[i] = System.BitConverter.ToInt64(buff, index);
            index += 8;
        }

        for (int i = 0; i < 6; i++)
        {
            n64PBet[i] = System.BitConverter.ToInt64(buff, index);
            index += 8;
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class MPSC_OH_HandsInfo : HS_PK_HEADER
{
    public DRATATIA_OH_CARDHAND[] rCardHand = new DRATATIA_OH_CARDHAND[6];

    /// <summary>
    /// Six hand records read in sequence. Each slot gets a new record because the array starts out
    /// holding nulls.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        for (int i = 0; i < 6; i++)
        {
            rCardHand[i] = new DRATATIA_OH_CARDHAND();
            index = rCardHand[i].ReadContents(buff, index);
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}

public class MPSC_OH_PotInfo : HS_PK_HEADER
{
    public byte bPotIndex;
    public long n64PotMoney;
    public long[] n64ReturnHi = new long[6];

    /// <summary>
    /// Reads 57 bytes: the pot index, the pot money, then six 8-byte values starting at +9.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        bPotIndex = buff[index];
        index += 1;
        n64PotMoney = System.BitConverter.ToInt64(buff, index);
        index += 8;
        for (int i = 0; i < 6; i++)
        {
            n64ReturnHi[i] = System.BitConverter.ToInt64(buff, index);
            index += 8;
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class MPSC_OH_ResultInfo : HS_PK_HEADER
{
    public long[] n64Account = new long[6];
    public long[] n64IncomeAccount = new long[6];

    /// <summary>
    /// Reads 96 bytes: all six accounts first, then all six incomes, not interleaved per entry.
    /// Income i is at +48 + 8 * i.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        for (int i = 0; i < 6; i++)
        {
            n64Account[i] = System.BitConverter.ToInt64(buff, index);
            index += 8;
        }

        for (int i = 0; i < 6; i++)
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

public class MPCS_OH_ResultUsersInfo : HS_PK_HEADER
{
    public byte[] bChangedLevel = new byte[6];
    public byte[] bRingWinningRate = new byte[6];
    public long n64LevelUpBonusMoney;
    public long n64AchievementBonusMoney;
    public long n64AchievementBonusFP;


    /// <summary>
    /// Reads 36 bytes: six level bytes, six rate bytes, then three 8-byte values. WriteContent
    /// emits the same order, so its output parses back here.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        for (int i = 0; i < 6; i++)
        {
            bChangedLevel[i] = buff[index];
            index += 1;
        }

        for (int i = 0; i < 6; i++)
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
        // Each byte array is appended whole, so both arrays must stay six long for the written
        // layout to match what ReadContent expects.
        buffer.AddRange(bChangedLevel);
        buffer.AddRange(bRingWinningRate);
        buffer.AddRange(BitConverter.GetBytes(n64LevelUpBonusMoney));
        buffer.AddRange(BitConverter.GetBytes(n64AchievementBonusMoney));
        buffer.AddRange(BitConverter.GetBytes(n64AchievementBonusFP));
    }
}

public class MPSC_OH_TableInfo : HS_PK_HEADER
{
    public UInt32 dwTableNo;
    public UInt32 dwStageNo;
    public sbyte cSeat;
    public byte bTime;
    public UInt32 dwTableState;
    public sbyte cDealerSeat;
    public sbyte cCurrentSeat;
    public byte bCurrentSeatLock;
    public byte bWaitList;
    public MS_SeatData[] rSeatData = new MS_SeatData[6];
    public DRATATIA_OH_PCARD[] rPCard = new DRATATIA_OH_PCARD[6];
    public DRATATIA_OH_BCARD rBCard = new DRATATIA_OH_BCARD();
    public long[] n64CurPot = new long[6];
    public long[] n64PBet = new long[6];

    /// <summary>
    /// The fixed header is 18 bytes. Seat records, card records and the single board record follow,
    /// with lengths set by their own ReadContents, and the 96 bytes of pots and bets come last.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        dwTableNo = System.BitConverter.ToUInt32(buff, index);
        index += 4;
        dwStageNo = System.BitConverter.ToUInt32(buff, index);
        index += 4;
        cSeat = (sbyte)buff[index];
        index += 1;
        bTime = buff[index];
        index += 1;
        dwTableState = System.BitConverter.ToUInt32(buff, index);
        index += 4;
        cDealerSeat = (sbyte)buff[index];
        index += 1;
        cCurrentSeat = (sbyte)buff[index];
        index += 1;
        bCurrentSeatLock = buff[index];
        index += 1;
        bWaitList = buff[index];
        index += 1;

        for (int i = 0; i < 6; i++)
        {
            rSeatData[i] = new MS_SeatData();
            index = rSeatData[i].ReadContents(buff, index);
        }

        for (int i = 0; i < 6; i++)
        {
            rPCard[i] = new DRATATIA_OH_PCARD();
            index = rPCard[i].ReadContents(buff, index);
        }

        // The board record is read into the instance created with the field, unlike the seat and
        // card slots, which get new records on every call.
        index = rBCard.ReadContents(buff, index);

        for (int i = 0; i < 6; i++)
        {
            n64CurPot[i] = System.BitConverter.ToInt64(buff, index);
            index += 8;
        }

        for (int i = 0; i < 6; i++)
        {
            n64PBet[i] = System.BitConverter.ToInt64(buff, index);
            index += 8;
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}

public class MPSC_OH_TableInfo2 : HS_PK_HEADER
{
    public UInt32 dwTableNo;
    public UInt32 dwStageNo;
    public sbyte cSeat;
    public byte bTime;
    public UInt32 dwTableState;
    public sbyte cDealerSeat;
    public sbyte cCurrentSeat;
    public byte bCurrentSeatLock;
	public byte bWaitList;
    public byte bRunInTwiceState;
    
    public MS_SeatData2[] rSeatData = new MS_SeatData2[6];
    public DRATATIA_OH_PCARD[] rPCard = new DRATATIA_OH_PCARD[6];
    public DRATATIA_OH_BCARD[] rBCard = new DRATATIA_OH_BCARD[2];
    public long[] n64CurPot = new long[6];
    public long[] n64PBet = new long[6];

    /// <summary>
    /// Follows the order of MPSC_OH_TableInfo with three differences. An extra state byte after
    /// bWaitList makes the header 19 bytes, seats use MS_SeatData2, and two board records are read
    /// instead of one.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        dwTableNo = System.BitConverter.ToUInt32(buff, index);
        index += 4;
        dwStageNo = System.BitConverter.ToUInt32(buff, index);
        index += 4;
        cSeat = (sbyte)buff[index];
        index += 1;
        bTime = buff[index];
        index += 1;
        dwTableState = System.BitConverter.ToUInt32(buff, index);
        index += 4;
        cDealerSeat = (sbyte)buff[index];
        index += 1;
        cCurrentSeat = (sbyte)buff[index];
        index += 1;
        bCurrentSeatLock = buff[index];
        index += 1;
        bWaitList = buff[index];
        index += 1;
        bRunInTwiceState = buff[index];
        index += 1;

        for (int i = 0; i < 6; i++)
        {
            rSeatData[i] = new MS_SeatData2();
            index = rSeatData[i].ReadContents(buff, index);
        }

        for (int i = 0; i < 6; i++)
        {
            rPCard[i] = new DRATATIA_OH_PCARD();
            index = rPCard[i].ReadContents(buff, index);
        }
        // Exactly two board records are read. The count is fixed by the loop and does not depend
        // on bRunInTwiceState or any other field.
        for (int i = 0; i < 2; i++)
        {
            rBCard[i] = new DRATATIA_OH_BCARD();
            index = rBCard[i].ReadContents(buff, index);
        }

        for (int i = 0; i < 6; i++)
        {
            n64CurPot[i] = System.BitConverter.ToInt64(buff, index);
            index += 8;
        }

        for (int i = 0; i < 6; i++)
        {
            n64PBet[i] = System.BitConverter.ToInt64(buff, index);
            index += 8;
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}

public class MPSC_OH_WinnerposInfo : HS_PK_HEADER
{
    public DRATATIA_OH_WINNERPOS[] rWinnerPos = new DRATATIA_OH_WINNERPOS[6];

    /// <summary>
    /// Six winner records read in sequence, each starting at the offset returned by the one before.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        for (int i = 0; i < 6; i++)
        {
            rWinnerPos[i] = new DRATATIA_OH_WINNERPOS();
            index = rWinnerPos[i].ReadContents(buff, index);
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }

}

public class FPPacketOH
{
    /// <summary>
    /// Header word shared by the message types of this group. CreateHeader looks at LWord only when
    /// HWord equals this value.
    /// </summary>
    public const int HPD_OH = 4099;

    /// <summary>
    /// Sub-message tags. Each value must be unique among those used as switch cases, since
    /// duplicate constant case labels do not compile.
    /// </summary>
    public const int MPSC_OH_TABLE_OPTION_TAG = 257;
    public const int MPBT_OH_CHECKOPTION_INFO_TAG = 258;

    public const int MPSC_OH_DEALTCARD_INFO_TAG = 272;
    public const int MPSC_OH_BCARD3_INFO_TAG = 273;
    public const int MPSC_OH_BCARD1_INFO_TAG = 274;
    public const int MPSC_OH_PCARD_INFO_TAG = 275;
    public const int MPSC_OH_CARDHAND_INFO_TAG = 276;

    public const int MPSC_OH_BLIND_INFO_TAG = 278;

    public const int MPSC_OH_SELECT_REQ_TAG = 279;
    public const int MPCS_OH_SELECT_RES_TAG = 280;
    public const int MPSC_OH_SELECT_INFO_TAG = 281;
    public const int MPSC_OH_SPEEDBTN_INFO_TAG = 336;

    public const int MPSC_OH_SHOW_REQ_TAG = 288;
    public const int MPCS_OH_SHOW_RES_TAG = 289;
    public const int MPSC_OH_SHOW_INFO_TAG = 290;
    public const int MPSC_OH_MUCKCARD_INFO_TAG = 291;

    public const int MPCS_OH_SELECT_SHOW_RES_TAG = 292;
    public const int MPSC_OH_SELECT_SHOW_PCARD_INFO_TAG = 293;

    public const int MPSC_OH_RETURNCHIP_INFO_TAG = 304;
    public const int MPSC_OH_CHIPTABLE_INFO_TAG = 305;
    public const int MPSC_OH_HANDS_INFO_TAG = 307;
    public const int MPSC_OH_POT_INFO_TAG = 308;
    public const int MPSC_OH_RESULT_INFO_TAG = 309;
    public const int MPSC_OH_RESULT_USERSINFO_TAG = 310;

    public const int MPSC_OH_TABLE_INFO2_TAG = 320;
    public const int MPSC_OH_WINNERPOS_INFO_TAG = 321;
    public const int MPSC_OH_WINNING_RATE_INFO_TAG = 322;


    /// <summary>
    /// Returns a new message object for a known HWord/LWord pair. The object holds default field
    /// values until its ReadContent is called.
    /// </summary>
    public static HS_PK_HEADER CreateHeader(int HWord, int LWord, int Length)
    {

        if (HWord == HPD_OH)
        {
            // Every case constructs a fresh object, so two calls never share an instance or its
            // arrays.
            switch (LWord)
            {
                case MPSC_OH_TABLE_OPTION_TAG:
                    return new MPSC_OH_TableOption();
                case MPBT_OH_CHECKOPTION_INFO_TAG:
                    return new MPBT_OH_CheckOptionInfo();
                case MPSC_OH_DEALTCARD_INFO_TAG:
                    return new MPSC_OH_DealtCardInfo();
                case MPSC_OH_BCARD3_INFO_TAG:
                    return new MPSC_OH_BCard3Info();
                case MPSC_OH_BCARD1_INFO_TAG:
                    return new MPSC_OH_BCard1Info();
                case MPSC_OH_PCARD_INFO_TAG:
                    return new MPSC_OH_PCardInfo();
                case MPSC_OH_CARDHAND_INFO_TAG:
                    return new MPSC_OH_CardHandInfo();
                case MPSC_OH_BLIND_INFO_TAG:
                    return new MPSC_OH_BlindInfo();
                case MPSC_OH_SELECT_REQ_TAG:
                    return new MPSC_OH_SelectReq();
                case MPCS_OH_SELECT_RES_TAG:
                    return new MPCS_OH_SelectRes();
                case MPSC_OH_SELECT_INFO_TAG:
                    return new MPSC_OH_SelectInfo();
                case MPSC_OH_SPEEDBTN_INFO_TAG:
                    return new MPSC_OH_SpeedBtnInfo();
                case MPSC_OH_SHOW_REQ_TAG:
                    return new MPSC_OH_ShowReq();
                case MPCS_OH_SHOW_RES_TAG:
                    return new MPCS_OH_ShowRes();
                case MPSC_OH_SHOW_INFO_TAG:
                    return new MPSC_OH_ShowInfo();
                case MPSC_OH_MUCKCARD_INFO_TAG:
                    return new MPSC_OH_MuckCardInfo();
                case MPSC_OH_SELECT_SHOW_PCARD_INFO_TAG:
                    return new MPSC_OH_SelectShowPCardInfo();
                case MPSC_OH_RETURNCHIP_INFO_TAG:
                    return new MPSC_OH_ReturnChipInfo();
                case MPSC_OH_CHIPTABLE_INFO_TAG:
                    return new MPSC_OH_ChipTableInfo();
                case MPSC_OH_HANDS_INFO_TAG:
                    return new MPSC_OH_HandsInfo();
                case MPSC_OH_POT_INFO_TAG:
                    return new MPSC_OH_PotInfo();
                case MPSC_OH_RESULT_INFO_TAG:
                    return new MPSC_OH_ResultInfo();
                case MPSC_OH_RESULT_USERSINFO_TAG:
                    return new MPCS_OH_ResultUsersInfo();
                case MPSC_OH_TABLE_INFO2_TAG:
                    return new MPSC_OH_TableInfo2();
                case MPSC_OH_WINNERPOS_INFO_TAG:
                    return new MPSC_OH_WinnerposInfo();
                case MPSC_OH_WINNING_RATE_INFO_TAG:
                    return new MPSC_OH_WinningRateInfo();
            }
        }

        // Reached for any other HWord, or for an LWord with no case above, so callers must check
        // for null.
        return null;
    }

}
