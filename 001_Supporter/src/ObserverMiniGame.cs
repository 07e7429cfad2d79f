/*
 * Holds the mini game's shared state and handles its server calls. It keeps the latest basic-info,
 * user-info and game-play responses, the current event, an auto-start flag and a per-type tally of
 * items won. Each request method sends an API call; its callback stores the reply and broadcasts
 * an event to attached listeners through Execute, switching to Evt_Api_Close when Result is
 * non-zero. ChangeEvent always records the event but broadcasts it only on request, or in
 * auto-start mode for the step from SpinProcessEnd to GamePlayReady; otherwise listeners get
 * Evt_None. The UI groups read the stored replies through the properties after these events.
 */
using System.Collections.Generic;

public class ObserverMiniGame : ObserverBaseParam<ObserverMiniGame, MiniGame.eEvent>
{
    MiniGame.eEvent m_CurEvent;
    /// <summary>
    /// Starting with empty responses lets the properties return objects before the first reply
    /// arrives.
    /// </summary>
    private API_MiniGame_BasicInfo_Res      _basicInfo = new API_MiniGame_BasicInfo_Res();
    private API_MiniGame_UserInfo_Res       _UserInfo = new API_MiniGame_UserInfo_Res();
    private API_MiniGame_GamePlay_Res       _gamePlayInfo = new API_MiniGame_GamePlay_Res();

    private bool _IsAutoStart = false;

    /// <summary>
    /// The key is the item type and the value is a list of counts. The dictionary is created on the
    /// first win, so it is null before then.
    /// </summary>
    private Dictionary<int, List<long>> m_DicItemDatas;

    // GetSet Property =================================================================
    public API_MiniGame_BasicInfo_Res basicInfo
    {
        get { return _basicInfo; }
    }

    public API_MiniGame_UserInfo_Res userInfo
    {
        get { return _UserInfo; }
    }

    public API_MiniGame_GamePlay_Res gamePlayInfo
    {
        get { return _gamePlayInfo; }
    }

    public bool GetSetIsAutoStart
    {
        get { return _IsAutoStart; }
        set { _IsAutoStart = value; }
    }
    //==================================================================================

    public void ChangeEvent(MiniGame.eEvent _event, bool isExecute = false)
    {
        // In auto-start mode, SpinProcessEnd followed by GamePlayReady broadcasts GamePlayReady
        // and every other unforced change broadcasts nothing. With auto-start off, every unforced
        // change broadcasts Evt_None.
        MiniGame.eEvent eBefore = m_CurEvent;
        m_CurEvent = _event;
        if (isExecute)
            Execute(_event);
        else
        {
            if (_IsAutoStart)
            {
                if(eBefore == MiniGame.eEvent.Evt_Api_SpinProcessEnd && _event == MiniGame.eEvent.Evt_Api_GamePlayReady)
                    Execute(_event);
            }
            else
            {
                Execute(MiniGame.eEvent.Evt_None);
            }
        }
    }

    public void UpdateUserInfo()
    {
        API_MiniGame_UserInfo_Req req = new API_MiniGame_UserInfo_Req();
        req.USN = GlobalData.g_iMyUserNo;

        Singleton<APIManager>.Instance.SendAPI<API_MiniGame_UserInfo_Res>(req, (API_MiniGame_UserInfo_Res res) =>
        {
            res.PrintLog();

            _UserInfo = res;

            if (res.Result == 0)
            {
                // On success this re-broadcasts the current event rather than a user-info event,
                // so listeners see that event again with fresh user data.
                Execute(m_CurEvent);
            }
            else
            {
                ChangeEvent(MiniGame.eEvent.Evt_Api_Close, true);
            }
        }, APIManager.eParamType.Segment);
    }// UpdateUserInfo()

    #region 미니게임 전체 버튼상태 관리 처리 부분
    public MiniGame.eEvent GetCurEvent()
    {
        return m_CurEvent;
    }

