using System;

public class MS_TransSeatData
{
	public int nUserNo = 0;				/*4:user index no*/
	public int nAccountSeqNo = 0;		/*4: Inout이 purchase_log에 기록될때 상호참조할 seq_no GS <-> HS*/
	public long n64PlayMoney = 0;		/*게임머니*/
	public uint dwSeatState = 0;		/*4:좌석상태플래그 - SeatState 참조*/
	public long n64BuyInChips = 0;		/*Inout시에만 유효*/
	public byte bCheckedBlind = 0;		/*checked 된 blind에 따라서 다르다 - 0x01 - SBLIND, 0x02 - BBLIND, 0x04-POST BBLIND*/
	public byte bSBlindMissCount = 0;	/*SBlind 미스 횟수*/
	public byte bBBlindMissCount = 0;	/*BBlind 미스 횟수*/
	public byte isJoinPrevHand = 0;		/*1 : Hand가 끝난 이 후에 참여한 사용자일때*/
	public byte bUseAutoRebuy =0;		/*자동 리바이 사용여부 0:사용하지 않음, 1:사용함*/
	public byte bRebuyPercent =0;		/*자동 리바이 정산비율 ( 0~100 )*/

	/// <summary>
	/// Fields are read in declaration order and host byte order. Callers continue from the returned
	/// index, so this order must match the sender exactly.
	/// </summary>
	public int ReadContents(byte[] buff, int index)
	{
		nUserNo = BitConverter.ToInt32(buff, index); 		index = index + sizeof(Int32);
		nAccountSeqNo = BitConverter.ToInt32(buff, index);  index = index + sizeof(Int32);
		n64PlayMoney = BitConverter.ToInt64(buff, index); 	index = index + sizeof(Int64);
		dwSeatState = BitConverter.ToUInt32(buff, index); 	index = index + sizeof(UInt32);
		n64BuyInChips = BitConverter.ToInt64(buff, index); 	index = index + sizeof(Int64);
		// The six trailing fields are single bytes read back to back.
		bCheckedBlind = buff[index]; 						index = index + sizeof(byte);
		bSBlindMissCount = buff[index]; 					index = index + sizeof(byte);
		bBBlindMissCount = buff[index]; 					index = index + sizeof(byte);
		isJoinPrevHand = buff[index]; 						index = index + sizeof(byte);
		bUseAutoRebuy = buff[index]; 						index = index + sizeof(byte);
		bRebuyPercent = buff[index]; 						index = index + sizeof(byte);		
				
		return index;
	}
}
