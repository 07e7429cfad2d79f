/*
 * Holds one grouped ticket entry and draws it as a list row, plus a row for a single ticket's
 * detail. SetItemInfo finds the row's child widgets, requests the enterable tournaments for the
 * ticket number, then fills the labels from dataTicketList. SetListCount later enables the list
 * button once a count arrives. Both row types turn an expiry held as seconds after 1970-01-01 into
 * days left, and the list row reports clicks through the callback given to SetItemInfo.
 */
using System.Collections.Generic;

public class dataTicketList
{
    public int iTicketNo;
    public long lBuyin;
    /// <summary>
    /// Expiry as seconds after 1970-01-01; 0 shows no date.
    /// </summary>
    public double tRemainTime;
    public int iTicketCnt;
    public List<MS_TicketInfo> listTicket;
    public int iValidCnt;

    /// <summary>
    /// Resets every field to zero and empties listTicket while keeping the same list instance.
    /// listTicket is never created in this class, so it must be assigned before this call or Clear
    /// throws.
    /// </summary>
    public void Initialization()
    {
        this.iTicketNo = 0;
        this.lBuyin = 0;
        this.tRemainTime = 0;
        this.iTicketCnt = 0;
        this.iValidCnt = 0;
        this.listTicket.Clear();
    }
}

public class itemTicketListArea : UnityEngine.MonoBehaviour
{
    //Item
    UILabel _lblBuyin;
    UILabel _lblExpiration;
    UILabel _lblDetailInfo;
    UIButton _btnDetailInfo;

    UIButton _btnList;
    UILabel _lblBtnListCnt;

    TicketListEvent.OnTicketListEvent _cbTicketListEvent;
    dataTicketList _data;
    public int iTicketNo
    {
        get
        {
            return _data.iTicketNo;
        }
    }
    public long lBuyin
    {
        get
        {
            return _data.lBuyin;
        }
    }

    /// <summary>
    /// Looks up the widgets by child path under this transform and hooks the detail button; this
    /// runs on every SetItemInfo call, not once.
    /// </summary>
    void InitUI()
    {
        Util.SafeFindComponent<UILabel>(ref _lblBuyin, this.transform, "Grp_Label/lbl_Buy");
        Util.SafeFindComponent<UILabel>(ref _lblExpiration, this.transform, "Grp_Label/lbl_Exprotion");
        Util.SafeFindComponent<UIButton>(ref _btnDetailInfo, this.transform, "Grp_Label/btnDetailInfo");
        Util.SafeFindComponent<UILabel>(ref _lblDetailInfo, this.transform, "Grp_Label/btnDetailInfo/lblDetailInfo");
        Util.SafeFindComponent<UIButton>(ref _btnList, this.transform, "Grp_Label/btn_Info");
        Util.SafeFindComponent<UILabel>(ref _lblBtnListCnt, this.transform, "Grp_Label/btn_Info/lblListCount");

        EventDelegate.Add(_btnDetailInfo.onClick, OnClickDetailInfo);
    }

    /// <summary>
    /// Asks the owner to switch to the tournament list view, then requests that list for this row's
    /// ticket. SetItemInfo must have run first so that the callback and the data exist.
    /// </summary>
    public void OnClickInfo()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        _cbTicketListEvent(TicketListEvent.eEvent.Evt_ChangeTournaList, null);
        SendPacketManager.Send_LMCS_MEnableRegTourReq(_data.iTicketNo);
    }

    public void SetItemInfo(dataTicketList data, TicketListEvent.OnTicketListEvent cb)
    {
        InitUI();

        SendPacketManager.Send_LMCS_MEnableRegTourReq(data.iTicketNo);
        _data = data;
        _cbTicketListEvent = cb;

        _lblBuyin.text = GameManager.Instance.ToStringMoney(_data.lBuyin);
        _lblDetailInfo.text = string.Format(StringPack.GetString("STRING_TICKET_DETAIL") + "({0})", _data.iTicketCnt.ToString());
        // The list button starts disabled with a count of 0 until SetListCount reports
        // tournaments.
        _lblBtnListCnt.text = string.Format(StringPack.GetString("STRING_TICKETLIST_BUTTON"), 0);
        _btnList.isEnabled = false;

        if (_data.tRemainTime == 0)
        {
            _lblExpiration.text = "-";
        }
        else
        {
            // Example: if tRemainTime lands 36 hours after the local current time, TotalDays is
            // 1.5 and that double goes to the day string; a past expiry gives a negative value.
            System.DateTime date = new System.DateTime(1970, 1, 1, 0, 0, 0);
            date = date.AddSeconds(_data.tRemainTime);
            System.TimeSpan timeSpan = date.Subtract(System.DateTime.Now);
            _lblExpiration.text = string.Format(StringPack.GetString("STRING_TICKET_LATE_DAY"), timeSpan.TotalDays);
        }
    }

    /// <summary>
    /// A count of zero or less only updates the label and leaves the button's enabled state as it
    /// was.
    /// </summary>
    public void SetListCount(int iCount)
    {
        if (iCount > 0)
            _btnList.isEnabled = true;

        _lblBtnListCnt.text = string.Format(StringPack.GetString("STRING_TICKETLIST_BUTTON"), iCount);
    }

    public void OnClickDetailInfo()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        // Passes this row so the receiver can read iTicketNo and lBuyin from it.
        _cbTicketListEvent(TicketListEvent.eEvent.Evt_TicketDetailInfo, this);
    }
}

public class itemTicketListDetail : UnityEngine.MonoBehaviour
{
    //Item
    UILabel _lblTicketName;
    UILabel _lblExpiration;

    void InitUI()
    {
        Util.SafeFindComponent<UILabel>(ref _lblTicketName, this.transform, "Grp_Label/lbl_TicketName");
        Util.SafeFindComponent<UILabel>(ref _lblExpiration, this.transform, "Grp_Label/lbl_Exprotion");
    }

    /// <summary>
    /// Calls InitUI itself, so it can be the first call on a new row; a tRemainTime of 0 shows the
    /// no-expiry string instead of a day count.
    /// </summary>
    public void SetItemInfo(MS_TicketInfo data)
    {
        InitUI();

        _lblTicketName.text = GameManager.Instance.ToStringTournament(data.wszTicketName, Define.eMoneyType.MONEY_DEFAULT);

        if (data.tRemainTime == 0)
        {
            _lblExpiration.text = StringPack.GetString("STRING_TICKET_DETAIL_POPUP_NONEDAY");
        }
        else
        {
            System.DateTime date = new System.DateTime(1970, 1, 1, 0, 0, 0);
            date = date.AddSeconds(data.tRemainTime);
            System.TimeSpan timeSpan = date.Subtract(System.DateTime.Now);
            _lblExpiration.text = string.Format(StringPack.GetString("STRING_TICKET_DETAIL_POPUP_DAY"), timeSpan.TotalDays);
        }
    }
}
