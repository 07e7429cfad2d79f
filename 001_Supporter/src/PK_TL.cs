/*
 * Message classes for tournaments, tickets, free and gold refills and chip transfers, all derived
 * from HS_PK_HEADER, with one ReadContent and one WriteContent each. Decoders walk a byte array
 * with an index cursor. They read fixed-size fields with BitConverter, in the platform's byte
 * order, and hand nested MS_ blocks to those blocks' own ReadContents, whose returned position
 * becomes the cursor for the next field. Most decoders return the final cursor so the caller can
 * continue past the message. Request classes append their fields to an ArrayList in WriteContent,
 * in a fixed order. Several strings take their byte length from a length field read earlier, so
 * fields must be read in the order shown.
 */
using System;
using System.Collections;
using System.Text;

#region LS

/// <summary>
/// Layout: a game-server info block, then a 4-byte tournament number.
/// </summary>
public class LMSC_TLGameServerInfo : HS_PK_HEADER// 227
{
    public MS_T_GSInfo t_gs_info = new MS_T_GSInfo();
    public int nTournamentNo;

    public override int ReadContent(byte[] buff, int index)
    {
        // The value returned by ReadContents is the offset just past the nested block, and the
        // tournament number is read from there.
        index = (int)t_gs_info.ReadContents(buff, index);
        nTournamentNo = BitConverter.ToInt32(buff, index);
        index += 4;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    
    }
}

public class LMSC_TLViewChangeRes : HS_PK_HEADER//228 
{
    //----------------------------------------
    public enum Code
    {
        ER_NO = 0,
        ER_NO_TOURNAMENT,
        ER_ALREADY_OPENED,
        ER_MAX_OPEN,
    }
    //----------------------------------------

    public int nTournamentNo;
    public byte bView;
    public byte bErrorCode;
    
    public override int ReadContent(byte[] buff, int index)
    {
        nTournamentNo = BitConverter.ToInt32(buff, index);
        index += 4;
        bView = buff[index];
        index += 4;
        bErrorCode = buff[index];
        index += 4;
        return 0;
    }
    public override void WriteContent(ArrayList buffer)
    {

    }
}

#endregion

#region RS

/// <summary>
/// Wire order is tournament number (4 bytes), registration type (1 byte), then the password.
/// ReadContent reads nothing and returns 0.
/// </summary>
public class LMCS_TLRegistrationReq : HS_PK_HEADER
{
    public int nTournamentNo;
    public byte bRegistrationType;
    public string szBuyinPassword = "";

    /// <summary>
    /// The constructor fixes the HWord and LWord header values, so callers do not set them before
    /// writing.
    /// </summary>
    public LMCS_TLRegistrationReq()
    {
        HWord = 0x5006;
        LWord = 0x7031;
    }

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(nTournamentNo));
        buffer.Add(bRegistrationType);
        // The password goes through the base WriteASCIIArray helper with a width argument of 8,
        // after the type byte.
        WriteASCIIArray(buffer, szBuyinPassword, 8);
    }
}

#endregion

#region LS

/// <summary>
/// After the entrant block come 5 bytes: a 4-byte tournament number and a 1-byte registration type.
/// </summary>
public class LMSC_TLEntrantAdd : HS_PK_HEADER //231
{
    public MS_T_EntrantInfo t_entrant_info = new MS_T_EntrantInfo();
    public int nTournamentNo;
    public byte bRegistrationType;

    public override int ReadContent(byte[] buff, int index)
    {
        index = (int)t_entrant_info.ReadContents(buff, index);
        nTournamentNo = BitConverter.ToInt32(buff, index);
        index += 4;
        bRegistrationType = (byte)buff[index];
        index += 1;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        
    }
}

/// <summary>
/// Same layout as LMSC_TLEntrantAdd plus a trailing re-entry count byte. Reading one kind of buffer
/// with the other class leaves the cursor one byte off.
/// </summary>
public class LMSC_TLEntrantAdd2 : HS_PK_HEADER //231
{
    public MS_T_EntrantInfo t_entrant_info = new MS_T_EntrantInfo();
    public int nTournamentNo;
    public byte bRegistrationType;
    public byte bReEntryCount;

