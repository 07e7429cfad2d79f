/*
 * Parses a six-entry odds packet: six 4-byte floats of win rate, six of tie rate, then six nested
 * hand records parsed one after another. It returns the offset past the last record, and
 * WriteContent appends nothing.
 */
using System;
using System.Collections;

public class MPSC_OH_WinningRateInfo : HS_PK_HEADER
{
	public float[] fWinningRate = new float[6]; //승리률
	public float[] fTieRate = new float[6]; //비김례
	public DRATATIA_OH_CARDHAND[] rWinnerPos = new DRATATIA_OH_CARDHAND[6]; //승리패

	public override int ReadContent(byte[] buff, int index)
	{
		for (int i = 0; i < 6; i++)
		{
			fWinningRate[i] = BitConverter.ToSingle(buff, index);
			index += sizeof(float);
		}

		for (int i = 0; i < 6; i++)
		{
			fTieRate[i] = BitConverter.ToSingle(buff, index);
			index += sizeof(float);
		}

		for (int i = 0; i < 6; i++)
		{
			rWinnerPos[i] = new DRATATIA_OH_CARDHAND();
			index = rWinnerPos[i].ReadContents(buff, index);
		}

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
