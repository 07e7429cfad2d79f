/*
 * Popup for entering a referrer's code. It shows the referral time left, refreshed from
 * LobbyManager once per second, and on OK submits the typed code and answers the server's return
 * code with a toast. Success and the missing-user case close the popup; other results leave it
 * open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReferralPopup : PopupBase
{
    /// <summary>
    /// Text field whose value is sent as the referral code when OK is clicked.
    /// </summary>
    public UIInput _inutReferral;
    public UILabel _lblRemainTime;

    protected override void Start()
    {
        // Init runs before the base class's Start, so the countdown coroutine is started first.
        Init();
        base.Start();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnCompleteAnimation()
    {
        Debug.Log("OnCompleteAnimation");
    }

    void Init()
    {
        StartCoroutine("IETickTime");
    }

    void PrintReferralTime()
    {
        // Same format as the options tab: hours are truncated TotalHours, so 30 h 5 min prints
        // "30:05:00".
        _lblRemainTime.text = string.Format("{0:00}:{1:00}:{2:00}", (int)LobbyManager.Instance.ReferralRemainTime.TotalHours, LobbyManager.Instance.ReferralRemainTime.Minutes, LobbyManager.Instance.ReferralRemainTime.Seconds);
    }

    IEnumerator IETickTime()
    {
        WaitForSeconds ws = YieldCache.WaitForSeconds(1.0f);
        // No exit: the label keeps updating every second until the coroutine stops, and reaching
        // zero gets no special handling here.
        while (true)
        {
            PrintReferralTime();
            yield return ws;
        }
    }

    public void OnClickOK()
    {
        Debug.Log("OnClickOK");
        // The result arrives later in CBApiReferralReg, which decides what happens to the popup.
        LobbyManager.Instance.ApiReferralReg(CBApiReferralReg, _inutReferral.value);
    }

    void CBApiReferralReg(int __iReturnCode)
    {
        // Codes 0 and 14 each show their own toast and close the popup. Code 1 does nothing, so
        // the popup stays open with no message. Any other code shows the generic failure toast and
        // keeps the popup open.
        switch (__iReturnCode)
        {
            case 0: //추천인 아이디 설정 성공
                {
                    Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString(StringPack.eStringName.STRING_REFERRAL_TXT4), ToastPopup.ePos.ePos_Center);
                    ClosePopup();
                    break;
                }
            case 14: // 유저정보 없음.
                {
                    Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString(StringPack.eStringName.STRING_REFERRAL_TXT6), ToastPopup.ePos.ePos_Center);
                    ClosePopup();
                    break;
                }
            case 1: // 추천인 아이디가 존재하지 않음.
                {
                    break;
                }
            default:
                {
                    string msg = string.Format(StringPack.GetString(StringPack.eStringName.STRING_REFERRAL_TXT5));
                    Singleton<ToastPopup>.Instance.toastMessage(msg, ToastPopup.ePos.ePos_Center);
                    break;
                }
        }
    }


}