    public override int ReadContent(byte[] buff, int index)
    {
        index = (int)t_entrant_info.ReadContents(buff, index);
        nTournamentNo = BitConverter.ToInt32(buff, index);
        index += 4;
        bRegistrationType = (byte)buff[index];
        index += 1;
        bReEntryCount = (byte)buff[index];
        index += 1;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {

    }
}

/// <summary>
/// A 9-byte payload: tournament number (4), registration type (1) and user number (4).
/// </summary>
public class LMSC_TLEntrantDel : HS_PK_HEADER //232
{
    public int nTournamentNo;
    public byte bRegistrationType;
    public int nUserNo;

    public override int ReadContent(byte[] buff, int index)
    {
        nTournamentNo = BitConverter.ToInt32(buff, index);
        index += 4;
        bRegistrationType = (byte)buff[index];
        index += 1;
        nUserNo = BitConverter.ToInt32(buff, index);
        index += 4;

        return nUserNo;
    }

    public override void WriteContent(ArrayList buffer)
    {
       
    }
}

/// <summary>
/// A 6-byte payload: tournament number (4), registration type (1), error code (1).
/// </summary>
public class LMSC_TLRegistrationRes : HS_PK_HEADER //253
{
    //----------------------------------------
    public enum Code
    {
        ER_NO = 0,
        ER_NO_TMS,
        ER_NO_TOURNAMENT,
        ER_TIMEOVER,
        ER_MAX_REGISTRATION,
        ER_ALREADY_REGISTRATION,
        ER_NO_MONEY,
        ER_DB_ERROR,
        ER_NO_GAMESERVER,
        ER_PASSWORD_NOMATCH,
        ER_NO_TICKET,
        ER_BUYIN_FAIL_FOR_MONEY_OVER,

        /// <summary>
        /// Numbering continues across the blank line: ER_JUST_ONEGAME_FOR_KOR is 12, ER_REENTRY_END
        /// 13 and ER_INVALID_TYPE 14. Inserting a member higher up shifts every later value.
        /// </summary>
        ER_JUST_ONEGAME_FOR_KOR,
        ER_REENTRY_END,
        ER_INVALID_TYPE,
    }
    //----------------------------------------

    public int nTournamentNo;
    public byte bRegistrationType;
    /// <summary>
    /// Holds the raw byte; the Code enum above gives names to the values 0 through 14, with ER_NO
    /// as 0.
    /// </summary>
    public byte bErrorCode;

    public override int ReadContent(byte[] buff, int index)
    {
        nTournamentNo = BitConverter.ToInt32(buff, index);
        index += 4;
        bRegistrationType = (byte)buff[index];
        index += 1;
        bErrorCode = (byte)buff[index];
        index += 1;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
       
    }
}

/// <summary>
/// A 5-byte payload: tournament number, then a one-byte bust-out count, so counts above 255 cannot
/// be carried.
/// </summary>
public class LMSC_TLBustOut : HS_PK_HEADER //233
{
    public int nTournamentNo;
    public byte bBustOutCnt;

    public override int ReadContent(byte[] buff, int index)
    {
        nTournamentNo = BitConverter.ToInt32(buff, index);
        index += 4;
        bBustOutCnt = (byte)buff[index];
        index += 1;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        
    }
}

/// <summary>
/// Here the blind block comes first and the tournament number follows it, unlike the classes that
/// begin with the number.
/// </summary>
public class LMSC_TLChangeBlind : HS_PK_HEADER //234
{
    public MS_T_BlindInfo blind_info = new MS_T_BlindInfo();
    public int nTournamentNo;

