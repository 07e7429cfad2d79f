/*
 * Static helpers for text encoding, hashing and scene hierarchy lookup. checkSum wraps data
 * between two fixed strings, hashes the result with Md5Sum into 32 lowercase hex characters, and
 * Base64-encodes that text through BASE64. EnDecode applies a two-byte repeating XOR to a buffer
 * in place and returns it as UTF-8 text; because XOR undoes itself, the same call both encodes and
 * decodes bytes. The remaining methods wrap UTF-8 and Base64 conversion, whole-file reads, child
 * lookup by Transform path, and layer assignment across a hierarchy.
 */
using UnityEngine;

using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;


using UnityEngine.UI;

public class SHttpUtils
{
    public static string checkSumStr1 = "CHECKSUM_PREFIX_PLACEHOLDER";
    public static string checkSumStr2 = "CHECKSUM_SUFFIX_PLACEHOLDER";

    [DllImport("libmd5")] private static extern int getMD5(System.Text.StringBuilder rntStr, string p_strData);

    // -------------------------------------------
    public static string EnDecode( byte[] buf ) {
        ushort dk = 0x2390;
        // The key is split low byte first; ndx alternates 0,1,0,... so bytes at even indexes use
        // the low byte and bytes at odd indexes use the high byte.
        byte[] dkBytes = new byte[]{ (byte)( dk & 0xFF ), (byte)( (dk >> 8 ) & 0xFF ) };
        int ndx = 0;
        for (int x = 0; x < buf.Length; x++) {
            byte c = buf[x];
            // The caller's array is overwritten, so after return it holds the transformed bytes,
            // not the input.
            buf[x] = (Byte)(c ^ dkBytes[ndx]);
            ++ndx;
            ndx %= 2;
        }
        return ByteArrayToString( buf );
    }
    // -------------------------------------------
    public static string ByteArrayToString(byte[] b)
    {
        byte[] buffer = b;
        return Encoding.UTF8.GetString(buffer);
    }
    public static byte[] StrToByteArray(string str)
    {
        return Encoding.UTF8.GetBytes(str);
    }
    public static byte[] readBinary(string fileName)
    {
        //read binary data and add to byte array
        using (BinaryReader b = new BinaryReader(File.Open(fileName, FileMode.Open)))
        {
            // The stream length is cast to int, and the whole file is read into one array.
            int length = (int)b.BaseStream.Length;
            return b.ReadBytes(length);
        }
    }

    public static string Md5Sum(string strToEncrypt)
    {
        byte[] bytes = new UTF8Encoding().GetBytes(strToEncrypt);

        // encrypt bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the encrypted bytes back to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes lowercase hex padded to two digits, for example 10 gives a and
            // then 0a, so the 16 MD5 bytes always give 32 characters and the final PadLeft changes
            // nothing.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }
    public static string base64Encoding(string inputText )
    {
        return System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(inputText));
    }

    public static string base64Decoding(string encodedText)
    {
        byte[] encodedBytes = System.Convert.FromBase64String(encodedText);
        return System.Text.Encoding.UTF8.GetString(encodedBytes);
    }

    public static string checkSum(string strData)
    {
        // Both wrapping strings are public static fields, so changing either one changes every
        // checksum produced afterwards.
        string strCheckSum = checkSumStr1 + strData + checkSumStr2;

        StringBuilder strMd5Hash = new StringBuilder(2000);

        strMd5Hash.Append(Md5Sum(strCheckSum));

        return BASE64.base64_encode(strMd5Hash.ToString().ToCharArray());
    }
    public static GameObject GetChildComponent(GameObject p_goObject, string p_szChildName)
    {
        GameObject goDest = null;

        // Find takes a child name or a slash-separated path relative to this object; when nothing
        // matches, the method returns null.
        Transform trans = p_goObject.transform.Find(p_szChildName);

        if (trans)
            goDest = trans.gameObject;

        return goDest;
    }

    public static T GetChildComponent<T>(GameObject p_goObject, string p_szChildName) where T : Component
    {
        T t = null;

        Transform trans = p_goObject.transform.Find(p_szChildName);

        if (trans) t = trans.GetComponent<T>();

        return t;
    }

    public static void ChangeLayersRecursively(Transform trans, int nLayer)
    {
        trans.gameObject.layer = nLayer;
        // Passing true includes inactive children, and the returned set also contains the root
        // transform itself.
        foreach (Transform child in trans.GetComponentsInChildren<Transform>(true))
        {
            child.gameObject.layer = nLayer;
        }
    }
}
