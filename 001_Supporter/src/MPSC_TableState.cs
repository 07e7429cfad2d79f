/*
 * Reads a single 32-bit table state value from the body. WriteContent adds nothing, so writing
 * gives a header only.
 */
using System;
using System.Collections;

public class MPSC_TableState : HS_PK_HEADER
    {
    public uint dwTableState;

	public override int ReadContent(byte[] buff, int index)
	{
        dwTableState = System.BitConverter.ToUInt32(buff, index);   index += sizeof(UInt32);

		return index;
    }

	public override void WriteContent(ArrayList buffer)
	{
	}
    }
