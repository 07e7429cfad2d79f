/*
 * Builds the league ranking list inside a scroll view from one ranking request.
 * Start_RankPlacement clears the three zone parents, asks the server for the list and, in the
 * reply, SetPlacement sends each entry to PartitionItemsPosition. That method clones the template
 * row under the promotion, safe or relegation parent and bumps that zone's counter.
 * SetContainerPosiion then sizes each zone widget from those counters, stacks the widgets top to
 * bottom and springs the scroll view toward the player's own row, using the offset that
 * SetMyRankPosition works out. The counters and temp_myRank are the state passed between these
 * steps, and init zeroes the counters before each rebuild.
 */
using UnityEngine;

public class SubView_MyLeagueRanking : MonoBehaviour
{
    /// <summary>
    /// Height in pixels reserved at the top of each zone container before its first row; rows start
    /// below it and container heights include it.
    /// </summary>
    private const int CONTAINER_TAP_HEIGHT = 24;
    private const int PADDING_ITEM_HEIGHT = 4;
    private const int PADDING_CONTAINER_HEIGHT = 10;

    public UIScrollView scrView_Ranking;
    /// <summary>
    /// Indexed by rank minus one, so rank 1 goes to slot 0.
    /// </summary>
    public Item_LeagueRanker[] item_SpecialRanker;        //< 상위권 특별 표시

    public Item_LeagueRanker ref_Item_LeagueRanker;
    public UIWidget con_PromotionZone;
    public UIWidget con_SafeZone;
    public UIWidget con_RelegationZone;

    public Transform trParent_PromotionZoneChild;
    public Transform trParent_SafeZoneChild;
    public Transform trParent_RelegationChild;

    /// <summary>
    /// Rows placed so far in each zone; they give the next row's slot and, at the end, each
    /// container's height.
    /// </summary>
    private int count_PromotionZoneItem = 0;
    private int count_SafeZoneItem = 0;
    private int count_RelegationZoneItem = 0;

    public Color[] color_Zone;

    public UIButton btn_refrash;

    /// <summary>
    /// Row of the player's own entry, kept so the scroll view can be moved to it after layout.
    /// </summary>
    private Item_LeagueRanker temp_myRank;

    void Start()
    {
        init();
        // Start only clears leftover rows; rows appear once Start_RankPlacement runs, here through
        // the refresh button or from the owning view.
        EventDelegate.Add(btn_refrash.onClick, OnClick_Refrash);
    }
    private void init()
    {
        scrView_Ranking.ResetPosition();
        NGUITools.DestroyChildren(trParent_PromotionZoneChild);
        NGUITools.DestroyChildren(trParent_SafeZoneChild);
        NGUITools.DestroyChildren(trParent_RelegationChild);
        // Detaching after the destroy call empties the parents at once, so the zeroed counters
        // below match what the parents hold.
        trParent_PromotionZoneChild.DetachChildren();
        trParent_SafeZoneChild.DetachChildren();
        trParent_RelegationChild.DetachChildren();
        count_PromotionZoneItem = 0;
        count_SafeZoneItem = 0;
        count_RelegationZoneItem = 0;
    }
    public void Start_RankPlacement()
    {
        init();
        // The refresh button stays off until the reply arrives and the list has been rebuilt.
        btn_refrash.enabled = false;
        API_RankingList_Req _req = new API_RankingList_Req();

        _req.USN = GlobalData.g_iMyUserNo;
        Singleton<APIManager>.Instance.SendAPI<API_RankingList_Res>(_req,
            (__res) =>
            {
                SetPlacement(__res);
                btn_refrash.enabled = true;
            }, APIManager.eParamType.QueryString);
    }

