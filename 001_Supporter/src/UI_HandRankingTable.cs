/*
 * Shows a poker hand-ranking table: ten rows of card sprites, one per rank from high card to royal
 * flush, with a highlight on the row that matches the player's current best hand. Start subscribes
 * HandRankingTable_Refreash to an observer singleton. Each update adds that street's hole or board
 * cards to a 7-slot Hold'em buffer or a 9-slot Omaha buffer. On PREFLOP or HAND_RANK it asks
 * HandRanking_Calculator for the rank and best five cards and stores them in a 10×5 ActionCard
 * grid. Anim_CardFlip then squashes each sprite, OnCompleteScale swaps its card and restores it.
 * While the panel is hidden, a new result is only recorded, and OpenTable plays it later.
 */
using UnityEngine;
using System.Collections;
using System;

public class UI_HandRankingTable : MonoBehaviour
{
    /// <summary>
    /// Last info received; SetHandRank reads its hand-card count to tell Hold'em (2 cards) from
    /// Omaha.
    /// </summary>
    private IHandRankingTableInfo _curInfo;
    private Factory_HighHandRankMaker factory_HighHandRankMaker;
    
    /// <summary>
    /// Hold'em buffer: slots 0–1 hole cards, 2–4 flop, 5 turn, 6 river. Values in bHandRankCardPos
    /// index this array directly.
    /// </summary>
    public byte[] current_Cards_Holdem = new byte[7];
    /// <summary>
    /// Omaha buffer: slots 0–3 hole cards, 4–6 flop, 7 turn, 8 river. SetHandRank adds 4 to board
    /// positions so they skip past the hole cards.
    /// </summary>
    public byte[] current_Cards_Omaha = new byte[9];

    /// <summary>
    /// Root of the visible table; SetHandRank checks whether it is active to choose between
    /// animating now and deferring to OpenTable.
    /// </summary>
    public GameObject obj_Main;

    /// <summary>
    /// The high-card row has a single sprite, so only grid cell [0,0] is wired to a sprite.
    /// </summary>
    public UISprite sprCard_HighCard;

    /// <summary>
    /// Rows 1–9 of the table. Each array should hold at most 5 sprites, the grid width, and no more
    /// than the matching default-table array or the 5 ranked cards it is filled from.
    /// </summary>
    public UISprite[] sprCard_OnePair;
    public UISprite[] sprCard_TwoPair;
    public UISprite[] sprCard_ThreeOfaKind;
    public UISprite[] sprCard_Straight;
    public UISprite[] sprCard_Flush;
    public UISprite[] sprCard_FullHouse;
    public UISprite[] sprCard_FourOfaKind;
    public UISprite[] sprCard_StraightFlush;
    public UISprite[] sprCard_RoyalFlush;

    /// <summary>
    /// Highlight bar; Set_Selected moves it to a row's height and Scheduler_OnChange fades it.
    /// </summary>
    public UIWidget con_Selected;

    /// <summary>
    /// Indexed [rank row, card slot]. Each cell holds the card code its sprite should end on
    /// (bChangeIndex) and the sprite it drives.
    /// </summary>
    private ActionCard[,] array_sprAnimateCardGroup;
    private HighHandRankTable defaultTable;
    /// <summary>
    /// Row last flipped to show the player's cards, so it can be flipped back to defaults when the
    /// rank changes; -1 means no such row.
    /// </summary>
    private int preHandRanking = -1;
    /// <summary>
    /// Latest computed rank, or -1 when none; OpenTable does nothing more than show the panel while
    /// both of these are -1.
    /// </summary>
    private int curHandRanking = -1;
    private string str_card = "";

    private HandRanking_Calculator handRanking_calculator;
    /// <summary>
    /// Set by PREFLOP and only ever set to true here. Until then SetHandRank computes a rank but
    /// shows nothing, and OpenTable returns early.
    /// </summary>
    public bool isReady = false;
    /// <summary>
    /// True when a rank was computed while the panel was hidden; OpenTable then plays the flip and
    /// highlight it skipped.
    /// </summary>
    private bool hasChange = false;

    /// <summary>
    /// Set by FOLD and cleared by SetDefaultTable; while set, HAND_RANK updates are ignored.
    /// </summary>
    private bool isFolded = false;

    /// <summary>
    /// Kept so a new highlight run can stop the previous one before starting.
    /// </summary>
    private Coroutine routain_Scheduler_OnChange;
    /// <summary>
    /// Kept so a flip-back call can cancel an earlier flip still in progress.
    /// </summary>
    private Coroutine routain_Scheduler_CardFlip;

    /// <summary>
    /// The grid must be built before initDefaultCard, because SetDefaultTable writes default card
    /// codes into it.
    /// </summary>
    void Start()
    {
        factory_HighHandRankMaker = new Factory_HighHandRankMaker();

        handRanking_calculator = new HandRanking_Calculator();

        // Paired with Detach in OnDisable.
        ClassSingleton<ObserverHandRankingTable>.Instance.Attach(HandRankingTable_Refreash);

        SetAnimateCardGroup();
        initDefaultCard();

        // Started by string name so OpenTable can cancel it with StopCoroutine("First_HandRank").
        StartCoroutine("First_HandRank");
    }

