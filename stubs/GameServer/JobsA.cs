// Stand-in for the game's servers, jobs J4-J13 (sign-in by SDK and guest, sign-up checks, nickname, find password, password change): answers computed from the request and the accounts.
using System;
using System.Collections;
using System.Collections.Generic;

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
                string pw = query.TryGetValue("UserId", out id) ? Password(id) : null;
                return pw == null ? "{\"ReturnCode\":25}" : "{\"ReturnCode\":0,\"Token\":\"" + pw + "\"}";
            };
            // Guest sign-in: the first guest account ("gu@..."), else 99 (DB error).
            GameServerHost.WebAnswers["api_member_guest_set.asp"] = query =>
            {
                foreach (KeyValuePair<string, string> account in Accounts())
                {
                    if (account.Key.StartsWith("gu@"))
                        return "{\"ReturnCode\":\"0\",\"UserId\":\"" + account.Key + "\",\"Token\":\"" + account.Value + "\"}";
                }
                return "{\"ReturnCode\":\"99\"}";
            };
            // Nickname change: 11 (taken) when an account is named so, else 0.
            GameServerHost.WebAnswers["api_userscreennamechange_set.asp"] = query =>
            {
                string name;
                query.TryGetValue("ScreenName", out name);
                return "{\"ReturnCode\":" + (string.IsNullOrEmpty(name) || Password(name) != null ? 11 : 0) + "}";
            };
            // Sign-up field check (checkType 1 ID, 2 nickname, 3 e-mail; checkVal): return_value 1 when free,
            // 0 when an account already has it (the stand-in's nicknames are the account ids).
            GameServerHost.WebAnswers["memberregistrationchecker.asp"] = query =>
            {
                string value;
                return "{\"proc_stat\":0,\"return_value\":" + (query.TryGetValue("checkVal", out value) && Password(value) == null ? 1 : 0) + "}";
            };
            // Password mail: 0 for an existing ID, 12 (no such ID) otherwise.
            GameServerHost.WebAnswers["api_passwordmail_get.asp"] = query =>
            {
                string id;
                return "{\"ReturnCode\":" + (query.TryGetValue("UserId", out id) && Password(id) != null ? 0 : 12) + ",\"ReturnMsg\":\"\"}";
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

        // The accounts as the server stand-in reads them (STUB_ACCOUNTS, default player1:secret1).
        static IEnumerable<KeyValuePair<string, string>> Accounts()
        {
            string list = Environment.GetEnvironmentVariable("STUB_ACCOUNTS") ?? "player1:secret1";
            foreach (string entry in list.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = entry.IndexOf(':');
                if (colon > 0)
                    yield return new KeyValuePair<string, string>(entry.Substring(0, colon).Trim(), entry.Substring(colon + 1).Trim());
            }
        }

        static string Password(string __id)
        {
            foreach (KeyValuePair<string, string> account in Accounts())
            {
                if (string.Equals(account.Key, __id, StringComparison.OrdinalIgnoreCase))
                    return account.Value;
            }
            return null;
        }
    }
}
