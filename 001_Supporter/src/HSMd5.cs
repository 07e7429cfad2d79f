/*
 * Computes an MD5-style hash over byte ranges and folds it to 32 bits. MD5Init loads the chaining
 * words and clears the bit count. MD5Update may be called repeatedly and keeps a partial 64-byte
 * block in inBuf. MD5Final pads, appends the bit count and runs the last transform. MD5Transform
 * consumes whatever 64 bytes are in inBuf and adds the result into buf using the four md5_f step
 * helpers, so an instance must be re-initialised with MD5Init before it hashes new data.
 */
using System;
using System.Text;

public class HSMd5
{
    // 32비트
    protected uint[] buf = new uint[4];

    // 32비트
    protected uint[] bits = new uint[2];

    // 8비트, 64개
    protected byte[] inBuf = new byte[64];

    //////////////////////////////////////////////////////////////////////////
    public void MD5Init()
    {
        buf[0] = 0x67452301; // 1732584193u;
        buf[1] = 0xEFCDAB89; // 4023233417u;
        buf[2] = 0x98BADCFE; // 2562383102u;
        buf[3] = 0x10325476; // 271733878u;

        // bits holds the running message length in bits as a 64-bit value, low word first.
        bits[0] = 0;
        bits[1] = 0;
    }

    //////////////////////////////////////////////////////////////////////////
    // len byte만큼 
    public void MD5Update(ref byte[] buf, uint len, int start_idx)
    {
        // Inside this method buf names the input array, which hides the chaining-state field of
        // the same name.
        uint t;
        int start = start_idx;

        /* Update bitcount */
        t = bits[0];

        // & check -> value * 8 >? uint.buf 
        if ((bits[0] = t + (uint)(((uint)len) << 3)) < t)
            bits[1]++; /* Carry from low to high */
        // len << 3 drops the top three bits of len, so they are added to the high word here;
        // together with the carry above, this keeps bits exact.
        bits[1] += (uint)(len >> 29);

        // t becomes the number of bytes already waiting in inBuf, the old byte count mod 64; for
        // example, 70 bytes hashed so far leave 6 buffered.
        t = t >> 3 & 0x3F;

        /* Handle any leading odd-sized chunks */
        if (t != 0)
        {
            int p = (int)t;

            t = 64 - t;
            // Continuing the example, 10 new bytes fit in the 58 free bytes and are only buffered,
            // while 60 would fill the block, trigger a transform and leave 2.
            if (len < t)
            {
                System.Buffer.BlockCopy(buf, start, inBuf, p, (int)len);

                return;
            }
            System.Buffer.BlockCopy(buf, start, inBuf, p, (int)t);
            MD5Transform();
            start += (int)t;
            len -= t;
        }

        /* Process data in 64-byte chunks */
        while (len >= 64)
        {
            System.Buffer.BlockCopy(buf, start, inBuf, 0, 64);
            MD5Transform();
            start += 64;
            len -= 64;
        }
        // The leftover 0 to 63 bytes wait at the start of inBuf for the next call or for MD5Final.
        System.Buffer.BlockCopy(buf, start, inBuf, 0, (int)len);
    }

    //////////////////////////////////////////////////////////////////////////
    public UInt32 MD5Final()
    {
        // t counts the buffered bytes, so the 0x80 end marker lands at index t.
        uint t = (uint)(bits[0] >> 3 & 0x3F);
        uint p = t;

        /* Pad out to 56 mod 64 */
        inBuf[p] = 0x80;
        p += (uint)(1);
        // t is now the free space after the marker. Example: 10 buffered bytes put the marker at
        // 10, leave 53, zero bytes 11 to 55 and put the length at 56. With 60 buffered only 3
        // remain, so the block is zero-filled and transformed, and a fresh block of 56 zeros
        // carries the length.
        t = (uint)((63 - t) & 0xffffffff);

        /*
         * Padding loop without branch prediction hit
         */
        if (t < 8)
        {
            for (int i = 0; i < t; i++)
            {
                inBuf[p + i] = 0;
            }
            MD5Transform();

            for (int i = 0; i < 56; i++)
            {
                inBuf[i] = 0;
            }
        }
        else
        {
            for (int i = 0; i < t - 8; i++)
            {
                inBuf[p + i] = 0;
            }
        }

        // The 64-bit bit count fills bytes 56 to 63, low word first, in the platform's byte order.
        System.Buffer.BlockCopy(BitConverter.GetBytes(bits[0]), 0, inBuf, 56, sizeof(uint));
        System.Buffer.BlockCopy(BitConverter.GetBytes(bits[1]), 0, inBuf, 60, sizeof(uint));

        /* Append length in bits and transform */
        MD5Transform();

        // Returns the XOR of the four chaining words rather than a 16-byte digest, so callers get
        // a 32-bit value.
        return (uint)(buf[0] ^ buf[1] ^ buf[2] ^ buf[3]);
    }