    public override int ReadContent(byte[] buff, int index)
    {
        // This ReadContents returns an int directly, with no cast, and that value becomes the
        // cursor.
        index = blind_info.ReadContents(buff, index);
        nTournamentNo = BitConverter.ToInt32(buff, index);
        index += 4;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        
    }
}

/// <summary>
/// A 5-byte payload: tournament number, then the prize-set byte.
/// </summary>
public class LMSC_TLChangePrizeSet : HS_PK_HEADER //235
{
    public int nTournamentNo;
    public byte bPrizeSet;

    public override int ReadContent(byte[] buff, int index)
    {
        nTournamentNo = BitConverter.ToInt32(buff, index);
        index += 4;
        bPrizeSet = (byte)buff[index];
        index += 1;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
       
    }
}

/// <summary>
/// Two 4-byte integers, 8 bytes in all. LMSC_TLChangeChips2 below decodes exactly the same layout.
/// </summary>
public class LMSC_TLChangeChips : HS_PK_HEADER //236//리바전 전
{
    public int nTournamentNo;
    public int nChangeCnt;

    public override int ReadContent(byte[] buff, int index)
    {
        nTournamentNo = BitConverter.ToInt32(buff, index);
        index += 4;
        nChangeCnt = BitConverter.ToInt32(buff, index);
        index += 4;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {

    }
}

public class LMSC_TLChangeChips2 : HS_PK_HEADER //236//리바전 후
{
    public int nTournamentNo;
    public int nChangeCnt;

    public override int ReadContent(byte[] buff, int index)
    {
        nTournamentNo = BitConverter.ToInt32(buff, index);
        index += 4;
        nChangeCnt = BitConverter.ToInt32(buff, index);
        index += 4;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {

    }
}
public class LMSC_TLChangeTableNo : HS_PK_HEADER //237
{
    public int nTournamentNo;
    public ushort wChangeCnt;

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {
       
    }
}

/// <summary>
/// A 5-byte payload: tournament number, then the current-state byte.
/// </summary>
public class LMSC_TLChangeState : HS_PK_HEADER //238
{
    public int nTournamentNo;
    public byte bCurrentState;

    public override int ReadContent(byte[] buff, int index)
    {
        nTournamentNo = BitConverter.ToInt32(buff, index);
        index += 4;
        bCurrentState = (byte)buff[index];
        index += 1;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        
    }
}

/// <summary>
/// The chip block is decoded first, then the 4-byte tournament number.
/// </summary>
public class LMSC_TLRenewChipInfo : HS_PK_HEADER //240
{
    public MS_T_ChipInfo chip_info = new MS_T_ChipInfo();
    public int nTournamentNo;

    public override int ReadContent(byte[] buff, int index)
    {
        index = chip_info.ReadContents(buff, index);
        nTournamentNo = BitConverter.ToInt32(buff, index);
        index += 4;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        
    }
}

public class LMSC_TEntranceNotice2 : HS_PK_HEADER //258
{
    //----------------------------------------
    public enum Type
    {
        /// <summary>
        /// ePrevEnter is 0 and the rest follow as 1, 2 and 3.
        /// </summary>
        ePrevEnter = 0,
        eTournamentStart,
        eTournamentReEntry,
        eTournamentQuarevan
    }
    //----------------------------------------

    public MS_T_GSInfo gs_info = new MS_T_GSInfo();
    public int nTournamentNo;
    /// <summary>
    /// The raw entrance-type byte; the Type enum above gives names to the values 0 to 3.
    /// </summary>
    public byte bEntranceType;
    public byte bMaxSeat;
    public byte bSINo;
    public byte bGold;

