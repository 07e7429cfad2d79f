/*
 * Fills the info tab from the lobby packet and drives the register, voucher and unregister buttons
 * from the tournament state and voucher count. SetTournaInfo derives a start time from the packet,
 * starts a once-per-second countdown coroutine, and formats the registration close time, entrants,
 * minimum, rebuy, add-on and button prices. The state and voucher count are kept in fields so that
 * SetState and SetVoucherCnt can each be called alone and still leave the buttons consistent.
 * GetRemainTime reads the same start time for the parent's unregister check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//목록에서 참가 버튼 눌렀을 때.
public class TournamentInfoPopup_InfoTab : MonoBehaviour
{
    public UILabel _lblName;
    public UILabel _lblStartIn;
    public UILabel _lblRegistration;
    public UILabel _lblEntrants;
    public UILabel _lblMinimum;
    public UILabel _lblRebuy;
    public UILabel _lblAddon;

    [Header("Button")]
    public GameObject _btnRegister;
    public GameObject _btnVoucher;
    public GameObject _btnUnRegister;

    public UILabel _lblBtnVoucherValue;
    public UILabel _lblBtnGoldValue;

    LMSC_TMLobbyInfoRes _curInfo;
    /// <summary>
    /// UTC start time computed in Update_StartIn; the countdown, GetRemainTime and the registration
    /// fallback all read it.
    /// </summary>
    System.DateTime _dtStartTime;

    int _iVoucherCnt = 0;
    TournamentInfo.StateType _eState;

    public void SetTournaInfo(LMSC_TMLobbyInfoRes info)
    {
        _curInfo = info;

        _lblName.text = GameManager.Instance.ToStringTournament(info.wszTournamentName, Define.eMoneyType.MONEY_GOLD);

        Update_StartIn();
        Update_Registration(info);
        Update_TotalEntrantCount(_curInfo.t_tour_info.wTotalEntrantCnt);
        Update_MinRegistration(_curInfo.wMinRegistration);
        Update_Rebuy(_curInfo.t_semi_info.bRebuyCount, _curInfo.t_tour_info.dwBuyin, _curInfo.t_semi_info.dwNormalChips);
        Update_Addon(_curInfo.t_semi_info.bAddonCount, _curInfo.t_semi_info.dwAddon, _curInfo.t_semi_info.dwAddonChips);

        Update_ButtonBuyin(_curInfo.t_tour_info.dwBuyin, _curInfo.t_tour_info.dwFee);
    }

    /// <summary>
    /// With vouchers both buttons show and register shifts to x 150; with none, register alone is
    /// centered.
    /// </summary>
    void ActiveRegButton()
    {
        if(_iVoucherCnt<=0)
        {
            _btnVoucher.SetActive(false);
            _btnRegister.transform.localPosition = Vector3.zero;
        }
        else
        {
            _btnVoucher.SetActive(true);
            _btnRegister.transform.localPosition = new Vector3(150, 0, 0);
        }
    }

    /// <summary>
    /// Reapplies the stored state so the voucher button follows the new count without a new state.
    /// </summary>
    public void SetVoucherCnt(int __iVoucherCnt)
    {
        Debug.Log("TournamentInfoPopup_InfoTab::SetVoucherCnt nTournamentNo:" + _curInfo.t_tour_info.nTournamentNo + " __iVoucherCnt:" + __iVoucherCnt);
        _iVoucherCnt = __iVoucherCnt;
        SetState(_eState);
    }

    #region _btn
    public void SetState(TournamentInfo.StateType state)
    {
        _eState = state;

        switch (state)
        {
            case TournamentInfo.StateType.REGISTER:
                _btnRegister.SetActive(true);
                _btnUnRegister.SetActive(false);
                ActiveRegButton();
                break; 

            case TournamentInfo.StateType.REGISTERING:
                _btnRegister.SetActive(false);
                _btnVoucher.SetActive(false);
                _btnUnRegister.SetActive(true);
                break;

            case TournamentInfo.StateType.LATEREGI:
                _btnRegister.SetActive(true);
                _btnUnRegister.SetActive(false);
                ActiveRegButton();
                break;

            case TournamentInfo.StateType.FINISH:
            default:
                _btnRegister.SetActive(false);
                _btnVoucher.SetActive(false);
                _btnUnRegister.SetActive(false);
                break;
        }
    }
    #endregion

    #region numtime
    /// <summary>
    /// Seconds until the start, or 0 once the start time has been reached.
    /// </summary>
    public double GetRemainTime()
    {
        System.DateTime dtNow = System.DateTime.UtcNow;
        System.TimeSpan ts = new System.TimeSpan();

        if (_dtStartTime.Ticks > dtNow.Ticks)
        {
            ts = _dtStartTime.Subtract(dtNow);
        }
        else
        {
            return 0;
        }

        return ts.TotalSeconds;
    }

    /// <summary>
    /// Shows the time to the start or, once it has passed, the time since it, then schedules itself
    /// again after one second.
    /// </summary>
    IEnumerator NumTime()
    {
        System.DateTime dtNow = System.DateTime.UtcNow;
        System.TimeSpan ts = new System.TimeSpan();

        if (_dtStartTime.Ticks > dtNow.Ticks)
        {
            ts = _dtStartTime.Subtract(dtNow);
        }
        else
        {
            ts = dtNow.Subtract(_dtStartTime);
        }

        string strNumTime = null;
        strNumTime = string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
        if (0 < ts.Days)
        {
            // A prefix with the day count is added only when at least one full day remains, e.g. 1
            // day 2 hours gives the day text followed by "02:00:00".
            strNumTime = string.Format(StringPack.GetString("STRING_TOURNAMENT_LEFTDAY"), ts.Days) + strNumTime;
        }

        _lblStartIn.text = strNumTime;
        yield return YieldCache.WaitForSeconds(1);
        StartCoroutine("NumTime");
    }
    #endregion

    #region Contents
    void Update_StartIn()
    {
        Debug.Log("SetTournaPop::SetInfoPop tStartTime:" + _curInfo.t_tour_info.tStartTime + " dwRemainOrPassedTime:" + _curInfo.dwRemainOrPassedTime);
        uint dwTime = _curInfo.dwRemainOrPassedTime;

        _dtStartTime = System.DateTime.UtcNow;

        // When the state check passes, the packet time is treated as elapsed and the start lies in
        // the past; otherwise it is the remaining time and the start lies ahead.
        if (Define.BITCOMPARE(_curInfo.t_tour_info.bCurrentState, 8u))
        {
            _lblStartIn.text = "00:00:00";
            _dtStartTime = _dtStartTime.AddSeconds(-dwTime);
        }
        else
        {
            _lblStartIn.text = "00:00:00";
            _dtStartTime = _dtStartTime.AddSeconds(dwTime);

        }        

        StartCoroutine("NumTime");
    }

    /// <summary>
    /// Must run after Update_StartIn, since a zero registration end time falls back to the start
    /// time.
    /// </summary>
    void Update_Registration(LMSC_TMLobbyInfoRes packet)
    {
        int time_int = (int)packet.t_semi_info.tRegistEndTime;
        // The end time is seconds since the Unix epoch; ToLocalTime treats this unspecified-kind
        // DateTime as UTC.
        System.DateTime origin = new System.DateTime(1970, 1, 1, 0, 0, 0);
        origin = origin.AddSeconds(time_int);

        if (packet.t_semi_info.tRegistEndTime == 0)
        {
            //유니티에서 바로 확인하면 UTC로 보인다
            _lblRegistration.text = _dtStartTime.ToLocalTime().ToShortDateString() + " " + _dtStartTime.ToLocalTime().ToShortTimeString();
        }
        else
        {
            _lblRegistration.text = origin.ToLocalTime().ToShortDateString() + " " + origin.ToLocalTime().ToShortTimeString();
        }
    }

    void Update_TotalEntrantCount(ushort wTotalEntrantCnt)
    {
        _lblEntrants.text = wTotalEntrantCnt.ToString();
    }

    void Update_MinRegistration(ushort wMinRegistration)
    {
        _lblMinimum.text = wMinRegistration.ToString();
    }

    void Update_Rebuy(byte bRebuyCount, uint dwBuyin, uint dwNormalChips)
    {
        if (bRebuyCount == 0)
        {
            _lblRebuy.text = "-";
        }
        else
        {
            _lblRebuy.text = string.Format("{0} {1}\n\n", bRebuyCount,StringPack.GetString("STRING_RE_BUY_U")) + GameManager.Instance.ToStringMoney(dwBuyin, Define.eMoneyType.MONEY_GOLD) + "(" + dwNormalChips + StringPack.GetString("LOBBY_TOURNAINFO_CHIPS");
        }

        // 255 overrides the count text with an infinity sign.
        if (bRebuyCount == 255)
        {
            _lblRebuy.text = "∞" + "\n\n" + GameManager.Instance.ToStringMoney(dwBuyin, Define.eMoneyType.MONEY_GOLD) + "(" + dwNormalChips + StringPack.GetString("LOBBY_TOURNAINFO_CHIPS");
        }
    }

    void Update_Addon(byte bAddonCount, uint dwAddon, uint dwAddonChips)
    {
        if(bAddonCount == 0)
        {
            _lblAddon.text = "-";
        }
        else
        {
            _lblAddon.text = string.Format("{0} {1}\n\n", bAddonCount,StringPack.GetString("STRING_ADD_ON_U")) + GameManager.Instance.ToStringMoney(dwAddon, Define.eMoneyType.MONEY_GOLD) + "(" + dwAddonChips + StringPack.GetString("LOBBY_TOURNAINFO_CHIPS");
        }
    }

    /// <summary>
    /// The voucher button shows the buy-in alone, the gold button buy-in plus fee, e.g. 1000 and
    /// 100 give 1100.
    /// </summary>
    void Update_ButtonBuyin(uint __buyin, uint __fee)
    {
        //버튼 가격 넣어주기
        _lblBtnVoucherValue.text = GameManager.Instance.ToStringMoney(__buyin, Define.eMoneyType.MONEY_GOLD);
        _lblBtnGoldValue.text = GameManager.Instance.ToStringMoney(__buyin + __fee, Define.eMoneyType.MONEY_GOLD);
    }
    #endregion
}
