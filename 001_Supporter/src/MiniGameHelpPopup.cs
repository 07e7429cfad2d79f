/*
 * Builds the mini game help popup: a fixed description plus one card per total-distance prize,
 * laid out in two rows and stamped "complete" once the player's total distance reaches that prize.
 * Start runs InitUI, InitItemData and SetItemData in that order, so cards exist and are filled
 * before the stamping coroutine reads them. The nested DataItemMiniGameHelp wraps one card's child
 * objects and handles its text, sprites and complete markers. The static m_SaveCompleteIndex
 * carries over how many cards were already stamped, so later openings animate only newly reached
 * prizes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiniGameHelpPopup : PopupBase, IPopupOption_CloseOnCurtainClick
{
    /// <summary>
    /// Layout constants used by SetItemPos: columns start at x -545 and step 121, indices 0 to HALF
    /// (9) sit on the upper row at y 85, and later indices start again from the left on the lower
    /// row at y -50.
    /// </summary>
    private readonly float START_X = -545f;
    private readonly float START_UP = 85f;
    private readonly float START_DOWN = -50f;
    private readonly float OFFSET_X = 121f;
    private readonly int HALF = 9;

    UIEventTrigger ut;

    UILabel m_LabelDesc;

    public GameObject m_ItemMiniGameHelp;
    public GameObject m_DirObject;


    public List<DataItemMiniGameHelp> m_ListItemMiniGameHelps = null;
    /// <summary>
    /// Static, so it outlives this popup instance and keeps the number of prizes already stamped;
    /// InitDirection resets it to 0.
    /// </summary>
    static int m_SaveCompleteIndex = 0;

    /// <summary>
    /// Order matters: InitItemData creates the cards that SetItemData fills and animates.
    /// </summary>
    protected override void Start()
    {
        InitUI();
        InitItemData();
        SetItemData();
    }
    void InitUI()
    {
        Transform tf_this = transform;
        ut = tf_this.Find("Anchor(Top)/Popup_Container(NonAchored)/SubContainer(NonAchored)/btnClose").GetComponent<UIEventTrigger>();
        EventDelegate ed_close = new EventDelegate(OnClickClose);
        ut.onClick.Add(ed_close);

        string[] path = 
        {
            "Anchor(Top)/Popup_Container(NonAchored)/SubContainer(NonAchored)/GroupLabel/LabelDesc"
        };

        Util.SafeFindComponent<UILabel>(ref m_LabelDesc, tf_this, path[0]);
        // Four description strings joined with newlines into one label text.
        string[] desc =
        {
            StringPack.GetString(Package.eSTRING.STRING_EVENTGAME1_MAIN_MSG14), "\n",
            StringPack.GetString(Package.eSTRING.STRING_EVENTGAME1_MAIN_MSG15), "\n",
            StringPack.GetString(Package.eSTRING.STRING_EVENTGAME1_MAIN_MSG16), "\n",
            StringPack.GetString(Package.eSTRING.STRING_EVENTGAME1_MAIN_MSG17)
        };
        m_LabelDesc.text = Util.GetMakeString(desc);
    }
    /// <summary>
    /// Creates one card per entry of TotalDistance_PrizeInfo, only while the list is still null, so
    /// a second call adds no duplicates.
    /// </summary>
    void InitItemData() //보상
    {
        Transform tf_parent = m_ItemMiniGameHelp.transform.parent;

        if(null == m_ListItemMiniGameHelps)
        {
            m_ListItemMiniGameHelps = new List<DataItemMiniGameHelp>();

            int count = ClassSingleton<ObserverMiniGame>.Instance.basicInfo.TotalDistance_PrizeInfo.Length;

            for (int i = 0; i < count; i++)
            {
                // The template card itself becomes item 0; every other card is a clone added under
                // the template's parent.
                if(i == 0)
                {
                    m_ListItemMiniGameHelps.Add(new DataItemMiniGameHelp(m_ItemMiniGameHelp.transform));
                    SetItemPos(m_ItemMiniGameHelp.transform, i);
                }
                else
                {
                    Transform add = NGUITools.AddChild(tf_parent.gameObject, m_ItemMiniGameHelp).transform;
                    m_ListItemMiniGameHelps.Add(new DataItemMiniGameHelp( add ));
                    SetItemPos(add, i);
                }
                
            }
            
        }
    }
    
    /// <summary>
    /// Resetting to 0 makes the next popup replay the stamp animation for every reached prize.
    /// </summary>
    public static void InitDirection()
    {
        m_SaveCompleteIndex = 0;
    }

    /// <summary>
    /// Example: index 3 gives x = -545 + 121*3 = -182 on the upper row; index 12 gives column 12 -
    /// 9 - 1 = 2, so x = -545 + 242 = -303 on the lower row.
    /// </summary>
    void SetItemPos(Transform tf, int index)
    {
        float x = START_X + (OFFSET_X * (index <= HALF ? index : index - HALF - 1));
        float y = index <= HALF ? START_UP : START_DOWN;
        tf.localPosition = new Vector3(x, y, 0);
    }

    /// <summary>
    /// UpdateItem hides each card's markers, so it must run before the coroutine shows them.
    /// </summary>
    void SetItemData()
    {
        if(null != m_ListItemMiniGameHelps)
        {
            for (int i = 0; i < m_ListItemMiniGameHelps.Count; i++)
            {
                m_ListItemMiniGameHelps[i].UpdateItem(i);
            }
        }
        // Started by method name, so renaming IEStartDirComplete breaks this call without a
        // compile error.
        StartCoroutine("IEStartDirComplete");
    }

    /// <summary>
    /// Counts reached prizes, stores the count, then stamps the newly reached cards one every 0.1 s
    /// starting from the previously saved count.
    /// </summary>
    IEnumerator IEStartDirComplete()
    {
        WaitForSeconds cacheSeconds = YieldCache.WaitForSeconds(0.1f);
        int dis = ClassSingleton<ObserverMiniGame>.Instance.userInfo.TotalDistance;

        int completeIndex = 0;

        int index = m_SaveCompleteIndex;

        // Every prize is checked, not just a leading run, so the count is right even if distances
        // are unsorted. Example: total distance 250 with prize distances 100, 200, 300 gives
        // completeIndex 2.
        for (int i = 0; i < m_ListItemMiniGameHelps.Count; i++)
        {
            int itemDis = ClassSingleton<ObserverMiniGame>.Instance.basicInfo.TotalDistance_PrizeInfo[i].Distance;
            if (dis >= itemDis)
            {
                completeIndex++;
            }
        }

        // Saved before the animation runs, so closing the popup early does not replay these stamps
        // next time.
        if(m_SaveCompleteIndex != completeIndex)
        {
            m_SaveCompleteIndex = completeIndex;
        }

        m_DirObject.SetActive(false);

        // Each pass stamps one new card with the animated version and waits 0.1 s; example: saved
        // 1, completeIndex 3 animates cards 1 and 2.
        while (true)
        {
            if(index < completeIndex)
            {
                m_ListItemMiniGameHelps[index ++].OnOffComplete(true, true);
            }
            else
            {
                // After the last new card, every card below index gets its plain Complete marker
                // switched on.
                for (int i = 0; i < index; i++)
                {
                    m_ListItemMiniGameHelps[i].OnOffComplete(true);
                }             
                break;
            }

            yield return cacheSeconds;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }


    public void OnClickClose()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        PopupManager.Instance.ClosePopup(this);

        // Removes the close handler so a later click on the same button does not close again.
        ut.onClick.Clear();
    }


    /// <summary>
    /// Holds references to one prize card's child objects, found by fixed child paths, and sets its
    /// look and complete state.
    /// </summary>
    public class DataItemMiniGameHelp
    {
        /// <summary>
        /// Band widths for card colours: index below 2 uses block01, below 5 block02, below 10
        /// block03, below 15 block04, anything else block05.
        /// </summary>
        private readonly int[] COLOR_RANGE = { 2, 3, 5};
        Color32[] COLORS = { new Color32(104, 222, 124, 255), new Color32(88, 179, 220, 255), new Color32(125, 139, 221, 255), new Color32(202, 116, 176, 255), new Color32(222, 196, 93, 255) };


        GameObject Complete;
        GameObject DirComplete;
        GameObject[] DirEffects;

        UILabel LabelItemName;
        UILabel LabelNumber;

        UISprite SpriteItem;
        UISprite SpriteItemBlock;

        public DataItemMiniGameHelp(Transform tf)
        {
            // With a null transform no child is looked up and DirEffects stays null.
            if( null != tf)
            {
                DirEffects = new GameObject[2];

                Util.SafeFindGameObject(ref Complete, tf, "Complete/mini_info_clear");
                Util.SafeFindGameObject(ref DirComplete, tf, "Complete/Dir_mini_info_clear");
                Util.SafeFindGameObject(ref DirEffects[0], tf, "Complete/Sprite_effect_01");
                Util.SafeFindGameObject(ref DirEffects[1], tf, "Complete/Sprite_effect_02");

                Util.SafeFindComponent<UILabel>(ref LabelItemName, tf, "LabelItemName");
                Util.SafeFindComponent<UILabel>(ref LabelNumber, tf, "LabelNumber");

                Util.SafeFindComponent<UISprite>(ref SpriteItem, tf, "SpriteItem");
                Util.SafeFindComponent<UISprite>(ref SpriteItemBlock, tf, "SpriteItemBlock");


            }
        }

        /// <summary>
        /// With b false, hides all four markers; with b true, shows either the plain Complete
        /// marker or, when isDir is set, the animated stamp and its two effects.
        /// </summary>
        public void OnOffComplete(bool b, bool isDir = false)
        {
            if(b)
            {
                if(isDir)
                {
                    DirComplete.SetActive(true);
                    DirEffects[0].SetActive(true);
                    DirEffects[1].SetActive(true);
                    // Stamp shrinks from 3x to normal size over 0.3 s; the fades use 0.15 s
                    // (half), and the effects get 0.18 s (0.6 of it) as their fifth Alpha
                    // argument.
                    float fTime = 0.3f;
                    float fAlphaTime = fTime * 0.5f;
                    float fAlphaEffectTime = fTime * 0.6f;

                    DirComplete.transform.localScale = Vector3.one * 3;
                    TweenScale.Begin(DirComplete, fTime, Vector3.one);

                    // The fade time travels as a string inside PassParam so each callback can
                    // parse it and fade out over the same length.
                    PassParam param = new PassParam( fAlphaTime.ToString() , false);
                    DirectionManager.Instance.Alpha(DirComplete, 0f, 1f, fAlphaTime, 0f, param, CallBackDirCompleteAlpha);
                    
                    param = new PassParam( fAlphaTime.ToString(), false);
                    DirectionManager.Instance.Alpha(DirEffects[0], 0f, 1f, fAlphaTime, fAlphaEffectTime, param, CallDirEffectsCompleteAlpha);

                    param = new PassParam( fAlphaTime.ToString(), false);
                    DirectionManager.Instance.Alpha(DirEffects[1], 0f, 1f, fAlphaTime, fAlphaEffectTime, param, CallDirEffectsCompleteAlpha);
                }
                else
                {
                    Complete.SetActive(true);
                }
            }
            else
            {
                Complete.SetActive(false);
                DirComplete.SetActive(false);
                DirEffects[0].SetActive(false);
                DirEffects[1].SetActive(false);
            }
        }

        
        /// <summary>
        /// Runs when the stamp has faded in: plays the stamp sound, fades the stamp back out, and
        /// punches the item sprite's parent with 0.075 s (half of 0.15 s).
        /// </summary>
        public void CallBackDirCompleteAlpha(PassParam completeparams)
        {
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_INGAME_DESCRIPTION_STAMP);
            DirectionManager.Instance.Alpha(DirComplete, 1f, 0f, float.Parse(completeparams.m_PassData), 0f, new PassParam(false), CallBackEndDirComplete);

            float time = float.Parse(completeparams.m_PassData) * 0.5f;

            DirectionManager.Instance.Punch(SpriteItem.transform.parent.gameObject, 0.3f, 0.5f, time);
        }

        /// <summary>
        /// Fades out the object carried in completeparams over the same duration it faded in.
        /// </summary>
        public void CallDirEffectsCompleteAlpha(PassParam completeparams)
        {
            DirectionManager.Instance.Alpha(completeparams.m_Obj, 1f, 0f, float.Parse(completeparams.m_PassData), 0f, new PassParam(false), CallBackEndDirComplete);
        }

        /// <summary>
        /// End of every fade-out; the stamp and both effects all end here, so Complete is switched
        /// on up to three times per card.
        /// </summary>
        public void CallBackEndDirComplete(PassParam completeparams)
        {
            Complete.SetActive(true);
        }

        /// <summary>
        /// Fills one card for prize number index: colour band, reward label and sprite, distance
        /// label, then hides its markers.
        /// </summary>
        public void UpdateItem(int index)
        {
            string strSpriteBlock = "mini_info_block01";
            Color32 col = COLORS[0];

            if (index < COLOR_RANGE[0])
            {
                strSpriteBlock = "mini_info_block01";
                col = COLORS[0];
            }
            else if ( index < COLOR_RANGE[0] + COLOR_RANGE[1] )
            {
                strSpriteBlock = "mini_info_block02";
                col = COLORS[1];
            }
            else if ( index < COLOR_RANGE[0] + COLOR_RANGE[1] + COLOR_RANGE[2])
            {
                strSpriteBlock = "mini_info_block03";
                col = COLORS[2];
            }
            else if (index < COLOR_RANGE[0] + COLOR_RANGE[1] + COLOR_RANGE[2] + COLOR_RANGE[2])
            {
                strSpriteBlock = "mini_info_block04";
                col = COLORS[3];
            }
            else
            {
                strSpriteBlock = "mini_info_block05";
                col = COLORS[4];
            }

            int itemType       = ClassSingleton<ObserverMiniGame>.Instance.basicInfo.TotalDistance_PrizeInfo[index].ItemType;
            long itemCount     = ClassSingleton<ObserverMiniGame>.Instance.basicInfo.TotalDistance_PrizeInfo[index].ItemCount;

            

            // Item types other than these three leave the reward label and item sprite unchanged.
            switch (itemType)
            {
                case (int)ITEM_TYPE.GAME_CHIP:
                    LabelItemName.text = string.Format(StringPack.GetString(Package.eSTRING.STRING_EVENTGAME1_MAIN_REWARD3), GameManager.Instance.ToStringMoney(itemCount));
                    SpriteItem.spriteName = "mini_info_item01";
                    SpriteItem.transform.localPosition = new Vector3(0, 33, 0);
                    SpriteItem.MakePixelPerfect();
                    break;
                case (int)ITEM_TYPE.TICKET:
                    LabelItemName.text = string.Format(StringPack.GetString(Package.eSTRING.STRING_EVENTGAME1_MAIN_REWARD4), GameManager.Instance.ToStringMoney(itemCount));
                    SpriteItem.spriteName = "inbox_item_003";
                    SpriteItem.transform.localPosition = new Vector3(0, 30, 0);
                    SpriteItem.SetDimensions(105, 83);
                    break;
                case (int)ITEM_TYPE.CARD_PACK_NINE:
                    LabelItemName.text = string.Format(StringPack.GetString(Package.eSTRING.STRING_EVENTGAME1_MAIN_REWARD5), itemCount);
                    SpriteItem.spriteName = Define.CARD_PACK_BACK_NAME;
                    SpriteItem.transform.localPosition = new Vector3(0, 29, 0);
                    SpriteItem.SetDimensions(63, 90);

                    break;

            }

            int totalDistance = ClassSingleton<ObserverMiniGame>.Instance.basicInfo.TotalDistance_PrizeInfo[index].Distance;

            // Under 1000 the raw distance goes into REWARD6; from 1000 it is divided by 1000 as a
            // float, e.g. 2500 becomes 2.5 in REWARD10.
            if (totalDistance < 1000)
            {
                string str = string.Format(StringPack.GetString(Package.eSTRING.STRING_EVENTGAME1_MAIN_REWARD6), totalDistance);
                LabelNumber.text = str;
            }
            else
            {
                string str = string.Format(StringPack.GetString(Package.eSTRING.STRING_EVENTGAME1_MAIN_REWARD10), (float)((float)totalDistance / 1000f));
                LabelNumber.text = str;
            }


            SpriteItem.color = col;
            SpriteItemBlock.spriteName = strSpriteBlock;


            // Resets every marker so the stamping coroutine starts from a blank card.
            OnOffComplete(false);
        }

        public GameObject GetComplete()
        {
            return Complete;
        }
    }

}