    /// <summary>
    /// Shows the table once for 3 seconds after a 0.3-second delay, only when the hand-rank game
    /// option is on. The PlayerPrefs key is written before the panel is shown, so the preview does
    /// not run again even if OpenTable or CloseTable stops it midway.
    /// </summary>
    private IEnumerator First_HandRank()
    {
        if (GameManager.Instance.GetOption (stOPTION_DATA.eGameOption.GAME_OPTION_HAND_RANK) == true) {
            yield return YieldCache.WaitForSeconds (0.3f);

            if (PlayerPrefs.HasKey ("FIRST_HANDRANKING") == false) {
                PlayerPrefs.SetString ("FIRST_HANDRANKING", "TRUE");

                obj_Main.gameObject.SetActive (true);

                yield return YieldCache.WaitForSeconds (3f);

                obj_Main.gameObject.SetActive (false);
            }
        }
    }

    /// <summary>
    /// Stops updates reaching a disabled table.
    /// </summary>
    private void OnDisable()
    {
        ClassSingleton<ObserverHandRankingTable>.Instance.Detach(HandRankingTable_Refreash);
    }

    /// <summary>
    /// Loads the example cards shown in each row when the player has no hand of that rank.
    /// </summary>
    private void initDefaultCard()
    {
        defaultTable = factory_HighHandRankMaker.GetDeafuleInfo();

        SetDefaultTable();
    }

    /// <summary>
    /// Paints every sprite in all ten rows with the file name for card code 0. It touches only
    /// sprites, not the grid, so a later init_AllCardAnimation would repaint them from stored
    /// codes.
    /// </summary>
    private void SetNullTable()
    {
        sprCard_HighCard.spriteName = GameManager.Instance.GetCardFileName(0, false);

        for (int i = 0; i < sprCard_OnePair.Length; i++)
        {
            sprCard_OnePair[i].spriteName = GameManager.Instance.GetCardFileName(0, false);
        }
        for (int i = 0; i < sprCard_TwoPair.Length; i++)
        {
            sprCard_TwoPair[i].spriteName = GameManager.Instance.GetCardFileName(0, false);
        }
        for (int i = 0; i < sprCard_ThreeOfaKind.Length; i++)
        {
            sprCard_ThreeOfaKind[i].spriteName = GameManager.Instance.GetCardFileName(0, false);
        }
        for (int i = 0; i < sprCard_Straight.Length; i++)
        {
            sprCard_Straight[i].spriteName = GameManager.Instance.GetCardFileName(0, false);
        }
        for (int i = 0; i < sprCard_Flush.Length; i++)
        {
            sprCard_Flush[i].spriteName = GameManager.Instance.GetCardFileName(0, false);
        }
        for (int i = 0; i < sprCard_FullHouse.Length; i++)
        {
            sprCard_FullHouse[i].spriteName = GameManager.Instance.GetCardFileName(0, false);
        }
        for (int i = 0; i < sprCard_FourOfaKind.Length; i++)
        {
            sprCard_FourOfaKind[i].spriteName = GameManager.Instance.GetCardFileName(0, false);
        }
        for (int i = 0; i < sprCard_StraightFlush.Length; i++)
        {
            sprCard_StraightFlush[i].spriteName = GameManager.Instance.GetCardFileName(0, false);
        }
        for (int i = 0; i < sprCard_RoyalFlush.Length; i++)
        {
            sprCard_RoyalFlush[i].spriteName = GameManager.Instance.GetCardFileName(0, false);
        }
    }

