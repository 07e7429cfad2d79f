/*
 * Encrypts and decrypts strings with AES-128 in CBC mode with PKCS7 padding, passing ciphertext
 * around as Base64 text. Both methods derive the same 16-byte array from the key string and use it
 * as both key and IV. A string made by Encrypt therefore decrypts only through Decrypt given the
 * same key string.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public class AESCryptographyHelper
{
    /// <summary>
    /// Decrypt data using AES algorithm with CBC Mode.
    /// </summary>
    /// <param name="textToDecrypt">String need to decrypt</param>
    /// <param name="key">Encryption Key</param>
    /// <returns>Decrypted string</returns>
    public static string Decrypt(string textToDecrypt, string key)
    {
        using (RijndaelManaged rijndaelCipher = new RijndaelManaged())
        {
            rijndaelCipher.Mode = CipherMode.CBC;
            rijndaelCipher.Padding = PaddingMode.PKCS7;
            // KeySize is set before Key is assigned because changing the key size discards any key
            // already set on the algorithm.
            rijndaelCipher.KeySize = 128;
            rijndaelCipher.BlockSize = 128;
            // Convert.FromBase64String throws FormatException when the input is not valid Base64.
            byte[] encryptedData = Convert.FromBase64String(textToDecrypt);

            byte[] pwdBytes = Encoding.UTF8.GetBytes(key);
            // The key string's UTF-8 bytes fill a 16-byte array: a shorter key is padded with zero
            // bytes and a longer one is cut after 16 bytes, so "abc" gives its 3 bytes followed by
            // 13 zeros.
            byte[] keyBytes = new byte[16];
            int len = pwdBytes.Length;
            if (len > keyBytes.Length)
                len = keyBytes.Length;

            Array.Copy(pwdBytes, keyBytes, len);
            rijndaelCipher.Key = keyBytes;
            rijndaelCipher.IV = keyBytes;
            ICryptoTransform transform = rijndaelCipher.CreateDecryptor();
            // TransformFinalBlock decrypts the whole buffer in one call and strips the PKCS7
            // padding before the bytes are read back as UTF-8.
            byte[] plainText = transform.TransformFinalBlock(encryptedData, 0, encryptedData.Length);
            return Encoding.UTF8.GetString(plainText);
        }
    }
    
    /// <summary>
    /// Encrypt data using AES algorithm with CBC Mode.
    /// Also need to change the below line in the server.
    /// rijndael.Mode = CipherMode.CBC;
    /// </summary>
    /// <param name="textToEncrypt">string to encrypt</param>
    /// <param name="key">encryption Key</param>
    /// <returns>encroupted string</returns>
    public static string Encrypt(string textToEncrypt, string key)
    {
        using (RijndaelManaged rijndaelCipher = new RijndaelManaged())
        {
            // The key is derived the same way as in Decrypt; a change here must be mirrored there,
            // or earlier ciphertext stops decrypting.
            byte[] pwdBytes = Encoding.UTF8.GetBytes(key);

            // 0에서 15까지의 바이트 길이 배열, 총 16의 원소를 갖는 바이트배열
            byte[] keyBytes = new byte[16];

            int len = pwdBytes.Length;

            // 만약 원소의 개수가 16보다 큰 경우는 
            if (len > keyBytes.Length)
                len = keyBytes.Length;
            
            Array.Copy(pwdBytes, keyBytes, len);
            rijndaelCipher.Mode = CipherMode.CBC;
            rijndaelCipher.Padding = PaddingMode.PKCS7;
            rijndaelCipher.KeySize = 128;
            rijndaelCipher.BlockSize = 128;
          
            rijndaelCipher.Key = keyBytes;
            rijndaelCipher.IV = keyBytes;

            ICryptoTransform transform = rijndaelCipher.CreateEncryptor();

            byte[] plainText = Encoding.UTF8.GetBytes(textToEncrypt);
            // PKCS7 rounds the UTF-8 length up to the next multiple of 16, adding a full block
            // when it is already a multiple, so 5 bytes of text become 16 bytes and then 24 Base64
            // characters.
            return Convert.ToBase64String(transform.TransformFinalBlock(plainText, 0, plainText.Length));
        }
    }
}
