/*
 * Reads a server address entry: four raw IP bytes, a 2-byte port, a server number byte and a
 * 2-byte table number, 9 bytes in all, and returns the following index.
 */
using System;

public class MS_TransSVData
{
	public byte[] dwIp = new byte[4]; 	/*IP주소*/
	public ushort wPort = 0;			/*2:Port Number*/
	public byte bGSNo = 0;				/*Out: gs_no */
	public ushort wTableNo = 0;			/*2:테이블번호*/

	public int ReadContents(byte[] buff, int index)
	{
		// BlockCopy keeps the IP bytes in buffer order, whereas the port and table number go
		// through BitConverter and follow machine byte order.
		Buffer.BlockCopy(buff, index, dwIp, 0, 4);
		index = index + 4;

		wPort = BitConverter.ToUInt16(buff, index); 		index = index + sizeof(UInt16);
		bGSNo = buff[index]; 								index = index + sizeof(byte);
		wTableNo = BitConverter.ToUInt16(buff, index); 		index = index + sizeof(UInt16);

		return index;
	}
}
