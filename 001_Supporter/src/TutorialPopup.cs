/*
 * Runs a paged tutorial for two game modes, pairing each page with an animation clip. Awake starts
 * loading the string pack. Start wires the buttons and sets the page count from
 * GlobalDefine.isReview. CreateTutorial resets to page 0 for a mode and passes that mode on to the
 * speech box and the tutorial data. The arrow buttons then move curPage by one, show or hide the
 * arrows, and play the clip that get_AnimationClipName picks for the new page. Skip asks for
 * confirmation before closing. YES opens the lobby tab for the current mode.
 */
using UnityEngine;


public class TutorialPopup : PopupBase
{
    /// <summary>
    /// For pages 0 to 9, these prefixes are joined with the page number, so page 3 of Hold'em plays
    /// "Anim_Tutorial_Holdem_3".
    /// </summary>
    private const string ANIM_CLIPNAME_HOLDEM = "Anim_Tutorial_Holdem_";
    private const string ANIM_CLIPNAME_OMAHA = "Anim_Tutorial_Omaha_";


    #region Variables (Public)
    public enum MODE
    {
        HOLDEM,
        OMAHA
    }

    /// <summary>
    /// Chooses the clip names, the labels and the page count. CreateTutorial sets it, and it is
    /// passed to the speech box and the tutorial data.
    /// </summary>
    private MODE curMode = MODE.HOLDEM;
    public TutorialSpeechBox speechBox;
    public Tutorial_Data tutorialData;
    
    public UIButton btn_Left;
    public UIButton btn_Right;
    public UIButton btn_Skip;
    public UIButton btn_Jump;
    public UIButton btn_YES;
    public UIButton btn_NO;
    public UILabel lbl_GameKind;
    public UISprite sprTableLogo;
    public Animation animEvent;

    public UISprite sprRegulationBoard;

    private int maxPageCount = 0;
    /// <summary>
    /// A zero-based page index. CreateTutorial resets it to 0, and each arrow click moves it by
    /// exactly one.
    /// </summary>
    private int curPage = 0;
    #endregion Variables (Public)

    #region Unity Method
    void Awake()
    {
        
        // Both callbacks only log, so a failed load does not stop the tutorial from opening.
        Singleton<StringPack>.Instance.Initialize(
            //Success
            delegate
            {
                Debug.Log("XML Success");
            },
            //Failed
            delegate
            {
                Debug.LogError("LoginScene::Start Failed StringXmlLoading ");
            });
    }
    
    void Start()
    {
        base.Start();

        EventDelegate.Add(btn_Left.onClick, OnClick_Left);
        EventDelegate.Add(btn_Right.onClick, OnClick_Right);
        EventDelegate.Add(btn_Jump.onClick, ChangeTutorialMode);
        EventDelegate.Add(btn_Skip.onClick, OnClick_Skip);
        
        EventDelegate.Add(btn_YES.onClick, OnClick_DirectLink);
        EventDelegate.Add(btn_NO.onClick, OnClick_Exit);

        // In review mode the last page index is 16 and the regulation board is shown. Otherwise
        // the last index is 15 and the board is hidden. These values overwrite the field
        // initializers.
        if (GlobalDefine.isReview)
        {
            PAGE_NUM_HOLDEM = 16;
            PAGE_NUM_OMAHA = 16;

            sprRegulationBoard.gameObject.SetActive(true);
        }
        else
        {
            PAGE_NUM_HOLDEM = 15;
            PAGE_NUM_OMAHA = 15;

            sprRegulationBoard.gameObject.SetActive(false);
        }
    }
    #endregion Unity Method

    #region Other Method

    public void initWithMode(MODE mode)
    {
        CreateTutorial(mode);
    }

    public void CreateTutorial(MODE mode)
    {
        curMode = mode;
        // Page 0 is the first page, so only the right arrow is offered.
        btn_Left.gameObject.SetActive(false);
        btn_Right.gameObject.SetActive(true);
        curPage = 0;
        speechBox.SetCurMode(curMode);
        tutorialData.SetCurMode(curMode);

        if (curMode == MODE.HOLDEM)
        {
            // The label names the other mode because btn_Jump switches to it.
            lbl_GameKind.text = StringPack.GetString("STRING_TUTORIAL_BUTTON_OMAHA");
            sprTableLogo.spriteName = "Table_logo_Holdem";
            /// 이벤트 애니메이션 실행
            animEvent.Play("Anim_Tutorial_Holdem_0");
        }
        else
        {
            lbl_GameKind.text = StringPack.GetString("STRING_TUTORIAL_BUTTON_HOLDEM");
            sprTableLogo.spriteName = "Table_logo_Omaha";
            /// 이벤트 애니메이션 실행
            animEvent.Play("Anim_Tutorial_Omaha_0");
        }
            
    }

