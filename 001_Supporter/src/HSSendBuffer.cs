/*
 * Builds an outgoing frame in lpPacket from a header, a random gabige and the payload, scrambled
 * so that HSRecvBuffer can check and undo it. ScramblePacket draws the gabige length, writes the
 * gabige, encoded length, check word and digest, then XORs the digest, gabige and payload with FSM
 * state 3. InitBuf or SetState must have set matching states on both ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
///  next packet size will be message
///  totalSize | check | digest | gabige | m_dData
///         4  |  4    |  4     | 1~11   | dwSize
/// </summary>
public class HSSendBuffer  
{
    //////////////////////////////////////////////////////////////////////////
    private uint HSD_POS_DIGEST = 8; // &_buffer[8] = dwDigest_
    private uint HSD_MIN_LEN_HEADER = 12;  //_SERVER_PACKET_HEADER_CGW_SIZE;
    /// <summary>
    /// The largest frame, header included, that ScramblePacket reports as success.
    /// </summary>
    private uint HSD_RPK_MAX_SIZE = 4400;

    // fsm
    private FSM fsm = new FSM();

    // HSrandom
    private HSRandom random = new HSRandom();

    //////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Inits the buffer.
    /// </summary>
    public void InitBuf()
    {
        uint[] adder = {
                        0x00000000,
                        0x00000000,
                        0x00000000,
                        0x00000000
                    };
        uint[] multiplier = {
                                0x00000000,
                                0x00000000,
                                0x00000000,
                                0x00000000,
                            };

        fsm.InitHSFsm(adder, multiplier);
        random.InitRandom((uint)0xB430E31A);
    }

    //////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Sets the state.
    /// </summary>
    /// <param name="dwState1">Dw state1.</param>
    /// <param name="dwState2">Dw state2.</param>
    /// <param name="dwState3">Dw state3.</param>
    /// <param name="dwState4">Dw state4.</param>
    public void SetState(uint dwState1, uint dwState2, uint dwState3, uint dwState4)
    {
        fsm.SetState(dwState1, dwState2, dwState3);
        random.InitRandom(dwState4);
    }

    /// <summary>
    /// Scrambles the packet.
    /// </summary>
    /// <returns><c>true</c>, if packet was scrambled, <c>false</c> otherwise.</returns>
    /// <param name="pMemory">P memory.</param>
    /// <param name="dwSize">Dw size.</param>
    public bool ScramblePacket(byte[] pMemory, uint dwSize)
    {
        // 임시 버퍼
        lpPacket.Clear();

        uint dwLen_totalSize;
        uint dwGabigelen = 1 + fsm.GetUpdateState(fsm.HSFsm_2) % 11; // (int HSD_MAX_LEN_GABIGE = 11)

        uint headerLen = dwGabigelen + HSD_MIN_LEN_HEADER;
        // Example: if state 2 gives 25, the gabige is 1 + 25 % 11 = 4, the header is 16, and with
        // dwSize 100 the chunk is 116.
        uint dwChunk = headerLen + dwSize;

        // Header bytes start at zero, so the digest field is zero when hashed, as the receiver
        // expects.
        for (uint i = 0; i < headerLen; i++)
        {
            lpPacket.Add((byte)0);
        }

        // The payload is appended whole, while the length, digest and scrambling use dwSize.
        lpPacket.AddRange(pMemory);

        byte[] bufferArray = (byte[])(Array)lpPacket.ToArray(typeof(byte));

        random.MountGabige(dwGabigelen, ref bufferArray, (int)HSD_MIN_LEN_HEADER); // 12

        // The length word is bitwise-inverted, XORed with state 0 and limited to 31 bits. The
        // check word is that value XORed with state 1, and each state advances once.
        dwLen_totalSize = (uint)((~dwChunk ^ (fsm.GetUpdateState(fsm.HSFsm_0))) & 0x7fffffff);
        Buffer.BlockCopy(BitConverter.GetBytes(dwLen_totalSize), 0, bufferArray, 0, 4);
        dwLen_totalSize = (uint)(fsm.UpdateUintState(fsm.HSFsm_1, dwLen_totalSize)); // 4
        Buffer.BlockCopy(BitConverter.GetBytes(dwLen_totalSize), 0, bufferArray, 4, 4); // write overlab.

        // The digest covers all dwChunk bytes after both header words are in place and before
        // scrambling.
        Buffer.BlockCopy(BitConverter.GetBytes(GetMemoryDigest(bufferArray, dwChunk, 0)), 0, bufferArray, 8, 4); // 4

        fsm.UpdateState(fsm.HSFsm_3, headerLen-HSD_POS_DIGEST, bufferArray, (int)HSD_POS_DIGEST);
        fsm.UpdateState(fsm.HSFsm_3, dwSize, bufferArray, (int)headerLen);

        // lpPacket holds the frame even when the size test below fails.
        lpPacket.Clear();
        lpPacket.AddRange(bufferArray);

        if (dwChunk > HSD_RPK_MAX_SIZE)
        {   // overflow => 4400
            return false;
        }
        return true;
    }

    /// <summary>
    /// Gets the memory digest.
    /// </summary>
    /// <returns>The memory digest.</returns>
    /// <param name="pPacket">P packet.</param>
    /// <param name="dwTotal">Dw total.</param>
    /// <param name="start_idx">Start index.</param>
    public uint GetMemoryDigest(byte[] pPacket, uint dwTotal, int start_idx)
    {
        HSMd5 HSMd5;

        HSMd5 = new HSMd5();
        HSMd5.MD5Init();

        // Hashes dwTotal bytes from start_idx; the result is the 32-bit fold from MD5Final.
        HSMd5.MD5Update(ref pPacket, dwTotal, start_idx);
        return (HSMd5.MD5Final());
    }

    /// <summary>
    /// New_dynamic_serialization lp packet.
    /// </summary>
    public ArrayList lpPacket = new ArrayList();
}
