/*
 * Drives one card of the memory mini-game: its click subscription, its flip animations and its
 * match effects. Clicks arrive through the UIEventListener on objCard. setTurnFront reports
 * indexCard to the Tourna_MiniGame two levels up the hierarchy and then flips the card. The game
 * then either plays a hit effect on the card or flips it back, and a card flipping back asks the
 * game to reopen clicks.
 */
using System.Collections;
using UnityEngine;

public class Tourna_MiniGameCard : MonoBehaviour
{
    public GameObject objCard;

    public GameObject objClickCard;

    public GameObject objHitCard_01;

    public GameObject objHitCard_02;

    public GameObject objComboEf_01;

    public GameObject objComboEf_02;

    public GameObject objMaxComboEf;

    public UISprite sprComboNum_01;

    public UISprite sprComboNum_02;

    public UISprite sprComboNum_03;

    /// <summary>
    /// Position in the game's cardList. The game uses it to read sprFrontName for comparison.
    /// </summary>
    public int indexCard;

    public string sprFrontName;

    /// <summary>
    /// Set by the game when the card is matched. setClickCard leaves matched cards unclickable.
    /// </summary>
    public bool onHit;

    /// <summary>
    /// When true, setClick does nothing. The game sets it at time-out.
    /// </summary>
    public bool stopClick;

    private void Start()
    {
        // Cards start face down. IEwatingTurnBack restores the same back sprite.
        objCard.GetComponent<UISprite>().spriteName = "card_back_009";
    }

    public void setClick()
    {
        // Subscribes only when no handler exists, so repeated calls add at most one setTurnFront.
        if (!stopClick && objCard.GetComponent<UIEventListener>().onClick == null)
        {
            objCard.GetComponent<UIEventListener>().onClick += setTurnFront;
        }
    }

    public void unsetClick()
    {
        if (objCard.GetComponent<UIEventListener>().onClick != null)
        {
            objCard.GetComponent<UIEventListener>().onClick -= setTurnFront;
        }
    }

    public void setTurnFront(GameObject obj)
    {
        // The game is told first, so when this is the second card of a pair the pair is already
        // resolved, and on a miss all cards are locked, before this flip starts.
        base.transform.parent.transform.parent.GetComponent<Tourna_MiniGame>().updateStateCard(indexCard);
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_BREAKTIMEMINIGAME_CARDCLICK);
        StartCoroutine(IEturnFront());
    }

    public void setWatingTurnBack()
    {
        StartCoroutine("IEwatingTurnBack");
    }

    private IEnumerator IEturnFront(float time = 0.25f)
    {
        WaitForSeconds wfs = YieldCache.WaitForSeconds(time);
        // Removing the handler first stops the same card from being counted twice while it is face
        // up.
        unsetClick();
        // At 90 degrees the card is edge-on, so the sprite swap at the halfway point is not seen.
        // The second half of the turn brings it to 0, face up.
        iTween.RotateTo(objCard, iTween.Hash("time", time, "y", 90, "islocal", true, "easeType", iTween.EaseType.easeOutQuint));
        yield return wfs;
        objCard.GetComponent<UISprite>().spriteName = sprFrontName;
        iTween.RotateTo(objCard, iTween.Hash("time", time, "y", 0, "islocal", true, "easeType", iTween.EaseType.easeOutQuint));
        yield return wfs;
        objClickCard.SetActive(true);
    }

    /// <summary>
    /// Started after a miss. The 1 s pause keeps both faces visible, then the card turns to 180,
    /// the face-down pose. setClickCard runs as the last turn begins, not after it ends.
    /// </summary>
    private IEnumerator IEwatingTurnBack()
    {
        yield return YieldCache.WaitForSeconds(1f);
        objClickCard.SetActive(false);
        iTween.RotateTo(objCard, iTween.Hash("time", 0.25f, "y", 90, "islocal", true, "easeType", iTween.EaseType.easeOutQuint));
        yield return YieldCache.WaitForSeconds(0.25f);
        objCard.GetComponent<UISprite>().spriteName = "card_back_009";
        iTween.RotateTo(objCard, iTween.Hash("time", 0.25f, "y", 180, "islocal", true, "easeType", iTween.EaseType.easeOutQuint));
        base.transform.parent.transform.parent.GetComponent<Tourna_MiniGame>().setClickCard();
    }

    public void onHitEffect(float time = 0.5f)
    {
        StartCoroutine(eHitEffect(time));
    }

    /// <summary>
    /// After time (0.5 s by default, the length of IEturnFront's two 0.25 s halves) the hit effect
    /// shows. 1.2 s later the matched look replaces the click highlight.
    /// </summary>
    private IEnumerator eHitEffect(float time)
    {
        yield return YieldCache.WaitForSeconds(time);
        objComboEf_01.SetActive(true);
        yield return YieldCache.WaitForSeconds(1.2f);
        objHitCard_01.SetActive(true);
        objHitCard_02.SetActive(true);
        objClickCard.SetActive(false);
    }

    /// <summary>
    /// Combos 2 to 9 each have their own sound, and other values play none. A board has nine pairs,
    /// so 9 is the highest combo reachable.
    /// </summary>
    public void onHitComboEffect(int Combo)
    {
        switch (Combo)
        {
            case 2:
                Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_BREAKTIMEMINIGAME_2COMBO);
                break;
            case 3:
                Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_BREAKTIMEMINIGAME_3COMBO);
                break;
            case 4:
                Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_BREAKTIMEMINIGAME_4COMBO);
                break;
            case 5:
                Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_BREAKTIMEMINIGAME_5COMBO);
                break;
            case 6:
                Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_BREAKTIMEMINIGAME_6COMBO);
                break;
            case 7:
                Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_BREAKTIMEMINIGAME_7COMBO);
                break;
            case 8:
                Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_BREAKTIMEMINIGAME_8COMBO);
                break;
            case 9:
                Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_BREAKTIMEMINIGAME_9COMBO);
                break;
        }
        StartCoroutine(eHitComboEffect(Combo));
    }

    private IEnumerator eHitComboEffect(int _Combo)
    {
        yield return YieldCache.WaitForSeconds(0.5f);
        // Below 9 the number sprites are built from the combo; for example, 3 gives
        // TournamentBreak_imgTX_03_A and TournamentBreak_imgTX_03_B. 9 or more shows the max-combo
        // effect instead.
        if (_Combo < 9)
        {
            objComboEf_02.SetActive(true);
            sprComboNum_01.spriteName = $"TournamentBreak_imgTX_0{_Combo}_A";
            sprComboNum_02.spriteName = $"TournamentBreak_imgTX_0{_Combo}_B";
            sprComboNum_03.spriteName = $"TournamentBreak_imgTX_0{_Combo}_B";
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
