using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class WaitingQuarevan_MiniGame : MonoBehaviour
{
    List<WaitingQuarevan_MiniGameCard> cardList = new List<WaitingQuarevan_MiniGameCard>();
    List<string> cardArr = new List<string>();
    WaitingQuarevan_MiniGameCard[] cardState = new WaitingQuarevan_MiniGameCard[2];
    System.TimeSpan nTs = new System.TimeSpan(0);

    [Header("MinaGame")]
    [SerializeField] GameObject goPlaying;
    [SerializeField] WaitingQuarevan_MiniGameCard miniGameCard;
    [SerializeField] UIButton btnRemainTime;
    [SerializeField] UILabel lblRemainTime;
    [SerializeField] Transform tfToolTip;

    [Header("Effect")]
    [SerializeField] Animator aniEffect;
    [SerializeField] GameObject goEffect;
    [SerializeField] GameObject goPsFail;
    [SerializeField] GameObject goPsClear;


    public int clickCount = -1;

    int ComboCount = 1;
    int maxCombo = 1;

    const int iMaxCardCnt = 18;

    string strCard0;
    string strCard1;
    int indexCard0;
    int indexCard1;
    bool ComboCheck = false;
    int ComboScore = 0;


    bool completeGame = false;

    public bool isGame = false;

    void Start()
    {
        InitGame();
    }


    void Update()
    {

    }

    //--------------------------------------------
    #region 카드_객체_에셋_데이터

    //카드초기화
    public void InitGame()
    {
        StopCoroutine("eRemainTime");
        StopCoroutine("IEactionCard");
        ComboCheck = false;
        ComboCount = 1;
        maxCombo = 1;
        ComboScore = 0;
        completeGame = false;

        ShuffleCardList(GameManager.Instance.GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_4COLORDECK));

        InitCard();
        InitPostion();

        clearCard();
        lblRemainTime.text = string.Format(StringPack.GetString("STRING_MEMORYTEST_STRAT"));
        lblRemainTime.color = new Color(1f, 1f, 1f);
        if (btnRemainTime.onClick == null)
        {
            isGame = false;
            EventDelegate.Add(btnRemainTime.onClick, GameStart);
        }
        else
        {
            isGame = false;
            EventDelegate.Remove(btnRemainTime.onClick, restartGame);
            EventDelegate.Add(btnRemainTime.onClick, GameStart);
        }

        goEffect.SetActive(true);

        aniEffect.SetInteger("State", 0);
        aniEffect.speed = 1f;
        goEffect.SetActive(false);

        goPsFail.SetActive(false);
        goPsClear.SetActive(false);



    }

    /// <summary>
    /// 미니게임 카드 초기화
    /// </summary>
    void InitCard()
    {
        if (goPlaying.transform.childCount != 0)
        {
            cardList.Clear();

            for (int i = 0; i < goPlaying.transform.childCount; i++)
            {
                GameObject.Destroy(goPlaying.transform.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i < iMaxCardCnt; i++)
        {
            WaitingQuarevan_MiniGameCard buf = Instantiate(miniGameCard);
            buf.sprFrontName = cardArr[i];
            buf.indexCard = i;
            buf.transform.SetParent(goPlaying.transform);
            buf.transform.localScale = Vector3.one;
            buf.transform.localPosition = Vector3.zero;
            buf.objCard.transform.localScale = Vector3.one * 0.9f;
            buf.objCard.transform.localPosition = Vector3.zero;
            buf.objCard.GetComponent<UISprite>().depth = 30 - i;
            buf.GetComponent<UIWidget>().depth = 4;

            cardList.Add(buf);
            cardList[i].stopClick = false;
        }

    }

    void GameStart()
    {
        lblRemainTime.text = string.Format(StringPack.GetString("STRING_MEMORYTEST_RANKING_SECOND"), "60");
        lblRemainTime.color = new Color(1f, 0.9f, 0.3f);
        MoveToCard();
        isGame = true;
        EventDelegate.Remove(btnRemainTime.onClick, GameStart);

        TrackingManager.Instance.InAppEvent("sitngo_match_start");
    }

    public void restartGame()
    {
        EventDelegate.Remove(btnRemainTime.onClick, restartGame);
        InitGame();
    }

    void ShuffleCardList(bool fourColor)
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
            fourColorAddFun(2, "4color_da", "4color_dj", "4color_dq", "4color_dk");
            fourColorAddFun(4, "sa", "sj", "sq", "sk");
            fourColorAddFun(6, "ha", "hj", "hq", "hk");
            fourColorAddFun(8, "4color_ca", "4color_cj", "4color_cq", "4color_ck");
            fourColorAddFun(9, "jb", "jb", "jr", "jr");
        }

        cardArr.AddRange(cardArr);

        ShuffleList(cardArr);

#if DEBUG
        foreach (string str in cardArr)
        {
            Debug.Log("cardArr : " + str);
        }
#endif
    }


    void InitPostion()
    {
        for (int tmp = 0; tmp < iMaxCardCnt; tmp++)
        {
            if (tmp <= 8)
            {
                cardList[tmp].objCard.transform.localPosition = new Vector3(60 - 8 * tmp, 230 - tmp * 2, 0);
                cardList[tmp].objCard.transform.rotation = Quaternion.Euler(0, 180, -27 + tmp * 3);
            }
            else
            {
                cardList[tmp].objCard.transform.localPosition = new Vector3(60 - 8 * tmp, 230 - (iMaxCardCnt - tmp) * 2, 0);
                cardList[tmp].objCard.transform.rotation = Quaternion.Euler(0, 180, -27 + tmp * 3);
            }


        }
    }

    void MoveToCard()
    {
        StartCoroutine("IEactionCard");
    }

    IEnumerator IEactionCard()
    {
        for (int tmp = 0; tmp < iMaxCardCnt; tmp++)
        {
            yield return new WaitForSeconds(0.1f);

            Vector3 trObj;

            if (tmp < 6)
            {
                trObj = new Vector3(425 - 170 * (tmp), -135, 0);
            }
            else if (tmp < 12)
            {
                trObj = new Vector3(425 - 170 * (tmp - 6), 10, 0);
            }
            else
            {
                trObj = new Vector3(425 - 170 * (tmp - 12), 155, 0);
            }
            TweenHelper(cardList[tmp].objCard, trObj, 0.5f);
        }
        yield return new WaitForSeconds(0.75f);
        SortCard();
        yield return new WaitForSeconds(1f);
        initRemainTime();
        for (int tmp = 0; tmp < iMaxCardCnt; tmp++)
        {
            cardList[tmp].setClick();
        }
    }

    void TweenHelper(GameObject obj, Vector3 trObj, float time = 1f)
    {
        iTween.MoveTo(obj, iTween.Hash(
            "time", time,
            "x", trObj.x,
            "y", trObj.y,
            "islocal", true,
            "easeType", iTween.EaseType.easeOutQuart));
        iTween.RotateTo(obj, iTween.Hash(
            "time", time,
            "z", obj.transform.eulerAngles.z + UnityEngine.Random.Range(-5, 5) * 10,
            "islocal", true,
            "easeType", iTween.EaseType.easeOutQuart));
    }

    void SortCard(float time = 1f)
    {
        for (int tmp = 0; tmp < iMaxCardCnt; tmp++)
        {
            iTween.RotateTo(cardList[tmp].objCard, iTween.Hash(
            "time", time,
            "z", 0,
            "islocal", true,
            "easeType", iTween.EaseType.easeOutQuart));
        }
    }

    void fourColorAddFun(int sizeArr, string card1, string card2, string card3, string card4)
    {
        while (true)
        {
            switch (UnityEngine.Random.Range(0, 4))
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

            if (cardArr.Count >= sizeArr)
            {
                cardArr = cardArr.Distinct().ToList();

                if (cardArr.Count >= sizeArr)
                {
                    break;
                }
            }
        }
    }
    #endregion

    #region 카드_설정_초기화_밑_관련_변수

    public static void ShuffleList<T>(List<T> list)
    {
        for (int tmp = 0; tmp < list.Count; ++tmp)
        {
            int i = UnityEngine.Random.Range(0, list.Count);
            int j = UnityEngine.Random.Range(0, list.Count);
            T buf = list[i];

            list[i] = list[j];
            list[j] = buf;
        }
    }


    /// <summary>
    /// 선택한 카드 상태 갱신
    /// </summary>
    /// <param name="_indexCard"></param>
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

                strCard1 = cardList[_indexCard].sprFrontName;
                indexCard1 = _indexCard;

                ComboCheck = ComboCheck && strCard0 == strCard1;
                ComboFunc();

                if (strCard0 == strCard1)
                {
                    ComboCheck = true;
                    cardList[indexCard0].onHit = true;
                    cardList[indexCard0].onHitEffect(0.5f);
                    cardList[indexCard1].onHit = true;

                    if (ComboCount != 1)
                    {
                        cardList[indexCard1].onHitComboEffect(ComboCount);
                    }
                    else
                    {
                        cardList[indexCard1].onHitEffect(0.5f);
                    }
                    GameOver();
                    clearCard();

                }
                else
                {
                    ComboCheck = false;
                    unSetClickCard();
                    cardList[indexCard0].setWatingTurnBack();
                    cardList[indexCard1].setWatingTurnBack();
                    clearCard();

                }

                break;
        }
    }

    public void setClickCard()
    {
        for (int tmp = 0; tmp < iMaxCardCnt; tmp++)
        {
            if (!cardList[tmp].onHit)
            {
                
                cardList[tmp].setClick();

            }
            else
            {
                cardList[tmp].unsetClick();
            }
        }
#if DEBUG
        Debug.Log("[Click]setClickCard");
#endif
    }

    public void unSetClickCard()
    {
        if (indexCard0 != -1 && indexCard1 != -1)
        {
            for (int tmp = 0; tmp < iMaxCardCnt; tmp++)
            {
                cardList[tmp].unsetClick();
            }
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

    public int ScoreSum(int remainTime)
    {
        if (maxCombo < 5)
        {
            return 1800 + (remainTime * 100) + ((maxCombo - 1) * 200);
        }
        else
        {
            return 1800 + (remainTime * 100) + ((maxCombo - 3) * 500);
        }


    }

    #endregion

    #region 잔여 시간 표기

    public void initRemainTime()
    {
        lblRemainTime.color = new Color(1f, 0.9f, 0.3f);
        StartCoroutine("eRemainTime");
    }

    IEnumerator eRemainTime()
    {
        System.TimeSpan LimitTime = new System.TimeSpan(0, 0, 11);

        System.DateTime _remainSecond = new System.DateTime();
        _remainSecond = System.DateTime.Now;
        _remainSecond = _remainSecond.AddSeconds(60);

        while (true)
        {
            if (completeGame)
            {
                break;
            }

            nTs = _remainSecond - System.DateTime.Now;
            lblRemainTime.text = string.Format(StringPack.GetString("STRING_MEMORYTEST_RANKING_SECOND"), nTs.Seconds);

            if (nTs <= LimitTime)
            {
                lblRemainTime.color = new Color(1f, 0.3f, 0.3f);
            }

            if (nTs <= System.TimeSpan.Zero)
            {
                GameOver();
                nTs = System.TimeSpan.Zero;
                break;
            }

            yield return new WaitForSeconds(1f);
        }
    }

    public void GameOver()
    {
        bool cardAllClearCheck = true;

        for (int tmp = 0; tmp < iMaxCardCnt; tmp++)
        {
            if (!cardList[tmp].onHit)
            {
                cardAllClearCheck = false;
                break;
            }
        }

        if (nTs > System.TimeSpan.Zero)
        {
            if (cardAllClearCheck)
            {
                completeGame = true;
                lblRemainTime.text = string.Format(StringPack.GetString("STRING_MEMORYTEST_REPLAY"));
                lblRemainTime.color = new Color(1, 1, 1);
                StartCoroutine("eEffectClear");
            }
        }
        else if (!cardAllClearCheck)
        {
            lblRemainTime.text = string.Format(StringPack.GetString("STRING_MEMORYTEST_REPLAY"));
            lblRemainTime.color = new Color(1, 1, 1);

            StartCoroutine("eEffectFail");

            for (int tmp = 0; tmp < iMaxCardCnt; tmp++)
            {
                cardList[tmp].unsetClick();
                cardList[tmp].stopClick = true;
            }
        }
    }


    /// <summary>
    /// 미니게임을 킨다, 끈다 
    /// </summary>
    /// <param name="b"></param>
    public void OnOffTourna_MiniGame(bool b)
    {
        gameObject.SetActive(b);
    }


    #endregion


    #region 이펙트


    IEnumerator eEffectFail()
    {
        goEffect.SetActive(true);

        aniEffect.SetInteger("State", 2);
        while (aniEffect.GetCurrentAnimatorStateInfo(0).IsName("Idle")
            && aniEffect.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            yield return null;
        }
        while (aniEffect.GetCurrentAnimatorStateInfo(0).IsName("Ani_ResultFail")
            && aniEffect.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.85f)
        {
            yield return null;
        }
        goPsFail.SetActive(true);


        while (aniEffect.GetCurrentAnimatorStateInfo(0).IsName("Ani_ResultFail")
            && aniEffect.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            yield return null;
        }

        aniEffect.speed = 0;
        EventDelegate.Add(btnRemainTime.onClick, restartGame);
    }

    IEnumerator eEffectClear()
    {
        goEffect.SetActive(true);

        aniEffect.SetInteger("State", 1);
        goPsClear.SetActive(true);
        while (aniEffect.GetCurrentAnimatorStateInfo(0).IsName("Idle")
            && aniEffect.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            yield return null;
        }

        while (aniEffect.GetCurrentAnimatorStateInfo(0).IsName("Ani_ResultClear")
            && aniEffect.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            yield return null;
        }

        aniEffect.speed = 0;
        EventDelegate.Add(btnRemainTime.onClick, restartGame);
    }
#endregion

    public void OnClick_ToolTip()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0f);
        string content = StringPack.GetString("STRING_MEMORYTEST_TOOLTIP3");
        Singleton<ToolTip>.Instance.Open(tfToolTip,
            new Vector2(400f, 350f),
            StringPack.GetString("STRING_MEMORYTEST_TOOLTIP1"), content, UIWidget.Pivot.TopLeft, true, "PopUp", null, false);
    }

}
