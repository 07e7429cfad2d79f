/*
 * Shows the daily-point reward list in this popup. It fills each item with a point threshold, a
 * reward, its claim state and a growing scale, then marks the daily reward as complete. It then
 * sends the point-prize API request, and the response raises Evt_MonthlyArenaRewardOff so that the
 * main arena view shows an empty reward box.
 */
using UnityEngine;

public class VMonthlyArena_DailyPointPopup : MonoBehaviour
{
    [SerializeField]
    itemPrizeMonthlyArena[]     _arrItem;
    UIEventTrigger              _btnClose;

    void Start()
    {
        InitUI();
        InitEvent();
        SetListItems();
        OnAPIMonthlyArenaPointPrizeReq();
    }

    void InitUI()
    {
        var tr = transform;
        Util.SafeFindComponent<UIEventTrigger>(ref _btnClose, tr, "trPopup/trTitle/sprClose");
    }
    void InitEvent()
    {
        var _daily = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.MONTHLY_ARENA_POPUP).GetComponent<MonthlyArenaPopup>();
        if (_daily == null)
            return;

        EventDelegate.Add(_btnClose.onPress, _daily.OnClick_Close);
    }

    public void SetListItems()
    {
        var packetData = DataHelper.Instance().FindOrCreateNew<MonthlyArena.Data.PacketData>();
        var dataSegmentInfo = packetData.PopPacket_UserInfoData();

        // Holds one state per step. _arrItem may hold at most five items, and no more than the
        // DefaultPoint arrays.
        byte[] arrPrizeState = new byte[5];
        arrPrizeState[0] = dataSegmentInfo.bDayPointPrizeStep1;
        arrPrizeState[1] = dataSegmentInfo.bDayPointPrizeStep2;
        arrPrizeState[2] = dataSegmentInfo.bDayPointPrizeStep3;
        arrPrizeState[3] = dataSegmentInfo.bDayPointPrizeStep4;
        arrPrizeState[4] = dataSegmentInfo.bDayPointPrizeStep5;

        float fScale = 1.0f;
        float fAdd = 0.2f;
        int iCount = 0;

        // Item i uses stage i's point, reward and state, with scales of 1.0, 1.2, 1.4 and so on.
        foreach (itemPrizeMonthlyArena item in _arrItem)
        {
            Debug.Log("VMonthlyArena_DailyPointPopup::SetListItems Name:" + item.gameObject.name 
                        + " P:" + MonthlyArena.Data.DefaultPoint.arrDailyPoint[iCount]
                        + " R:" + MonthlyArena.Data.DefaultPoint.arrDailyPointReward[iCount]);
            item.SetItem(MonthlyArena.Data.DefaultPoint.arrDailyPoint[iCount],
                            MonthlyArena.Data.DefaultPoint.arrDailyPointReward[iCount],
                            arrPrizeState[iCount],
                            fScale);

            fScale += fAdd;
            iCount++;
        }
        // Runs after every item has been filled from the popped user info.
        packetData.DailyRewardComplete();
    }


    void OnAPIMonthlyArenaPointPrizeReq()
    {
        APIMonthlyArenaPointPrizeReq packet = new APIMonthlyArenaPointPrizeReq();
        packet.USN = GlobalData.g_iMyUserNo;

        Singleton<APIManager>.Instance.SendAPI<APIMonthlyArenaPointPrizeRes>(packet,
            (APIMonthlyArenaPointPrizeRes res) => {
                res.PrintLog();

                // Lets VMonthlyArenaMain switch its reward box to empty once the server has
                // answered.
                EventManager.Instance.OnEvtPut(EParam.Evt_MonthlyArenaRewardOff);
            },
			APIManager.eParamType.Segment
		);
    }
}