    /// <summary>
    /// Maps a page index to a clip name. Indices 10 and 11 map to clips "9-1" and "9-2", and 12 to
    /// 14 map to clips 10 to 12, so past 11 the clip number trails the index by two. Index 15 is
    /// "Limit" in review mode and "End" otherwise, and 16 is "End". Any index above 16 returns an
    /// empty string.
    /// </summary>
    public string get_AnimationClipName(int index)
    {   
        if(curMode == MODE.HOLDEM)
        {
            // This branch appends curPage, not index, so the two must match; both arrow handlers
            // pass curPage.
            if(index <= 9)
            {
                return ANIM_CLIPNAME_HOLDEM + curPage;
            }
            else
            {
                if(index == 10)
                    return "Anim_Tutorial_Holdem_9-1";
                else if(index == 11)
                    return "Anim_Tutorial_Holdem_9-2";
                else if(index == 12)
                    return "Anim_Tutorial_Holdem_10";
                else if(index == 13)
                    return "Anim_Tutorial_Holdem_11";
                else if(index == 14)
                    return "Anim_Tutorial_Holdem_12";
                else if(index == 15)
                {
                    // In review mode page 15 plays the Limit clip, and the End clip moves to page
                    // 16, which only review mode reaches.
                    if (GlobalDefine.isReview)
                    {
                        return "Anim_Tutorial_Holdem_Limit";
                    }
                    else
                    {
                        return "Anim_Tutorial_Holdem_End";
                    }
                }
                else if(index == 16)
                    return "Anim_Tutorial_Holdem_End";
            }
        }
        else
        {
            if(index <= 9)
            {
                return ANIM_CLIPNAME_OMAHA + curPage;
            }
            else
            {
                if(index == 10)
                    return "Anim_Tutorial_Omaha_9-1";
                else if(index == 11)
                    return "Anim_Tutorial_Omaha_9-2";
                else if(index == 12)
                    return "Anim_Tutorial_Omaha_10";
                else if(index == 13)
                    return "Anim_Tutorial_Omaha_11";
                else if(index == 14)
                    return "Anim_Tutorial_Omaha_12";
                else if(index == 15)
                {
                    if (GlobalDefine.isReview)
                    {
                        return "Anim_Tutorial_Omaha_Limit";
                    }
                    else
                    {
                        return "Anim_Tutorial_Omaha_End";
                    }
                }
                else if(index == 16)
                    return "Anim_Tutorial_Omaha_End";
            }
        }
            
        return "";
    }
    /// <summary>
    /// Each switch restarts the other mode at page 0 through CreateTutorial.
    /// </summary>
    public void ChangeTutorialMode()
    {
        if(curMode == MODE.HOLDEM)
        {
            CreateTutorial(MODE.OMAHA);
        }
        else
        {
            CreateTutorial(MODE.HOLDEM);
        }
    }
    /// <summary>
    /// The left arrow is hidden at page 0, so curPage does not drop below 0 through this handler.
    /// </summary>
    void OnClick_Left()
    {
        curPage--;
        int nowPageCnt = 0;
        if(curMode == MODE.HOLDEM)
        {
            nowPageCnt = PAGE_NUM_HOLDEM;
        }
        else
        {
            nowPageCnt = PAGE_NUM_OMAHA;
        }

        // The last page index equals the page count, so with 15 pages the pages run from 0 to 15,
        // and index 15 plays the End clip outside review mode.
        if(curPage == nowPageCnt)
        {
            btn_Right.gameObject.SetActive(false);
            btn_Left.gameObject.SetActive(true);
        }
        else if(curPage <= 0)
        {
            btn_Right.gameObject.SetActive(true);
            btn_Left.gameObject.SetActive(false);
        }
        else
        {
            btn_Right.gameObject.SetActive(true);
            btn_Left.gameObject.SetActive(true);
        }
        
        /// 이벤트 애니메이션 실행
        animEvent.Play(get_AnimationClipName(curPage));
    }
    void OnClick_Right()
    {
        // The right arrow is hidden once curPage equals the page count, which keeps curPage from
        // going past it.
        curPage++;
        int nowPageCnt = 0;
        if (curMode == MODE.HOLDEM)
        {
            nowPageCnt = PAGE_NUM_HOLDEM;
        }
        else
        {
            nowPageCnt = PAGE_NUM_OMAHA;
        }

        if (curPage == nowPageCnt)
        {
            btn_Right.gameObject.SetActive(false);
            btn_Left.gameObject.SetActive(true);
        }
        else if (curPage <= 0)
        {
            btn_Right.gameObject.SetActive(true);
            btn_Left.gameObject.SetActive(false);
        }
        else
        {
            btn_Right.gameObject.SetActive(true);
            btn_Left.gameObject.SetActive(true);
        }


        /// 이벤트 애니메이션 실행
        animEvent.Play(get_AnimationClipName(curPage));
    }

    /// <summary>
    /// These initial values of 16 are always replaced in Start, with 16 or 15 depending on review
    /// mode.
    /// </summary>
    int PAGE_NUM_HOLDEM = 16;
    int PAGE_NUM_OMAHA = 16;

    public void OnClick_Skip()
    {
        // Only OK closes the popup; Cancel has no callback, so the tutorial stays open.
        PopupManager.Instance.CreatePopup_OkCancel(StringPack.GetString("STRING_TUTORIAL_POPUP_SKIP"), delegate
        {
            // 팝업닫기
            ClosePopup();
        }, null);
    }

    public void OnClick_DirectLink()
    {
        // FindObjectOfType searches the loaded scene. If no LobbyScene is found, nothing happens
        // and the popup stays open.
        LobbyScene __lobby = FindObjectOfType<LobbyScene>();
        if (__lobby != null)
        {
            if (curMode == MODE.HOLDEM)
                __lobby.GoHoldemTap();
            else
                __lobby.GoOmahaTap();

            ClosePopup();
        }
    }

    public void OnClick_Exit()
    {
        ClosePopup();
    }
    #endregion Other Method
}
