/*
 * Builds a fixed strip of recommendation cards in an NGUI grid and plays an entrance animation
 * over them. SetList is the single entry point: it always adds an event card, then a tournament,
 * special and holdem card for each recommendation the lobby scene returns non-null, in that order.
 * Cards are spawned with their children hidden; Direction_ViewItems lays out the grid, centers the
 * strip when it fits the view, and once the spring motion finishes reveals each active card with a
 * staggered slide-in.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChanelList_Controller_Recommend : MonoBehaviour  {

    LobbyScene _LobbyScene;


    public UIGrid _UIGrid_Recommend;
    public UIScrollView _UIScrollView_Recommend;

    /// <summary>
    /// Card prefabs by position: 0 event, 1 holdem, 2 special, 3 tournament.
    /// </summary>
    public GameObject[] ref_ListItem;



    public void SetList(LobbyScene lobbyScene)
    {
        _LobbyScene = lobbyScene;

        SetListRecommendEvent();

        TournamentInfo recommendTournamentInfo = _LobbyScene.GetRecommendTournamentInfo();
        if (recommendTournamentInfo != null) { SetListRecommendTournament(recommendTournamentInfo); }

        TableOption recommendSpecialInfo = _LobbyScene.GetRecommendSpecialInfo();
        if (recommendSpecialInfo != null) { SetListRecommendSpecial(recommendSpecialInfo); }

        TableOption recommendHoldemInfo = _LobbyScene.GetRecommendHoldemInfo();
        if (recommendHoldemInfo != null) { SetListRecommendHoldem(recommendHoldemInfo); }

        Direction_ViewItems();
    }

    private void SetListRecommendEvent()
    {
        GameObject ObjGo_event = (GameObject)GameObject.Instantiate(ref_ListItem[0]);
        ObjGo_event.transform.SetParent(_UIGrid_Recommend.transform, false);
        ObjGo_event.GetComponent<Item_Recommend_Event>().SetItemRecommend();
        // Children stay hidden until Animation_appear reactivates them, so the card shows nothing
        // before its slide-in.
        NGUITools.SetActiveChildren(ObjGo_event, false);
    }
    private void SetListRecommendHoldem(TableOption recommendHoldemInfo)
    {
        GameObject ObjGo_holdem = (GameObject)GameObject.Instantiate(ref_ListItem[1]);
        ObjGo_holdem.transform.SetParent(_UIGrid_Recommend.transform, false);

        ObjGo_holdem.GetComponent<Item_Recommend_Holdem>().SetItemRecommend(recommendHoldemInfo);

        NGUITools.SetActiveChildren(ObjGo_holdem, false);
    }
    private void SetListRecommendSpecial(TableOption recommendSpecialInfo)
    {
        GameObject ObjGo_special = (GameObject)GameObject.Instantiate(ref_ListItem[2]);
        ObjGo_special.transform.SetParent(_UIGrid_Recommend.transform, false);

        ObjGo_special.GetComponent<Item_Recommend_Special>().SetItemRecommend(recommendSpecialInfo);

        NGUITools.SetActiveChildren(ObjGo_special, false);
    }
    private void SetListRecommendTournament(TournamentInfo recommendTournamentInfo)
    {
        GameObject ObjGo = (GameObject)GameObject.Instantiate(ref_ListItem[3]);
        ObjGo.transform.SetParent(_UIGrid_Recommend.transform, false);

        View_Main mainView = _LobbyScene.GetController<MainController>().GetViewMain();
        // Points the tournament's actionTarget at the main view's object when one exists, before
        // the card reads the info.
        if (null != mainView && recommendTournamentInfo != null)
        {
            recommendTournamentInfo.actionTarget = mainView.gameObject;
        }

        ObjGo.GetComponent<Item_Recommend_Tournament>().SetItemRecommend(recommendTournamentInfo);

        NGUITools.SetActiveChildren(ObjGo, false);
    }

    void Direction_ViewItems()
    {
        int toggleIsActiveCount = 0;

        _UIGrid_Recommend.Reposition();
        Vector3 springpanelPos = _UIScrollView_Recommend.transform.localPosition;

        // Springs the scroll view to its current position; the onFinished handler set below starts
        // the card animations.
        SpringPanel spPanelRef = SpringPanel.Begin(_UIScrollView_Recommend.gameObject, springpanelPos, 5000f);

        int ObjCnt = _UIGrid_Recommend.transform.childCount;

        List<GameObject> listActiveObj = new List<GameObject>();
        for (int i = 0; i < ObjCnt; i++)
        {
            Transform targetTr = _UIGrid_Recommend.transform.GetChild(i);

            // Only cards that are active themselves are counted and animated; their hidden
            // children do not affect activeSelf.
            if (targetTr.gameObject.activeSelf)
            {
                listActiveObj.Add(targetTr.gameObject);
            }
        }

        toggleIsActiveCount = listActiveObj.Count;
        ArrangeCenter(toggleIsActiveCount);

        spPanelRef.onFinished = () =>
        {
            for (int i = 0; i < listActiveObj.Count; i++)
            {
                Animation_appear(listActiveObj[i], i, listActiveObj.Count);
            }
        };
    }

    void ArrangeCenter(int sizeActiveItem)
    {
        int toggleSize = 270;
        int scrollViewWidthOffset = 73;
        int toggleOffset = 130;

        float viewableSpace = _UIScrollView_Recommend.GetComponent<UIPanel>().GetViewSize().x;

        // Example: a 1000-wide view with 2 cards gives 500 + 270 + 73 = 843, and since 1000 > 2 *
        // 270 the target x becomes 843 - 130 = 713. Each extra card shifts the strip 130 further
        // left; when the cards are wider than the view, no centering happens.
        float defaultPosX = viewableSpace * 0.5f + toggleSize + scrollViewWidthOffset;

        if (viewableSpace > ((sizeActiveItem) * toggleSize))
        {
            // 1개당 130 offset
            float correctPosX = defaultPosX - ((sizeActiveItem - 1) * toggleOffset);

            Vector3 springpanelPos = _UIScrollView_Recommend.transform.localPosition;
            springpanelPos.x = correctPosX;

            SpringPanel spPanelRef = SpringPanel.Begin(_UIScrollView_Recommend.gameObject, springpanelPos, 5000f);
        }
    }

    public void Animation_appear(GameObject targetObj, int index, int maxCount)
    { 
        // A card without children has nothing to slide, so it is left as is.
        if (targetObj.transform.childCount == 0)
            return;

        NGUITools.SetActiveChildren(targetObj, true);

        var desc = targetObj.transform.GetChild(0).gameObject;
        Vector3 direction = desc.transform.localPosition;

        // The slide starts far to the left, scaled by card width and count: with width 100 and 3
        // cards, the last card starts at -900 and the others at -600.
        if (index == maxCount - 1)
        {
            direction.x = -(targetObj.GetComponent<UIWidget>().width * 3) * maxCount;
        }
        else
        {
            direction.x = -(targetObj.GetComponent<UIWidget>().width * 2) * maxCount;
        }

        desc.transform.localPosition = direction;

        iTween.Stop(desc.gameObject);

        float animDelayDiff = 0.07f;

        // The start message is sent only when the slid child is active in the hierarchy, and a
        // receiver is optional.
        if (desc.gameObject.activeInHierarchy)
            targetObj.SendMessage("CallBack_OnGroupItemAnimationAppearStart", SendMessageOptions.DontRequireReceiver);

        // Delays run in reverse order, (maxCount - index) * 0.07: with 3 cards the last starts
        // after 0.07s and the first after 0.21s; each slide takes 0.6s to reach x 0 and then calls
        // CallBack_OnGroupItemAnimationAppearEnd on the card.
        iTween.MoveTo(desc, iTween.Hash(
                                        "x", 0,
                                        "delay", (maxCount - index) * animDelayDiff,
                                        "time", 0.6f,
                                        "easeType", iTween.EaseType.easeOutBack,
                                        "isLocal", true,
                                        "oncompletetarget", targetObj,
                                        "oncomplete", "CallBack_OnGroupItemAnimationAppearEnd"
                                ));
    }
}
