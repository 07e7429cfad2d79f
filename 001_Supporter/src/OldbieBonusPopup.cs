/*
 * Handles the attendance bonus flow from server replies. The static callbacks parse the JSON and
 * store LastDayCount and whether today's reward was taken in GlobalData. They also set the lobby's
 * IS_NEWBIE flag and then queue, open or skip this popup. The popup's handlers parse the same
 * reply again and build the Data object shared with the view. They then start the countdown and
 * the view's slot-state coroutine, both running on this MonoBehaviour.
 */
using System;
using SimpleJSON;
using UnityEngine;

public class OldbieBonusPopup : PopupBase
{
    [Serializable]
    public class Data
    {
        /// <summary>
        /// Host for the view's coroutines; Init points it at this popup.
        /// </summary>
        public MonoBehaviour mono;
        /// <summary>
        /// Zero-based slot of today's reward, set by the handlers to GlobalData._lastDayCount - 1.
        /// </summary>
        public int currentDayIndex;
        
        /// <summary>
        /// Event end time: the handlers set it to DateTime.Now, then SetRemainDate adds the
        /// remaining seconds.
        /// </summary>
        public DateTime remainTime;

        public readonly int MAX_ITEMOLDBIEBONUS = 11;

        public void Clear()
        {
            mono = null;
            currentDayIndex = 0;
            remainTime = new DateTime(0);
        }
    }
    
    public OldbieBonusPopupView view;
    private Data _data;
    public static int numItemOldbieBonus = 0;

    /// <summary>
    /// Each response handler calls this first, so every handled reply works on a fresh Data object.
    /// </summary>
    private void Init()
    {
        _data = new Data();
        _data.mono = this;
        
        view.SetData(_data);
        numItemOldbieBonus = _data.MAX_ITEMOLDBIEBONUS;
    }

    public override void ClosePopup()
    {
        base.ClosePopup();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        view.Clear();
        view = null;
        _data.Clear();
        _data = null;
    }

    private void SetRemainDate(int remainMin)
    {
        // The value is added as seconds, so remainTime must already hold the current time.
        // Example: EventEndSecond 90000 puts the end 25 hours from now.
        _data.remainTime = _data.remainTime.AddSeconds(remainMin);

        view.RunRemainResetTimeSchedule();
    }
    
