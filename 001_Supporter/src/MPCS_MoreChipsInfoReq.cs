using System.Collections;


/// <summary>
/// Requests the details needed for a rebuy or add-on. bMode takes an eType value.
/// </summary>
public class MPCS_MoreChipsInfoReq : HS_PK_HEADER
{	//	토너리 화면에서 Rebuy/Addon 버튼을 눌러오면 해당 버튼에 필요한 정보를 요청함.

	public enum eType
	{
		eMCI_REBUY	= 0
		, eMCI_ADDON	= 1
	};

	public byte		bMode;

	public MPCS_MoreChipsInfoReq()
	{
		HWord = FPPacket_T.HPD_PLAY_T;
		LWord = FPPacket_T.MPCS_MORECHIPS_INFO_REQ_TAG;
	}

	public override int	ReadContent (byte[] buff, int index)
	{
		return index;
	}

	public override void	WriteContent (ArrayList buffer)
	{
		buffer.Add(bMode);											
	}
}
