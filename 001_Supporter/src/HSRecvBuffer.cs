/*
 * Buffers incoming bytes and extracts one framed packet at a time, mirroring HSSendBuffer.
 * EndReadWaiting validates the length and check words with FSM states 0 and 1. AnalysisPacket then
 * picks the gabige length from state 2, unscrambles the header tail and payload with state 3,
 * verifies the gabige against HSRandom and the digest with HSMd5, and copies the payload to
 * recvPacketData. Both sides must make the same calls in the same order, or their states drift
 * apart.
 */
using System;
using System.Collections;
using System.Collections.Generic;

// 0, 1, 3은 서버와 클라이언트의 테이블이 같아야 한다.
/// <summary>
/// Describes the received packet.
///                            totalSize | check | digest | gabige | m_dData
///                            4         | 4     | 4      | 1~11   | recvPacketSize
/// </summary>
public class HSRecvBuffer
{
    //////////////////////////////////////////////////////////////////////////
    protected const int HSD_POS_DIGEST = 8; // &_buffer[8] = dwDigest_
    /// <summary>
    /// The minimum header is three 4-byte words: total length, check word and digest.
    /// </summary>
    protected const uint HSD_MIN_LEN_HEADER = 12;  //_SERVER_PACKET_HEADER_CGW_SIZE;

    // recv packet size
    public uint recvPacketSize;

    // fsm
    private FSM fsm = new FSM();

    // HSrandom
    private HSRandom random = new HSRandom();

    // recv buffer
    // list로 대체
    private ArrayList recvBytes = new ArrayList();

    // 복호화가 끝난 데이터 리스트
    public ArrayList recvPacketData = new ArrayList();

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
        // States 1 to 3 go to the FSM, which derives its fourth state; the fourth value reseeds
        // the gabige generator.
        fsm.SetState(dwState1, dwState2, dwState3);
        random.InitRandom(dwState4);
    }

    /// <summary>
    /// Adds the received data.
    /// </summary>
    /// <param name="lpRecvBuffer">Lp receive buffer.</param>
    public void AddRecvData(byte[] lpRecvBuffer)
    { 
        // Each byte is boxed into the ArrayList, and EndReadWaiting converts the list back to
        // byte[].
        recvBytes.AddRange(lpRecvBuffer);
    }

    //////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Clears the received data.
    /// </summary>
    public void ClearRecvData()
    {
        recvBytes.Clear();
    }

    //////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Reads one complete packet from the received data.
    /// </summary>
    /// <returns>Total size of the packet read, 0 if none</returns>
    public int EndReadWaiting()
    {
        recvPacketSize = 0;

        // HSD_MIN_LEN_HEADER = 12;
        if (HSD_MIN_LEN_HEADER <= recvBytes.Count)
        {
            // enough min_len_haeder
            byte[] recvBytes_array = (byte[])(Array)recvBytes.ToArray(typeof(byte));

            uint dwLenTotal = BitConverter.ToUInt32(recvBytes_array, 0);
            // The sender wrote word1 = word0 XOR state 1, so XORing the two words must give the
            // not-yet-advanced state 1.
            if (((BitConverter.ToUInt32(recvBytes_array, sizeof(uint)) ^ (dwLenTotal))) != fsm.GetState(fsm.HSFsm_1))
            {
                return 0;
            }

            // Undoes the sender's (~chunk ^ state0) & 0x7fffffff: XOR cancels state 0 and NOT
            // restores the low 31 bits, so a 116-byte chunk yields 116.
            dwLenTotal = (uint)(~(dwLenTotal ^ (fsm.GetState(fsm.HSFsm_0))) & 0x7fffffff);

            // Nothing is advanced until the whole packet has arrived, so a later call re-reads the
            // same header with the same states.
            if (recvBytes.Count < (long)(dwLenTotal))
            {
                return 0;
            }

            fsm.UpdateState(fsm.HSFsm_0);
            fsm.UpdateState(fsm.HSFsm_1);

            if (AnalysisPacket(recvBytes_array, (uint)dwLenTotal) == false)
            {
                return 0;
            }

            // 복호화가 끝났으니 buffer에서 사용한 자원을 제거한다.
            recvBytes.RemoveRange(0, (int)dwLenTotal);

            return (int)dwLenTotal;
        }
        return 0;
    }

    /// <summary>
    /// Analises the packet.
    /// </summary>
    /// <returns><c>true</c>, if packet was analised, <c>false</c> otherwise.</returns>
    /// <param name="data">Data.</param>
    /// <param name="len_message">Length message.</param>
    public bool AnalysisPacket(byte[] data, uint len_message)
    {
        // [COND][UPDATE]
        uint gabigeLen = 1 + fsm.GetUpdateState(fsm.HSFsm_2) % 11; // (HSD_MAX_LEN_GABIGE = 11)

        uint headerLen = (uint)(gabigeLen + HSD_MIN_LEN_HEADER);

        // gabigeLen is 1 to 11, and state 2 has already advanced whatever the outcome.
        if (data == null || len_message < headerLen || data.Length < len_message)
        {
            return false;
        }

        // The payload length; for example, 116 bytes with a gabige of 4 gives a header of 16 and a
        // payload of 100.
        recvPacketSize = (uint)(len_message - headerLen);

        // These are the same two calls in the same order as the sender, so the XOR keystream lines
        // up: digest plus gabige first, then the payload.
        fsm.UpdateState(fsm.HSFsm_3, headerLen - HSD_POS_DIGEST, data, HSD_POS_DIGEST);

        fsm.UpdateState(fsm.HSFsm_3, recvPacketSize, data, (int)headerLen);

        // 32bit 씩 끊어서 check
        if (random.CheckGabige(gabigeLen, data, 12) == false)
        {
            return false;
        }

        // [DIGEST-MD5][CHECK] checksum 4bytes

        if (CheckMemoryDigest(data, len_message) == false)
        {
            return false;
        }

        // 실제 데이터 부분만 떼어낸다.
        recvPacketData.Clear();
        // data may hold bytes past this packet, and the two removals keep only the payload.
        recvPacketData.AddRange(data);
        recvPacketData.RemoveRange(0, (int)headerLen);
        recvPacketData.RemoveRange((int)recvPacketSize, recvPacketData.Count - (int)recvPacketSize);

        return true;
    }

    /// <summary>
    /// Checks the memory digest md5.
    /// hash
    /// </summary>
    /// <returns><c>true</c>, if memory digest was checked, <c>false</c> otherwise.</returns>
    /// <param name="pBuffer">P buffer.</param>
    /// <param name="data_len">Data length.</param>
    public bool CheckMemoryDigest(byte[] pBuffer, uint data_len)
    {
        uint dwDigest;

        // The sender hashed with the digest field at zero, so the digest is read out and zeroed
        // before len_message bytes are rehashed from offset 0.
        dwDigest = BitConverter.ToUInt32(pBuffer, 8);
        Buffer.BlockCopy(BitConverter.GetBytes((int)0), 0, pBuffer, 8, sizeof(uint)); // digest

        HSMd5 HSMd5 = new HSMd5();

        HSMd5.MD5Init();
        HSMd5.MD5Update(ref pBuffer, data_len, 0);
        if (dwDigest != HSMd5.MD5Final())
        {
            return false;
        }

        return true;
    }
}
