/*
 * Turns observer-family packet ids into packet objects and defines two of them. One packet packs
 * the client's rebuy and default buy-in options into an outgoing byte list. The other reads a
 * two-byte show/check pair from a received buffer. CreateHeader returns a blank instance; the
 * caller then drives ReadContent or WriteContent on it.
 */
using System;
using System.Collections;

public class FPPacketOH_R
{ //Server to Client
	public const int  HPD_ROH = 8195; //R -> Observer

	//MSG
	public const int MPCS_OH_CLIENTOPTION_INFO_TAG = 259; //옵션설정정보 #Observer to Server#
	public const int MPSC_OH_WAITFORBB_TAG = 277; //BB 대기예약중지옵션 #Server to Client#

	public static HS_PK_HEADER CreateHeader(int HWord, int LWord, int Length)
	{
		// The family check must come first because low-word tags repeat across families: 277 means
		// the BB wait option here, but under FPPacketSC's family the same 277 is the 3-card choice
		// start.
		if(HWord == HPD_ROH)
		{
			switch ((int)LWord)
			{
				case MPCS_OH_CLIENTOPTION_INFO_TAG: return new MPCS_OH_ClientOptoinInfo();
				case MPSC_OH_WAITFORBB_TAG: return new MPSC_OH_WaitForBB();
			}
		}
		return null;
	}
};
/* ................................................................................
 * MSG                           Content
 * 259, MPCS_OH_CLIENTOPTION_INFO_TAG
 * 옵션설정정보
\* ................................................................................ */
public class MPCS_OH_ClientOptoinInfo : HS_PK_HEADER
{
	public byte bUseAutoRebuy;
	public byte bRebuyPercent;
	public ushort wDefaultBuyinBB;

	public MPCS_OH_ClientOptoinInfo()
	{
		HWord = FPPacketOH_R.HPD_ROH;
		LWord = FPPacketOH_R.MPCS_OH_CLIENTOPTION_INFO_TAG;
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return 0;
	}

	public override void WriteContent(ArrayList buffer)
	{
		// Emits 4 bytes: two flag bytes, then the ushort as 2 bytes in host byte order, so 100
		// becomes 0x64,0x00 on a little-endian machine.
		buffer.Add(bUseAutoRebuy);
		buffer.Add(bRebuyPercent);
		buffer.AddRange(BitConverter.GetBytes(wDefaultBuyinBB));
	}
};
/* ................................................................................
 * MSG                           Content
 * 277, MPSC_OH_WAITFORBB_TAG
 * BB대기옵션
 * 
 * Desc                     	: BB-UI를 숨길지의 여부
\* ................................................................................ */
public class MPSC_OH_WaitForBB : HS_PK_HEADER
{
	public byte bShow;
	public byte bCheck;

	public override int ReadContent(byte[] buff, int index)
	{
		// Consumes exactly 2 bytes and returns index + 2.
		bShow = buff[index]; index++;
		bCheck = buff[index]; index++;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
};
