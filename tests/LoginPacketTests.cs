/*
 * Writes a login request into a byte list and reads the header back from the same bytes. The body
 * has a fixed width of 85 bytes: 51 for the ID, 16 for the password, 8 for the MAC, three single
 * bytes, a 2-byte version, one flag byte and 4 IP bytes.
 */
using System;
using System.Collections;
using Xunit;

public class LoginPacketTests
{
    [Fact]
    public void LoginRequestWritesHeaderAndFixedWidthBody()
    {
        LMCS_LoginReq4 req = new LMCS_LoginReq4();
        req.szID = "player01";
        req.szPW = "secret";
        req.lMacAddress = 0x0102030405060708;
        req.bSiteKey = 7;
        req.bPlatform = 2;
        req.bLanguage = 1;
        req.wMCVersion = 32;
        req.bForceLoginYN = 1;
        req.bIP = new byte[] { 127, 0, 0, 1 };

        ArrayList buffer = new ArrayList();
        req.WritePacket(buffer);
        byte[] bytes = (byte[])buffer.ToArray(typeof(byte));

        LMCS_LoginReq4 back = new LMCS_LoginReq4();
        // HWord and LWord are zeroed first, so the values asserted below can only come from the
        // bytes.
        back.HWord = 0;
        back.LWord = 0;
        // ReadPacket returns the offset just past the header, so here only the header is parsed.
        int end = back.ReadPacket(bytes);
        Assert.Equal(HS_PK_HEADER.header_length, end);
        Assert.Equal(HS_PK_HEADER.header_length + 85, bytes.Length);
        // The header length counts the header plus the 85-byte body.
        Assert.Equal((ushort)bytes.Length, back.Length);
        Assert.Equal((ushort)20481, back.HWord);
        Assert.Equal((ushort)3, back.LWord);

        int i = HS_PK_HEADER.header_length;
        Assert.Equal("player01", HS_PK_HEADER.ReadASCIIArray(bytes, i, 51)); i += 51;
        Assert.Equal("secret", HS_PK_HEADER.ReadASCIIArray(bytes, i, 16)); i += 16;
        // BitConverter reads in host byte order, so the MAC must have been written in that same
        // order.
        Assert.Equal(0x0102030405060708, BitConverter.ToInt64(bytes, i)); i += 8;
        Assert.Equal(new byte[] { 7, 2, 1 }, new[] { bytes[i], bytes[i + 1], bytes[i + 2] }); i += 3;
        Assert.Equal((ushort)32, BitConverter.ToUInt16(bytes, i)); i += 2;
        Assert.Equal(1, bytes[i]); i += 1;
        Assert.Equal(new byte[] { 127, 0, 0, 1 }, bytes[i..(i + 4)]);
    }
}
