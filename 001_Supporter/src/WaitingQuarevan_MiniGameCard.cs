/*
 * A memory-match card for a mini game. It starts face down, can arm a click that flips it face up
 * and reports its index to the parent WaitingQuarevan_MiniGame, and then either flips back after a
 * one-second wait or plays a hit or combo effect. Which of setWatingTurnBack, onHitEffect or
 * onHitComboEffect runs after a pick is left to the caller. Back-flips end by asking the parent to
 * re-arm clicks through setClickCard.
 */
using System.Collections;
using UnityEngine;


/// <summary>
/// Must sit two levels below the WaitingQuarevan_MiniGame object, which it reaches through parent.parent
/// to report picks and to re-arm clicks after a miss.
/// </summary>
public class WaitingQuarevan_MiniGameCard : MonoBehaviour
{
    public GameObject   objCard;                //牌
    public GameObject   objClickCard;           //牌 (被點下去的)

    public GameObject objHitCard_01;            //牌消失效果
    public GameObject objHitCard_02;            //亮光開始旋轉

    public GameObject objComboEf_01;            //Combo效果A
    public GameObject objComboEf_02;            //Combo效果B
    public GameObject objMaxComboEf;//最終結果Combo效果

    public UISprite sprComboNum_01;             //Combo數字1
    public UISprite sprComboNum_02;             //Combo數字2
    public UISprite sprComboNum_03;             //Combo數字3
    public int indexCard;                       //牌索引
    public string sprFrontName;                 //牌面sprite名稱


    public bool onHit;                          //對牌 
    public bool stopClick;

    void Start()
    {
        objCard.GetComponent<UISprite>().spriteName = "card_back_009";
    }

    //設定點擊牌
    public void setClick()
    {
        // The null check means a handler is added only when onClick is empty, so repeated calls
        // never stack a second setTurnFront; any other handler already attached also blocks
        // arming, and stopClick blocks it outright.
        if (!stopClick && objCard.GetComponent<UIEventListener>().onClick == null)
            objCard.GetComponent<UIEventListener>().onClick += setTurnFront;
    }

    //取消點擊牌
    public void unsetClick()
    {
        // Removes only setTurnFront, so after a pick the card ignores clicks until setClick runs
        // again.
        if (objCard.GetComponent<UIEventListener>().onClick != null)
            objCard.GetComponent<UIEventListener>().onClick -= setTurnFront;
    }

