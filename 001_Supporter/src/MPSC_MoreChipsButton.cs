using System.Collections;

/// <summary>
/// Tells the client which extra-chip buttons to show.
/// </summary>
public class MPSC_MoreChipsButton : HS_PK_HEADER
{
	//	서버에서 버튼생성요청이 오지 않으면 플래시는 호출되지 않습니다. 
	//	따라서 init에서 이 메시지가 처음호출되기 전에는 리바이와 에드온버튼이 보이지 않게 처리합니다.  
	public byte	bButton;		// 0 : 미노출, 1: 리바이, 2: 에드온, 3 : 리바이 , 에드온	

	/// <summary>
	/// A single byte. Per the field's own comment, 3 means both rebuy and add-on.
	/// </summary>
	public override int	ReadContent (byte[] buff, int index)
	{
		bButton					= (byte)buff[index];			index++;
		return index;
	}

	public override void	WriteContent (ArrayList buffer)
	{
		
	}
}
