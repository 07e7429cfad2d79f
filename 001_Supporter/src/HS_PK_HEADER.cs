using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 
/// @brief: MT-H base data structure
/// 
/// </summary>

//////////////////////////////////////////////////////////////////////////
///* HS_PK_HEADER Rawdata(binary packet)'s Byte Size *///
public abstract class HS_PK_HEADER
{
	/// <summary>
	/// Header size in bytes: Length, HWord, LWord and wKeyIndex as ushorts (8) plus bRelay and
	/// bReserved (2). Body fields start at offset 10.
	/// </summary>
	public const int header_length = 10;
	
	///N This variable have to be set while packet serialize "Create..."   
	public ushort Length;

	///K Packet Varaibles
	public ushort HWord;				///< FPPacket.HPD_CONNECT...
	public ushort LWord;				///< MPSC_CONNECT_RES_TAG...
	
	///N It is meaningless for client-packet management
	private ushort wKeyIndex;
	private byte bRelay;
	private byte bReserved;

    public HS_PK_HEADER()
    {
		///N this variables have to be 0.
		wKeyIndex = 0;
		bRelay = 0;
		bReserved = 0;
    }

	//////////////////////////////////////////////////////////////////////////
	///_________________________________________________________
	/// @brief        Read Header from Packet
	/// @param buff: byte[]
	///////////////////////////////////////////////////////////////////////////////
	protected void ReadHeader( byte[] buff )
	{
		int index = 0;

		// Fields are read at fixed offsets in this order with the platform byte order of
		// BitConverter. Changing the order breaks every packet.
		this.Length = System.BitConverter.ToUInt16(buff, index);
		index += sizeof( UInt16 );

		this.HWord = System.BitConverter.ToUInt16(buff, index);
		index += sizeof( UInt16 );

		this.LWord = System.BitConverter.ToUInt16(buff, index);
		index += sizeof( UInt16 );

		this.wKeyIndex = System.BitConverter.ToUInt16(buff, index);
		index += sizeof( UInt16 );

		this.bRelay = buff[index];
		index += sizeof( byte );

		this.bReserved = buff[index];
		index += sizeof( byte );
	}

	//////////////////////////////////////////////////////////////////////////
	///_________________________________________________________
	/// @brief        Write Header to Buffer
	/// @param buffer: ArrayList
	////////////////////////////////////////////////////////////////////////////
	protected void WriteHeader( ArrayList buffer )
	{		
		// Length is not written here. WritePacket puts it at the front afterwards, once the body
		// size is known.
		buffer.AddRange(System.BitConverter.GetBytes(HWord));
		buffer.AddRange(System.BitConverter.GetBytes(LWord));
		buffer.AddRange(System.BitConverter.GetBytes(wKeyIndex));
		buffer.Add(bRelay);
		buffer.Add(bReserved);
	}
		
	//////////////////////////////////////////////////////////////////////////
	///_________________________________________________________
	/// @brief        Read header and content from packet
	/// @param buff: byte[]
	/// @return int: 
	//////////////////////////////////////////////////////////////////////////
	public int ReadPacket( byte[] buff )
	{
		ReadHeader(buff);
		// Body fields start right after the 10-byte header. The returned value is the offset just
		// past the last field read.
		return ReadContent(buff, header_length); 
	}

	///_________________________________________________________
	/// @brief        Make Packet From Buffer
	////////////////////////////////////////////////////////////////////////////
	public void	WritePacket( ArrayList buffer )
	{
		this.WriteHeader(buffer);
		this.WriteContent(buffer);

		// Adds the 2-byte Length field itself to the count. For example, a 10-byte header with no
		// body gives Length 10, i.e. header_length.
		this.Length = (ushort)(buffer.Count + sizeof(ushort));
		// Inserted at index 0 so Length comes first, matching the offset that ReadHeader uses.
		buffer.InsertRange(0, System.BitConverter.GetBytes(this.Length));
	}
	
	

	///_________________________________________________________
	/// @param source: string
	/// @return string   : 
	/// @remark
	///		-  TrimEnd와 Trim을 정리함.
	///////////////////////////////////////////////////////////////////////////////
	public static string ExtendedTrim(string source)
	{
		string str = source;
		
		// Cuts the string just after the first NUL. The NUL itself is then removed by TrimEnd, and
		// surrounding whitespace by Trim.
		int index = source.IndexOf('\0');
		if( index > -1 )
		{
			str = source.Substring(0, index+1);
		}
		return str.TrimEnd('\0').Trim();
	}