    //////////////////////////////////////////////////////////////////////////
    public uint md5_f1(uint w, uint x, uint y, uint z, uint data, uint s)
    {
        // Adds the round-one choice function (y where x is set, z elsewhere) and data, which
        // already includes the step constant, then rotates left by s and adds x; all sums wrap
        // modulo 2^32.
        w = (uint)((w + (z ^ (x & (y ^ z))) + data) & 0xffffffff);
        w = (uint)(w << (byte)s) | (w >> (byte)(32 - s));
        return (uint)((w + x) & 0xffffffff);
    }

    //////////////////////////////////////////////////////////////////////////
    public uint md5_f2(uint w, uint x, uint y, uint z, uint data, uint s)
    {
        // The round-two selector takes x where z is set and y elsewhere; the rest matches md5_f1.
        w = (uint)((w + (y ^ (z & (x ^ y))) + data) & 0xffffffff);
        w = (uint)(w << (byte)s) | (w >> (byte)(32 - s));
        return (uint)((w + x) & 0xffffffff);
    }

    //////////////////////////////////////////////////////////////////////////
    public uint md5_f3(uint w, uint x, uint y, uint z, uint data, uint s)
    {
        // Round three uses the plain XOR of x, y and z.
        w = (uint)((w + (x ^ y ^ z) + data) & 0xffffffff);
        w = (uint)((w << (byte)s) | (w >> (byte)(32 - s)));
        return (uint)((w + x) & 0xffffffff);
    }

    //////////////////////////////////////////////////////////////////////////
    public uint md5_f4(uint w, uint x, uint y, uint z, uint data, uint s)
    {
        // Round four mixes y with x OR NOT z.
        w = (uint)((w + (y ^ (x | ~z)) + data) & 0xffffffff);
        w = (uint)(w << (byte)s) | (w >> (byte)(32 - s));
        return (uint)((w + x) & 0xffffffff);
    }

