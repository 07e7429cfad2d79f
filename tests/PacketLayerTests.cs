/*
 * Pairs a send buffer and a receive buffer set up with the same four state words. A chunk
 * scrambled by one must come out of the other unchanged. When one word differs, the receiver takes
 * nothing.
 */
using System;
using System.Collections;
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

        // The same pair handles three chunks of 40, 41 and 42 bytes, so any state carried from one
        // chunk to the next must stay in step on both sides.
        for (int n = 0; n < 3; n++)
        {
            byte[] body = new byte[40 + n];
            for (int k = 0; k < body.Length; k++)
                body[k] = (byte)(k * 7 + n);
            Assert.True(send.ScramblePacket(body, (uint)body.Length));
            byte[] wire = (byte[])send.lpPacket.ToArray(typeof(byte));

            recv.AddRecvData(wire);
            // EndReadWaiting returns how many bytes it used, which here is the whole chunk.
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
        // Only the third state word differs (3 against 9), and that alone makes the receiver use 0
        // bytes.
        Assert.Equal(0, recv.EndReadWaiting());
    }
}