    public void OnApiBasicInfoReq()
    {
        API_MiniGame_BasicInfo_Req req = new API_MiniGame_BasicInfo_Req();
        Singleton<APIManager>.Instance.SendAPI<API_MiniGame_BasicInfo_Res>(req, (API_MiniGame_BasicInfo_Res res) =>
        {
            res.PrintLog();

            _basicInfo = res;
            
            if (_basicInfo.Result == 0)
            {
                ChangeEvent(MiniGame.eEvent.Evt_Api_BasicInfo, true);
            }
            else
            {
                ChangeEvent(MiniGame.eEvent.Evt_Api_Close, true);
            }
        }, APIManager.eParamType.Segment);

        // 설명용 Direcrtion 불러오기.
        MiniGameHelpPopup.InitDirection();
    }//OnApiBasicInfoReq()

    public void OnApiUserInfoReq()
    {
        API_MiniGame_UserInfo_Req req = new API_MiniGame_UserInfo_Req();
        req.USN = GlobalData.g_iMyUserNo;

        Singleton<APIManager>.Instance.SendAPI<API_MiniGame_UserInfo_Res>(req, (API_MiniGame_UserInfo_Res res) =>
        {
            res.PrintLog();

            _UserInfo = res;
            
            if (res.Result == 0)
            {
                // Execute is called directly, so m_CurEvent keeps its previous value.
                Execute(MiniGame.eEvent.Evt_Api_UserInfo);
            }
            else
            {
                ChangeEvent(MiniGame.eEvent.Evt_Api_Close, true);
            }
        }, APIManager.eParamType.Segment);
    }// OnApiUserInfoReq()

    public void UpdateApiUserInfoReq()
    {
        API_MiniGame_UserInfo_Req req = new API_MiniGame_UserInfo_Req();
        req.USN = GlobalData.g_iMyUserNo;

        Singleton<APIManager>.Instance.SendAPI<API_MiniGame_UserInfo_Res>(req, (API_MiniGame_UserInfo_Res res) =>
        {
            res.PrintLog();

            _UserInfo = res;
            _basicInfo.UpdateCheckEndEvent(res.Result);

            if (res.Result == 0)
            {
                ChangeEvent(MiniGame.eEvent.Evt_Api_UpdateUserInfo, true);
            }
            else
            {
                ChangeEvent(MiniGame.eEvent.Evt_Api_Close, true);
            }
        }, APIManager.eParamType.Segment);
    }// UpdateApiUserInfoReq()


    /// <summary>
    /// 게임에서 게임 플레이 요청.
    /// </summary>
    /// <param name="iTicketType"></param>
    public void OnApiGamePlayReq(int iTicketType)
    {
        // GamePlayClicked is recorded before the request, and ChangeEvent's rules decide what
        // listeners get.
        ChangeEvent(MiniGame.eEvent.Evt_Api_GamePlayClicked);

        API_MiniGame_GamePlay_Req req = new API_MiniGame_GamePlay_Req();
        req.USN        = GlobalData.g_iMyUserNo;
        req.TicketType = iTicketType;

        Singleton<APIManager>.Instance.SendAPI<API_MiniGame_GamePlay_Res>(req, (API_MiniGame_GamePlay_Res res) =>
        {
            res.PrintLog();

            _basicInfo.UpdateCheckEndEvent(res.Result);

            if (res.Result == 0)
            {
                // The play data is replaced only on success, so a failed play keeps the previous
                // spin's data.
                _gamePlayInfo = res;

                // Only reward slots with a positive count are added to the tally.
                if (_gamePlayInfo.ItemCount1 > 0)
                {
                    AddGameItem(_gamePlayInfo.ItemType1, _gamePlayInfo.ItemCount1);
                }

                if (_gamePlayInfo.ItemCount2 > 0)
                {
                    AddGameItem(_gamePlayInfo.ItemType2, _gamePlayInfo.ItemCount2);
                }

                // SpinProcess is broadcast after the tally is updated, so listeners see this
                // spin's rewards.
                ChangeEvent(MiniGame.eEvent.Evt_Api_SpinProcess, true);
            }
            else
            {
                ChangeEvent(MiniGame.eEvent.Evt_Api_Close, true);
            }
        }, APIManager.eParamType.Segment);
    }//OnApiGamePlayReq()

