/*
 * Keeps four independent 32-bit generator states, each advanced by its own adder and multiplier,
 * and uses them as XOR keystreams. A state is always read or applied first and advanced
 * afterwards. Two FSM objects given the same InitHSFsm and SetState inputs and the same sequence
 * of calls therefore produce the same values. Because the buffer method only XORs, the same call
 * both scrambles and unscrambles.
 */
using System;
using System.Text;

public class FSM
{
    /// <summary>
    /// Indices 0 to 3 into the state, adder and multiplier arrays.
    /// </summary>
    public int HSFsm_0 = 0;
    public int HSFsm_1 = 1;
    public int HSFsm_2 = 2;
    public int HSFsm_3 = 3;
 
    // 32개짜리 4개 씩이나.
    protected uint[] m_dwState = new uint[4];

    // adder
    protected uint[] m_dwAdder = new uint[4];

    // multiplier
    protected uint[] m_dwMultiplier = new uint[4];

    // procedure
    // 초기화 
    public void InitHSFsm(uint[] new_adder, uint[] new_multiplier)
    {
        for (int i = 0; i < 4; i++)
        {
            m_dwState[i] = new_adder[i] ^ new_multiplier[i];
            m_dwAdder[i] = new_adder[i];
            m_dwMultiplier[i] = new_multiplier[i];
        }
    }

    // procedure
    // 상태 세팅 
    public void SetState(uint state1, uint state2, uint state3)
    {
        m_dwState[0] = state1;
        m_dwState[1] = state2;
        m_dwState[2] = state3;
        // The fourth state is derived; for example 1100b, 1010b and 0001b give (1000b | 0001b) =
        // 1001b.
        m_dwState[3] = (uint)((state1 & state2) | state3);
    }

    // procedure
    // 상태 업데이트 
    public void UpdateState(int nIndex)
    {
        // Arithmetic wraps modulo 2^32, and the final XOR folds the high 16 bits into the low
        // half.
        m_dwState[nIndex] = ~m_dwState[nIndex] + m_dwAdder[nIndex];
        m_dwState[nIndex] = m_dwState[nIndex] * m_dwMultiplier[nIndex];
        m_dwState[nIndex] = m_dwState[nIndex] ^ (m_dwState[nIndex] >> 16);
    }

    public uint UpdateUintState(int nIndex, uint dwData)
    {
        dwData = dwData ^ m_dwState[nIndex];
        UpdateState(nIndex);
        return dwData;
    }

    // procedure
    // xor_check
    public void UpdateState(int nIndex, uint nSize, byte[] pMemory, int start_idx)
    {
        // Each whole 4-byte word is XORed with a fresh state, and the 1 to 3 trailing bytes share
        // one more state. For example nSize 7 gives one word, three bytes and two advances, while
        // nSize 0 changes nothing.
        uint nchunk = (uint)(nSize / sizeof(uint));
        uint nremain = (uint)(nSize & 0x3u);
        int idx = start_idx;

        if (0 < nchunk)
        {
            for (uint i = 0; i < nchunk; i++)
            {
                uint dwValue = BitConverter.ToUInt32(pMemory, idx);
                dwValue = UpdateUintState(nIndex, dwValue);
                Buffer.BlockCopy(BitConverter.GetBytes(dwValue), 0, pMemory, idx, 4);
                idx += 4;
            }
        }

        if (0 < nremain)
        {
            uint dwMask;
            uint dwRemainState;

            for (uint i = 0; i < nremain; i++)
            {
                dwMask = (uint)(0xFF << (byte)(i * sizeof(byte) * 8));
                dwRemainState = m_dwState[nIndex] & dwMask;
                pMemory[idx] = (byte)(pMemory[idx] ^ (dwRemainState >> (byte)(i * 8)));
                ++idx;
            }
            UpdateState(nIndex);
        }
    }
            
    // procedure
    public uint GetUpdateState(int nIndex)
    {
        uint dwState = m_dwState[nIndex];
        UpdateState(nIndex);
        return dwState;
    }

    public uint GetState(int nIndex)
    {
        return m_dwState[nIndex];
    }
}