    public override int ReadContent(byte[] buff, int index)
    {
        // After the server-info block come 4 bytes of tournament number and four single bytes, 8
        // bytes in all.
        index = gs_info.ReadContents(buff, index);
        nTournamentNo = BitConverter.ToInt32(buff, index);
        index += 4;
        bEntranceType = (byte)buff[index];
        index += 1;
        bMaxSeat = (byte)buff[index];
        index += 1;
        bSINo = (byte)buff[index];
        index += 1;
        bGold = (byte)buff[index];
        index += 1;
        // The next 8 bytes are skipped without being stored, so the returned cursor lands past
        // them.
        index += 8;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
     
    }
}

/// <summary>
/// After the tour block come the remaining-minutes byte and the notice flag. Then comes a UTF-16
/// name whose length, in code units, comes from the tour block just read.
/// </summary>
public class LMSC_Tournament_Notice4 : HS_PK_HEADER//259
{
    public MS_T_TourInfo tour_info = new MS_T_TourInfo();
    public byte bRemainMin;
    public byte bGnNoticeYN;  // Good News 이벤트 공지 까지 나오는지 여부 0 : 일반 토너먼트 1 : goodnews
    public string wszTournamentName = "";

    public override int ReadContent(byte[] buff, int index)
    {
        index = tour_info.ReadContents(buff, index);
        bRemainMin = (byte)buff[index];
        index += 1;

        bGnNoticeYN = (byte)buff[index];
        index += 1;

        wszTournamentName = ReadUTF16Array(buff, index, tour_info.bTourNameLength * 2-1);
        // Each UTF-16 code unit takes two bytes, so a name length of 12 moves the cursor 24 bytes.
        index += tour_info.bTourNameLength * 2;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        
    }

}

/// <summary>
/// The tour block is followed by a name in a fixed-size field, not one sized by a length byte.
/// </summary>
public class LMSC_TournamentBanner : HS_PK_HEADER//262
{
    public MS_T_TourInfo tour_info = new MS_T_TourInfo();
    public string wszTournamentName = "";

    public override int ReadContent(byte[] buff, int index)
    {
        index = tour_info.ReadContents(buff, index);
        wszTournamentName = ReadUTF16Array(buff, index, 101);
        // The name field always takes 202 bytes, however long the text is.
        index += 202;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        
    }

}
//-------------------------------------------
public class LMCS_UserTicketListReq : HS_PK_HEADER//272
{
    /// <summary>
    /// The request body is this single byte.
    /// </summary>
    public byte bCountryCode;

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(bCountryCode);
    }
}

/// <summary>
/// Reads only the two leading bytes, a count and a flag, and none of the ticket entries; the cursor
/// moves 2 bytes.
/// </summary>
public class LMSC_UserTicketListRes : HS_PK_HEADER
{
    public byte bTicketInfoCnt;
    public byte bSendAll;

    public override int ReadContent(byte[] buff, int index)
    {
        this.bTicketInfoCnt = (byte)buff[index];
        index += 1;
        this.bSendAll = (byte)buff[index];
        index += 1;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        
    }
}

public class LMSC_UserTicketListRes4 : HS_PK_HEADER//273
{
    public byte bTicketInfoCnt;
    public byte bSendAll;
    public MS_TicketInfo[] ticketInfo;

    public override int ReadContent(byte[] buff, int index)
    {
        bTicketInfoCnt = (byte)buff[index];
        index += 1;

        bSendAll = (byte)buff[index];
        index += 1;

        // The array is sized by the count byte. A count of 0 gives an empty array, not null, and
        // the loop body never runs.
        ticketInfo = new MS_TicketInfo[bTicketInfoCnt];

        for (int i = 0; i < bTicketInfoCnt; ++i)
        {
            ticketInfo[i] = new MS_TicketInfo();
            // Entries sit back to back, and each entry's ReadContents returns the start of the
            // next. With a count of 3 the three reads chain, and an entry that is read one byte
            // short shifts the two after it.
            index = ticketInfo[i].ReadContents(buff, index);
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        
    }
}

/// <summary>
/// Body is 8 bytes: the ticket number, then the count, each 4 bytes in the platform's byte order.
/// </summary>
public class LMCS_ExchangeTicketReq : HS_PK_HEADER	// 269
{
    public int nTicketNo;
    public int nChangeCnt;

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {

        buffer.AddRange(BitConverter.GetBytes(nTicketNo));
        buffer.AddRange(BitConverter.GetBytes(nChangeCnt));
    }
}
//------------------------------------------------

public class LMCS_TicketExchangeInfoReq : HS_PK_HEADER
{
    /// <summary>
    /// The body is the 4-byte ticket number only.
    /// </summary>
    public int nTicketNo;

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(nTicketNo));
    }
}

/// <summary>
/// A 16-byte payload: ticket number at offset 0, the 8-byte money per ticket at offset 4, ticket
/// count at offset 12.
/// </summary>
public class LMSC_TicketExchangeInfoRes : HS_PK_HEADER
{
    public int nTicketNo;
    public Int64 n64MoneyPerTicket;
    public int nTicketCnt;


