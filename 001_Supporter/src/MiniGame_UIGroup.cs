/*
 * Shows the mini game's status panel and plays the reward popups. Start calls InitUI, which builds
 * the static m_MiniGamePopup and finds the labels and sprites by fixed paths. While the panel is
 * enabled, CheckMiniGame receives ObserverMiniGame events and refreshes the distance, the bonus
 * spins left, a countdown to the next reset, and the next two total-distance prizes, all read from
 * the observer's basicInfo, userInfo and gamePlayInfo. MiniGameBlockPopup queues comma-separated
 * reward strings and plays them one at a time. It chains DirectionManager tween callbacks until
 * the last entry, which hides the popup, empties the queue and raises Evt_Api_GamePlayReady.
 */
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniGame_UIGroup : MonoBehaviour
{
    UILabel _lblTotalMove;
    UILabel _lblBonusSpineCnt;
    UILabel _lblInitalizeTime;

    // 획득 가능 아이템.
    UILabel _lblPrize0_Name;
    UILabel _lblPrize0_Product;
    UISprite _sprPrize0_Type;
    GameObject m_CompltePrize0;

    UILabel _lblPrize1_Name;
    UILabel _lblPrize1_Product;
    UISprite _sprPrize1_Type;
    GameObject m_CompltePrize1;

    #region 당첨 팝업 연출 처리용 public class
    // 당첨 팝업 연출 처리용 public class
    public static MiniGameBlockPopup m_MiniGamePopup;

    public class MiniGameBlockPopup
    {
        /// <summary>
        /// These are the durations of the final hold-and-move tween for a block entry (1.8 s) and a
        /// gift entry (1.2 s).
        /// </summary>
        readonly float BLOCK_END_TIME = 1.8f;
        readonly float GIFT_END_TIME = 1.2f;
        /// <summary>
        /// Index of the queue entry now playing; CBDirNextGetItem advances it and CBDirEndGetItem
        /// resets it to 0.
        /// </summary>
        public int m_Index;
        public GameObject m_PopupItem;
        public GameObject m_Back;
        public GameObject m_Start;
        public GameObject m_ItemPos;

        /// <summary>
        /// This is the gift box template that is cloned for each non-block entry. Each
        /// AddListGetItem call overwrites it, so every entry in a batch clones the box passed last.
        /// </summary>
        GameObject m_AniBox;
        List<string> m_ListGetItem;

        /// <summary>
        /// Finds the popup parts under panel/Anchor_Top/PupupItem and hides the popup root, so
        /// nothing shows until DirGetItem runs.
        /// </summary>
        public MiniGameBlockPopup(Transform tf)
        {
            m_Index = 0;
            m_ListGetItem = new List<string>();

            Util.SafeFindGameObject(ref m_PopupItem, tf, "panel/Anchor_Top/PupupItem");
            Util.SafeFindGameObject(ref m_Back, tf, "panel/Anchor_Top/PupupItem/Back");
            Util.SafeFindGameObject(ref m_Start, tf, "panel/Anchor_Top/PupupItem/Start");
            Util.SafeFindGameObject(ref m_ItemPos, tf, "panel/Anchor_Top/PupupItem/Back/ItemPos");

            m_PopupItem.SetActive(false);
        }

        /// <summary>
        /// Each entry must hold at least four comma-separated fields: animation kind, direction
        /// name, direction path and small image name. DirGetItem and CBDirGiftShow index up to [3].
        /// </summary>
        public void AddListGetItem(string data, GameObject aniBox)
        {
            m_AniBox = aniBox;
            m_ListGetItem.Add(data);
        }

        /// <summary>
        /// Plays the entry at m_Index; if the queue is empty or already played through, it returns
        /// and shows nothing.
        /// </summary>
        public void DirGetItem()
        {
            if (m_Index >= m_ListGetItem.Count)
                return;

            m_PopupItem.SetActive(true);
            m_Back.SetActive(true);
            m_Start.SetActive(true);

            // The target position is taken from m_ItemPos each time, so it follows the popup's
            // current layout.
            Vector3 ItemPos = DirectionManager.Instance.GetCalculatePos(m_ItemPos);
            StartDirBack();

            string[] aniData = m_ListGetItem[m_Index].Split(',');

            string resultAni = aniData[0];
            string aniDirName = aniData[1];
            string aniDirPath = aniData[2];
            string smallImg = aniData[3];

            PassParam passDefaultData = new PassParam(resultAni, true);
            // A "block" entry flies straight to the item slot; any other kind first clones and
            // opens a gift box, then continues through CBDirGiftShow and CBDirGifrDelay.
            if (resultAni == "block")
            {
                Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_REWARD_POPUP1);

                // The same 20-unit lift is applied in CBDirGifrDelay, so both kinds of entry
                // settle at the same point.
                ItemPos.y += 20.0f;
                GameObject aniObj = DirectionManager.Instance.CreateDirObject(DirectionManager.DIR_OBJECT_TYPE.MIX, ItemPos, aniDirName, aniDirPath);
                // The object starts at zero scale and stays invisible until the Scale tween below
                // grows it from 0.6 to 0.9.
                aniObj.transform.localScale = Vector3.zero;

                // The last entry's tween finishes in CBDirEndGetItem and every earlier one in
                // CBDirNextGetItem. With three entries, indexes 0 and 1 chain on and index 2 ends
                // the batch.
                if (m_Index == m_ListGetItem.Count - 1)
                    DirectionManager.Instance.Move(aniObj, ItemPos, BLOCK_END_TIME, 0, passDefaultData, CBDirEndGetItem, iTween.EaseType.linear);
                else
                    DirectionManager.Instance.Move(aniObj, ItemPos, BLOCK_END_TIME, 0, passDefaultData, CBDirNextGetItem, iTween.EaseType.linear);

                DirectionManager.Instance.Scale(aniObj, Vector3.one * 0.6f, (Vector3.one * 0.9f), 0.3f, 0.4f, null, null, iTween.EaseType.easeOutBack);
                DirectionManager.Instance.Alpha(aniObj, 0.1f, 1.0f, 0.2f, 0.4f);
            }
            else   // default item animation
            {
                Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_REWARD_POPUP2);

                float imgShowTime = 0.4f;
                Vector3 itemPos = new Vector3(65, 100.0f, 0.0f);
                GameObject aniBoxObj = DirectionManager.Instance.CreateCloneObject(m_AniBox, Define.NO_POSITION);
                aniBoxObj.transform.localScale = Vector3.one * 1.4f;
                // A sorting order of 2000 keeps the box above the popup; the item object made in
                // CBDirGiftShow gets 2001, so it draws over the box.
                aniBoxObj.GetComponent<MeshRenderer>().sortingOrder = 2000;
                aniBoxObj.name = m_AniBox.gameObject.name;

                // The whole entry string travels in the parameter, so CBDirGiftShow can split it
                // again once this tween completes.
                PassParam param = new PassParam(itemPos, m_ListGetItem[m_Index]);
                DirectionManager.Instance.Move(aniBoxObj, Define.NO_POSITION, 0, imgShowTime, param, CBDirGiftShow, iTween.EaseType.linear);
            }
        }

        #region 상자 이펙트 모션 처리
        void StartDirBack()
        {
            // m_Back is squashed to a tenth of its height first, so the Scale tween opens it
            // vertically to 2.3.
            m_Back.transform.localScale = new Vector3(1, 0.1f, 1);
            DirectionManager.Instance.Move(m_Start, (Vector3.left * 1000), (Vector3.right * 1000), 0.2f, 0.1f, null, null, iTween.EaseType.linear);
            DirectionManager.Instance.Scale(m_Back, new Vector3(1, 2.3f, 1), 0.2f, 0.3f, null, null);
        }
        #endregion

        /// <summary>
        /// Plays the cloned box's "&lt;smallImg&gt;_open" animation once at 1.2× speed; a small
        /// image named box01 would play box01_open. It then spawns the reward item rising out of
        /// the box.
        /// </summary>
        public void CBDirGiftShow(PassParam completeparams)
        {
            string[] aniData = completeparams.m_PassData.Split(',');

            string resultAni    = aniData[0];
            string aniDirName   = aniData[1];
            string aniDirPath   = aniData[2];
            string smallImg     = aniData[3];

            SkeletonAnimation aniInfo = completeparams.m_Obj.GetComponent<SkeletonAnimation>();
            string animationKey = smallImg;
            animationKey += "_open";
            aniInfo.loop = false;
            aniInfo.timeScale = 1.2f;
            aniInfo.AnimationName = animationKey;

            Vector3 giftBoxPos = completeparams.m_StartPos;
            // The box is held in place for GIFT_END_TIME + 0.6 = 1.8 s, which covers the item's
            // 0.6 s rise and its 1.2 s hold.
            DirectionManager.Instance.Move(completeparams.m_Obj, giftBoxPos, giftBoxPos, GIFT_END_TIME + 0.6f, 0, new PassParam(true));

            Vector3 ImgInitPos = DirectionManager.Instance.GetCalculatePos(m_ItemPos);
            Vector3 ItemPos = DirectionManager.Instance.GetCalculatePos(m_ItemPos);
            ItemPos.y += 20.0f;

            GameObject aniObj = DirectionManager.Instance.CreateDirObject(DirectionManager.DIR_OBJECT_TYPE.MIX, ImgInitPos, aniDirName, aniDirPath);
            aniObj.transform.localScale = Vector3.zero;
            // sorting order 재수정.
            UIPanel uiPanel = aniObj.AddComponent<UIPanel>();
            uiPanel.useSortingOrder = true;
            uiPanel.sortingOrder = 2001;

            PassParam passDefaultData = new PassParam(resultAni, false);
            DirectionManager.Instance.Move(aniObj, new Vector3(65.0f, 180.0f, 0.0f), ItemPos, 0.6f, 0.0f, passDefaultData, CBDirGifrDelay, iTween.EaseType.linear);
            DirectionManager.Instance.Scale(aniObj, Vector3.one * 0.2f, (Vector3.one * 0.9f), 0.6f, 0.2f, null, null, iTween.EaseType.easeOutBack);
            DirectionManager.Instance.Alpha(aniObj, 0.0f, 1.0f, 0.6f, 0.2f);
        }

        /// <summary>
        /// Runs after the gift item has risen, and holds it at the item slot with the same
        /// last-entry branching as the block path.
        /// </summary>
        public void CBDirGifrDelay(PassParam completeparams)
        {
            Vector3 ItemPos = DirectionManager.Instance.GetCalculatePos(m_ItemPos);
            ItemPos.y += 20.0f;
            PassParam passDefaultData = new PassParam(completeparams.m_PassData, true);
            if (m_Index == m_ListGetItem.Count - 1)
                DirectionManager.Instance.Move(completeparams.m_Obj, ItemPos, GIFT_END_TIME, 0, passDefaultData, CBDirEndGetItem, iTween.EaseType.linear);
            else
                DirectionManager.Instance.Move(completeparams.m_Obj, ItemPos, GIFT_END_TIME, 0, passDefaultData, CBDirNextGetItem, iTween.EaseType.linear);
        }

        /// <summary>
        /// Hides the popup parts before moving to the next entry; DirGetItem shows them again, so
        /// each entry starts from a hidden popup.
        /// </summary>
        public void CBDirNextGetItem(PassParam completeparams)
        {
            m_PopupItem.SetActive(false);
            m_Back.SetActive(false);
            m_Start.SetActive(false);

            m_Index++;
            DirGetItem();
        }

        /// <summary>
        /// Ends the batch: hides the popup parts if they still exist, raises play-ready, and resets
        /// the index and queue so the next batch starts at entry 0.
        /// </summary>
        public void CBDirEndGetItem(PassParam completeparams)
        {
            if (m_PopupItem != null)
                m_PopupItem.SetActive(false);

            if (m_Back != null)
                m_Back.SetActive(false);

            if (m_Start != null)
                m_Start.SetActive(false);

            // No isExecute flag is passed, so in auto-start mode this event reaches listeners only
            // when the previous event was Evt_Api_SpinProcessEnd.
            ClassSingleton<ObserverMiniGame>.Instance.ChangeEvent(MiniGame.eEvent.Evt_Api_GamePlayReady);

            m_Index = 0;
            m_ListGetItem.Clear();
            if (m_AniBox != null)
                m_AniBox = null;
        }
    }
    #endregion

    #region Popup 관련 처리
    private void InitUI()
    {
        Transform panel = transform;
        // The popup player is built before the label lookups; it finds its own objects under the
        // same root.
        m_MiniGamePopup = new MiniGameBlockPopup(panel);
        Util.SafeFindComponent<UILabel>(ref _lblBonusSpineCnt, panel, "panel/Anchor_Top/State/BonusSpin/lblRemain");
        Util.SafeFindComponent<UILabel>(ref _lblTotalMove    , panel, "panel/Anchor_Top/State/Distance/lblDistance");
        Util.SafeFindComponent<UILabel>(ref _lblInitalizeTime, panel, "panel/Anchor_Top/State/BonusSpin/time/lblTime");

        Util.SafeFindComponent<UILabel> (ref _lblPrize0_Name   , panel, "panel/Anchor_Left/trPrize/prize0/lblName");
        Util.SafeFindComponent<UILabel> (ref _lblPrize0_Product, panel, "panel/Anchor_Left/trPrize/prize0/lblProduct");
        Util.SafeFindComponent<UISprite>(ref _sprPrize0_Type   , panel, "panel/Anchor_Left/trPrize/prize0/sprPrize");
        Util.SafeFindGameObject(ref m_CompltePrize0, panel, "panel/Anchor_Left/trPrize/prize0/Complete");

        Util.SafeFindComponent<UILabel> (ref _lblPrize1_Name   , panel, "panel/Anchor_Left/trPrize/prize1/lblName");
        Util.SafeFindComponent<UILabel> (ref _lblPrize1_Product, panel, "panel/Anchor_Left/trPrize/prize1/lblProduct");
        Util.SafeFindComponent<UISprite>(ref _sprPrize1_Type   , panel, "panel/Anchor_Left/trPrize/prize1/sprPrize");
        Util.SafeFindGameObject(ref m_CompltePrize1, panel, "panel/Anchor_Left/trPrize/prize1/Complete");
    }// InitUI()

    // Start is called before the first frame update
    void Start()
    {
        InitUI();
    }//Start()

    /// <summary>
    /// 이동거리 설정하기.
    /// </summary>
    public void SetDistance()
    {
        int iDis = ClassSingleton<ObserverMiniGame>.Instance.userInfo.TotalDistance;
        // Shows the user's stored total distance; DirSetDistance writes the same format with a
        // value supplied by the caller.
        _lblTotalMove.text = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_MSG2"), iDis);
    }//SetDistance()

    public void DirSetDistance(int iDis)
    {
        // This is the iTween onUpdate target from EvtState_SetDistance, so it runs once per tween
        // step with the current count.
        _lblTotalMove.text = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_MSG2"), iDis);
    }// DirSetDistance()

    /// <summary>
    /// 보너스 스핀 진행 카운트 설정.
    /// </summary>
    public void SetBonusSpinCnt()
    {
        // Spins left = DAY_MAX_CNT minus TodayCount. The number is white when none are used, green
        // while some remain, and red at zero or below. For example, with a maximum of 5 and 2
        // used, it shows a green 3. The [rrggbb]…[-] tags are NGUI colour markup.
        int iLeft = MiniGame.Define.DAY_MAX_CNT - ClassSingleton<ObserverMiniGame>.Instance.userInfo.TodayCount;
        string strColor = "";
        if(iLeft == MiniGame.Define.DAY_MAX_CNT)
        {
            strColor = "[ffffff]" + iLeft.ToString() + "[-]";
        }
        else if(iLeft > 0)
        {
            strColor = "[00ff00]" + iLeft.ToString() + "[-]";
        }
        else
        {
            strColor = "[ff0000]" + iLeft.ToString() + "[-]";
        }

        _lblBonusSpineCnt.text = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_MSG1"), strColor, MiniGame.Define.DAY_MAX_CNT);
    }// SetBonusSpinCnt()

    /// <summary>
    /// Bonus spin 초기화 시간 설정.
    /// </summary>
    public void SetInitalizeTime()
    {
        DateTime dtStart  = DateTime.UtcNow;
        // The target is always 15:00 UTC of the next day. Hours, Minutes and Seconds leave out
        // whole days, so the label still reads the time to the next 15:00: at 10:00 the span is 29
        // h and shows 05:00:00, and at 16:00 it is 23 h and shows 23:00:00.
        DateTime dtTarget = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day
                                        ,15, 0, 0); // 시간이 15시다. 15시
        dtTarget          = dtTarget.AddDays(1);
        TimeSpan projSpan = dtTarget.Subtract(dtStart);
        _lblInitalizeTime.text = projSpan.Hours.ToString("00") + ":" + projSpan.Minutes.ToString("00") + ":" + projSpan.Seconds.ToString("00");

        // The coroutine is stopped by name before it starts, so repeated Evt_Api_UserInfo events
        // leave one countdown running. A string-based StopCoroutine only stops coroutines started
        // by name.
        StopCoroutine("IERemainTime");
        StartCoroutine("IERemainTime");
    }// SetInitalizeTime()

    public void SetNextItem()
    {
        // Slot 0 is the first prize beyond the user's distance and slot 1 the last prize in the
        // list. An empty slot shows its Complete marker instead of prize details.
        API_MiniGame_BasicInfo_Res.TotalDistance_Prize[] arrPrize = GetBlockTotalInfo();
        if (arrPrize[0] != null)
        {
            m_CompltePrize0.gameObject.SetActive(false);
            _lblPrize0_Name.text = StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD1");
            SetPrize(0, arrPrize[0].ItemType, arrPrize[0].ItemCount);
        }
        else
        {
            m_CompltePrize0.gameObject.SetActive(true);
        }

        if (arrPrize[1] != null)
        {
            m_CompltePrize1.gameObject.SetActive(false);

            // Distances under 1000 are shown as they are with REWARD6; larger ones are divided by
            // 1000, so 2500 becomes 2.5 with REWARD10.
            if (arrPrize[1].Distance < 1000)
            {
                string strText = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD6"), arrPrize[1].Distance);
                _lblPrize1_Name.text = strText;
            }
            else
            {
                string strText = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD10"), (float)((float)arrPrize[1].Distance / 1000.0f));
                _lblPrize1_Name.text = strText;
            }

            SetPrize(1, arrPrize[1].ItemType, arrPrize[1].ItemCount);
        }
        else
        {
            m_CompltePrize1.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Counts down once per second until stopped, reusing one cached WaitForSeconds. It waits first
    /// because SetInitalizeTime has already written the first value. The target is fixed when the
    /// coroutine starts.
    /// </summary>
    public IEnumerator IERemainTime()
    {
        DateTime dtTarget = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day
                                        ,15, 0, 0); // 시간이 15시다. 15시
        dtTarget          = dtTarget.AddDays(1);

        WaitForSeconds wfs = YieldCache.WaitForSeconds(1.0f);
        yield return wfs;

        while (true)
        {
            DateTime dtNow    = DateTime.UtcNow;
            TimeSpan projSpan = dtTarget.Subtract(dtNow);
            _lblInitalizeTime.text = projSpan.Hours.ToString("00") + ":" + projSpan.Minutes.ToString("00") + ":" + projSpan.Seconds.ToString("00");

            yield return wfs;
        }
    }

    private void EvtState_SetDistance()
    {
        // Each roll step counts as 10 distance units. For example, a total of 150 with RollNumber
        // 3 counts from 120 to 150 over 3 × fAniBlockTime seconds.
        int iStartDis = ClassSingleton<ObserverMiniGame>.Instance.gamePlayInfo.TotalDistance - (ClassSingleton<ObserverMiniGame>.Instance.gamePlayInfo.RollNumber * 10);
        int iTargetDis = ClassSingleton<ObserverMiniGame>.Instance.gamePlayInfo.TotalDistance;
        float fAniTime = MiniGame.Define.fAniBlockTime * ClassSingleton<ObserverMiniGame>.Instance.gamePlayInfo.RollNumber;
        // iTween calls DirSetDistance by name on this gameObject for each interpolated value.
        iTween.ValueTo(gameObject, iTween.Hash("from", iStartDis, "to", iTargetDis, "onUpdate", "DirSetDistance", "time", fAniTime));
    }

    /// 1. Type : AccountMoney, 2. Type : ItemBox 3. Type : StampBook
    public void SetPrize(int idx, int iPrizeType, long lItemCount)
    {
        // An idx of 0 selects slot 0's widgets and any other value selects slot 1's.
        UISprite sprPrizeType = (idx == 0) ? _sprPrize0_Type : _sprPrize1_Type;
        UILabel  lblPrizeProd = (idx == 0) ? _lblPrize0_Product : _lblPrize1_Product;

        // Types 1 and 2 show the count as money text, and type 3 shows the raw count. Any other
        // type leaves the slot's sprite and label unchanged.
        switch (iPrizeType)
        {
        case 1:
            {
                sprPrizeType.spriteName       = "mini_info_item01";
                sprPrizeType.SetDimensions(70, 64);
                lblPrizeProd.text     = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD7"), GameManager.Instance.ToStringMoney(lItemCount, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
            }
            break;
        case 2:
            {
                sprPrizeType.spriteName       = "inbox_item_003";
                sprPrizeType.SetDimensions(80, 55);
                lblPrizeProd.text     = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD8"), GameManager.Instance.ToStringMoney(lItemCount, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
            }
            break;
        case 3:
            {
                sprPrizeType.spriteName       = Define.CARD_PACK_BACK_NAME;
                sprPrizeType.SetDimensions(63, 85);
                lblPrizeProd.text     = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD9"), lItemCount);
            }
            break;
        }
    }// SetPrize()

    /// <summary>
    /// Scans the prizes in array order for the first whose Distance exceeds the user's total, puts
    /// it in slot 0, puts the array's last entry in slot 1, and stops. For prizes at 100, 300 and
    /// 500 with a user at 150, the slots are 300 and 500; at 350 both are 500; at 500 or more both
    /// stay null.
    /// </summary>
    private API_MiniGame_BasicInfo_Res.TotalDistance_Prize[] GetBlockTotalInfo()
    {
        int iIndex = 0;
        API_MiniGame_BasicInfo_Res.TotalDistance_Prize[] arrRes = new API_MiniGame_BasicInfo_Res.TotalDistance_Prize[2];

        try
        {
            int iDis = ClassSingleton<ObserverMiniGame>.Instance.userInfo.TotalDistance;
            int iMax = ClassSingleton<ObserverMiniGame>.Instance.basicInfo.TotalDistance_PrizeInfo.Length;
            for(int i=0; i<iMax; i++)
            {
                if(ClassSingleton<ObserverMiniGame>.Instance.basicInfo.TotalDistance_PrizeInfo[i].Distance > iDis)
                {
                    iDis = ClassSingleton<ObserverMiniGame>.Instance.basicInfo.TotalDistance_PrizeInfo[i].Distance;
                    arrRes[iIndex] = ClassSingleton<ObserverMiniGame>.Instance.basicInfo.TotalDistance_PrizeInfo[i];

                    if(iIndex == 0)
                    {
                        iIndex++;

                        // 다음꺼 없으면 여기서 반복문 끝내고, 마지막꺼 가져오기.
                        arrRes[iIndex] = ClassSingleton<ObserverMiniGame>.Instance.basicInfo.TotalDistance_PrizeInfo[iMax-1];
                        break;
                    }
                }
            }
        }
        catch
        {
            // If an exception occurs, for example a null prize array, it is logged and the slots
            // filled so far are returned.
            Debug.LogError("        Error GetBlockTotalInfo       ");
        }

        return arrRes;
    }

    #endregion

    #region observer evt 처리부분
    private void OnEnable()
    {
        // Attach here and Detach in OnDisable keep this panel subscribed only while it is enabled.
        ClassSingleton<ObserverMiniGame>.Instance.Attach(CheckMiniGame);
    }

    private void OnDisable()
    {
        ClassSingleton<ObserverMiniGame>.Instance.Detach(CheckMiniGame);
    }

    public void CheckMiniGame(MiniGame.eEvent _event)
    {
        switch(_event)
        {
        // User info triggers a full refresh; an updated user info only recounts spins; the end of
        // a spin animates distance and the prize slots; Close shows a toast and then closes the
        // mini game popup.
        case MiniGame.eEvent.Evt_Api_UserInfo :
            SetDistance();
            SetBonusSpinCnt();
            SetInitalizeTime();
            SetNextItem();
            break;
        case MiniGame.eEvent.Evt_Api_UpdateUserInfo :
            SetBonusSpinCnt();
            break;
        case MiniGame.eEvent.Evt_Api_SpinProcessEnd :
            EvtState_SetDistance();
            SetNextItem();
            break;
        case MiniGame.eEvent.Evt_Api_Close :
            Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_OLYMPICPOPUP_EVENTEND"), ToastPopup.ePos.ePos_Center);
            PopupManager.Instance.GetSafePopupByType<MiniGamePopup>(PopupManager.Popup_Type.MINIGAME).OnClickClose(null);
            break;
        default:
            break;
        }
    }
    #endregion
}
