using System;
using System.Collections;


/// <summary>
/// Result of a rebuy or add-on purchase.
/// </summary>
public class MPSC_MoreChipsResult : HS_PK_HEADER
{	// 에드온이나 리바이 요청해서 성공했다는 메시지

	public enum eErrorCode
	{
		ER_NO				=0
		, ER_REENTRY			//리엔트리 엑스스트라 생성에 성공함. 서버에서 from table 처리해줌.				
	};

	public byte		bErrorCode;
	public byte		bButton;				// 0: 미노출, 1: 리바이, 2: 에드온, 3 : 리바이 , 에드온
	public sbyte	cSeat;					// 내자리(-1), 타인자리(0~)
	public long		n64Chips;				// 구매칩 수
	public byte		bMethod;				// 0: IAP 1: 전채크레딧으로 구매함.


	/// <summary>
	/// Reads 12 bytes: three single bytes, an Int64 chip count, then the method byte.
	/// </summary>
	public override int	ReadContent (byte[] buff, int index)
	{
		bErrorCode				= (byte)buff[index];			index++;
		bButton					= (byte)buff[index];			index++;
		cSeat					= (sbyte)buff[index];			index++;
		n64Chips				= BitConverter.ToInt64 (buff, index);index += 8;
		bMethod					= (byte)buff[index];			index++;
		return index;
	}

	public override void	WriteContent (ArrayList buffer)
	{ }
}
