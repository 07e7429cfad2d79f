/*
 * Checks user-entered strings against regular expressions and returns whether each one is
 * acceptable, one bool per kind of input. The password check reuses the special-character test
 * before its own pattern. Regex.Match throws on a null string, so callers must pass non-null text.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class RegexManager : Singleton<RegexManager>
{
    /* Regex
     * 
     * 정규 표현식(Regex)을 통하여 일치하는 문자열 체크
     */

    // ID 체크
    public bool IsValidated_UserID(string strUserID)
    {
        //1. 영문 숫자 조합
        string strPattern = "^[a-z0-9]{4,16}$";
        // Only 4 to 16 characters, all lowercase ASCII letters or digits, pass. "user01" passes,
        // while "User01" and "abc" fail.
        Match match = Regex.Match(strUserID, strPattern);
        return match.Success;
    }

    public bool IsExcludeSpecailNickName(string strInput)
    {
        // Removes every character outside ASCII letters, digits, Hangul and CJK ideographs, and
        // reports true only when nothing was removed. "ab!c" becomes "abc", so the result is
        // false.
        return Regex.Replace(strInput, @"[^a-zA-Z0-9가-힣\u4e00-\u9fff]", "", RegexOptions.Singleline).Equals(strInput);
    }

    public bool IsValidate_Range(string strTarget, int min, int max)
    {
        // With min 2 and max 8 the pattern is ^[^\s]{2,8}$, which means 2 to 8 characters and no
        // whitespace anywhere.
        string strPattern = @"^[^\s]{" + min.ToString() + "," + max.ToString() + "}$";
        Match match = Regex.Match(strTarget, strPattern);
        return match.Success;
    }

    public bool IsValidated_Special(string strTarget)
    {
        //1. 조합 불가능 특수문자 존재
        string strPattern = @"[^a-zA-Z0-9가-힣_]";
        // Returns true when at least one disallowed character is present, so true means the input
        // is rejected.
        Match match = Regex.Match(strTarget, strPattern);
        return match.Success;
    }

    // 패스워드 체크
    public bool IsValidated_Password(string strPassword)
    {
        //1. 조합 불가능 특수문자 존재
        if (IsValidated_Special(strPassword))
            return false;

        //2. 영문자 숫자 조합
        string strPattern = @"^(?=.*?[a-z])(?=.*?[0-9])";
        // The lookaheads need at least one lowercase letter and one digit anywhere. "abc123"
        // passes; "ABC123" fails.
        Match match = Regex.Match(strPassword, strPattern);
        return match.Success;
    }

    // Email 체크
    public bool IsValidated_Email(string strEmail)
    {
        string stPattern = @"^([a-z0-9_\.-]+)@([\da-z\.-]+)\.([a-z\.]{2,6})$";
        Match match = Regex.Match(strEmail, stPattern);
        return match.Success;
    }

    // 휴대전화 번호 체크
    public bool IsValidated_PhoneNumber(string strPhoneNumber)
    {
        string strPattern = @"01{1}[016789]{1}[0-9]{7,8}";
        Match match = Regex.Match(strPhoneNumber, strPattern);
        return match.Success;
    }
}
