/*
 * Holds a count byte and five card bytes. ReadContents reads them starting at index and returns
 * index + 6, and WriteContents appends the same six bytes in the same order.
 */
using System.Collections;

public class DRATATIA_HO_BCARD
{
	public byte bCount;
	public byte[] bCard = new byte[5];
	
	public int ReadContents(byte[] buff, int index)
	{
		bCount = buff[index]; index = index + sizeof(byte);

		for(int i=0; i<5; i++)
		{
			bCard[i] = buff[index]; index = index + sizeof(byte);
		}

		return index;
	}

	public void WriteContents(ArrayList buffer)
	{
		buffer.Add(bCount);
		buffer.AddRange(bCard);
	}
}
