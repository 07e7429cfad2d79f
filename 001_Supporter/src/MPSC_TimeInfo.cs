/*
 * Reads three single bytes in order: timer type, time and a signed seat. WriteContent adds
 * nothing, so this packet is only parsed.
 */
using System.Collections;

public class MPSC_TimeInfo : HS_PK_HEADER
    {
	public enum TimerType
		{
		eTI_HIDE				= 0,
		eTI_NORMAL				= 1,
		eTI_LOCK				= 2,
		eTI_TIMEBANK			= 3,
		}

	public byte bTimerType;
	public byte bTime;
	public sbyte cSeat;

	public override int ReadContent(byte[] buff, int index)
	{
		bTimerType = buff[index]; index++;
		bTime = buff[index]; index++;
		cSeat = (sbyte)buff[index]; index++;

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
    }