    public override int ReadContent(byte[] buff, int index)
    {
        nTicketNo = BitConverter.ToInt32(buff, index);
        index += 4;
        n64MoneyPerTicket = BitConverter.ToInt64(buff, index);
        index += 8;
        nTicketCnt = BitConverter.ToInt32(buff, index);
        index += 4;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {

    }
}

public class LMSC_ExchangeTicketRes : HS_PK_HEADER//270
{
    public enum Code
    {
        ER_NO = 0,
        ER_NO_TICKET,
        ER_DB_ERROR,
    }

    public byte bErrorCode;
    public int nTicketNo;
    public Int64 n64Money;
    public int nChangedCnt;
    public int nRemainCnt;

    /// <summary>
    /// Offsets relative to the start: error 0, ticket number 1, money 5, changed count 13,
    /// remaining count 17. The cursor ends 21 bytes later.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        bErrorCode = (byte)buff[index];
        index += 1;
        nTicketNo = BitConverter.ToInt32(buff, index);
        index += 4;
        n64Money = BitConverter.ToInt64(buff, index);
        // The money field is eight bytes, and the cursor moves past all of it before the
        // following counts are read.
        index += 8;
        nChangedCnt = BitConverter.ToInt32(buff, index);
        index += 4;
        nRemainCnt = BitConverter.ToInt32(buff, index);
        index += 4;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        
    }
}

//------------------------------------  
// 특별 이벤트 토너먼트의 팝업(이미지 포함) 정보를 요청한다.
public class LMCS_BigTournamentPopupReq : HS_PK_HEADER	// 274
{
    /// <summary>
    /// No payload: the cursor comes back unchanged and WriteContent appends nothing.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {

    }
}

// 특별 이벤트가 있는경우 정보 전송
public class LMSC_BigTournamentPopupRes : HS_PK_HEADER	// 275
{
    public byte bListCnt;
    public MS_BigTournamentPopup[] popup;

    public override int ReadContent(byte[] buff, int index)
    {
        bListCnt = (byte)buff[index];
        index += 4;

        // With a count of 0 the popup array is never created and stays null, unlike the ticket
        // list above, which allocates an empty array. Readers of popup must allow for null.
        if (bListCnt > 0)
        {
            popup = new MS_BigTournamentPopup[bListCnt];

            for (int i = 0; i < bListCnt; ++i)
            {
                popup[i] = new MS_BigTournamentPopup();
                // Each popup block returns the offset where the next one starts.
                index = popup[i].ReadContents(buff, index);
            }
        }
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {

    }
}

//--------------------------------     
// 티켓이 변환되면 참가할 수 있는 토너먼트 목록을 요청한다.
public class LMCS_EnableRegTourReq : HS_PK_HEADER	// 276
{
    /// <summary>
    /// The body is the 4-byte ticket number only.
    /// </summary>
    public int nTicketNo;

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(nTicketNo));
    }
}

// 티켓으로 바로 참가 가능한 토너먼트 정보    
public class LMSC_EnabelRegTourRes : HS_PK_HEADER	// 277
{
    public int nTicketNo;
    public ushort wTournamentCnt;
    public byte bSendAll;
    public MS_T_TourInfo[] infos;

    public string wszTournamentName = "";

