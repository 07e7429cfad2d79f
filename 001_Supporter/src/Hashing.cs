/*
 * Static helpers that hash UTF-8 text with MD5, SHA-256 or HMAC-SHA256 and turn hex text into
 * bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Linq;

public class Hashing
{
    /// <summary>
    /// Gets the MD5 of a string.
    /// </summary>
    public static string GetHashMD5OfString(string value)
    {
        using (var provider = new MD5CryptoServiceProvider())
        {
            // Returns the 16-byte digest as Base64, which is always 24 characters.
            return Convert.ToBase64String(provider.ComputeHash(Encoding.UTF8.GetBytes(value)));
        }
    }

	public static  string GetHashKeyByUniqueValue(string publicKeyAndValues)
	{ 
       using(var provider = new SHA256Managed())
	   {
			byte[] result = provider.ComputeHash(Encoding.UTF8.GetBytes(publicKeyAndValues));
			
			StringBuilder builder = new StringBuilder(result.Length*2);
			foreach (byte b in result)

				builder.Append(b.ToString("X2"));	
				Console.WriteLine(builder.ToString());
				return builder.ToString();

	   }
	}
    /// <summary>
    /// Gets the HMAC SHA256 of a string with a key.
    /// </summary>
    public static string GetHashHMACSHA256OfString(string value, string key)
    {
        using (var provider = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
        {
            // The key's UTF-8 bytes are the HMAC key, and the 32-byte result becomes 44 Base64
            // characters.
            return Convert.ToBase64String(provider.ComputeHash(Encoding.UTF8.GetBytes(value)));
        }
    }

    /// <summary>
    /// Converts a string in hexadecimal to its byte array equivalent.
    /// </summary>
   public static byte[] HexStringToByteArray(string hex) 
   {
       // Reads two hex digits at each even index, so "0AFF" gives {0x0A, 0xFF}. An odd-length
       // string makes the last Substring throw, and a non-hex digit makes Convert.ToByte throw.
       return Enumerable.Range(0, hex.Length)
                        .Where(x => x % 2 == 0)
                        .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                        .ToArray();
   }
}
