/*
 * Runs an 18-card memory matching mini-game. Nine card names are picked, doubled and shuffled,
 * then dealt as Tourna_MiniGameCard instances. Each card calls back into updateStateCard when it
 * is clicked. InitGame resets all state and arms the lblRemainTime button so its click runs
 * GameStart. The deal coroutine then starts the 60-second countdown and opens card clicks.
 * updateStateCard compares each pair, tracks combos and calls GameOver after every match, and the
 * countdown calls GameOver when time runs out. GameOver scores and reports a full clear or shows
 * the fail effect, and both result coroutines re-arm the same button with restartGame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Tourna_MiniGame : MonoBehaviour
{
    /// <summary>
    /// Cards in deal order. Position j holds the card whose indexCard is j, so updateStateCard can
    /// look a card up by the index it reports.
    /// </summary>
    private List<Tourna_MiniGameCard> cardList = new List<Tourna_MiniGameCard>();
    /// <summary>
    /// Card face names. After ShuffleCardList it holds 18 entries, two of each of nine names, and
    /// entry j becomes the face of card j.
    /// </summary>
    private List<string> cardArr = new List<string>();
    private Tourna_MiniGameCard[] cardState = new Tourna_MiniGameCard[2];
    /// <summary>
    /// Time left on the countdown, refreshed once per second by eRemainTime. GameOver reads it to
    /// tell a clear within time from a time-out, so after a match it can lag real time by up to a
    /// second.
    /// </summary>
    private TimeSpan nTs = new TimeSpan(0L);
    /// <summary>
    /// Is -1 while no card of the current pair is face up and 0 after the first card.
    /// updateStateCard resets it through clearCard right after the second card, so it never stays
    /// at 1.
    /// </summary>
    public int clickCount = -1;
    /// <summary>
    /// Current run of consecutive matches. maxCombo keeps the longest run and feeds ScoreSum and
    /// the result packet.
    /// </summary>
    private int ComboCount = 1;
    private int maxCombo = 1;
    private const int iMaxCardCnt = 18;
    [Header("MinaGame")]
    [SerializeField]
    private GameObject goPlaying;

    [SerializeField]
    private Tourna_MiniGameCard miniGameCard;

    [SerializeField]
    private UIEventListener elRemainTime;

    [SerializeField]
    private BoxCollider BcRanking;

    [SerializeField]
    private UILabel lblRemainTime;

    [SerializeField]
    private Transform tfToolTip;

    [Header("Effect")]
    [SerializeField]
    private Animator aniEffect;

    [SerializeField]
    private GameObject goEffect;

    [SerializeField]
    private GameObject goPsFail;

    [SerializeField]
    private UILabel lblFailPoint;

    [SerializeField]
    private UILabel lblFailChip;

    [SerializeField]
    private GameObject goPsClear;

    [SerializeField]
    private UILabel lblClearPoint;

    [SerializeField]
    private UILabel lblClearChip;

    /// <summary>
    /// Face names and cardList indices of the first and second card of the pair being compared.
    /// clearCard sets the names to null and the indices to -1.
    /// </summary>
    private string strCard0;
    private string strCard1;
    private int indexCard0;
    private int indexCard1;
    /// <summary>
    /// True when the last compared pair matched. updateStateCard uses it to decide whether
    /// ComboFunc extends the run or restarts it.
    /// </summary>
    private bool ComboCheck;
    private int ComboScore;

    /// <summary>
    /// Set on a full clear with time left. eRemainTime checks it each tick and ends the countdown.
    /// </summary>
    private bool completeGame;

    private uint _score;

    private void Start()
    {
        InitGame();
    }

    private void Update()
    {
    }

    public void InitGame()
    {
        // The string overload of StopCoroutine only stops coroutines started by name, which both
        // of these are. This keeps a new round from inheriting a running countdown or deal.
        StopCoroutine("eRemainTime");
        StopCoroutine("IEactionCard");
        ComboCheck = false;
        ComboCount = 1;
        maxCombo = 1;
        ComboScore = 0;
        completeGame = false;
        _score = 0u;
        // The ranking collider is clickable between rounds. GameStart turns it off for play.
        BcRanking.enabled = true;
        // The option chooses between the fixed nine-name set and the randomised four-color set.
        ShuffleCardList(GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_4COLORDECK));
        // Order matters: InitCard reads cardArr, InitPostion needs the freshly built cardList, and
        // clearCard empties the pair selection.
        InitCard();
        InitPostion();
        clearCard();
        lblRemainTime.text = string.Format(StringPack.GetString("STRING_MEMORYTEST_STRAT"));
        lblRemainTime.color = new Color(1f, 1f, 1f);
        // GameStart is subscribed only when no handler is set, so repeated InitGame calls add it
        // once. restartGame removes itself before calling InitGame, so this branch runs then too,
        // and the direct GameStart call that follows removes the handler again.
        if (elRemainTime.onClick == null)
        {
            TopBreakTime.isGame = false;
            elRemainTime.onClick += GameStart;
        }
        // The effect object is switched on while the Animator goes back to State 0 and speed 1,
        // which undoes the freeze left by the result coroutines. It is then hidden along with both
        // particle objects.
        goEffect.SetActive(true);
        aniEffect.SetInteger("State", 0);
        aniEffect.speed = 1f;
        goEffect.SetActive(false);
        goPsFail.SetActive(false);
        goPsClear.SetActive(false);
    }

    private void InitCard()
    {
        // Old cards are destroyed before new ones are made. Unity carries out Destroy at the end
        // of the frame, so the old objects stay children until then. cardList is cleared only when
        // children exist.
        if (goPlaying.transform.childCount != 0)
        {
            cardList.Clear();
            for (int i = 0; i < goPlaying.transform.childCount; i++)
            {
                UnityEngine.Object.Destroy(goPlaying.transform.GetChild(i).gameObject);
            }
        }
        // Every card is parented to goPlaying. Cards find this component through parent.parent, so
        // goPlaying must be a direct child of this object.
        for (int j = 0; j < 18; j++)
        {
            Tourna_MiniGameCard tourna_MiniGameCard = UnityEngine.Object.Instantiate(miniGameCard);
            tourna_MiniGameCard.sprFrontName = cardArr[j];
            tourna_MiniGameCard.indexCard = j;
            tourna_MiniGameCard.transform.SetParent(goPlaying.transform);
            tourna_MiniGameCard.transform.localScale = Vector3.one;
            tourna_MiniGameCard.transform.localPosition = Vector3.zero;
            tourna_MiniGameCard.objCard.transform.localScale = Vector3.one * 0.9f;
            tourna_MiniGameCard.objCard.transform.localPosition = Vector3.zero;
            // Earlier cards get higher sprite depth, so card 0 (depth 30) draws above card 17
            // (depth 13) in the stacked fan.
            tourna_MiniGameCard.objCard.GetComponent<UISprite>().depth = 30 - j;
            tourna_MiniGameCard.GetComponent<UIWidget>().depth = 4;
            cardList.Add(tourna_MiniGameCard);
            cardList[j].stopClick = false;
        }
    }

    /// <summary>
    /// Handles the lblRemainTime button. It shows the 60-second label, starts the deal, hides the
    /// ranking collider and sets TopBreakTime.isGame. It then unsubscribes itself, so clicks on the
    /// label do nothing during play.
    /// </summary>
    private void GameStart(GameObject objGame)
    {
        lblRemainTime.text = string.Format(StringPack.GetString("STRING_MEMORYTEST_RANKING_SECOND"), "60");
        lblRemainTime.color = new Color(1f, 0.9f, 0.3f);
        MoveToCard();
        BcRanking.enabled = false;
        TopBreakTime.isGame = true;
        elRemainTime.onClick -= GameStart;
        TrackingManager.Instance.InAppEvent("matchcard_start");
    }

    /// <summary>
    /// Subscribed by eEffectFail and eEffectClear once their animation has finished. It runs a full
    /// reset and then starts the next round at once.
    /// </summary>
    public void restartGame(GameObject objGame)
    {
        elRemainTime.onClick -= restartGame;
        InitGame();
        GameStart(objGame);
    }

    /// <summary>
    /// Runs the same restart sequence as restartGame, then lets the TopBreakTime object run
    /// offRestartChange if one exists in the scene.
    /// </summary>
    public void restartGameChange(GameObject objGame)
    {
        elRemainTime.onClick -= restartGame;
        InitGame();
        GameStart(objGame);
        GameObject gameObject = GameObject.Find("TopBreakTime");
        if (null != gameObject)
        {
            gameObject.GetComponent<TopBreakTime>().offRestartChange();
        }
    }

    /// <summary>
    /// Runs the same restart sequence as restartGame, then calls offRestartExit on the TopBreakTime
    /// object if one exists in the scene.
    /// </summary>
    public void restartGameExit(GameObject objGame)
    {
        elRemainTime.onClick -= restartGame;
        InitGame();
        GameStart(objGame);
        GameObject gameObject = GameObject.Find("TopBreakTime");
        if (null != gameObject)
        {
            gameObject.GetComponent<TopBreakTime>().offRestartExit();
        }
    }

    /// <summary>
    /// Builds 18 names: nine distinct names, then the same nine appended again, then shuffled in
    /// place.
    /// </summary>
    private void ShuffleCardList(bool fourColor)
    {
        if (cardArr.Count > 0)
        {
            cardArr.Clear();
        }
        if (!fourColor)
        {
            cardArr.Add("da");
            cardArr.Add("dk");
            cardArr.Add("sq");
            cardArr.Add("sk");
            cardArr.Add("hj");
            cardArr.Add("ha");
            cardArr.Add("cj");
            cardArr.Add("ca");
            cardArr.Add("jb");
        }
        else
        {
            // Each call tops cardArr up to the given count with random distinct picks from its
            // four names. The counts 2, 4, 6, 8 and 9 give two names from each of the first four
            // groups and one of jb or jr.
            fourColorAddFun(2, "4color_da", "4color_dj", "4color_dq", "4color_dk");
            fourColorAddFun(4, "sa", "sj", "sq", "sk");
            fourColorAddFun(6, "ha", "hj", "hq", "hk");
            fourColorAddFun(8, "4color_ca", "4color_cj", "4color_cq", "4color_ck");
            fourColorAddFun(9, "jb", "jb", "jr", "jr");
        }
        // Appending the list to itself gives each name exactly twice, growing it from 9 to 18
        // entries, and this is what forms the pairs.
        cardArr.AddRange(cardArr);
        ShuffleList(cardArr);
    }

    /// <summary>
    /// Fans the face-down cards around the top centre. Example: card 0 sits at (60, 230) tilted -27
    /// degrees, card 8 at (-4, 214), card 9 at (-12, 212) and card 17 at (-76, 228) tilted 24
    /// degrees. y rises again after the middle card, so the fan forms an arc.
    /// </summary>
    private void InitPostion()
    {
        for (int i = 0; i < 18; i++)
        {
            if (i <= 8)
            {
                cardList[i].objCard.transform.localPosition = new Vector3(60 - 8 * i, 230 - i * 2, 0f);
                cardList[i].objCard.transform.rotation = Quaternion.Euler(0f, 180f, -27 + i * 3);
            }
            else
            {
                cardList[i].objCard.transform.localPosition = new Vector3(60 - 8 * i, 230 - (18 - i) * 2, 0f);
                cardList[i].objCard.transform.rotation = Quaternion.Euler(0f, 180f, -27 + i * 3);
            }
        }
    }

    private void MoveToCard()
    {
        StartCoroutine("IEactionCard");
    }

    /// <summary>
    /// Deals one card every 0.1 s into three rows of six. The row comes from i / 6 at y -135, 10
    /// and 155, and x is 425 - 170 * (i mod 6). Example: card 7 moves to (255, 10).
    /// </summary>
    private IEnumerator IEactionCard()
    {
        for (int i = 0; i < 18; i++)
        {
            yield return new WaitForSeconds(0.1f);
            Vector3 trObj;
            if (i < 6)
            {
                trObj = new Vector3(425 - 170 * i, -135f, 0f);
            }
            else if (i < 12)
            {
                trObj = new Vector3(425 - 170 * (i - 6), 10f, 0);
            }
            else
            {
                trObj = new Vector3(425 - 170 * (i - 12), 155f, 0);
            }
            TweenHelper(cardList[i].objCard, trObj, 0.5f);
        }
        // The 0.75 s wait outlasts the last card's 0.5 s tween before rotations are zeroed. The 1
        // s wait lets that 1 s straightening finish before the timer starts and clicks open.
        yield return new WaitForSeconds(0.75f);
        SortCard();
        yield return new WaitForSeconds(1f);
        initRemainTime();
        for (int j = 0; j < 18; j++)
        {
            cardList[j].setClick();
        }
    }

    private void TweenHelper(GameObject obj, Vector3 trObj, float time = 1f)
    {
        iTween.MoveTo(obj, iTween.Hash("time", time, "x", trObj.x, "y", trObj.y, "islocal", true, "easeType", iTween.EaseType.easeOutQuint));
        // Range with int arguments excludes its upper bound, so the extra tilt is one of -50 to 40
        // degrees in steps of 10. SortCard later turns every card back to 0.
        iTween.RotateTo(obj, iTween.Hash("time", time, "z", obj.transform.eulerAngles.z + UnityEngine.Random.Range(-5, 5) * 10, "islocal", true, "easeType", iTween.EaseType.easeOutQuint));
    }

    private void SortCard(float time = 1f)
    {
        for (int i = 0; i < 18; i++)
        {
            iTween.RotateTo(cardList[i].objCard, iTween.Hash("time", time, "z", 0, "islocal", true, "easeType", iTween.EaseType.easeOutQuint));
        }
    }

    /// <summary>
    /// Loops until cardArr reaches sizeArr. Distinct drops a name already in the list, including
    /// one from an earlier group, so a pass can add nothing. sizeArr must not exceed the current
    /// count plus the distinct names offered, or the loop cannot finish.
    /// </summary>
    private void fourColorAddFun(int sizeArr, string card1, string card2, string card3, string card4)
    {
        while (cardArr.Count < sizeArr)
        {
            int num = UnityEngine.Random.Range(0, 4);
            switch (num)
            {
                case 0:
                    cardArr.Add(card1);
                    break;
                case 1:
                    cardArr.Add(card2);
                    break;
                case 2:
                    cardArr.Add(card3);
                    break;
                case 3:
                    cardArr.Add(card4);
                    break;
            }
            cardArr = cardArr.Distinct().ToList();
        }
    }

    /// <summary>
    /// Performs list.Count swaps between two randomly chosen positions, and a position may be
    /// swapped with itself. An empty list is left untouched.
    /// </summary>
    public static void ShuffleList<T>(List<T> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            int index = UnityEngine.Random.Range(0, list.Count);
            int index2 = UnityEngine.Random.Range(0, list.Count);
            T value = list[index];
            list[index] = list[index2];
            list[index2] = value;
        }
    }

    /// <summary>
    /// Called by a card when it is clicked, before that card starts to flip. The first call stores
    /// the card, and the second compares the two faces and resolves the pair.
    /// </summary>
    public void updateStateCard(int _indexCard)
    {
        clickCount++;
        switch (clickCount)
        {
            case 0:
                strCard0 = cardList[_indexCard].sprFrontName;
                indexCard0 = _indexCard;
                break;
            case 1:
                {
                    strCard1 = cardList[_indexCard].sprFrontName;
                    indexCard1 = _indexCard;
                    // A match right after a match raises the combo; a miss resets it.
                    ComboCheck = ComboCheck && strCard0 == strCard1;
                    // Example: match, match, miss, match gives ComboCount 1, 2, 1, 1, with
                    // maxCombo ending at 2.
                    ComboFunc();
                    if (strCard0 == strCard1)
                    {
                        ComboCheck = true;
                        cardList[indexCard0].onHit = true;
                        cardList[indexCard0].onHitEffect();
                        cardList[indexCard1].onHit = true;
                        // Only the second card of a pair shows a combo effect, and only from the
                        // second consecutive match on.
                        if (ComboCount != 1)
                        {
                            cardList[indexCard1].onHitComboEffect(ComboCount);
                        }
                        else
                        {
                            cardList[indexCard1].onHitEffect();
                        }
                        // GameOver runs after every match. It ends the game only once all 18 cards
                        // have onHit set; before that it only re-enables BcRanking.
                        GameOver();
                        clearCard();
                    }
                    else
                    {
                        ComboCheck = false;
                        // All cards are locked at once. Each of the two cards flips back after a
                        // second and then calls setClickCard, which reopens the unmatched cards.
                        unSetClickCard();
                        cardList[indexCard0].setWatingTurnBack();
                        cardList[indexCard1].setWatingTurnBack();
                        clearCard();
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Re-enables clicks only on unmatched cards. After a miss it is called twice, once by each
    /// card, which setClick tolerates because it subscribes only when no handler is set.
    /// </summary>
    public void setClickCard()
    {
        for (int i = 0; i < 18; i++)
        {
            if (!cardList[i].onHit)
            {
                cardList[i].setClick();
            }
            else
            {
                cardList[i].unsetClick();
            }
        }
    }

    public void unSetClickCard()
    {
        // Returns without change when either index is -1, i.e. when no complete pair is held.
        if (indexCard0 == -1 || indexCard1 == -1)
        {
            Debug.Log("Robin unSetClickCard Error.");
            return;
        }
        for (int i = 0; i < 18; i++)
        {
            cardList[i].unsetClick();
        }
    }

    public void clearCard()
    {
        clickCount = -1;
        strCard0 = null;
        strCard1 = null;
        indexCard0 = -1;
        indexCard1 = -1;
    }

    public void ComboFunc()
    {
        if (ComboCheck)
        {
            ComboCount++;
            if (ComboCount > maxCombo)
            {
                maxCombo = ComboCount;
            }
        }
        else
        {
            ComboCount = 1;
        }
    }

    /// <summary>
    /// Score is 1800 plus 100 per second left plus a combo bonus. Example with 30 seconds left:
    /// maxCombo 4 gives 1800 + 3000 + 600 = 5400, and maxCombo 5 gives 1800 + 3000 + 1000 = 5800.
    /// </summary>
    public int ScoreSum(int remainTime)
    {
        if (maxCombo < 5)
        {
            return 1800 + remainTime * 100 + 200 * (maxCombo - 1);
        }
        return 1800 + remainTime * 100 + 500 * (maxCombo - 3);
    }

    public void initRemainTime()
    {
        lblRemainTime.color = new Color(1f, 0.9f, 0.3f);
        StartCoroutine("eRemainTime");
    }

    /// <summary>
    /// The deadline comes from the wall clock, and nTs is recomputed against it each second. The
    /// label and the checks therefore follow real elapsed time rather than the number of loop
    /// passes.
    /// </summary>
    private IEnumerator eRemainTime()
    {
        TimeSpan LimitTime = new TimeSpan(0, 0, 11);
        DateTime _remainSecond = new DateTime(0L);
        _remainSecond = DateTime.Now;
        _remainSecond = _remainSecond.AddSeconds(60.0);
        while (true)
        {
            if (completeGame)
            {
                break;
            }
            nTs = _remainSecond - DateTime.Now;
            lblRemainTime.text = string.Format(StringPack.GetString("STRING_MEMORYTEST_RANKING_SECOND"), nTs.Seconds);
            // At 11 seconds or less the label turns red.
            if (nTs <= LimitTime)
            {
                lblRemainTime.color = new Color(1f, 0.3f, 0.3f);
            }
            // GameOver sees nTs at or below zero here and takes the time-out branch. nTs is then
            // pinned to zero.
            if (nTs <= TimeSpan.Zero)
            {
                GameOver();
                nTs = TimeSpan.Zero;
                break;
            }
            yield return new WaitForSeconds(1f);
        }
    }

    public void GameOver()
    {
        bool flag = true;
        BcRanking.enabled = true;
        for (int i = 0; i < 18; i++)
        {
            if (!cardList[i].onHit)
            {
                flag = false;
                break;
            }
        }
        // Only a full clear with time left scores. A partial board with time left changes nothing
        // beyond the collider.
        if (nTs > TimeSpan.Zero)
        {
            if (flag)
            {
                completeGame = true;
                lblRemainTime.text = string.Format(StringPack.GetString("STRING_MEMORYTEST_REPLAY"));
                lblRemainTime.color = new Color(1f, 1f, 1f);
                // Seconds are 0 to 59 and maxCombo is at most 9, so both fit the byte fields.
                // Example: 30 seconds left and maxCombo 3 give 5200 points and add 26000 to
                // PopupBreakTime.iSumChip.
                _score = Convert.ToUInt32(ScoreSum(nTs.Seconds));
                SendPacketManager.Send_MPCS_MemoryGameResultReq(Convert.ToByte(nTs.Seconds), Convert.ToByte(maxCombo), _score);
                PopupBreakTime.iSumChip += (int)_score * 5;
                StartCoroutine("eEffectClear");
            }
        }
        else if (!flag)
        {
            // Time-out with cards left. stopClick keeps setClick from re-arming cards whose
            // flip-back, and with it a setClickCard call, is still pending.
            lblRemainTime.text = string.Format(StringPack.GetString("STRING_MEMORYTEST_REPLAY"));
            lblRemainTime.color = new Color(1f, 1f, 1f);
            StartCoroutine("eEffectFail");
            for (int i = 0; i < 18; i++)
            {
                cardList[i].unsetClick();
                cardList[i].stopClick = true;
            }
        }
    }

    /// <summary>
    /// Requests fresh ranking data and opens the ranking popup.
    /// </summary>
    public void clickRanking()
    {
        SendPacketManager.Send_MPCS_MemoryRankingReq();
        PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.TOURNA_BREAK_RANKING_POPUP, PopupManager.Popup_ActionType.ScaleAction);
    }

    public void OnOffTourna_MiniGame(bool b)
    {
        base.gameObject.SetActive(b);
    }

    /// <summary>
    /// Sets the zero result labels and drives the fail animation. It switches the Animator to State
    /// 2 and waits on its clip before showing the result.
    /// </summary>
    private IEnumerator eEffectFail()
    {
        goEffect.SetActive(true);
        lblFailPoint.text = string.Format("0 " + StringPack.GetString("STRING_DEFORMED_HOLDEM_INGAME_STR5"));
        lblFailChip.text = string.Format(StringPack.GetString("STRING_REWARD_PUSH_CHIP"), "0 ");
        aniEffect.SetInteger("State", 2);
        // Waits for the Animator to leave Idle after the State change, and stops waiting if the
        // Idle clip passes the end of a cycle first.
        while (aniEffect.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
        {
            if (!(aniEffect.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f))
            {
                break;
            }
            yield return null;
        }
        // The fail particles appear at 85% of the fail clip, and the clip then runs to its end.
        while (aniEffect.GetCurrentAnimatorStateInfo(0).IsName("Ani_ResultFail") && aniEffect.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.85f)
        {
            yield return null;
        }
        goPsFail.SetActive(true);
        while (aniEffect.GetCurrentAnimatorStateInfo(0).IsName("Ani_ResultFail") && aniEffect.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            yield return null;
        }
        // The frozen Animator holds the final pose until InitGame restores speed 1. Only after
        // this does the replay button accept restartGame.
        aniEffect.speed = 0f;
        elRemainTime.onClick += restartGame;
    }

    /// <summary>
    /// Same flow as eEffectFail, but with State 1 and the clear particles shown at once. The chip
    /// label shows _score times 5, the same amount added in GameOver.
    /// </summary>
    private IEnumerator eEffectClear()
    {
        goEffect.SetActive(true);
        lblClearPoint.text = string.Format(_score + StringPack.GetString("STRING_DEFORMED_HOLDEM_INGAME_STR5"));
        lblClearChip.text = string.Format(StringPack.GetString("STRING_REWARD_PUSH_CHIP"), _score * 5u);
        aniEffect.SetInteger("State", 1);
        goPsClear.SetActive(true);
        while (aniEffect.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
        {
            if (!(aniEffect.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f))
            {
                break;
            }
            yield return null;
        }
        while (aniEffect.GetCurrentAnimatorStateInfo(0).IsName("Ani_ResultClear") && aniEffect.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            yield return null;
        }
        aniEffect.speed = 0f;
        elRemainTime.onClick += restartGame;
    }

    /// <summary>
    /// Plays the button sound and opens the tooltip anchored at tfToolTip with the two memory-test
    /// strings.
    /// </summary>
    public void OnClick_ToolTip()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        string @string = StringPack.GetString("STRING_MEMORYTEST_TOOLTIP2");
        Singleton<ToolTip>.Instance.Open(tfToolTip, new Vector2(400f, 350f), StringPack.GetString("STRING_MEMORYTEST_TOOLTIP1"), @string, UIWidget.Pivot.TopLeft);
    }
}
