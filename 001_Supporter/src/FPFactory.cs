/*
 * Turns a received byte buffer into a typed packet object. It reads the length, HWord and LWord
 * from the first six bytes and asks a fixed list of creator functions, in turn, for a matching
 * empty packet. It then lets that packet parse the whole buffer.
 */
using System;
using System.Collections.Generic;

//////////////////////////////////////////////////////////////////////////
// For making packet from received binary. 
public class FPFactory
{
	/// <summary>
	/// Built on the first call and reused after that; the order of the Add calls sets which creator
	/// is asked first.
	/// </summary>
	static List<Func<int, int, int, HS_PK_HEADER>> m_listFunc = null;
	static byte count = 0;
	static ushort size = sizeof(ushort);	
	public static HS_PK_HEADER CreatePacket( syviTia.PacketObject buf )
	{
		HS_PK_HEADER headerpacket = null;
		
		byte[] m_byte = buf.GetBytes();
		// Reads three consecutive ushorts at offsets 0, 2 and 4, in the platform byte order that
		// BitConverter uses.
		ushort length = System.BitConverter.ToUInt16(m_byte, 0);
		ushort hWord = System.BitConverter.ToUInt16(m_byte, size);
		ushort lWord = System.BitConverter.ToUInt16(m_byte, size + size);

		///* Attach Array : For Faster Packet Action. *///
		if(m_listFunc == null)
		{	
			//Create Array
			m_listFunc = new List<Func<int, int, int, HS_PK_HEADER>>();
			
			//Attach Function into Array
			#region Common Packet Functions
			m_listFunc.Add(FPPacket.CreateHeader);
			m_listFunc.Add(FPPacket_LSMC.CreatHeader);
			m_listFunc.Add(FPPacket_R.CreateHeader);
			m_listFunc.Add(FPPacketOH.CreateHeader);
			m_listFunc.Add(FPPacketOH_R.CreateHeader);
			m_listFunc.Add(FPPacketOH_T.CreateHeader);
			m_listFunc.Add(FPPacketHO.CreateHeader);
			m_listFunc.Add(FPPacketHO_R.CreateHeader);
			m_listFunc.Add(FPPacketHO_T.CreateHeader);
			m_listFunc.Add(FPPacket_T.CreateHeader);
			m_listFunc.Add(FPPacketOFC.CreateHeader);
			m_listFunc.Add(FPPacketOFC_R.CreateHeader);
			
			m_listFunc.Add(FPPacketSC.CreateHeader);
			#endregion
			
			count = (byte)m_listFunc.Count;
		}
		
		///* Find Create Packet : Call directly for Faster Packet Action *///
		for(int i = 0; i < count; i++)
		{
			// The first creator that returns non-null wins, and later creators are not asked.
			headerpacket = m_listFunc[i](hWord, lWord, length);
			if(headerpacket != null)
			{
				break;
			}
		}
		
		// No creator knows this HWord and LWord pair, so the buffer yields no packet.
		if(headerpacket == null)
		{
			return null;
		}		

		headerpacket.ReadPacket(m_byte);

		return headerpacket;
	}
	
	
}
