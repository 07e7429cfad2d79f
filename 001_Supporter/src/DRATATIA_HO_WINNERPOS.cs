/// <summary>
/// Only ReadContents is defined here; it reads one win byte and five card-position bytes and
/// returns index + 6.
/// </summary>
public class DRATATIA_HO_WINNERPOS
{
	public byte bWin;
	public byte[] bCardPos = new byte[5];
	
	public int ReadContents(byte[] buff, int index)
	{
		bWin = buff[index];			index = index + sizeof(byte);
		for(int i = 0; i< 5; i++)
		{
			bCardPos[i] = buff[index];	index = index + sizeof(byte);
		}

		return index;
	}
}