	///_________________________________________________________
	/// @brief        Read Packet Content
	/// @param buff: byte[]
	/// @param index: int   : buffer의 index
	/// @return int   : 
	/// @remark
	///		- ReadContent의 구현은 서브클래싱해서 구현해야함
	////////////////////////////////////////////////////////////////////////////
	public virtual int ReadContent(byte[] buff, int index)
	{		
		// The base reads no body and returns the start offset, so packets with no body need no
		// override.
		return index;
	}
	

	///_________________________________________________________
	/// @param buffer: ArrayList
	///////////////////////////////////////////////////////////////////////////////
	public virtual void WriteContent(ArrayList buffer)
	{
		
	}
	

	///_________________________________________________________
	/// @brief        read byte string from buffer
	/// @param buffer: byte[]
	/// @param index: int   : 시작 index
	/// @param maxlength: int
	/// @return string   : 
	///////////////////////////////////////////////////////////////////////////////
	public static string ReadASCIIArray(byte[] buffer, int index, int maxlength)
	{		
		// Decodes exactly maxlength bytes as UTF-8 and stops at the first NUL, so padding after
		// the text is dropped.
		string str = System.Text.Encoding.UTF8.GetString(buffer, index, maxlength);

		int idx = str.IndexOf('\0');
        if(idx < 0)
        {
            // With no NUL, trailing whitespace and leading whitespace are trimmed. With a NUL, the
            // text before it is returned unchanged.
            return str.TrimEnd('\0').Trim();
        }
        else
        {
            return str.Substring(0, idx);
        }

	}
	public static string ReadUTF16Array(byte[] buffer, int index, int maxlength)
	{		
		// maxlength is a byte count, so it must be even for UTF-16. For example, 5 characters need
		// 10 bytes.
		string str = System.Text.Encoding.Unicode.GetString(buffer, index, maxlength);

		int idx = str.IndexOf('\0');
        if(idx < 0)
        {
            return str.TrimEnd('\0').Trim();
        }
        else
        {
            return str.Substring(0, idx);
        }
	}

	
	///_________________________________________________________
	/// @param array: ArrayList
	/// @param str: string
	/// @param maxlength: int
	///////////////////////////////////////////////////////////////////////////////
	public static void WriteASCIIArray(ArrayList array, string str, int maxlength)
    {
        // Text longer than maxlength bytes is logged and cut to maxlength bytes, so the field
        // keeps its fixed width.
        Byte[] bytes = System.Text.Encoding.ASCII.GetBytes(str);

		if( bytes.Length > maxlength )
		{
			UnityEngine.Debug.Log("string is too long");
			Array.Resize(ref bytes, maxlength);
		}
		array.AddRange(bytes);

        // Shorter text is padded with zero bytes to exactly maxlength, so the field keeps a fixed
        // width.
        if(bytes.Length < maxlength)
        {
            array.AddRange(new Byte[maxlength - bytes.Length]);
		}
    }

	///_________________________________________________________
	/// @param array: ArrayList
	/// @param str: string
	/// @param maxlength: int
	///////////////////////////////////////////////////////////////////////////////
	public static void WriteUTF16Array(ArrayList array, string str, int maxlength)
	{
		Byte[] bytes = System.Text.Encoding.Unicode.GetBytes(str);
		
		if( bytes.Length > maxlength )
		{
			UnityEngine.Debug.Log("string is too long");
			return;
		}

		array.AddRange(bytes);
		if(bytes.Length < maxlength)
		{
			// Padding here is double the byte shortfall, so the written field is longer than
			// maxlength whenever the text is shorter.
			array.AddRange(new Byte[(maxlength - bytes.Length)*2]);
		}

	}
	
	///_________________________________________________________
	/// @brief        길이가 초과하면 경고를 남기고 false 리턴
	/// @param array: ArrayList
	/// @param str: string
	/// @param maxlength: int
	/// @return bool   : 
	///////////////////////////////////////////////////////////////////////////////
	public static bool WriteUTF16ArrayEx(ArrayList array, string str, int maxlength)
	{
		Byte[] bytes = System.Text.Encoding.Unicode.GetBytes(str);
		
		// Like WriteUTF16Array but pads by the plain byte shortfall, and tells the caller whether
		// the string fit.
		if( bytes.Length > maxlength )
		{
			UnityEngine.Debug.LogWarning("string is too long");
			return false;
		}

		array.AddRange(bytes);
		if(bytes.Length < maxlength)
		{
			array.AddRange(new Byte[maxlength - bytes.Length]);
		}

		return true;
	}

	}