    public override int ReadContent(byte[] buff, int index)
    {
        nTicketNo = BitConverter.ToInt32(buff, index);
        index += 4;
        wTournamentCnt = BitConverter.ToUInt16(buff, index);
        index += 2;

        bSendAll = (byte)buff[index];
        index += 1;

        // With zero tournaments infos stays null, and the cursor ends 7 bytes past the start (4 +
        // 2 + 1).
        if (wTournamentCnt > 0)
        {
            infos = new MS_T_TourInfo[wTournamentCnt];

            for (int i = 0; i < wTournamentCnt; ++i)
            {
                infos[i] = new MS_T_TourInfo();
                index = infos[i].ReadContents(buff, index);
                wszTournamentName = ReadUTF16Array(buff, index, infos[i].bTourNameLength);
                index += infos[i].bTourNameLength * 2;
            }
        }
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {

    }
}

//-------------------------------- 
// 티켓 포인트가 해당 토너먼트를 참가할 수 있는가를 요청한다.
public class LMCS_EnableTicketReq : HS_PK_HEADER	// 278
{
    public int nTournamentNo;

    /// <summary>
    /// As in the registration request, the header words are fixed here; only LWord differs between
    /// the two requests.
    /// </summary>
    public LMCS_EnableTicketReq()
    {
        HWord = 0x5006;
        LWord = 0x7064;
    }

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(nTournamentNo));
    }
}

// 티켓의 참가 가능여부를 알려준다.    
public class LMSC_EnabelTicketRes : HS_PK_HEADER	// 279
{
    public int nTournamentNo;
    public byte bIncludeFeeYN;
    public int nTicketCnt;

    /// <summary>
    /// A 9-byte payload: tournament number (4), fee flag (1), ticket count (4).
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        nTournamentNo = BitConverter.ToInt32(buff, index);
        index += 4;
        bIncludeFeeYN = (byte)buff[index];
        index += 1;
        nTicketCnt = BitConverter.ToInt32(buff, index);
        index += 4;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {

    }
}

//-----------------------------------
public class LMSC_TLBasicInfo : HS_PK_HEADER//255
{
    public MS_T_TourInfo t_tour_info = new MS_T_TourInfo();
    public MS_T_SemiInfo t_semi_info = new MS_T_SemiInfo();
    public MS_T_ChipInfo t_chip_info = new MS_T_ChipInfo();
    public byte bPrizeSet;
    public uint dwRemainOrPassedTime;
    public ushort wRemainPlayer;
    public ushort wMaxRegistration;
    public ushort wMinRegistration;
    public Int64 lPrizePerTicket;

    public byte bTicketNameLength;
    public byte bPopupFormobile;

    public string szTournmentName = string.Empty;
    public string szDescription = string.Empty;
    public string szTicketName = string.Empty;

    /// <summary>
    /// Three nested blocks come first. Then 21 bytes of fixed fields (1 + 4 + 2 + 2 + 2 + 8 + 1 +
    /// 1), then three UTF-16 strings whose lengths come from fields read earlier.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {

        // The order matters: the tour and semi blocks carry the name and description lengths that
        // the string reads at the end depend on.
        index = t_tour_info.ReadContents(buff, index);
        index = t_semi_info.ReadContents(buff, index);
        index = t_chip_info.ReadContents(buff, index);
        bPrizeSet = (byte)buff[index];
        index += 1;
        dwRemainOrPassedTime = BitConverter.ToUInt32(buff, index);
        index += 4;
        wRemainPlayer = BitConverter.ToUInt16(buff, index);
        index += 2;
        wMaxRegistration = BitConverter.ToUInt16(buff, index);
        index += 2;
        wMinRegistration = BitConverter.ToUInt16(buff, index);
        index += 2;
        lPrizePerTicket = BitConverter.ToInt64(buff, index);
        index += 8;

        // This length byte must be read before the ticket-name string at the end.
        bTicketNameLength = (byte)buff[index];
        ++index;

