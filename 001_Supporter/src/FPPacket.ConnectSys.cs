/*
 * Defines packet bodies for the connect and system groups. Each ReadContent reads its fields in a
 * fixed order from buff, starting at index just past the 10-byte header, and returns the index
 * after its last byte. Each non-empty WriteContent appends the same fields in the same order.
 * Several classes have an empty WriteContent, so writing them adds no body.
 */
using System;
using System.Collections;
using System.Text;

///////////////////////////////////////////////////////////////////////////////

public class MPSC_CloseInfo:HS_PK_HEADER
{
    public sbyte cSeat; //SID

	public override int ReadContent(byte[] buff, int index)
	{
		// Reads one byte as signed, so the seat number keeps its sign through the cast.
		this.cSeat = (sbyte)buff[index]; index++;

		return index; 
	}

	public override void WriteContent(ArrayList buffer)
	{
	}

}
public class MPSC_ConnectRes : HS_PK_HEADER
{
	public int nUserNo;

    public override int ReadContent(byte[] buff, int index)
	{
        // The body is a single 4-byte user number.
        this.nUserNo = System.BitConverter.ToInt32(buff, index); index += sizeof(int);
		return index; 
	}

	public override void WriteContent(ArrayList buffer)
	{
	}

}
public class MPBT_ConnectClose: HS_PK_HEADER
{
    public override int ReadContent(byte[] buff, int index)
	{
		// Has no body, so reading consumes nothing past the header.
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}

}
public class MPBT_SysError : HS_PK_HEADER
	{
	public enum Type
		{
		eSE_DISCONNECT			= 0,
		eSE_DISPLAY,
		}

	public  byte 		bType;				/// enum MPBT_SysError::Type 와 같음.
	public  uint		dwCode;				/// Code No.
	public  ushort		wHWord;				/// HPD_TYPE
	public  ushort		wLWord;				/// TAG_No

    /// <summary>
    /// Reads 9 bytes: a 1-byte type, a 4-byte code, then two 2-byte words.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
	{
		this.bType = buff[index]; index ++;
        this.dwCode = System.BitConverter.ToUInt32(buff, index); index += sizeof(uint);
        this.wHWord = System.BitConverter.ToUInt16(buff, index); index += sizeof(ushort);
		this.wLWord = System.BitConverter.ToUInt16(buff, index); index += sizeof(ushort);
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add(bType);
		buffer.AddRange(System.BitConverter.GetBytes(dwCode));
		buffer.AddRange(System.BitConverter.GetBytes(wHWord));
		buffer.AddRange(System.BitConverter.GetBytes(wLWord));		
	}

	}

///////////////////////////////////////////////////////////////////////////////
public class MPSC_ChatBlock : HS_PK_HEADER
{
	/// <summary>
	/// The values are single bits: 1, 2 and 4.
	/// </summary>
	public enum BlockType
	{
		eCB_PLAYER				= 1,
		eCB_FINALTABLE			= 2,
        eCB_ALLIN               = 4,
    }
	public uint bBlockType;
	public byte bIsSet;		

	public override int ReadContent(byte[] buff, int index)
	{
		// The body is 5 bytes: a 4-byte block type followed by one flag byte.
		this.bBlockType = System.BitConverter.ToUInt32(buff, index);	index += sizeof(UInt32);
		this.bIsSet		= buff[index];									index += sizeof( byte );
		
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}

///////////////////////////////////////////////////////////////////////////////
public class MPSC_ChangeAccount : HS_PK_HEADER
	{
	public MS_AccountInfo3 account_info = new MS_AccountInfo3();
	public override int ReadContent(byte[] buff, int index)
		{
		// Returns whatever end index MS_AccountInfo3.ReadContents returns after parsing the
		// account fields.
		return account_info.ReadContents(buff, index);
		}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
};

///////////////////////////////////////////////////////////////////////////////
public class MPSC_Activate_150bbCap : HS_PK_HEADER
{
	public int  nUserNo;		
	public long n64Account;
	public long n64PlayMoney;
	public long n64CapMoney;

	public override int ReadContent(byte[] buff, int index)
	{
		// Reads 28 bytes: a 4-byte user number followed by three 8-byte amounts.
		this.nUserNo        = System.BitConverter.ToInt32(buff, index);	index += sizeof(Int32);
		this.n64Account     = System.BitConverter.ToInt64(buff, index);	index += sizeof(Int64);
		this.n64PlayMoney   = System.BitConverter.ToInt64(buff, index);	index += sizeof(Int64);
		this.n64CapMoney    = System.BitConverter.ToInt64(buff, index);	index += sizeof(Int64); 

		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
};

///////////////////////////////////////////////////////////////////////////////
public class MPBT_SysMsg : HS_PK_HEADER
{
	public enum Type
	{
		eB_CHAT					= 1,
		eB_INFORMATION			= 2,
		eB_ALERT				= 3,
        eB_CHAT_MANAGER         = 4,
        eB_CHAT_VIEWER          = 5,
        eB_CHAT_PLAYER          = 6,
    }

	public byte		bType;
	public sbyte	cSeat;
	public byte		bSiteKey;
	public byte		bPlatform;
	public ushort	wAddedNullLength;
	public string	pMsg = "";

	public override int ReadContent(byte[] buff, int index)
	{
		this.bType = buff[index];											index++;
        this.cSeat = (sbyte)buff[index];									index++;
        this.bSiteKey = buff[index];										index++;
        this.bPlatform = buff[index];										index++;
		// wAddedNullLength counts UTF-16 code units including the trailing null, so the text spans
		// twice that many bytes; ReadUTF16Array cuts it at the first null.
		this.wAddedNullLength = System.BitConverter.ToUInt16(buff, index);	index += sizeof(UInt16);
		this.pMsg	= ReadUTF16Array(buff, index, wAddedNullLength*2);		index += (wAddedNullLength*2);

		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add(bType);
        buffer.Add((byte)cSeat);
        buffer.Add(bSiteKey);
        buffer.Add(bPlatform);
        // For "hi" the count is 3 and maxlength is 3*2-1 = 5. GetBytes yields 4 bytes, and
        // WriteUTF16Array pads (5-4)*2 = 2 zero bytes, so 6 bytes including the null match the
        // count written just before.
        wAddedNullLength = (ushort)(pMsg.Length + 1);
        buffer.AddRange(System.BitConverter.GetBytes(wAddedNullLength)); 
        WriteUTF16Array(buffer, pMsg, wAddedNullLength * 2 - 1);
	}
}

public class MPBT_DefinedMsg : HS_PK_HEADER
	{
	public enum Type
		{
		ACTION_EMOTICON				= 1,
        LIKE_IT                     = 2
		}

	public byte		bType;				// 보내는 유저측이 사용.
	public sbyte		cFromSeat;
	public sbyte		cToSeat;
	public uint		dwMSGNo;
	public override int ReadContent(byte[] buff, int index)
		{
		// Reads 7 bytes: type, sender seat, target seat, then the 4-byte message number;
		// WriteContent emits the same layout.
		this.bType = buff[index];											index++;
		this.cFromSeat = (sbyte)buff[index];											index++;
		this.cToSeat = (sbyte)buff[index];											index++;
		this.dwMSGNo = System.BitConverter.ToUInt32(buff, index);	index += sizeof(UInt32);

		return index;
		}
	public override void WriteContent(ArrayList buffer)
		{
		buffer.Add(bType);
		buffer.Add((byte)cFromSeat);
		buffer.Add((byte)cToSeat);
		buffer.AddRange(System.BitConverter.GetBytes(dwMSGNo));
		}
	}
