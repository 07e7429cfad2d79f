using System.Collections;


/// <summary>
/// Server reply that opens the rebuy or add-on screen.
/// </summary>
public class MPSC_MoreChipsInfo : HS_PK_HEADER
{

	public enum eType
	{
		eMCI_REBUY	= 0
		, eMCI_ADDON	= 1
	};

	public sbyte	cSeat;					// 내자리(-1), 타인자리(0~)
	public byte		bMode;					// 0: Rebuy 화면 보여주기, 1: Addon 화면 보여주기
	public byte		bButton;				// 0: 미노출, 1: 리바이, 2: 에드온, 3 : 리바이 , 에드온
	public byte		bWaitTime;				// 카운트 다운시간

	/// <summary>
	/// Reads 4 single-byte fields. cSeat is signed so that -1 can mean the player's own seat.
	/// </summary>
	public override int	ReadContent (byte[] buff, int index)
	{
		cSeat					= (sbyte)buff[index];			index++;
		bMode					= (byte)buff[index];			index++;
		bButton					= (byte)buff[index];			index++;
		bWaitTime				= (byte)buff[index];			index++;
		return index;
	}

	public override void	WriteContent (ArrayList buffer)
	{ }
}
