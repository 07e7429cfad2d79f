/*
 * Holds a count byte and two card bytes. ReadContents consumes three bytes from index and returns
 * the index after them, and WriteContents appends the same three.
 */
using System.Collections;

public class DRATATIA_HO_PCARD
{
	public byte bCount;
	public byte[] bCard = new byte[2];

	public int ReadContents(byte[] buff, int index)
	{
		bCount = buff[index]; index = index + sizeof(byte);

		for(int i=0; i<2; i++)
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
