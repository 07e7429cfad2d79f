// Stand-in for the game's servers, jobs J3-J13 (sign-in by SDK and guest, sign-up, nickname, find password, e-mail and password change, the lobby's login info): answers computed from the request and the accounts.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace StubServer
{
    static class JobsA
    {
        // The codes mailed for e-mail verification (registrationAuthMailSend.asp), by e-mail; the
        // stand-in's mail goes to its log and here.
        internal static readonly ConcurrentDictionary<string, string> SentCodes = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // The accounts signed up that have not yet had their first lobby visit, with the chips they started with.
        static readonly ConcurrentDictionary<Account, long> Joined = new ConcurrentDictionary<Account, long>();

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            // api_Member_set.asp. A posted sign-up form (UserId, Password, ScreenName, Email,
            // IdentifyEmailCode, each escaped by the client before the form encodes it) creates the
            // account: 23 a field missing, 11 the ID taken, 12 the nickname taken, 13 the e-mail taken,
            // 22 the mailed code not given.
            // Else SNS sign-in (UserId in the query, also the reconnect's API_SignIn_Req): an account
            // of that id gets its token (the account's password, which the lobby login checks); no
            // such account: 25 (eJSON_Login_State_Code_NotExist_ID).
            GameServerHost.WebAnswers["api_member_set.asp"] = query =>
            {
                string id = Field(query, "UserId");
                Account account = query.Host.FindAccount(id);
                if (!query.ContainsKey("Password"))
                    return account == null ? "{\"ReturnCode\":25}" : "{\"ReturnCode\":0,\"Token\":\"" + account.Password + "\"}";
                string pw = Field(query, "Password"), name = Field(query, "ScreenName"), email = Field(query, "Email"), code;
                int result = id.Length == 0 || pw.Length == 0 || name.Length == 0 ? 23
                    : account != null ? 11
                    : ByNickname(query.Host, name) != null ? 12
                    : email.Length > 0 && ByEmail(query.Host, email) != null ? 13
                    : email.Length > 0 && !(SentCodes.TryGetValue(email, out code) && code == Field(query, "IdentifyEmailCode")) ? 22
                    : query.Host.AddAccount(id, pw, email) == null ? 11 : 0;
                Account made = result == 0 ? query.Host.FindAccount(id) : null;
                if (made != null)
                {
                    made.Nickname = name;
                    Joined[made] = made.Money;
                }
                query.Host.Write("[web] sign-up " + id + " -> " + result);
                return "{\"ReturnCode\":" + result + ",\"Token\":\"" + (result == 0 ? pw : "") + "\"}";
            };
            // Guest sign-in: the first guest account ("gu@..."), else 99 (DB error).
            GameServerHost.WebAnswers["api_member_guest_set.asp"] = query =>
            {
                foreach (Account account in query.Host.Accounts)
                {
                    if (account.Id.StartsWith("gu@"))
                        return "{\"ReturnCode\":\"0\",\"UserId\":\"" + account.Id + "\",\"Token\":\"" + account.Password + "\"}";
                }
                return "{\"ReturnCode\":\"99\"}";
            };
            // Nickname change (USN, ScreenName), refused as the client's own change check refuses: 16 for
            // a sign other than letters, digits and Hangul, or "guest" in it; 13 for a length outside
            // 4-10; 11 (taken) when an account is named so; else 0 and the USN's account takes the name.
            GameServerHost.WebAnswers["api_userscreennamechange_set.asp"] = query =>
            {
                string name = Field(query, "ScreenName");
                int refused = !Regex.IsMatch(name, "^[a-zA-Z0-9가-힣]*$") || name.ToLowerInvariant().Contains("guest") ? 16
                    : name.Length < 4 || name.Length > 10 ? 13 : ByNickname(query.Host, name) != null ? 11 : 0;
                if (refused != 0)
                    return "{\"ReturnCode\":" + refused + "}";
                Account user = query.User("USN");
                if (user != null)
                {
                    user.Nickname = name;
                    user.NicknameChanges++;
                }
                return "{\"ReturnCode\":0}";
            };
            // Nickname change check (USN): how often the account changed its name; a change costs nothing.
            GameServerHost.WebAnswers["api_userscreennamechangelogcheck_get.asp"] = query =>
            {
                Account user = query.User("USN");
                return user == null ? "{\"ReturnCode\":12}" : "{\"ReturnCode\":0,\"ChangeCount\":" + user.NicknameChanges + ",\"ChangeChips\":0}";
            };
            // Sign-up field check (checkType 1 ID, 2 e-mail, 3 nickname, as SignUp asks; checkVal):
            // return_value 1 when free, 0 when an account already has it.
            GameServerHost.WebAnswers["memberregistrationchecker.asp"] = query =>
            {
                string value = Field(query, "checkVal");
                string type = Field(query, "checkType");
                bool taken = (type == "2" ? ByEmail(query.Host, value) : type == "3" ? ByNickname(query.Host, value) : query.Host.FindAccount(value)) != null;
                return "{\"proc_stat\":0,\"return_value\":" + (value.Length > 0 && !taken ? 1 : 0) + "}";
            };
            // The verification mail: a new six-digit code for the e-mail.
            GameServerHost.WebAnswers["registrationauthmailsend.asp"] = query =>
            {
                string email = Field(query, "email");
                if (email.Length == 0)
                    return "{\"proc_stat\":1}";
                string code = new Random().Next(100000, 1000000).ToString();
                SentCodes[email] = code;
                query.Host.Write("[web] mail to " + email + ": code " + code);
                return "{\"proc_stat\":0}";
            };
            // The code typed back: proc_stat 0 when it is the one mailed to that e-mail, else 1.
            GameServerHost.WebAnswers["registrationcertinfocheck.asp"] = query =>
            {
                string code;
                return "{\"proc_stat\":" + (SentCodes.TryGetValue(Field(query, "email"), out code) && code == Field(query, "authKey") ? 0 : 1) + "}";
            };
            // Password mail (UserId, Email): 12 no such ID, 13 not the account's e-mail, else 0 and
            // the password goes to the account's e-mail.
            GameServerHost.WebAnswers["api_passwordmail_get.asp"] = query =>
            {
                Account account = query.Host.FindAccount(Field(query, "UserId"));
                int result = account == null ? 12 : !string.Equals(account.Email, Field(query, "Email"), StringComparison.OrdinalIgnoreCase) || account.Email.Length == 0 ? 13 : 0;
                if (result == 0)
                    query.Host.Write("[web] mail to " + account.Email + ": password of " + account.Id);
                return "{\"ReturnCode\":" + result + ",\"ReturnMsg\":\"\"}";
            };
            // E-mail change (USN, Email): 11 not an e-mail, 12 another account's, else 0 and the
            // account of that user number takes it.
            GameServerHost.WebAnswers["api_useremail_set.asp"] = query =>
            {
                string email = Field(query, "Email");
                Account owner = ByEmail(query.Host, email), account = query.User("USN");
                int result = account == null || email.IndexOf('@') <= 0 ? 11 : owner != null && owner != account ? 12 : 0;
                if (result == 0)
                    account.Email = email;
                return "{\"ReturnCode\":" + result + "}";
            };
            // The lobby's login info (api_UserLoginClientInfo_set_V2.asp, USN): at a new sign-up's first
            // lobby visit FirstLoginCheck 1 with the chips it started with (JoinMoney); PassWordModiCheck 1
            // while the account is to change its password.
            GameServerHost.WebAnswers["api_userloginclientinfo_set_v2.asp"] = query =>
            {
                Account user = query.User("USN");
                long joined = 0;
                bool first = user != null && Joined.TryRemove(user, out joined);
                return "{\"ReturnCode\":0,\"FirstLoginCheck\":" + (first ? 1 : 0) + ",\"JoinMoney\":" + joined
                    + ",\"PassWordModiCheck\":" + (user != null && user.PasswordChange ? 1 : 0) + "}";
            };
            // LMCS_PasswordChangeReq (old 16, new 16) -> LMSC_PasswordChangeRes (bErrorCode, szNewPassword 16):
            // ER_PREV_NO_MATCH (1) when the old one is not the account's; a change ends the call for one.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_PASSWORD_CHANGE_REQ_TAG)] = (session, pk) =>
            {
                string oldPw = HS_PK_HEADER.ReadASCIIArray(pk, HS_PK_HEADER.header_length, 16);
                string newPw = HS_PK_HEADER.ReadASCIIArray(pk, HS_PK_HEADER.header_length + 16, 16);
                byte error = (byte)(session.User != null && session.User.Password == oldPw ? 0 : 1);
                if (error == 0)
                {
                    session.User.Password = newPw;
                    session.User.PasswordChange = false;
                }
                ArrayList body = new ArrayList();
                body.Add(error);
                HS_PK_HEADER.WriteASCIIArray(body, error == 0 ? newPw : "", 16);
                session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_PASSWORD_CHANGE_RES_TAG, body);
            };
        }

        // A request's field as the client meant it ("" when absent): the sign-up form's values come
        // escaped once more by the client, so what is still escaped is decoded.
        static string Field(WebQuery __query, string __name)
        {
            string value;
            return __query.TryGetValue(__name, out value) ? (value.Contains("%") ? WebUtility.UrlDecode(value) : value).Trim() : "";
        }

        // Text where the client reads it with ReadASCIIArray (UTF-8, as a nickname in Hangul needs): cut to
        // whole characters that leave room for the end mark, padded to the field's width.
        internal static void WriteText(ArrayList __body, string __text, int __width)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(__text ?? "");
            int n = Math.Min(bytes.Length, __width - 1);
            while (n > 0 && n < bytes.Length && (bytes[n] & 0xC0) == 0x80)
                n--;
            __body.AddRange(bytes.Take(n).ToArray());
            __body.AddRange(new byte[__width - n]);
        }

        static Account ByEmail(GameServerHost __host, string __email)
        {
            return __host.Accounts.FirstOrDefault(a => __email.Length > 0 && string.Equals(a.Email, __email, StringComparison.OrdinalIgnoreCase));
        }

        static Account ByNickname(GameServerHost __host, string __name)
        {
            return __host.Accounts.FirstOrDefault(a => string.Equals(a.Nickname, __name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