    /// <summary>
    /// Returns the table to its idle state. It clears fold and rank tracking, hides the highlight
    /// and sets every row directly to its default cards without animation. It also writes the same
    /// codes into the grid, so later flip-backs and init_AllCardAnimation land on these defaults.
    /// </summary>
    private void SetDefaultTable()
    {
        isFolded = false;

        // With both at -1, the next SetHandRank flips no old row back, and OpenTable returns right
        // after showing the panel.
        curHandRanking = -1;
        preHandRanking = -1;

        // Checked for null here, although Scheduler_OnChange, OpenTable and SetHandRank use it
        // without a check.
        if (con_Selected != null)
            con_Selected.gameObject.SetActive (false);

        sprCard_HighCard.spriteName = GameManager.Instance.GetCardFileName(defaultTable.bHighCard, false);
        SetData_array_sprAnimateCardGroup(0, true);

        for(int i = 0; i < sprCard_OnePair.Length; i++)
        {
            sprCard_OnePair[i].spriteName = GameManager.Instance.GetCardFileName(defaultTable.bOnePair[i], false);
            SetData_array_sprAnimateCardGroup(1, true);
        }
        for (int i = 0; i < sprCard_TwoPair.Length; i++)
        {
            sprCard_TwoPair[i].spriteName = GameManager.Instance.GetCardFileName(defaultTable.bTwoPair[i], false);
            SetData_array_sprAnimateCardGroup(2, true);
        }
        for (int i = 0; i < sprCard_ThreeOfaKind.Length; i++)
        {
            sprCard_ThreeOfaKind[i].spriteName = GameManager.Instance.GetCardFileName(defaultTable.bThreeOfaKind[i], false);
            SetData_array_sprAnimateCardGroup(3, true);
        }
        for (int i = 0; i < sprCard_Straight.Length; i++)
        {
            sprCard_Straight[i].spriteName = GameManager.Instance.GetCardFileName(defaultTable.bStraight[i], false);
            SetData_array_sprAnimateCardGroup(4, true);
        }
        for (int i = 0; i < sprCard_Flush.Length; i++)
        {
            sprCard_Flush[i].spriteName = GameManager.Instance.GetCardFileName(defaultTable.bFlush[i], false);
            SetData_array_sprAnimateCardGroup(5, true);
        }
        for (int i = 0; i < sprCard_FullHouse.Length; i++)
        {
            sprCard_FullHouse[i].spriteName = GameManager.Instance.GetCardFileName(defaultTable.bFullHouse[i], false);
            SetData_array_sprAnimateCardGroup(6, true);
        }
        for (int i = 0; i < sprCard_FourOfaKind.Length; i++)
        {
            sprCard_FourOfaKind[i].spriteName = GameManager.Instance.GetCardFileName(defaultTable.bFourOfaKind[i], false);
            SetData_array_sprAnimateCardGroup(7, true);
        }
        for (int i = 0; i < sprCard_StraightFlush.Length; i++)
        {
            sprCard_StraightFlush[i].spriteName = GameManager.Instance.GetCardFileName(defaultTable.bStraightFlush[i], false);
            SetData_array_sprAnimateCardGroup(8, true);
        }
        for (int i = 0; i < sprCard_RoyalFlush.Length; i++)
        {
            sprCard_RoyalFlush[i].spriteName = GameManager.Instance.GetCardFileName(defaultTable.bRoyalFlush[i], false);
            SetData_array_sprAnimateCardGroup(9, true);
        }
    }