    /// <summary>
    /// Returns the first prize whose Distance matches exactly, or null if no prize sits at that
    /// distance.
    /// </summary>
    public API_MiniGame_BasicInfo_Res.TotalDistance_Prize FindFinishPrize(int iDistance)
    {
        foreach (API_MiniGame_BasicInfo_Res.TotalDistance_Prize data in this.basicInfo.TotalDistance_PrizeInfo)
        {
            if (data.Distance == iDistance)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// 자동 돌아갈 때 라벨의 숫자만 변경해줘야하는 경우.
    /// </summary>
    public void UpdateLabelAuto()
    {
        Execute(MiniGame.eEvent.Evt_None);
    }

    #endregion

    #region 획득한 보상 저장 및 처리 
    private void AddGameItem(int itemType, long itemCount)
    {
        if (m_DicItemDatas == null)
            m_DicItemDatas = new Dictionary<int, List<long>>();

        // Type 2 keeps each win as its own entry, while other types keep one running sum at index
        // 0. Type 1 winning 100 and then 50 gives [150]; type 2 winning 1 and then 3 gives [1, 3].
        if (m_DicItemDatas.Count > 0 && m_DicItemDatas.ContainsKey(itemType))
        {
            if (itemType == 2)
            {
                m_DicItemDatas[itemType].Add(itemCount);
            }
            else
            {
                List<long> listItems = m_DicItemDatas[itemType];
                long lCnt = listItems[0];
                lCnt += itemCount;
                listItems[0] = lCnt;
                m_DicItemDatas[itemType] = listItems;
            }
        }
        else
        {
            List<long> listItems = new List<long>();
            listItems.Add(itemCount);
            m_DicItemDatas.Add(itemType, listItems);
        }
    }

    public Dictionary<int, List<long>> GetGainItemDatas()
    {
        return m_DicItemDatas;
    }

    // 획득한 보상이 있는 여부.
    public bool GetIsReward()
    {
        // True only when the tally exists and holds at least one type.
        return !(m_DicItemDatas == null || m_DicItemDatas.Count <= 0);
    }

    public bool GetListToType(int key, out List<long> listData)
    {
        // Call this only after GetIsReward returns true, because the dictionary is null until the
        // first win.
        return m_DicItemDatas.TryGetValue(key, out listData);
    }

    public void SetClearGainItem()
    {
        // Empties each list and then the dictionary, keeping the dictionary instance for later
        // wins.
        if (m_DicItemDatas != null && m_DicItemDatas.Count > 0)
        {
            foreach (KeyValuePair<int, List<long>> item in m_DicItemDatas)
            {
                item.Value.Clear();
            }
            m_DicItemDatas.Clear();
        }
    }
    #endregion

    public bool Is_RunningEvent()
    {
        // The event counts as running when basic info succeeded and GameStatus is non-zero.
        if (_basicInfo.Result == 0 && _basicInfo.GameStatus != 0)
        {
            return true;
        }

        return false;
    }

    public bool Is_RealRunningEvent()
    {
        // Also requires the user-info and game-play replies to have succeeded.
        if (_basicInfo.Result      == 0
            && _basicInfo.GameStatus != 0
            && _UserInfo.Result      == 0
            && _gamePlayInfo.Result  == 0)
        {
            return true;
        }

        return false;
    }

    public bool IsPossible_Get_EventTicket()
    {
        // Tickets are available only when GameStatus is exactly 1.
        if (_basicInfo.Result == 0 && 1 == _basicInfo.GameStatus)
        {
            return true;
        }

        return false;
    }
}