    /// <summary>
    /// Callback for the first request. Result 0 marks today's reward as not yet taken. An
    /// AttendanceType other than 1 queues this popup with the same download item, so the popup
    /// later parses this very reply.
    /// </summary>
    public static void OnSuccessGetOldbieBonusData(CDownManagerItem __json)
    {
        string rtnString = __json.objDownloaded as string;
        Debug.Log(string.Format("CBApiNewbieBonus => {0}", rtnString));

        JSONNode jsonNode = JSON.Parse(rtnString);
        if (jsonNode == null)
        {
            return;
        }

        // A reply that does not parse returns before this point. Every branch except 12 registers
        // the DAILY_BONUS order; code 12 instead turns the flag off and calls the regular daily
        // bonus API.
        int node_Code = jsonNode["Result"].AsInt;

        if (node_Code == 0)
        {
            string rtnMsg = jsonNode["RtnMsg"].Value;
            int remainTime = jsonNode["EventEndSecond"].AsInt;
            int bonustype = jsonNode["AttendanceType"].AsInt;

            GlobalData._lastDayCount = jsonNode["LastDayCount"].AsInt;

            bool typeCheck = bonustype == 1 ? true : false;
            GlobalData._isRewardEventToday = false;
            
            
            Debug.Log("GlobalData._isRewardEventToday : " +  GlobalData._isRewardEventToday);
            Debug.Log("Load OnSuccessGetOldbieBonusData : " + rtnMsg);
            Debug.Log("OldbieBonus remainTime : " + jsonNode["EventEndSecond"].AsInt);
            Debug.Log("오늘까지 출석한 일수? " + GlobalData._lastDayCount);

            if(typeCheck == false)
            {
                OnOffNewBieEvent(true);

                Debug.Log("[mira] Oldbie User : " + rtnString);

                // Runs when the queued order comes up, casting the created popup and giving it the
                // same __json.
                ClassSingleton<PopupOrderManager>.Instance.DoAddOrder(PopupManager.Popup_Type.OLDBIEBONUS_POPUP, popup =>
                (popup as OldbieBonusPopup).CBApiOldbieBonus(__json), 1);
                ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.DAILY_BONUS);
            }
            else
            {
                OnOffNewBieEvent(true);

                Debug.Log("[mira] Newbie User : " + rtnString);

                ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.DAILY_BONUS);
            }

        }
        else if (node_Code == 12)
        {
            Debug.Log("NewbieBonusEvent 끝난 유저 기존 출석 이벤트 호출.");

            OnOffNewBieEvent(false);
            DailyBonusPopup.GetAPI_GetMyDailyBonusData();
        }
        else if (node_Code == 13)
        {
            OnOffNewBieEvent(true);

            Debug.Log("오늘 NewbieBonusEvent 보상 이미 받음.");

            // Code 13 records that today's reward was taken and queues no popup.
            GlobalData._isRewardEventToday = true;

            Debug.Log("GlobalData._isRewardEventToday : " +  GlobalData._isRewardEventToday);

            ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.DAILY_BONUS);
        }
        else
        {
            OnOffNewBieEvent(false);

            Debug.LogWarning("node_Code is wrong: " + node_Code);
            ClassSingleton<PopupOrderManager>.Instance.OnOrderRegistered(PopupOrderManager.E_ORDER_KIND.DAILY_BONUS);
        }
    }

    /// <summary>
    /// Callback for a repeat request: codes 0 and 13 both mark today's reward as taken. An
    /// AttendanceType other than 1 removes the loading indicator and creates the popup at once
    /// instead of queuing it.
    /// </summary>
    public static void OnSuccessReGetOldbieBonusData(CDownManagerItem __json)
    {
        string rtnString = __json.objDownloaded as string;
        Debug.Log(string.Format("CBApiReOldbieBonus => {0}", rtnString));

        JSONNode jsonNode = JSON.Parse(rtnString);
        if (jsonNode == null)
        {
            return;
        }

        int node_Code = jsonNode["Result"].AsInt;

        if (node_Code == 0 || node_Code == 13)
        {
            string rtnMsg = jsonNode["RtnMsg"].Value;
            int remainTime = jsonNode["EventEndSecond"].AsInt;
            int bonustype = jsonNode["AttendanceType"].AsInt;

            GlobalData._lastDayCount = jsonNode["LastDayCount"].AsInt;

            bool typeCheck = bonustype == 1 ? true : false;
            GlobalData._isRewardEventToday = true;

            Debug.Log("GlobalData._isRewardEventToday : " +  GlobalData._isRewardEventToday);
            Debug.Log("Load OnSuccessGetOldbieBonusData : " + rtnMsg);
            Debug.Log("NewbieBonus remainTime : " + jsonNode["EventEndSecond"].AsInt);
            Debug.Log("오늘까지 출석한 일수? " + GlobalData._lastDayCount);

            Debug.Log("오늘 NewbieBonusEvent 보상 이미 받음.");

            if (typeCheck == false)
            {
                Debug.Log("[mira] ReOewbie User : " + rtnString);

                PopupManager.Instance.DeleteLoading();

                PopupManager.Instance.CreatePopup<OldbieBonusPopup>(PopupManager.Popup_Type.OLDBIEBONUS_POPUP, PopupManager.Popup_ActionType.ScaleAction).CBApiReOldbieBonus(__json);
            }
            else
            {
                Debug.Log("[mira] Newbie User : " + rtnString);
            }
        }
        else
        {
            Debug.LogWarning("node_Code is wrong: " + node_Code);
        }
    }
    
    private void CBApiOldbieBonus(CDownManagerItem __json)
    {
        this.Init();

        this._data.currentDayIndex = 0;
        // Defaults come first, so a failed or unparsable reply leaves index 0 and the current
        // time.
        this._data.remainTime = DateTime.Now;

        string rtnString = __json.objDownloaded as string;
        Debug.Log(string.Format("CBApiOldbieBonus => {0}", rtnString));

        JSONNode jsonNode = JSON.Parse(rtnString);
        if (jsonNode == null) return;

        bool checkCode = jsonNode["Result"].AsInt == 0 ? true : false;

        if (checkCode == true)
        {
            int _eventEndSecond = jsonNode["EventEndSecond"].AsInt;
            int _lastDayCount = GlobalData._lastDayCount;

            this.SetRemainDate(_eventEndSecond);

            // LastDayCount counts from 1 and the slot index from 0: a count of 3 puts today at
            // slot 2, and a count of 0 gives -1.
            this._data.currentDayIndex = _lastDayCount-1;
            Debug.Log("[mira] currentDayIndex : " + _data.currentDayIndex);

            // Runs on this popup, so Unity stops the coroutine when the popup is destroyed; 0.15
            // is passed as the delay.
            this.StartCoroutine(this.view.SetCurrentState(0.15f));
        }
        else
        {
            Debug.Log("CBApiOldbieBonus failed");
        }
    }

    /// <summary>
    /// Same steps as CBApiOldbieBonus, except that Result 13 is accepted along with 0.
    /// </summary>
    private void CBApiReOldbieBonus(CDownManagerItem __json)
    {
        this.Init();

        this._data.currentDayIndex = 0;
        this._data.remainTime = DateTime.Now;

        string rtnString = __json.objDownloaded as string;
        Debug.Log(string.Format("CBApiOldbieBonus => {0}", rtnString));

        JSONNode jsonNode = JSON.Parse(rtnString);
        if (jsonNode == null) return;

        int code = jsonNode["Result"].AsInt;
        
        Debug.Log("CBApiReOldbieBonus" + code);

        bool checkCode = code == 0 || code == 13 ? true : false;

        if (checkCode == true)
        {
            int _eventEndSecond = jsonNode["EventEndSecond"].AsInt;
            int _lastDayCount = GlobalData._lastDayCount;

            this.SetRemainDate(_eventEndSecond);

            this._data.currentDayIndex = _lastDayCount-1;
            Debug.Log("[mira] currentDayIndex : " + _data.currentDayIndex);

            this.StartCoroutine(this.view.SetCurrentState(0.15f));
        }
        else
        {
            Debug.Log("CBApiReOldbieBonus failed");
        }
    }

    private static void OnOffNewBieEvent(bool b)
    {
        LobbyScene openScene = SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>();
        // Does nothing when the open scene has no LobbyScene component.
        if (null != openScene)
        {
            openScene.IS_NEWBIE = b;
        }
    }
}