    //////////////////////////////////////////////////////////////////////////
    public void MD5Transform()
    {
        UInt32 a, b, c, d;

        // The block is read as sixteen 32-bit words in the platform's byte order.
        UInt32[] in32 = new UInt32[16];

        for (int i = 0; i < 16; ++i)
        {
            in32[i] = BitConverter.ToUInt32(inBuf, i * 4);
        }

        /* Copy context->state[] and inBuf[] to in[] */
        a = buf[0];
        b = buf[1];
        c = buf[2];
        d = buf[3];

        /* Round 1 */
        a = md5_f1(a, b, c, d, in32[0] + 0xd76aa478, 7); /*  1 */
        // Each step updates one of a, d, c and b in turn, so every word changes four times per
        // round; the in32 index and shift amount are fixed per step.
        d = md5_f1(d, a, b, c, in32[1] + 0xe8c7b756, 12); /*  2 */
        c = md5_f1(c, d, a, b, in32[2] + 0x242070db, 17); /*  3 */
        b = md5_f1(b, c, d, a, in32[3] + 0xc1bdceee, 22); /*  4 */
        a = md5_f1(a, b, c, d, in32[4] + 0xf57c0faf, 7); /*  5 */
        d = md5_f1(d, a, b, c, in32[5] + 0x4787c62a, 12); /*  6 */
        c = md5_f1(c, d, a, b, in32[6] + 0xa8304613, 17); /*  7 */
        b = md5_f1(b, c, d, a, in32[7] + 0xfd469501, 22); /*  8 */
        a = md5_f1(a, b, c, d, in32[8] + 0x698098d8, 7); /*  9 */
        d = md5_f1(d, a, b, c, in32[9] + 0x8b44f7af, 12); /* 10 */
        c = md5_f1(c, d, a, b, in32[10] + 0xffff5bb1, 17); /* 11 */
        b = md5_f1(b, c, d, a, in32[11] + 0x895cd7be, 22); /* 12 */
        a = md5_f1(a, b, c, d, in32[12] + 0x6b901122, 7); /* 13 */
        d = md5_f1(d, a, b, c, in32[13] + 0xfd987193, 12); /* 14 */
        c = md5_f1(c, d, a, b, in32[14] + 0xa679438e, 17); /* 15 */
        b = md5_f1(b, c, d, a, in32[15] + 0x49b40821, 22); /* 16 */

        /* Round 2 */
        a = md5_f2(a, b, c, d, in32[1] + 0xf61e2562, 5); /* 17 */
        d = md5_f2(d, a, b, c, in32[6] + 0xc040b340, 9); /* 18 */
        c = md5_f2(c, d, a, b, in32[11] + 0x265e5a51, 14); /* 19 */
        b = md5_f2(b, c, d, a, in32[0] + 0xe9b6c7aa, 20); /* 20 */
        a = md5_f2(a, b, c, d, in32[5] + 0xd62f105d, 5); /* 21 */
        d = md5_f2(d, a, b, c, in32[10] + 0x02441453, 9); /* 22 */
        c = md5_f2(c, d, a, b, in32[15] + 0xd8a1e681, 14); /* 23 */
        b = md5_f2(b, c, d, a, in32[4] + 0xe7d3fbc8, 20); /* 24 */
        a = md5_f2(a, b, c, d, in32[9] + 0x21e1cde6, 5); /* 25 */
        d = md5_f2(d, a, b, c, in32[14] + 0xc33707d6, 9); /* 26 */
        c = md5_f2(c, d, a, b, in32[3] + 0xf4d50d87, 14); /* 27 */
        b = md5_f2(b, c, d, a, in32[8] + 0x455a14ed, 20); /* 28 */
        a = md5_f2(a, b, c, d, in32[13] + 0xa9e3e905, 5); /* 29 */
        d = md5_f2(d, a, b, c, in32[2] + 0xfcefa3f8, 9); /* 30 */
        c = md5_f2(c, d, a, b, in32[7] + 0x676f02d9, 14); /* 31 */
        b = md5_f2(b, c, d, a, in32[12] + 0x8d2a4c8a, 20); /* 32 */

        /* Round 3 */

        a = md5_f3(a, b, c, d, in32[5] + 0xfffa3942, 4); /* 33 */
        d = md5_f3(d, a, b, c, in32[8] + 0x8771f681, 11); /* 34 */
        c = md5_f3(c, d, a, b, in32[11] + 0x6d9d6122, 16); /* 35 */
        b = md5_f3(b, c, d, a, in32[14] + 0xfde5380c, 23); /* 36 */
        a = md5_f3(a, b, c, d, in32[1] + 0xa4beea44, 4); /* 37 */
        d = md5_f3(d, a, b, c, in32[4] + 0x4bdecfa9, 11); /* 38 */
        c = md5_f3(c, d, a, b, in32[7] + 0xf6bb4b60, 16); /* 39 */
        b = md5_f3(b, c, d, a, in32[10] + 0xbebfbc70, 23); /* 40 */
        a = md5_f3(a, b, c, d, in32[13] + 0x289b7ec6, 4); /* 41 */
        d = md5_f3(d, a, b, c, in32[0] + 0xeaa127fa, 11); /* 42 */
        c = md5_f3(c, d, a, b, in32[3] + 0xd4ef3085, 16); /* 43 */
        b = md5_f3(b, c, d, a, in32[6] + 0x04881d05, 23); /* 44 */
        a = md5_f3(a, b, c, d, in32[9] + 0xd9d4d039, 4); /* 45 */
        d = md5_f3(d, a, b, c, in32[12] + 0xe6db99e5, 11); /* 46 */
        c = md5_f3(c, d, a, b, in32[15] + 0x1fa27cf8, 16); /* 47 */
        b = md5_f3(b, c, d, a, in32[2] + 0xc4ac5665, 23); /* 48 */

        /* Round 4 */
        a = md5_f4(a, b, c, d, in32[0] + 0xf4292244, 6); /* 49 */
        d = md5_f4(d, a, b, c, in32[7] + 0x432aff97, 10); /* 50 */
        c = md5_f4(c, d, a, b, in32[14] + 0xab9423a7, 15); /* 51 */
        b = md5_f4(b, c, d, a, in32[5] + 0xfc93a039, 21); /* 52 */
        a = md5_f4(a, b, c, d, in32[12] + 0x655b59c3, 6); /* 53 */
        d = md5_f4(d, a, b, c, in32[3] + 0x8f0ccc92, 10); /* 54 */
        c = md5_f4(c, d, a, b, in32[10] + 0xffeff47d, 15); /* 55 */
        b = md5_f4(b, c, d, a, in32[1] + 0x85845dd1, 21); /* 56 */
        a = md5_f4(a, b, c, d, in32[8] + 0x6fa87e4f, 6); /* 57 */
        d = md5_f4(d, a, b, c, in32[15] + 0xfe2ce6e0, 10); /* 58 */
        c = md5_f4(c, d, a, b, in32[6] + 0xa3014314, 15); /* 59 */
        b = md5_f4(b, c, d, a, in32[13] + 0x4e0811a1, 21); /* 60 */
        a = md5_f4(a, b, c, d, in32[4] + 0xf7537e82, 6); /* 61 */
        d = md5_f4(d, a, b, c, in32[11] + 0xbd3af235, 10); /* 62 */
        c = md5_f4(c, d, a, b, in32[2] + 0x2ad7d2bb, 15); /* 63 */
        b = md5_f4(b, c, d, a, in32[9] + 0xeb86d391, 21); /* 64 */

        // Adding the block result into buf chains each 64-byte block into the next.
        buf[0] += a;
        buf[1] += b;
        buf[2] += c;
        buf[3] += d;
    }
}
