/*
 * Produces a pseudo-random 32-bit stream from a 250-word table updated by the XOR of two entries
 * 103 apart, seeded by a 32-bit shift register. InitRandom must run first. Afterwards MountGabige
 * writes values into a buffer and CheckGabige compares a buffer against the same values. Two
 * instances seeded alike stay in step only if they draw the same number of values.
 */
using System;
using System.Text;

//////////////////////////////////////////////////////////////////////////
// 250개 table_size

public class HSRandom 
{
    // Constants
    protected const int TABLE_SIZE = 250;
    // 32비트   
    protected uint m_dwState;
    /// <summary>
    /// m_nIdx1 and m_nIdx2 advance together and wrap at 250, so m_nIdx2 stays 103 entries ahead.
    /// </summary>
    protected int m_nIdx1;
    protected int m_nIdx2;

    // 250개, 32비트
    protected uint[] m_dwTable = new uint[250];

    //////////////////////////////////////////////////////////////////////////
    // procedure
    // seed값으로 init
    public void InitRandom(uint seed)
    {
        uint dwMask = 0xffffffff; // (2 ^ 32) - 1
        uint dwBit = 0x80000000;

        m_dwState = seed;
        m_nIdx1 = 0;
        m_nIdx2 = 103; // 103

        int i;
        // 테이블에 초기값 넣어줌 
        for (i = TABLE_SIZE - 1; i >= 0; --i)
        {
            // The table is filled from index 249 down to 0, each entry taking the next register
            // output.
            m_dwTable[i] = GenerateSimple();
        }

        // table 7개씩 건너뛰며 mask를 씌운후 대입
        // [i] & dwMask | dwBit;
        int index = 3; // 3;
        // The 32 passes touch entries 3, 10, ..., 220. Pass k clears every bit above bit 31-k and
        // sets that bit, so these 32 words are linearly independent under XOR.
        while (dwBit != 0)
        {
            m_dwTable[index] = (m_dwTable[index] & dwMask) | dwBit;
            dwMask >>= 1;
            dwBit >>= 1;
            index = index + 7;
        }
    }

    //////////////////////////////////////////////////////////////////////////
    // procedure
    // 수학적 난수를 생성한다
    public UInt32 GenerateSimple()
    {
        UInt32 i, x1;
        UInt32 dwState = m_dwState;

        for (i = 0; i < 32; ++i)
        {
            // The feedback bit is the XOR of bits 0, 1, 2, 3, 5 and 7; the state rotates right by
            // one and bit 0 is replaced with it, 32 times per output.
            x1 = (uint)((dwState ^ (dwState >> 1) ^ (dwState >> 2) ^ (dwState >> 3) ^ (dwState >> 5) ^ (dwState >> 7)) & 0x1);
            dwState = (uint)(((dwState >> 1) | (dwState << 31)) & 0xFFFFFFFE) | x1;
        }

        m_dwState = dwState;
        return m_dwState;
    }

    //////////////////////////////////////////////////////////////////////////
    // procedure
    public uint Generate32()
    {
        uint dwNextValue;

        ref uint dw = ref m_dwTable[m_nIdx1];

        // The new value is stored back through the ref, so the table itself evolves.
        dwNextValue = dw = (uint)(dw ^ m_dwTable[m_nIdx2]);

        if (++m_nIdx1 == TABLE_SIZE)
        {
            m_nIdx1 = 0;
        }

        if (++m_nIdx2 == TABLE_SIZE)
        {
            m_nIdx2 = 0;
        }

        return dwNextValue;
    }

    /// <summary>
    /// Mounts the gabige.
    /// </summary>
    /// <param name="lenpad">Len of gabige.</param>
    /// <param name="pMemory">memory buffer pointer.</param>
    /// <param name="start_idx">Start index.</param>
    public void MountGabige(uint lenpad, ref byte[] pMemory, int start_idx)
    {
        uint align = sizeof(uint);
        uint remain = (uint)(lenpad & (align - 1));
        uint dNextValue;
        int idx = start_idx;
        uint loop;

        // Whole words come first; for example, lenpad 6 writes one value as 4 bytes, then the low
        // 2 bytes of a second value, drawing two values in all.
        loop = (uint)(lenpad / align);
        while (loop > 0)
        {
            Buffer.BlockCopy(BitConverter.GetBytes(Generate32()), 0, pMemory, idx, sizeof(uint));
            --loop;
            idx = idx + (int)align;
        }

        if (0 < remain)
        {
            dNextValue = Generate32();
            loop = 0;
            while (loop < remain)
            {
                pMemory[idx] = (byte)((dNextValue & (0xFF << (byte)(loop * sizeof(byte) * 8))) >> (byte)(loop * 8));

                ++loop;
                ++idx;
            }
        }
    }

    //////////////////////////////////////////////////////////////////////////
    public bool CheckGabige(uint lenpad, byte[] pMemory, int start_idx)
    {
        uint align = sizeof(uint);
        uint remain = (uint)(lenpad & (align - 1));
        uint dNextValue;
        int idx = start_idx;
        uint loop;

        loop = (uint)(lenpad / align);
        while (loop > 0)
        {
            // On the first mismatch it returns at once, having drawn only the values used so far.
            if (BitConverter.ToUInt32(pMemory, idx) != Generate32())
            {
                return false;
            }

            --loop;
            idx = idx + (int)align;
        }

        if (0 < remain)
        {
            dNextValue = Generate32();
            loop = 0;
            while (loop < remain)
            {
                if (pMemory[idx] != (byte)((dNextValue & (0xFF << (byte)(loop * sizeof(byte) * 8))) >> (byte)(loop * sizeof(byte) * 8)))
                {
                    return false;
                }
                ++loop;
                ++idx;
            }
        }

        return true;
    }
}