    /// <summary>
    /// Only records target card codes; sprites change later in OnCompleteScale or
    /// init_AllCardAnimation. When isDefalut is true it copies the default table. Otherwise it
    /// copies the first N entries of bHandRankCards, where N is the row's sprite count, and leaves
    /// the row unchanged if that array is null. Ranks outside 0–9 change nothing, so -1 is
    /// harmless.
    /// </summary>
    private void SetData_array_sprAnimateCardGroup(int iHandRank, bool isDefalut, byte[] bHandRankCards = null)
    {
        if(iHandRank == 0)
        {
            if(isDefalut)
            {
                array_sprAnimateCardGroup[0, 0].bChangeIndex = defaultTable.bHighCard;
            }
            else
            {
                // High card uses only the first ranked card. For example, with cards {a,b,c,d,e},
                // only a goes into [0,0].
                if (bHandRankCards != null)
                    array_sprAnimateCardGroup[0, 0].bChangeIndex = bHandRankCards[0];
            }
        }
        else if(iHandRank == 1)
        {
            if(isDefalut)
            {
                for (int j = 0; j < sprCard_OnePair.Length; j++)
                {
                    array_sprAnimateCardGroup[1, j].bChangeIndex = defaultTable.bOnePair[j];
                }
            }
            else
            {
                if (bHandRankCards != null)
                {
                    for (int j = 0; j < sprCard_OnePair.Length; j++)
                    {
                        array_sprAnimateCardGroup[1, j].bChangeIndex = bHandRankCards[j];
                    }
                }
            }
        }
        else if(iHandRank == 2)
        {
            if(isDefalut)
            {
                for (int j = 0; j < sprCard_TwoPair.Length; j++)
                {
                    array_sprAnimateCardGroup[2, j].bChangeIndex = defaultTable.bTwoPair[j];
                }
            }
            else
            {
                if (bHandRankCards != null)
                {
                    for (int j = 0; j < sprCard_TwoPair.Length; j++)
                    {
                        array_sprAnimateCardGroup[2, j].bChangeIndex = bHandRankCards[j];
                    }
                }
            }
        }
        else if(iHandRank == 3)
        {
            if(isDefalut)
            {
                for (int j = 0; j < sprCard_ThreeOfaKind.Length; j++)
                {
                    array_sprAnimateCardGroup[3, j].bChangeIndex = defaultTable.bThreeOfaKind[j];
                }
            }
            else
            {
                if (bHandRankCards != null)
                {
                    for (int j = 0; j < sprCard_ThreeOfaKind.Length; j++)
                    {
                        array_sprAnimateCardGroup[3, j].bChangeIndex = bHandRankCards[j];
                    }
                }
            }
        }
        else if(iHandRank == 4)
        {
            if(isDefalut)
            {
                for (int j = 0; j < sprCard_Straight.Length; j++)
                {
                    array_sprAnimateCardGroup[4, j].bChangeIndex = defaultTable.bStraight[j];
                }
            }
            else
            {
                if (bHandRankCards != null)
                {
                    for (int j = 0; j < sprCard_Straight.Length; j++)
                    {
                        array_sprAnimateCardGroup[4, j].bChangeIndex = bHandRankCards[j];
                    }
                }
            }
        }
        else if(iHandRank == 5)
        {
            if(isDefalut)
            {
                for (int j = 0; j < sprCard_Flush.Length; j++)
                {
                    array_sprAnimateCardGroup[5, j].bChangeIndex = defaultTable.bFlush[j];
                }
            }
            else
            {
                if (bHandRankCards != null)
                {
                    for (int j = 0; j < sprCard_Flush.Length; j++)
                    {
                        array_sprAnimateCardGroup[5, j].bChangeIndex = bHandRankCards[j];
                    }
                }
            }
        }
        else if(iHandRank == 6)
        {
            if(isDefalut)
            {
                for (int j = 0; j < sprCard_FullHouse.Length; j++)
                {
                    array_sprAnimateCardGroup[6, j].bChangeIndex = defaultTable.bFullHouse[j];
                }
            }
            else
            {
                if (bHandRankCards != null)
                {
                    for (int j = 0; j < sprCard_FullHouse.Length; j++)
                    {
                        array_sprAnimateCardGroup[6, j].bChangeIndex = bHandRankCards[j];
                    }
                }
            }
        }
        else if(iHandRank == 7)
        {
            if(isDefalut)
            {
                for (int j = 0; j < sprCard_FourOfaKind.Length; j++)
                {
                    array_sprAnimateCardGroup[7, j].bChangeIndex = defaultTable.bFourOfaKind[j];
                }
            }
            else
            {
                if (bHandRankCards != null)
                {
                    for (int j = 0; j < sprCard_FourOfaKind.Length; j++)
                    {
                        array_sprAnimateCardGroup[7, j].bChangeIndex = bHandRankCards[j];
                    }
                }
            }
        }
        else if(iHandRank == 8)
        {
            if(isDefalut)
            {
                for (int j = 0; j < sprCard_StraightFlush.Length; j++)
                {
                    array_sprAnimateCardGroup[8, j].bChangeIndex = defaultTable.bStraightFlush[j];
                }
            }
            else
            {
                if (bHandRankCards != null)
                {
                    for (int j = 0; j < sprCard_StraightFlush.Length; j++)
                    {
                        array_sprAnimateCardGroup[8, j].bChangeIndex = bHandRankCards[j];
                    }
                }
            }
        }
        else if(iHandRank == 9)
        {
            if(isDefalut)
            {
                for (int j = 0; j < sprCard_RoyalFlush.Length; j++)
                {
                    array_sprAnimateCardGroup[9, j].bChangeIndex = defaultTable.bRoyalFlush[j];
                }
            }
            else
            {
                if (bHandRankCards != null)
                {
                    for (int j = 0; j < sprCard_RoyalFlush.Length; j++)
                    {
                        array_sprAnimateCardGroup[9, j].bChangeIndex = bHandRankCards[j];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds one ActionCard per cell, tagged with its rank and slot, a target code of 0 and the
    /// matching row sprite. Cells past the end of a row get no sprite, and Scheduler_CardFlip stops
    /// at the first such cell.
    /// </summary>
    private void SetAnimateCardGroup()
    {
        // 5 columns because a ranked hand has five cards; row arrays longer than 5 would have
        // sprites outside the grid.
        array_sprAnimateCardGroup = new ActionCard[10, 5];

        for (int i = 0; i < array_sprAnimateCardGroup.GetLength(0); i++)
        {
            for (int j = 0; j < array_sprAnimateCardGroup.GetLength(1); j++)
            {
                array_sprAnimateCardGroup[i, j] = new ActionCard();
                array_sprAnimateCardGroup[i, j].iHandRank = i;
                array_sprAnimateCardGroup[i, j].index = j;
                array_sprAnimateCardGroup[i, j].bChangeIndex = 0;

                if (i == 0)
                {
                    if(j == 0)
                        array_sprAnimateCardGroup[i, j].sprTarget = sprCard_HighCard;
                    else
                        array_sprAnimateCardGroup[i, j].sprTarget = null;
                }
                else if (i == 1)
                {
                    if (j < sprCard_OnePair.Length)
                        array_sprAnimateCardGroup[i, j].sprTarget = sprCard_OnePair[j];
                    else
                        array_sprAnimateCardGroup[i, j].sprTarget = null;
                }
                else if (i == 2)
                {
                    if (j < sprCard_TwoPair.Length)
                        array_sprAnimateCardGroup[i, j].sprTarget = sprCard_TwoPair[j];
                    else
                        array_sprAnimateCardGroup[i, j].sprTarget = null;
                }
                else if (i == 3)
                {
                    if (j < sprCard_ThreeOfaKind.Length)
                        array_sprAnimateCardGroup[i, j].sprTarget = sprCard_ThreeOfaKind[j];
                    else
                        array_sprAnimateCardGroup[i, j].sprTarget = null;
                }
                else if (i == 4)
                {
                    if (j < sprCard_Straight.Length)
                        array_sprAnimateCardGroup[i, j].sprTarget = sprCard_Straight[j];
                    else
                        array_sprAnimateCardGroup[i, j] = null;
                }
                else if (i == 5)
                {
                    if (j < sprCard_Flush.Length)
                        array_sprAnimateCardGroup[i, j].sprTarget = sprCard_Flush[j];
                    else
                        array_sprAnimateCardGroup[i, j].sprTarget = null;
                }
                else if (i == 6)
                {
                    if (j < sprCard_FullHouse.Length)
                        array_sprAnimateCardGroup[i, j].sprTarget = sprCard_FullHouse[j];
                    else
                        array_sprAnimateCardGroup[i, j].sprTarget = null;
                }
                else if (i == 7)
                {
                    if (j < sprCard_FourOfaKind.Length)
                        array_sprAnimateCardGroup[i, j].sprTarget = sprCard_FourOfaKind[j];
                    else
                        array_sprAnimateCardGroup[i, j].sprTarget = null;
                }
                else if (i == 8)
                {
                    if (j < sprCard_StraightFlush.Length)
                        array_sprAnimateCardGroup[i, j].sprTarget = sprCard_StraightFlush[j];
                    else
                        array_sprAnimateCardGroup[i, j].sprTarget = null;
                }
                else if (i == 9)
                {
                    if (j < sprCard_RoyalFlush.Length)
                        array_sprAnimateCardGroup[i, j].sprTarget = sprCard_RoyalFlush[j];
                    else
                        array_sprAnimateCardGroup[i, j].sprTarget = null;
                }
            }
        }
   }

    /// <summary>
    /// Observer callback for each game update. A null hand resets the table before the state is
    /// read. Each street adds its new cards to the Hold'em or Omaha buffer, chosen by whether the
    /// hand has 2 cards. Only PREFLOP and HAND_RANK recompute the rank, and the flop, turn and
    /// river cases only store cards.
    /// </summary>
    public void HandRankingTable_Refreash(IHandRankingTableInfo __info)
    {
        _curInfo = __info;

        // Checked before the switch, so even FOLD or NONE with no hand cards just resets.
        if(_curInfo.bPlayerHandCard == null)
        {
            SetDefaultTable();
            return;
        }

        switch(__info.eState)
        {
            case IHandRankingTableInfo.STATE.NONE:
                // New hand: clear the deferred flag and the card log, then reset.
                hasChange = false;
                str_card = "";

                SetDefaultTable();
                break;
            case IHandRankingTableInfo.STATE.PREFLOP:
                // The first point where results may be displayed.
                isReady = true;

                for (int i = 0; i < __info.bPlayerHandCard.Length; i++)
                    str_card += " " + GameManager.Instance.GetCardFileName(__info.bPlayerHandCard[i], false) + "(" + __info.bPlayerHandCard[i] + ") ";

                // Any count other than 2 is treated as Omaha and must have at least 4 cards.
                if (__info.bPlayerHandCard.Length == 2)
                {
                    current_Cards_Holdem[0] = __info.bPlayerHandCard[0];
                    current_Cards_Holdem[1] = __info.bPlayerHandCard[1];
                }
                else
                {
                    current_Cards_Omaha[0] = __info.bPlayerHandCard[0];
                    current_Cards_Omaha[1] = __info.bPlayerHandCard[1];
                    current_Cards_Omaha[2] = __info.bPlayerHandCard[2];
                    current_Cards_Omaha[3] = __info.bPlayerHandCard[3];
                }
                // The preflop rank is computed from the hole cards alone, since the board buffer
                // slots are not yet filled for this hand.
                SetHandRank(__info);
                break;
            // Assumes bBoardCard holds at least the three flop cards.
            case IHandRankingTableInfo.STATE.FLOP:
                for (int i = 0; i < __info.bBoardCard.Length; i++)
                    str_card += " " + GameManager.Instance.GetCardFileName(__info.bBoardCard[i], false) + "(" + __info.bBoardCard[i] + ") ";

                if (__info.bPlayerHandCard.Length == 2)
                {
                    current_Cards_Holdem[2] = __info.bBoardCard[0];
                    current_Cards_Holdem[3] = __info.bBoardCard[1];
                    current_Cards_Holdem[4] = __info.bBoardCard[2];
                }
                else
                {
                    current_Cards_Omaha[4] = __info.bBoardCard[0];
                    current_Cards_Omaha[5] = __info.bBoardCard[1];
                    current_Cards_Omaha[6] = __info.bBoardCard[2];
                }
                break;
            // The turn card is read from board index 3 and the river card from index 4.
            case IHandRankingTableInfo.STATE.TURN:
                str_card += " " + GameManager.Instance.GetCardFileName(__info.bBoardCard[3], false) + "(" + __info.bBoardCard[3] + ") ";

                if (__info.bPlayerHandCard.Length == 2)
                    current_Cards_Holdem[5] = __info.bBoardCard[3];
                else
                    current_Cards_Omaha[7] = __info.bBoardCard[3];
                break;
            case IHandRankingTableInfo.STATE.RIVER:
                str_card += " " + GameManager.Instance.GetCardFileName(__info.bBoardCard[4], false) + "(" + __info.bBoardCard[4] + ") ";

                if (__info.bPlayerHandCard.Length == 2)
                    current_Cards_Holdem[6] = __info.bBoardCard[4];
                else
                    current_Cards_Omaha[8] = __info.bBoardCard[4];
                break;

            // Carries bHandRankCardPos, which picks the best cards out of the buffers.
            case IHandRankingTableInfo.STATE.HAND_RANK:
                if (isFolded == false)
                    SetHandRank(__info);
                break;
            // SetDefaultTable clears isFolded, so the flag is set after it.
            case IHandRankingTableInfo.STATE.FOLD:
                hasChange = false;
                str_card = "";

                SetDefaultTable();

                isFolded = true;
                break;
        }
    }

    /// <summary>
    /// Builds up to five card codes and passes them to the calculator, which returns the rank and
    /// the cards in display order. If the panel is visible it animates right away; otherwise it
    /// records the result and sets hasChange for OpenTable.
    /// </summary>
    private void SetHandRank(IHandRankingTableInfo __info)
    {
        // Slots not filled stay 0; preflop fills only two of them.
        byte[] playerBestCards = new byte[5];
        if(_curInfo.bPlayerHandCard.Length == 2)
        {
            // No positions means preflop, so only the two hole cards are used.
            if (__info.bHandRankCardPos == null)
            {
                playerBestCards[0] = current_Cards_Holdem[0];
                playerBestCards[1] = current_Cards_Holdem[1];
            }
            else
            {
                // Each position indexes the 7-slot buffer directly, 0–6.
                for (int i = 0; i < __info.bHandRankCardPos.Length; i++)
                    playerBestCards[i] = current_Cards_Holdem[__info.bHandRankCardPos[i]];
            }
        }
        else
        {
            // Preflop Omaha: the calculator picks two of the four hole cards to evaluate.
            if (__info.bHandRankCardPos == null)
            {
                int[] freFlopCards = new int[4];

                freFlopCards[0] = current_Cards_Omaha[0];
                freFlopCards[1] = current_Cards_Omaha[1];
                freFlopCards[2] = current_Cards_Omaha[2];
                freFlopCards[3] = current_Cards_Omaha[3];

                byte[] returnCards = new byte[2];

                returnCards = handRanking_calculator.Check_FreFlopOmahaHand(freFlopCards);

                playerBestCards[0] = returnCards[0];
                playerBestCards[1] = returnCards[1];
            }
            else
            {
                // The first two positions select hole cards 0–3, and the rest are board positions
                // shifted by 4. For example, {1,3,0,2,4} reads slots 1, 3, 4, 6 and 8.
                for (int i = 0; i < __info.bHandRankCardPos.Length; i++)
                {
                    if (i < 2)
                    {
                        playerBestCards[i] = current_Cards_Omaha[__info.bHandRankCardPos[i]];
                    }
                    else
                    {
                        playerBestCards[i] = current_Cards_Omaha[__info.bHandRankCardPos[i] + 4];
                    }
                }
            }
        }

        int handRanking = 0;
        int[] arrPlayerBestIndexs = new int[5];

        int[] arrSendIndexs = new int[5];
        // Widened to int because the checker takes int arrays.
        for (int i = 0; i < arrSendIndexs.Length; i++)
        {
            arrSendIndexs[i] = playerBestCards[i];
        }

        // Fills the rank and the five cards in display order through ref.
        handRanking_calculator.checker(arrSendIndexs, ref handRanking, ref arrPlayerBestIndexs);

        // Narrowed back to bytes; these are card codes as later passed to GetCardFileName.
        byte[] bReArrayedIndexs = new byte[5];
        for (int i = 0; i < bReArrayedIndexs.Length; i++)
        {
            bReArrayedIndexs[i] = (byte)arrPlayerBestIndexs[i];
        }

        // The rank is computed even before PREFLOP but discarded here.
        if (isReady == false)
            return;

        if (obj_Main.activeSelf == true)
        {
            hasChange = false;

            // Example: if the previous rank was 1 and the new one is 2, row 1 flips back to
            // defaults and row 2 flips to the player's cards. If the rank is unchanged, nothing
            // flips back and the same row refreshes with the new cards.
            if(preHandRanking > -1 && preHandRanking != handRanking)
                Anim_CardFlip(preHandRanking, true);

            preHandRanking = handRanking;
            curHandRanking = handRanking;

            // Called before SetCurrentData with no cards, so it leaves the row's codes alone. A
            // non-default flip waits 0.2 seconds and swaps only after the 0.2-second squash, so
            // the codes SetCurrentData writes in this frame are in place by then.
            Anim_CardFlip(curHandRanking, false);

            SetCurrentData(curHandRanking, bReArrayedIndexs);
            OnChange_HandRank(handRanking);
        } else {
            // preHandRanking stays unchanged, so OpenTable can still flip back the row that was
            // last shown.
            curHandRanking = handRanking;
            SetCurrentData(handRanking, bReArrayedIndexs);
            con_Selected.alpha = 1f;
            hasChange = true;
        }
    }

    /// <summary>
    /// Restarts the highlight move so that only one fade sequence runs at a time.
    /// </summary>
    public void OnChange_HandRank(int iHandRank)
    {
        if (routain_Scheduler_OnChange != null)
            StopCoroutine(routain_Scheduler_OnChange);

        routain_Scheduler_OnChange = StartCoroutine(Scheduler_OnChange(iHandRank));
    }

    /// <summary>
    /// If the highlight is visible, it fades out over 0.3 seconds; otherwise it is activated fully
    /// transparent. After 0.5 seconds it jumps to the new row and fades in over 0.5 seconds.
    /// </summary>
    private IEnumerator Scheduler_OnChange(int iHandRank)
    {
        // Stops any earlier fade so two ValueTo tweens don't write alpha at once.
        iTween.Stop(con_Selected.gameObject);
        if (con_Selected.gameObject.activeSelf == true) {
            con_Selected.alpha = 1f;
            iTween.ValueTo(con_Selected.gameObject, iTween.Hash("from", 1f, "to", 0f,
                "time", 0.3f, "easeType", iTween.EaseType.easeOutSine,
                "onupdate", (Action<object>)(newVal =>
                {
                    con_Selected.alpha = (float)newVal;
                })));
        
        } else {
            con_Selected.alpha = 0f;
            con_Selected.gameObject.SetActive (true);
        }

        yield return YieldCache.WaitForSeconds(0.5f);

        // Sets the fade-in starting point whatever state the fade-out reached.
        con_Selected.alpha = 0f;
        Set_Selected(iHandRank);
        iTween.Stop(con_Selected.gameObject);
        iTween.ValueTo(con_Selected.gameObject, iTween.Hash("from", 0f, "to", 1f,
            "time", 0.5f, "easeType", iTween.EaseType.easeOutSine,
            "onupdate", (Action<object>)(newVal =>
            {
                con_Selected.alpha = (float)newVal;
            })));
    }

    /// <summary>
    /// Moves only the highlight's y to the first sprite of the matching row, keeping x and z. Any
    /// value not listed, including -1, lands on the high-card row.
    /// </summary>
    public void Set_Selected(int iHandRank)
    {
        Vector3 v3_Pos = con_Selected.transform.position;

        if (iHandRank == (int)HAND_RANK.Royal_Flush)
        {
            v3_Pos.y = sprCard_RoyalFlush[0].transform.position.y;
            con_Selected.transform.position = v3_Pos;
        } else if (iHandRank == (int)HAND_RANK.Straight_Flush)
        {
            v3_Pos.y = sprCard_StraightFlush[0].transform.position.y;
            con_Selected.transform.position = v3_Pos;
        } else if (iHandRank == (int)HAND_RANK.Four_Of_A_Kind)
        {
            v3_Pos.y = sprCard_FourOfaKind[0].transform.position.y;
            con_Selected.transform.position = v3_Pos;
        } else if (iHandRank == (int)HAND_RANK.Full_House)
        {
            v3_Pos.y = sprCard_FullHouse[0].transform.position.y;
            con_Selected.transform.position = v3_Pos;
        } else if (iHandRank == (int)HAND_RANK.Flush)
        {
            v3_Pos.y = sprCard_Flush[0].transform.position.y;
            con_Selected.transform.position = v3_Pos;
        } else if (iHandRank == (int)HAND_RANK.Straight)
        {
            v3_Pos.y = sprCard_Straight[0].transform.position.y;
            con_Selected.transform.position = v3_Pos;
        } else if (iHandRank == (int)HAND_RANK.Three_Of_A_Kind)
        {
            v3_Pos.y = sprCard_ThreeOfaKind[0].transform.position.y;
            con_Selected.transform.position = v3_Pos;
        } else if (iHandRank == (int)HAND_RANK.TWO_PAIR)
        {
            v3_Pos.y = sprCard_TwoPair[0].transform.position.y;
            con_Selected.transform.position = v3_Pos;
        } else if (iHandRank == (int)HAND_RANK.ONE_PAIR)
        {
            v3_Pos.y = sprCard_OnePair[0].transform.position.y;
            con_Selected.transform.position = v3_Pos;
        } else
        {
            v3_Pos.y = sprCard_HighCard.transform.position.y;
            con_Selected.transform.position = v3_Pos;
        }
    }

    /// <summary>
    /// Stores the row's target codes, then starts the flip. Only a flip-back call (isDefault true)
    /// stops a running flip, so a flip-back started just before a forward flip keeps running
    /// alongside it.
    /// </summary>
    public void Anim_CardFlip(int iHandRank, bool isDefault, byte[] bHandRankCards = null)
    {
        SetData_array_sprAnimateCardGroup(iHandRank, isDefault, bHandRankCards);

        if (routain_Scheduler_CardFlip != null && isDefault)
            StopCoroutine(routain_Scheduler_CardFlip);

        routain_Scheduler_CardFlip = StartCoroutine (Scheduler_CardFlip (iHandRank, isDefault));
    }

    /// <summary>
    /// A forward flip waits 0.2 seconds so the flip-back starts first. Then each card in turn is
    /// squashed to zero width over 0.2 seconds, 0.1 seconds apart. For five cards the last squash
    /// starts 0.4 seconds after the first.
    /// </summary>
    private IEnumerator Scheduler_CardFlip(int index, bool isDefault)
    {
        if(isDefault == false)
        {
            yield return YieldCache.WaitForSeconds(0.2f);
        }

        // -1 is the "no rank" value and has no row.
        if (array_sprAnimateCardGroup == null || index == -1)
            yield break;

        // 하나씩 누웠다 펴짐
        WaitForSeconds twfs = YieldCache.WaitForSeconds(0.1f);

        // Stops at the first cell with no sprite, which marks the end of a shorter row.
        for (int i = 0; i < array_sprAnimateCardGroup.GetLength(1); i++)
        {
            if (array_sprAnimateCardGroup[index, i] == null
            || array_sprAnimateCardGroup[index, i].sprTarget == null)
               break;

            // Cancels any scale tween still running on this sprite, from an earlier flip-back or
            // forward flip, before starting a new one.
            iTween.Stop(array_sprAnimateCardGroup[index, i].sprTarget.gameObject);
            // The ActionCard itself is passed, and its bChangeIndex is read only when the squash
            // completes. So codes written before then decide which card appears.
            iTween.ScaleTo(array_sprAnimateCardGroup[index, i].sprTarget.gameObject, iTween.Hash("scale", new Vector3(0f, 1f, 1f), "time",
                0.2f, "easeType", iTween.EaseType.easeOutSine, "oncomplete", "OnCompleteScale", "oncompletetarget", this.gameObject, "oncompleteParams", array_sprAnimateCardGroup[index, i]));

            yield return twfs;
        }
    }

    /// <summary>
    /// Called by name from the iTween completion hash on this object. It swaps the sprite to the
    /// stored code while the sprite is at zero width, then scales it back to full size over 0.2
    /// seconds.
    /// </summary>
    public void OnCompleteScale(ActionCard __actionCard)
    {
        __actionCard.sprTarget.spriteName = GameManager.Instance.GetCardFileName(__actionCard.bChangeIndex, false);
        iTween.ScaleTo(__actionCard.sprTarget.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time",
            0.2f, "easeType", iTween.EaseType.easeInSine));
    }

    /// <summary>
    /// Enables input, cancels the first-run preview and shows the panel. If a rank was computed
    /// while hidden, it plays the deferred flip and highlight move. Otherwise it snaps the
    /// highlight to the current row.
    /// </summary>
    public void OpenTable()
    {
        GetComponent<BoxCollider> ().enabled = true;

        StopCoroutine ("First_HandRank");

        obj_Main.gameObject.SetActive(true);

        // Nothing has been computed since the last reset, so only the panel is shown.
        if (curHandRanking == -1 && preHandRanking == -1)
        {
            return;
        }

        if(isReady == false)
        {
            return;
        }

        // Mirrors the visible branch of SetHandRank, except the codes were already stored when the
        // rank was computed.
        if(hasChange == true)
        {
            hasChange = false;

            if(preHandRanking > -1 && preHandRanking != curHandRanking)
                Anim_CardFlip(preHandRanking, true);

            preHandRanking = curHandRanking;

            Anim_CardFlip(curHandRanking, false);

            OnChange_HandRank(curHandRanking);
            return;
        }

        // No pending change: cards were already snapped by CloseTable, so only the highlight needs
        // placing.
        iTween.Stop(con_Selected.gameObject);
        con_Selected.alpha = 1f;
        Set_Selected(curHandRanking);
    }

    /// <summary>
    /// Hides the panel, ends every tween and coroutine, including the first-run preview and
    /// highlight fades, and snaps cards to their final faces.
    /// </summary>
    public void CloseTable()
    {
        GetComponent<BoxCollider> ().enabled = false;

        obj_Main.gameObject.SetActive(false);

        init_AllCardAnimation();

        StopAllCoroutines ();
    }

    /// <summary>
    /// Stops all coroutines and cancels every card tween. It then sets each sprite to the code
    /// stored in the grid at full scale, so a flip cut off midway shows the card it was heading to.
    /// </summary>
    private void init_AllCardAnimation()
    {
        StopAllCoroutines();

        con_Selected.alpha = 1f;

        if (array_sprAnimateCardGroup == null)
            return;

        for (int i = 0; i < array_sprAnimateCardGroup.GetLength(0); i++) {
			for (int k = 0; k < array_sprAnimateCardGroup.GetLength(1); k++) {
				if (array_sprAnimateCardGroup [i, k] != null && array_sprAnimateCardGroup [i, k].sprTarget != null) {
					iTween.Stop (array_sprAnimateCardGroup [i, k].sprTarget.gameObject);

					// Skipped when GameManager.Instance is null, which leaves the sprite at
					// whatever scale its cancelled tween reached.
					if (GameManager.Instance != null) {
						array_sprAnimateCardGroup [i, k].sprTarget.spriteName = GameManager.Instance.GetCardFileName (array_sprAnimateCardGroup [i, k].bChangeIndex, false);
						array_sprAnimateCardGroup [i, k].sprTarget.transform.localScale = Vector3.one;
					}
				}
			}
		}
    }

    /// <summary>
    /// Stores the player's ranked cards in the row for the given rank; a rank outside 0–9 stores
    /// nothing.
    /// </summary>
    public void SetCurrentData(int result, byte[] bReArrayedIndexs)
    {
        SetData_array_sprAnimateCardGroup(result, false, bReArrayedIndexs);
    }
}