    private void SetPlacement(API_RankingList_Res __res)
    {
        if (__res == null)
            return;        
        // ListCount drives the loop, but entries beyond RankingList.Length are skipped, so the
        // shorter of the two limits the rows.
        for (int i = 0; i < __res.ListCount; i++)
        {
            if (i < __res.RankingList.Length)
            {
                SetSpecialRankers(__res.RankingList[i]);

                itemLeagueRankingGameUI.eCoverType _type = itemLeagueRankingGameUI.eCoverType.Normal;
                // The cover type comes from the league grade, the entry's rank, the list size and
                // its win points, and it picks the zone for the row.
                _type = LeagueRanking.Process.GetConver((int)(__res.RankGrade), (int)(__res.RankingList[i].ListRanking), __res.ListCount, __res.RankingList[i].ListWinPoint);
                // The entry whose rank equals MyRanking is marked as the player's own.
                if (__res.MyRanking == __res.RankingList[i].ListRanking)
                {
                    PartitionItemsPosition(_type, __res.RankingList[i], true);
                }
                else
                {
                    PartitionItemsPosition(_type, __res.RankingList[i]);
                }
            }
        }
        SetContainerPosiion();
    }
    private void PartitionItemsPosition(itemLeagueRankingGameUI.eCoverType coverType, API_RankingList_Res.RankingInfo info, bool isMyRank = false)
    {
        // Each call clones the template row; a cover type other than promotion, safe or relegation
        // leaves the clone without parent, position or info, and it is not counted.
        Item_LeagueRanker _rankItem = Instantiate(ref_Item_LeagueRanker);
        switch (coverType)
        {
            case itemLeagueRankingGameUI.eCoverType.Promotion:
                _rankItem.transform.SetParent(trParent_PromotionZoneChild);
                _rankItem.transform.localScale = Vector3.one;
                // Rows stack downward below the tab at y = -(height × n + 4 × n) - 24, so with a
                // 60-pixel background the third row (n = 2) sits at -152; x shifts left by half
                // the width to center it.
                _rankItem.transform.localPosition = new Vector3(-_rankItem.spr_Bg.width / 2, -(_rankItem.spr_Bg.height * count_PromotionZoneItem + PADDING_ITEM_HEIGHT * count_PromotionZoneItem) - CONTAINER_TAP_HEIGHT , 0);
                count_PromotionZoneItem++;

                _rankItem.SetInfo(info, color_Zone[0], coverType);
                break;
            case itemLeagueRankingGameUI.eCoverType.Safe:
                _rankItem.transform.SetParent(trParent_SafeZoneChild);
                _rankItem.transform.localScale = Vector3.one;
                _rankItem.transform.localPosition = new Vector3(-_rankItem.spr_Bg.width / 2, -(_rankItem.spr_Bg.height * count_SafeZoneItem + PADDING_ITEM_HEIGHT * count_SafeZoneItem) - CONTAINER_TAP_HEIGHT, 0);
                count_SafeZoneItem++;
                _rankItem.SetInfo(info, color_Zone[1], coverType);
                break;
            case itemLeagueRankingGameUI.eCoverType.Relegation:
                _rankItem.transform.SetParent(trParent_RelegationChild);
                _rankItem.transform.localScale = Vector3.one;
                _rankItem.transform.localPosition = new Vector3(-_rankItem.spr_Bg.width / 2, -(_rankItem.spr_Bg.height * count_RelegationZoneItem + PADDING_ITEM_HEIGHT * count_RelegationZoneItem) - CONTAINER_TAP_HEIGHT, 0);
                count_RelegationZoneItem++;
                _rankItem.SetInfo(info, color_Zone[2], coverType);
                break;
            default:
                break;
        }
        if (isMyRank)
        {
            _rankItem.setMyName();
            temp_myRank = _rankItem;
        }
    }
    /// <summary>
    /// Each zone height is the tab plus one row and gap per item, so three 60-pixel rows give 24 +
    /// 64 × 3 = 216; the width follows the template row.
    /// </summary>
    private void SetContainerPosiion()
    {
        //Height Setting
        con_PromotionZone.SetDimensions(ref_Item_LeagueRanker.spr_Bg.width, CONTAINER_TAP_HEIGHT + (ref_Item_LeagueRanker.spr_Bg.height + PADDING_ITEM_HEIGHT) * count_PromotionZoneItem);
        con_SafeZone.SetDimensions(ref_Item_LeagueRanker.spr_Bg.width, CONTAINER_TAP_HEIGHT + (ref_Item_LeagueRanker.spr_Bg.height + PADDING_ITEM_HEIGHT) * count_SafeZoneItem);
        con_RelegationZone.SetDimensions(ref_Item_LeagueRanker.spr_Bg.width, CONTAINER_TAP_HEIGHT + (ref_Item_LeagueRanker.spr_Bg.height + PADDING_ITEM_HEIGHT) * count_RelegationZoneItem);
        //Position Setting
        con_PromotionZone.transform.localPosition = new Vector3(0, 0, 0);
        // Containers stack with a 10-pixel gap: the safe zone starts below the promotion zone's
        // full height, and the relegation zone starts below both plus two gaps.
        con_SafeZone.transform.localPosition = new Vector3(0, -con_PromotionZone.height - PADDING_CONTAINER_HEIGHT, 0);
        con_RelegationZone.transform.localPosition = new Vector3(0, -con_PromotionZone.height - con_SafeZone.height - PADDING_CONTAINER_HEIGHT * 2, 0);                

        Debug.Log("temp_myRank.transform.position.y : " + SetMyRankPosition());
        // The scroll view keeps its x and moves toward the player's offset with spring strength 8,
        // then restriction to the panel is turned back on.
        SpringPanel.Begin(scrView_Ranking.gameObject, new Vector3(scrView_Ranking.transform.position.x, SetMyRankPosition(), 0), 8);
        scrView_Ranking.restrictWithinPanel = true;
    }
    
    /// <summary>
    /// 상위권 랭커들에 대한 표시 설정에 관한 처리 // GUI와 연관된 처리
    /// </summary>
    private void SetSpecialRankers(API_RankingList_Res.RankingInfo __info)
    {        
        // Ranks 1 to 3 also fill the special slots; these get a default color and the Normal
        // cover.
        if(__info.ListRanking < 4)
        {
            item_SpecialRanker[__info.ListRanking - 1].SetInfo(__info, new Color(), itemLeagueRankingGameUI.eCoverType.Normal);
        }
    }
    public void OnClick_Refrash()
    {
        Start_RankPlacement();
    }
    private float SetMyRankPosition()
    {
        float _value = 0f;
        // Without a placed own row the offset is 0, the top of the list.
        if (temp_myRank == null)
            return _value;
        // The result is the own row's distance below the top of the whole list: its depth in its
        // zone plus the heights and 10-pixel gaps of the zones above it. A safe row at -152 under
        // a 216-pixel promotion zone gives 216 + 10 + 152 = 378.
        switch(temp_myRank.curCover)
        {
            case itemLeagueRankingGameUI.eCoverType.Promotion:
                _value = temp_myRank.transform.localPosition.y * -1;
                break;
            case itemLeagueRankingGameUI.eCoverType.Safe:
                _value = con_PromotionZone.height + PADDING_CONTAINER_HEIGHT + temp_myRank.transform.localPosition.y * -1;
                break;
            case itemLeagueRankingGameUI.eCoverType.Relegation:
                _value = con_PromotionZone.height + con_SafeZone.height + PADDING_CONTAINER_HEIGHT * 2 + temp_myRank.transform.localPosition.y * -1;
                break;
            default:
                break;
        }
        return _value;
    }
}
