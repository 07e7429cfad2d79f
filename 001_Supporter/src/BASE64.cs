/*
 * Converts strings to and from a Base64 text form, treating each char as one byte. Encoding packs
 * every three chars into four 6-bit indexes into an alphabet and pads a short tail with '='.
 * Decoding reverses this and stops at the first '=' or at a char outside the standard set.
 * m_bComplex picks baseComplex instead of the standard table for both directions.
 */
using UnityEngine;
using System;


/// <summary>
/// 64문자로 인코딩한다.
/// 전송을 용이하게 한다.
/// </summary>
public class BASE64
{
    /// <summary>
    /// Starts false and is never set here, so both directions use base64_chars.
    /// </summary>
    private static bool m_bComplex = false;
    /// <summary>
    /// Index n maps to the n-th character: 0 to 'A', 26 to 'a', 52 to '0', 62 to '+', 63 to '/'.
    /// </summary>
    private static string base64_chars =
                 "ABCDEFGHIJKLMNOPQRSTUVWXYZ" +
                 "abcdefghijklmnopqrstuvwxyz" +
                 "0123456789+/";
    private static string baseComplex =
              "aAbBcCdD=eEfF+gGhHiI9jJkKlLm8MnNoO7pPqQ6rRs5StTuUvV4wW3x2Xy1Y0zZ";

    private string orderId;
    private string productId;

    /// <summary>
    /// True only for A–Z, a–z, 0–9, '+' and '/'.
    /// </summary>
    public static bool is_base64(char c)
    {

        if ((c >= '0') && (c <= '9'))
        {
            return true;
        }
        if ((c >= 'a') && (c <= 'z'))
        {
            return true;
        }
        if ((c >= 'A') && (c <= 'Z'))
        {
            return true;
        }
        if ((c == '+') || (c == '/'))
        {
            return true;
        }

        return false;
    }

    public static string base64_encode(string p_data)
    {
        return base64_encode(p_data.ToCharArray());
    }

    /// <summary>
    /// Only the low 8 bits of each char reach the output. Example: "Man" is 0x4D 0x61 0x6E, giving
    /// indexes 19, 22, 5 and 46, which encode as "TWFu".
    /// </summary>
    public static string base64_encode(char[] bytes_to_encode)
    {
        string ret = "";
        int i = 0;
        int j = 0;
        int in_len = bytes_to_encode.Length;

        char[] char_array_3 = new char[3];
        char[] char_array_4 = new char[4];
        int indexBytes = 0;
        while (in_len-- > 0)
        {
            char_array_3[i++] = bytes_to_encode[indexBytes++];
            if (i == 3)
            {
                char_array_4[0] = (char)((char_array_3[0] & 0xfc) >> 2);
                char_array_4[1] = (char)(((char_array_3[0] & 0x03) << 4) + ((char_array_3[1] & 0xf0) >> 4));
                char_array_4[2] = (char)(((char_array_3[1] & 0x0f) << 2) + ((char_array_3[2] & 0xc0) >> 6));
                char_array_4[3] = (char)(char_array_3[2] & 0x3f);

                for (i = 0; (i < 4); i++)
                {
                    if (m_bComplex)
                    {
                        ret += baseComplex[char_array_4[i]];
                    }
                    else
                    {
                        ret += base64_chars[char_array_4[i]];
                    }
                }
                i = 0;
            }
        }

        // A tail of i chars is zero-filled and emits i+1 symbols, then '=' until the group has
        // four. "Ma" gives "TWE=" and "M" gives "TQ==".
        if (i > 0)
        {
            for (j = i; j < 3; j++)
            {
                char_array_3[j] = '\0';
            }

            char_array_4[0] = (char)((char_array_3[0] & 0xfc) >> 2);
            char_array_4[1] = (char)(((char_array_3[0] & 0x03) << 4) + ((char_array_3[1] & 0xf0) >> 4));
            char_array_4[2] = (char)(((char_array_3[1] & 0x0f) << 2) + ((char_array_3[2] & 0xc0) >> 6));
            char_array_4[3] = (char)(char_array_3[2] & 0x3f);

            for (j = 0; (j < i + 1); j++)
            {
                if (m_bComplex)
                {
                    ret += baseComplex[char_array_4[j]];
                }
                else
                {
                    ret += base64_chars[char_array_4[j]];
                }
            }

            while ((i++ < 3))
            {
                ret += "=";
            }
        }

        return ret;
    }

    /// <summary>
    /// Each char is kept as its raw code until four have been read; they are then mapped back to
    /// indexes and repacked into three bytes.
    /// </summary>
    public static string base64_decode(string encoded_string)
    {
        int in_len = encoded_string.Length;
        int i = 0;
        int j = 0;
        int index = 0;
        byte[] char_array_4 = new byte[4];
        byte[] char_array_3 = new byte[3];
        string ret = "";

        while ((in_len-- > 0) && (encoded_string[index] != '=') && is_base64(encoded_string[index]))
        {
            char_array_4[i++] = ((byte)encoded_string[index]);
            index++;

            if (i == 4)
            {
                for (i = 0; i < 4; i++)
                {
                    if (m_bComplex)
                    {
                        char_array_4[i] = (byte)(baseComplex.IndexOf((char)char_array_4[i]));
                    }
                    else
                    {
                        char_array_4[i] = (byte)(base64_chars.IndexOf((char)char_array_4[i]));
                    }
                }

                char_array_3[0] = (byte)((char_array_4[0] << 2) + ((char_array_4[1] & 0x30) >> 4));
                char_array_3[1] = (byte)(((char_array_4[1] & 0xf) << 4) + ((char_array_4[2] & 0x3c) >> 2));
                char_array_3[2] = (byte)(((char_array_4[2] & 0x3) << 6) + char_array_4[3]);

                for (i = 0; (i < 3); i++)
                {
                    ret += ((char)char_array_3[i]);
                }
                i = 0;
            }
        }

        // A partial group of i symbols yields i-1 bytes, so "TWE=" stops at the '=' with i=3 and
        // decodes to "Ma".
        if (i > 0)
        {
            for (j = i; j < 4; j++)
            {
                char_array_4[j] = 0;
            }

            for (j = 0; j < 4; j++)
            {
                if (m_bComplex)
                {
                    char_array_4[j] = (byte)(baseComplex.IndexOf((char)char_array_4[j]));
                }
                else
                {
                    char_array_4[j] = (byte)(base64_chars.IndexOf((char)char_array_4[j]));
                }
            }
            char_array_3[0] = (byte)((char_array_4[0] << 2) + ((char_array_4[1] & 0x30) >> 4));
            char_array_3[1] = (byte)(((char_array_4[1] & 0xf) << 4) + ((char_array_4[2] & 0x3c) >> 2));
            char_array_3[2] = (byte)(((char_array_4[2] & 0x3) << 6) + char_array_4[3]);

            for (j = 0; (j < i - 1); j++)
            {
                ret += ((char)char_array_3[j]);
            }
        }

        return ret;
    }
}