        bPopupFormobile = (byte)buff[index];
        ++index;

        // Each string takes its length in code units times two bytes. With lengths 5, 20 and 3,
        // the three strings take 10, 40 and 6 bytes, 56 in all.
        szTournmentName = ReadUTF16Array(buff, index, t_tour_info.bTourNameLength *2);
        index += t_tour_info.bTourNameLength * 2;
        szDescription = ReadUTF16Array(buff, index, t_semi_info.wTourDesLength*2);
        index += t_semi_info.wTourDesLength * 2;
        szTicketName = ReadUTF16Array(buff, index, bTicketNameLength * 2);
        index += bTicketNameLength * 2;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {

    }
}
//-------------------------------------------
// 타임 보너스 무료 충전 설정 요청    
public  class LMCS_FreeRefillSetReq : HS_PK_HEADER	// 351
{

    /// <summary>
    /// No payload: ReadContent returns the cursor unchanged and WriteContent appends nothing.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

// 타임 보너스 무료 충전 설정결과

public class LMSC_FreeRefillSetRes : HS_PK_HEADER	// 352
{
    public enum Code
    {
        ER_NO = 0,
        ER_ALREADY_FULL,
        ER_DAILY_OVER,
        ER_DBERROR,
    }
    /// <summary>
    /// The raw result byte; the Code enum above gives names to the values 0 to 3.
    /// </summary>
    public byte bErrorCode;
    public Int64 n64FreeRefillMoney;
    public int nRemainFreeRefillCount;
    public int nDailyFreeRefillCount;

    /// <summary>
    /// A 17-byte payload: error (1), refill money (8), remaining count (4), daily count (4).
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        bErrorCode = (byte)buff[index];
        index += 1;
        n64FreeRefillMoney = BitConverter.ToInt64(buff, index);
        index += 8;
        nRemainFreeRefillCount = BitConverter.ToInt32(buff, index);
        index += 4;
        nDailyFreeRefillCount = BitConverter.ToInt32(buff, index);
        index += 4;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

// 타임 보너스 무료 충전 요청 
public  class LMCS_FreeRefillGetReq : HS_PK_HEADER	// 353
{

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

// 타임 보너스 무료 충전결과
public class LMSC_FreeRefillGetRes : HS_PK_HEADER	// 354
{
    public Int64 n64FreeRefillMoney;
    public byte bRemainFreeRefillCount;
    public byte bDailyFreeRefillCount;

    /// <summary>
    /// A 10-byte payload. Unlike the set result, both counts here are single bytes, so the two
    /// layouts cannot share a reader.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        n64FreeRefillMoney = BitConverter.ToInt64(buff, index);
        index += 8;
        bRemainFreeRefillCount = (byte)buff[index];
        index += 1;
        bDailyFreeRefillCount = (byte)buff[index];
        index += 1;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}
//------------------------------------------------
// 골드 리필 가능 시간요청
public  class LMCS_GoldRefillTimeReq : HS_PK_HEADER	// 432
{
    /// <summary>
    /// This request has no body.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

// 골드 리필 가능 시간 통보
public  class LMSC_GoldRefillTimeRes : HS_PK_HEADER	// 433
{
    public int nRemainingSeconds;