    //翻卡片
    public void setTurnFront(GameObject obj)
    {
        //回傳選牌編號
        this.transform.parent.transform.parent.GetComponent<WaitingQuarevan_MiniGame>().updateStateCard(indexCard);
        //按牌音效
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_BREAKTIMEMINIGAME_CARDCLICK);
        // The coroutine runs up to its first yield at once, so unsetClick takes effect before this
        // method returns and a second click during the flip is not heard.
        StartCoroutine(IEturnFront());

    }
    //設定翻回
    public void setWatingTurnBack()
    {
        // Waits one second so the player can see the face before it turns back.
        StartCoroutine("IEwatingTurnBack");
    }

    //翻卡片迴圈
    IEnumerator IEturnFront(float time = 0.25f)
    {
        // One cached wait serves both halves of the flip, each lasting time seconds (0.25 by
        // default, 0.5 in total).
        var wfs = YieldCache.WaitForSeconds(time);
        unsetClick();
        iTween.RotateTo(objCard, iTween.Hash(new object[]
            {"time", time, "y", 90, "islocal", true, "easeType", iTween.EaseType.easeOutQuart}));
        yield return wfs;
        // The face sprite is swapped when the card sits at 90 degrees, edge-on, so the change is
        // not seen.
        objCard.GetComponent<UISprite>().spriteName = sprFrontName;
        iTween.RotateTo(objCard, iTween.Hash(new object[]
            {"time", time, "y", 0, "islocal", true, "easeType", iTween.EaseType.easeOutQuart}));
        yield return wfs;

        // The pressed overlay stays on until a flip back or a hit effect hides it.
        objClickCard.SetActive(true);
    }

    //翻卡迴圈 
    IEnumerator IEwatingTurnBack()
    {
        // Total time from call to re-arm is 1 + 0.25 seconds; the second rotation is still running
        // when setClickCard is called.
        yield return YieldCache.WaitForSeconds(1f);
        objClickCard.SetActive(false);
        iTween.RotateTo(objCard, iTween.Hash(new object[]
            {"time", 0.25f, "y", 90, "islocal", true, "easeType", iTween.EaseType.easeOutQuart }));
        yield return YieldCache.WaitForSeconds(0.25f);
        // As in the forward flip, the back sprite is set while the card is edge-on.
        objCard.GetComponent<UISprite>().spriteName = "card_back_009";
        // This half ends at 180 degrees rather than 0.
        iTween.RotateTo(objCard, iTween.Hash(new object[]
            {"time", 0.25f, "y", 180, "islocal", true, "easeType", iTween.EaseType.easeOutQuart }));
        //重設click
        this.transform.transform.parent.transform.parent.GetComponent<WaitingQuarevan_MiniGame>().setClickCard();
    }

    //卡片消失特效
    public void onHitEffect(float time = 0.5f)
    {
        // The delay lets the forward flip finish before the effect starts.
        StartCoroutine(eHitEffect(time));
    }

    //卡片消失迴圈
    IEnumerator eHitEffect(float time)
    {
        // With the default 0.5, the combo effect appears at 0.5 s and the card vanishes at 1.7 s.
        yield return YieldCache.WaitForSeconds(time);
        objComboEf_01.SetActive(true);
        yield return YieldCache.WaitForSeconds(1.2f);
        objHitCard_01.SetActive(true);
        objHitCard_02.SetActive(true);
        objClickCard.SetActive(false);
    }


    //combo特效
    public void onHitComboEffect(int Combo)
    {
        // Only combos 2 to 9 play a sound; any other value stays silent but still starts the
        // effect below.
        switch (Combo)
        {
            case 2:
                Singleton<AudioManager>.Instance.EFFECT.Play(
                    AudioModelEffect.E_Effect.EVENT_BREAKTIMEMINIGAME_2COMBO);
                break;

            case 3:
                Singleton<AudioManager>.Instance.EFFECT.Play(
                    AudioModelEffect.E_Effect.EVENT_BREAKTIMEMINIGAME_3COMBO);
                break;

            case 4:
                Singleton<AudioManager>.Instance.EFFECT.Play(
                    AudioModelEffect.E_Effect.EVENT_BREAKTIMEMINIGAME_4COMBO);
                break;

            case 5:
                Singleton<AudioManager>.Instance.EFFECT.Play(
                    AudioModelEffect.E_Effect.EVENT_BREAKTIMEMINIGAME_5COMBO);
                break;

            case 6:
                Singleton<AudioManager>.Instance.EFFECT.Play(
                    AudioModelEffect.E_Effect.EVENT_BREAKTIMEMINIGAME_6COMBO);
                break;

            case 7:
                Singleton<AudioManager>.Instance.EFFECT.Play(
                    AudioModelEffect.E_Effect.EVENT_BREAKTIMEMINIGAME_7COMBO);
                break;

            case 8:
                Singleton<AudioManager>.Instance.EFFECT.Play(
                    AudioModelEffect.E_Effect.EVENT_BREAKTIMEMINIGAME_8COMBO);
                break;

            case 9:
                Singleton<AudioManager>.Instance.EFFECT.Play(
                    AudioModelEffect.E_Effect.EVENT_BREAKTIMEMINIGAME_9COMBO);
                break;
        }
        StartCoroutine(eHitComboEffect(Combo));
    }

    //combo特效迴圈
    IEnumerator eHitComboEffect(int _Combo)
    {
        yield return YieldCache.WaitForSeconds(0.5f);
        // Any value under 9 picks number sprites by format, e.g. 3 gives
        // TournamentBreak_imgTX_03_A; 9 or more shows the max-combo effect instead.
        if (_Combo < 9)
        {
            objComboEf_02.SetActive(true);
            sprComboNum_01.spriteName = string.Format("TournamentBreak_imgTX_0{0}_A", _Combo);
            sprComboNum_02.spriteName = string.Format("TournamentBreak_imgTX_0{0}_B", _Combo);
            // The second and third number sprites both take the B image.
            sprComboNum_03.spriteName = string.Format("TournamentBreak_imgTX_0{0}_B", _Combo);
            yield return YieldCache.WaitForSeconds(1.2f);
            objHitCard_01.SetActive(true);
            objHitCard_02.SetActive(true);
            objClickCard.SetActive(false);
        }
        else
        {
            objMaxComboEf.SetActive(true);
            yield return YieldCache.WaitForSeconds(1.2f);
            objHitCard_01.SetActive(true);
            objHitCard_02.SetActive(true);
            objClickCard.SetActive(false);
        }
    }

}
