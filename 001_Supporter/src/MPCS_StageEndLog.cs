using System;
using System.Collections;


/// <summary>
/// Log sent when a stage ends. bEndType carries one of the eErrorCode values as a byte.
/// </summary>
public class MPCS_StageEndLog : HS_PK_HEADER
{
	private enum eErrorCode
	{
		ET_NORMAL_END	= 0
		, ER_REBUY_OK							// 리바이
		, ER_REBUY_CANCLE
		, ER_REBUY_TIMEOVER				
		, ER_T_STATUS							// 토너 Status가 STATUS_EXIT면 라운지로 바로 아웃 함.		
		, ER_STAGE_CLEAR
	};

	public uint		dwStageNo;					// 스테이지 넘버 - 보고 있는 스테이지 정보	
	public byte		bEndType;

	public override int	ReadContent (byte[] buff, int index)
	{
		return index;
	}

	/// <summary>
	/// Writes 5 bytes: UInt32 stage number, then the end type.
	/// </summary>
	public override void	WriteContent (ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(dwStageNo));
		buffer.Add(bEndType);
	}
}
