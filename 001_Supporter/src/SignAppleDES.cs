/*
 * Wraps AESCryptographyHelper with a default key, the device unique identifier, which is read once
 * and cached. Data encrypted with the default key can only be decrypted with the same identifier.
 * Errors from the helper are swallowed, so both methods return null on failure.
 */
using System;

public class SignAppleDES
{
    private static string _strKey;

    public static string StrKey
    {
        get
        {
            if (_strKey == null)
            {
                _strKey = UnityEngine.SystemInfo.deviceUniqueIdentifier;
            }
            return _strKey;
        }
    }

    public static string Encrypt(string __strData, string __key = null)
    {
        string strKey = (__key == null) ? StrKey : __key;
        string strEncodeDataResult = null;
        
        try
        {
            if (__strData == null)
            {
                // Null or empty input yields an empty string without calling the helper.
                strEncodeDataResult = "";
            } else if (__strData.Equals(""))
            {
                strEncodeDataResult = "";
            } else
	        {
		        strEncodeDataResult = AESCryptographyHelper.Encrypt( __strData, strKey);
	        }
        }
        catch (System.Exception)
        {
            
        }

	    return strEncodeDataResult;
    }

    public static string Decrypt(string __strEData, string __key = null)
    {
        string strKey = (__key == null) ? StrKey : __key;
        string strDecodeDataResult = null;
        
        try
	    {
		    // Any exception, such as a wrong key or malformed input, leaves the result null.
		    strDecodeDataResult = AESCryptographyHelper.Decrypt( __strEData, strKey);
    		
	    }
	    catch (System.Exception)
	    {
	    	
	    }

	    return strDecodeDataResult;

    }


}
