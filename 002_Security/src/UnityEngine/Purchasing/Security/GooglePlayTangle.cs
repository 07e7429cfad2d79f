/*
 * Holds an embedded Base64-decoded byte array and passes it, with an integer order table and a
 * key, to a static helper whose result Data returns; when IsPopulated is false Data returns null
 * instead.
 */
using System;
using UnityEngine.Purchasing.Security;
namespace UnityEngine.Purchasing.Security {
    public class GooglePlayTangle {
        private static byte[] data = System.Convert.FromBase64String("o98oFJSijXV6V6tcCkNgUWVBRoxHJcTLVyVDp1OhTfBz6JYPlsVdqJclpoWXqqGujSHvIVCqpqamoqekWEMF97A/HHJv7kHdnLzhh2qM06Ju65e+78Z+26LswzZhK/VJIOw/pEKtJajeyTB/N1Riya22d94vHY8KFqWRqf9VwZUWeHCCK1SooJ0J8/3mWbeYC4VFxkHKDUwSKcvoaBU7VP26fNmOFdx5wOxVVr9ujSakjZ4izDegH7DzWIM6xJY1sM4ZfB6TCK3+mFprAIlUdTbWrWAPyPBxpsEsucNfennGaY1OqAl1giZHyoqYPxpsnM4NrDv+eMhTgMhsqIBfCZ+px6YlpqinlyWmraUlpqanEdCQmFfAZNt/XgfgTEcbRKWkpqem");
        private static int[] order = new int[] { 8,13,8,6,7,5,6,11,9,11,12,12,12,13,14 };
        private static int key = 167;
        public static readonly bool IsPopulated = true;
        public static byte[] Data() {
        	// IsPopulated is initialised to true, so the null branch runs only if that field's
        	// value is changed.
        	if (IsPopulated == false) {
        		return null;
        	}
            return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
