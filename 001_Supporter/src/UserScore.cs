/*
 * Shows one seat's per-row scores, running total and resulting money using NGUI labels and
 * sprites, arranged as a front set and a back set of three. SetScoreAni stores the stake and the
 * four scores, recolors the chosen set's sprites and starts a coroutine. The coroutine reveals
 * rows every 0.6 seconds and adds each one to the total shown by SetTotalScore. SetTotalScore
 * multiplies that total by the stake and passes the result to ShowMoney. After the rows, a bonus
 * sign is applied to each row label and the bonus itself is added to the total. MoveScore
 * separately spawns three score effects from the chosen set's labels toward given targets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//유저 점수
public class UserScore : MonoBehaviour
{
    protected int _iServerId;

    public UILabel[] _lblFrontScore = new UILabel[3];
    public UISprite[] _sprFrontScore = new UISprite[3];

    public UILabel[] _lblBackScore = new UILabel[3];
    public UISprite[] _sprBackScore = new UISprite[3];

    public UILabel _lblTotalScore;
    public UILabel _lblMoney;
    public UISprite _sprMoneyBG;

    public GameObject _refScore;

    public int ServerID
    {
        get
        {
            return _iServerId;
        }
    }
    
    byte _bTmpPos;
    /// <summary>
    /// Indexed bottom, middle, top, bonus; SetScoreAni fills it and the coroutine reads it.
    /// </summary>
    short[] _Score = new short[4];
    /// <summary>
    /// Running total across rows; only Clear resets it, so calling SetScoreAni again without Clear
    /// adds onto the previous total.
    /// </summary>
    short _wTotalScore;
    long _lStake;       //판돈

    public void SetServerID(int iServerId)
    {        
        _iServerId = iServerId;
    }

    public void Clear()
    {
        foreach (UILabel lbl in _lblFrontScore)
            lbl.gameObject.SetActive(false);
        foreach (UILabel lbl in _lblBackScore)
            lbl.gameObject.SetActive(false);
        _lblTotalScore.gameObject.SetActive(false);
        _lblMoney.gameObject.SetActive(false);

        // Zeroed so the next animation's running total starts fresh; the stored scores and stake
        // are kept.
        _wTotalScore = 0;
    }

    void SetColor(byte bPos, byte bColor)
    {
        string spriteName = string.Empty;
        // Only colors 0, 1 and 2 map to a sprite name; any other value assigns string.Empty to
        // every sprite in the set.
        if ( 0 == bColor )
            spriteName = "score_blue";
        else if ( 1 == bColor )
            spriteName = "score_green";
        else if ( 2 == bColor )
            spriteName = "score_yellow";
        
        // Any nonzero bPos selects the back set, matching the coroutine's choice of labels.
        if ( 0 == bPos )
        {
            foreach (UISprite spr in _sprFrontScore)
                spr.spriteName = spriteName;            
        }
        else
        {
            foreach (UISprite spr in _sprBackScore)
                spr.spriteName = spriteName;            
        }
    }

    public void SetTotalScore(short wTotal)
    {
        _lblTotalScore.gameObject.SetActive(true);
        if( 0 < wTotal )
        {
            _lblTotalScore.color = new Color(0.1f, 0.9f, 1.0f);
            _lblTotalScore.text = string.Format("+{0}", wTotal);            
        }
        else if( 0 > wTotal)
        {
            _lblTotalScore.color = Color.red;
            _lblTotalScore.text = string.Format("{0}", wTotal);            
        }
        else
        {
            _lblTotalScore.color = Color.gray;
            _lblTotalScore.text = string.Format("{0}", wTotal);            
        }

        UISprite sprF = _lblTotalScore.gameObject.transform.Find("sprBG").GetComponent<UISprite>();
        if (0 < wTotal)
        {
            sprF.spriteName = "score_black_blueline";
        }
        else if (0 > wTotal)
        {
            sprF.spriteName = "score_black_redline";
        }
        else
        {
            sprF.spriteName = "score_black_grayline";
        }

        // Money is the total scaled by the stake, e.g. stake 100 and total -3 gives -300.
        long lMoney = _lStake * wTotal;
        ShowMoney(lMoney);
    }

    /// <summary>
    /// Hides only the row labels; the total and money labels stay visible.
    /// </summary>
    public void CBAniComplete()
    {
        foreach (UILabel lbl in _lblFrontScore)
            lbl.gameObject.SetActive(false);
        foreach (UILabel lbl in _lblBackScore)
            lbl.gameObject.SetActive(false);
    }


    //점수를 이펙트로 바꿔서 보여준다.
    public void MoveScore(bool isFront, byte bColor, GameObject objB, GameObject objM, GameObject objT)
    {
        // Each of the chosen set's three labels becomes the parent of its own effect instantiated
        // from _refScore.
        UILabel[] tmpLabel = isFront == true ? _lblFrontScore : _lblBackScore;

        //점수 이펙트
        GameObject objScoreB = NGUITools.AddChild(tmpLabel[0].gameObject, _refScore);
        GameObject objScoreM = NGUITools.AddChild(tmpLabel[1].gameObject, _refScore);
        GameObject objScoreT = NGUITools.AddChild(tmpLabel[2].gameObject, _refScore);

        OFCScore ofcb = objScoreB.GetComponent<OFCScore>();
        OFCScore ofcm = objScoreM.GetComponent<OFCScore>();
        OFCScore ofct = objScoreT.GetComponent<OFCScore>();

        // Every effect is given the value 1 and the same color, whatever the actual row scores
        // are.
        ofcb.SetScore(1, bColor);
        ofcm.SetScore(1, bColor);
        ofct.SetScore(1, bColor);

        ofcb.Move(objB.transform);
        ofcm.Move(objM.transform);
        ofct.Move(objT.transform);
    }

    //점수 애니메이션
    public void SetScoreAni(byte bPos, byte bColor, long lStake, short wBottom, short wMiddle, short wTop, short wBonus)
    {
        _bTmpPos = bPos;
        _lStake = lStake;

        _Score[0] = wBottom;
        _Score[1] = wMiddle;
        _Score[2] = wTop;
        _Score[3] = wBonus;        
        
        SetColor(bPos, bColor);

        // StartCoroutine cannot run on an inactive object, so in that case the data and colors are
        // stored but nothing animates.
        if( this.gameObject.activeInHierarchy )
            StartCoroutine("IEAniScore");
    }

    IEnumerator IEAniScore()
    {
        UILabel[] lblTmp = _bTmpPos == 0 ? _lblFrontScore : _lblBackScore;

        int n = 0;
        short wScore = 0;

        // Rows go from top (2) down to bottom (0), with the total refreshed after each; e.g.
        // bottom 2, middle -1, top 3 shows +3, then +2, then +4.
        for (int n1 = 2; n1 >= 0; n1--)
        {
            UILabel lbl = lblTmp[n1];
            lbl.gameObject.SetActive(true);
            wScore = _Score[n1];
            lbl.color = Color.black;
            if (0 < wScore)
            {
                lbl.text = string.Format("+{0}", wScore);
            }
            else
            {
                lbl.text = string.Format("{0}", wScore);
                // Zero stays black and negatives turn red.
                if(0 > wScore)
                    lbl.color = Color.red;
            }

            _wTotalScore += wScore;
            SetTotalScore(_wTotalScore);

            yield return YieldCache.WaitForSeconds(0.6f);            
        }

        //보너스 점수
        sbyte wBonus = 0;
        // Only the sign of the bonus reaches the rows: a bonus of 3 adds 1 to each row label,
        // while the full 3 is added to the total afterward.
        if(0 < _Score[3] )
        {
            wBonus = 1;
        }
        else if(0 > _Score[3])
        {
            wBonus = -1;
        }

        _Score[0] += wBonus;
        _Score[1] += wBonus;
        _Score[2] += wBonus;

        // 개별 점수
        n = 0;
        // foreach visits the labels in array order, so label n shows _Score[n]; colors stay as set
        // in the first pass.
        foreach (UILabel lbl in lblTmp)
        {
            wScore = _Score[n++];
            if (0 < wScore)
            {
                lbl.text = string.Format("+{0}", wScore);
            }
            else
            {
                lbl.text = string.Format("{0}", wScore);
            }
        }

        // _Score[3] is still the unmodified bonus, because only indexes 0 to 2 were adjusted.
        _wTotalScore += _Score[3];        
        SetTotalScore(_wTotalScore);
    }

    public void ShowMoney(long lMoney)
    {
        _lblMoney.gameObject.SetActive(true);
        _lblMoney.text = GameManager.Instance.ToStringMoney(lMoney, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
        // The background is sized to the label's width plus 10.
        _sprMoneyBG.width = _lblMoney.width + 10;
    }
}
