// Stand-in for the game's servers, jobs J4-J13 (sign-in by SDK and guest, sign-up checks, nickname, find password, password change): answers computed from the request and the accounts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace StubServer
{
    static class JobsA
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            // SNS sign-in (api_Member_set.asp with UserId, also the reconnect's API_SignIn_Req): an
            // account of that id gets its token (the account's password, which the lobby login checks);
            // no such account: ReturnCode 25 (eJSON_Login_State_Code_NotExist_ID).
            GameServerHost.WebAnswers["api_member_set.asp"] = query =>
            {
                string id;
                Account account = query.TryGetValue("UserId", out id) ? query.Host.FindAccount(id) : null;
                return account == null ? "{\"ReturnCode\":25}" : "{\"ReturnCode\":0,\"Token\":\"" + account.Password + "\"}";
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
            // Nickname change (USN, ScreenName): 11 (taken) when an account is named so, else 0 and the
            // USN's account takes the name.
            GameServerHost.WebAnswers["api_userscreennamechange_set.asp"] = query =>
            {
                string name;
                query.TryGetValue("ScreenName", out name);
                if (string.IsNullOrEmpty(name) || query.Host.Accounts.Any(a => string.Equals(a.Nickname, name, StringComparison.OrdinalIgnoreCase)))
                    return "{\"ReturnCode\":11}";
                Account user = query.User("USN");
                if (user != null)
                    user.Nickname = name;
                return "{\"ReturnCode\":0}";
            };
            // Sign-up field check (checkType 1 ID, 2 e-mail, 3 nickname, as SignUp asks; checkVal):
            // return_value 1 when free, 0 when an account already has it.
            GameServerHost.WebAnswers["memberregistrationchecker.asp"] = query =>
            {
                string value = query.GetValueOrDefault("checkVal") ?? "";
                string type = query.GetValueOrDefault("checkType");
                bool taken = query.Host.Accounts.Any(a => string.Equals(type == "2" ? a.Email : type == "3" ? a.Nickname : a.Id, value, StringComparison.OrdinalIgnoreCase));
                return "{\"proc_stat\":0,\"return_value\":" + (value.Length > 0 && !taken ? 1 : 0) + "}";
            };
            // Password mail: 0 for an existing ID, 12 (no such ID) otherwise.
            GameServerHost.WebAnswers["api_passwordmail_get.asp"] = query =>
            {
                string id;
                return "{\"ReturnCode\":" + (query.TryGetValue("UserId", out id) && query.Host.FindAccount(id) != null ? 0 : 12) + ",\"ReturnMsg\":\"\"}";
            };
            // LMCS_PasswordChangeReq (old 16, new 16) -> LMSC_PasswordChangeRes (bErrorCode, szNewPassword 16):
            // ER_PREV_NO_MATCH (1) when the old one is not the account's.
            GameServerHost.LobbyAnswers[(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMCS_PASSWORD_CHANGE_REQ_TAG)] = (session, pk) =>
            {
                string oldPw = HS_PK_HEADER.ReadASCIIArray(pk, HS_PK_HEADER.header_length, 16);
                string newPw = HS_PK_HEADER.ReadASCIIArray(pk, HS_PK_HEADER.header_length + 16, 16);
                byte error = (byte)(session.User != null && session.User.Password == oldPw ? 0 : 1);
                if (error == 0)
                    session.User.Password = newPw;
                ArrayList body = new ArrayList();
                body.Add(error);
                HS_PK_HEADER.WriteASCIIArray(body, error == 0 ? newPw : "", 16);
                session.Send(FPPacket_LSMC.HPD_LM_ASK, FPPacket_LSMC.LMSC_PASSWORD_CHANGE_RES_TAG, body);
            };
        }
    }
}