    public override int ReadContent(byte[] buff, int index)
    {
        // A signed 4-byte count of seconds; the cursor moves 4.
        nRemainingSeconds = BitConverter.ToInt32(buff, index);
        index += 4;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

// 골드 리필 요청
public  class LMCS_GoldRefillReq : HS_PK_HEADER	// 434
{
    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {

    }
}

// 골드 리필 결과
public  class LMSC_GoldRefillRes : HS_PK_HEADER	// 435
{
    public Int64 n64TotalGold;
    public override int ReadContent(byte[] buff, int index)
    {
        // The only field is an 8-byte total.
        n64TotalGold = BitConverter.ToInt64(buff, index);
        index += 8;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {

    }
}

//---------------------------------------
/// <summary>
/// 타환전 관련
/// </summary>

// 타환전 요청(게임서버에서 수행)
public class LMCS_ChipsTransferReq : HS_PK_HEADER	// 514
{
    /// <summary>
    /// Body is 12 bytes: the 4-byte receiver number, then the 8-byte amount.
    /// </summary>
    public int nRecverUserNo;
    public Int64 n64TransferMoney;

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(nRecverUserNo));
        buffer.AddRange(BitConverter.GetBytes(n64TransferMoney));
    }
}

// 타환전 결과(LS로 알림)
public class LMSC_ChipsTransferRes : HS_PK_HEADER	// 515
{
    public enum eCode
    {
        ER_NO = 0,
        // 전송자 입장 에러
        ER_SENDER_INFO_VERIFICATION_FAIL = 11,
        /// <summary>
        /// The members after the explicit 11 count up from it, so
        /// ER_FLATFORM_NOT_SUPPORT_CHIP_TRANSFER_FUNCTION is 16.
        /// </summary>
        ER_RECEIVER_NOT_EXIST_OR_AMBIGUOS,
        ER_CHIP_TRANSFER_LIMIT_OVER_PER_DAY,
        ER_IMPROPERLY_TRANSFER_CHIP_COUNT_REQUESTED,
        ER_NOT_ENOUGH_CHIP_TO_TRANSFER,
        ER_FLATFORM_NOT_SUPPORT_CHIP_TRANSFER_FUNCTION,

        // 서버측 입장 에러
        ER_SENDER_ACCOUNT_MODIFY_FAIL = 21,
        /// <summary>
        /// This group counts up from the explicit 21, ending at ER_SENDER_ACCOUNT_LOG_INSERT_FAIL =
        /// 25; ER_DB_ERROR is set apart at 99.
        /// </summary>
        ER_TRANSFER_LOGIN_INSERT_FAIL,
        ER_RECEIVER_ACCOUNT_MODIFY_FAIL,
        ER_RECEIVER_ACCOUNT_LOG_INSERT_FAIL,
        ER_SENDER_ACCOUNT_LOG_INSERT_FAIL,
        ER_DB_ERROR = 99
    }

    public byte bErrorCode;
    public byte isSender;
    public int nTransferSeqNo;
    public Int64 n64TransferMoney;

    public int nUserNo;
    public string osNickName = "";

    public int nAccountSeqNo;
    public Int64 n64TotalAccount;

    public uint tTransferDate;

    /// <summary>
    /// Fixed-size layout of 67 bytes: 1 + 1 + 4 + 8 + 4 + 33 + 4 + 8 + 4.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        bErrorCode = (byte)buff[index];
        index += 1;
        isSender = (byte)buff[index];
        index += 1;
        nTransferSeqNo = BitConverter.ToInt32(buff, index);
        index += 4;
        n64TransferMoney = BitConverter.ToInt64(buff, index);
        index += 8;
        nUserNo = BitConverter.ToInt32(buff, index);
        index += 4;
        // The nickname is a fixed 33-byte ASCII field, and the cursor moves 33 however long the
        // text is.
        osNickName = ReadASCIIArray(buff, index, 33);
        index += 33;
        nAccountSeqNo = BitConverter.ToInt32(buff, index);
        index += 4;
        n64TotalAccount = BitConverter.ToInt64(buff, index);
        index += 8;
        tTransferDate = BitConverter.ToUInt32(buff, index);
        index += 4;
        return index;
    }
    public override void WriteContent(ArrayList buffer)
    {
    }
}

/// <summary>
/// Writes the same 12-byte layout as LMCS_ChipsTransferReq: receiver number, then amount.
/// </summary>
public class LMCS_CheckChipsTransferReq : HS_PK_HEADER
{
    public int nRecverUserNo;
    public Int64 n64TransferMoney;

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(nRecverUserNo));
        buffer.AddRange(BitConverter.GetBytes(n64TransferMoney));
    }
}
#endregion
