using System;
using System.Collections;
using SimpleJSON;
using Xunit;

public class PacketLayerTests
{
    [Fact]
    public void ScrambledChunkComesOutOfPairedReceiveBuffer()
    {
        HSSendBuffer send = new HSSendBuffer();
        HSRecvBuffer recv = new HSRecvBuffer();
        send.InitBuf();
        recv.InitBuf();
        send.SetState(0x11223344, 0x55667788, 0x99AABBCC, 0x0BADF00D);
        recv.SetState(0x11223344, 0x55667788, 0x99AABBCC, 0x0BADF00D);

        for (int n = 0; n < 3; n++)
        {
            byte[] body = new byte[40 + n];
            for (int k = 0; k < body.Length; k++)
                body[k] = (byte)(k * 7 + n);
            Assert.True(send.ScramblePacket(body, (uint)body.Length));
            byte[] wire = (byte[])send.lpPacket.ToArray(typeof(byte));

            recv.AddRecvData(wire);
            Assert.Equal(wire.Length, recv.EndReadWaiting());
            Assert.Equal(body, (byte[])recv.recvPacketData.ToArray(typeof(byte)));
        }
    }

    [Fact]
    public void ReceiveBufferWithOtherStateRejectsChunk()
    {
        HSSendBuffer send = new HSSendBuffer();
        HSRecvBuffer recv = new HSRecvBuffer();
        send.InitBuf();
        recv.InitBuf();
        send.SetState(1, 2, 3, 4);
        recv.SetState(1, 2, 9, 4);
        byte[] body = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
        send.ScramblePacket(body, (uint)body.Length);
        recv.AddRecvData((byte[])send.lpPacket.ToArray(typeof(byte)));
        Assert.Equal(0, recv.EndReadWaiting());
    }

    [Fact]
    public void JsonParsesNestedTreeAndPrintsItBack()
    {
        string text = "{\"name\":\"A \\\"quoted\\\" \\\\ name\\n\", \"chips\": 1500, \"ratio\": 0.25, \"vip\": true,"
            + " \"list\": [1, 2, {\"deep\": [\"x\", \"y\"]}], \"empty\": \"\"}";
        JSONNode node = JSONNode.Parse(text);

        Assert.Equal("A \"quoted\" \\ name\n", node["name"].Value);
        Assert.Equal(1500, node["chips"].AsInt);
        Assert.Equal(0.25, node["ratio"].AsDouble);
        Assert.True(node["vip"].AsBool);
        Assert.Equal(3, node["list"].Count);
        Assert.Equal("y", node["list"][2]["deep"][1].Value);
        Assert.Equal("", node["empty"].Value);
        Assert.True(node["missing"] == null);
        Assert.Equal(0, node["missing"].AsInt);

        JSONNode again = JSONNode.Parse(node.ToString());
        Assert.Equal(node.ToString(), again.ToString());
        Assert.Equal(node.ToString(""), JSONNode.Parse(node.ToString("")).ToString(""));
        Assert.Equal("A \"quoted\" \\ name\n", again["name"].Value);
        Assert.Equal(2, again["list"][1].AsInt);
    }
}
