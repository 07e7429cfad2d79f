/*
 * Runs the same chip flights as a BetChipAni-style helper, with renamed private fields. Each call
 * shows a chosen set of sprites on _goChips, fades the _trChips group through its TweenAlpha, and
 * moves this object with iTween while playing the chip-move sound tagged with ServerID.
 * OnMovePotToUser sends one chip sized by amount, and OnMoveBetToPot sends a list of sprite names.
 * OnMoveTipToDealer sends such a list to a point 30 units below pEnd with a delayed fade. Each
 * call resets position and restarts both tweens, so it takes over from one still running.
 */
using UnityEngine;
using System.Collections.Generic;

public class BetDealerTipAni : MonoBehaviour {

	#region[protected]

    protected int _iServerId;

    public int ServerID
    {
        get { return _iServerId; }

        set { _iServerId = value; }
    }

    #endregion

    #region[public]

    public Transform _trChips;
    
    // 칩 모양 Sprite 배열
    public GameObject[] _goChips;

    #endregion

    #region[private]
    
    /// <summary>
    /// Move and fade time for pot and bet flights; the tip flight takes its own moveTime.
    /// </summary>
    private float _moveTime = 0.5f;
    private readonly int _maxChipCount = 12;
    private TweenPosition _tweenPosition;

    #endregion



    #region[initialize]
    
    void Awake()
    {
        _tweenPosition = GetComponent<TweenPosition>();
    }
    
    // Use this for initialization
    void Start () {

    }

    #endregion

    public void OnMovePotToUser(Vector3 pStart, Vector3 pEnd, long lMoney)
    {
        // Hides every chip before showing only the first, so no earlier list remains visible.
        for( int i = 0; i < _goChips.Length; i++ )
        {
            _goChips[i].SetActive(false);
        }

        transform.localPosition = pStart;
        string chipFile = GetChipHighFileName(lMoney);

        _goChips[0].SetActive(true);
        _goChips[0].GetComponent<UISprite>().spriteName = chipFile;

        FadeOut(_moveTime);
        OnMove(pStart, pEnd, _moveTime);
		
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.CHIP_MOVE_POT, ServerID, 0);
    }

    public void OnMoveBetToPot( Vector3 pStart, Vector3 pEnd, List<string> __listChip)
    {
        // Nothing happens for an empty list. Chip i takes the i-th name, so the list must not be
        // longer than _goChips, and chips past it are hidden.
        if( 0 < __listChip.Count )
        {
            int iCount = 0;

            foreach(string chipName in __listChip )
            {
                _goChips[iCount].SetActive(true);
                _goChips[iCount].GetComponent<UISprite>().spriteName = chipName;
                ++iCount;
            }

            for( int i = iCount; i < _goChips.Length; i++ )
            {
                _goChips[i].SetActive(false);
            }

            FadeOut(_moveTime);
            OnMove(pStart, pEnd, _moveTime);
        }
    }

    public void OnMoveTipToDealer(Vector3 pStart, Vector3 pEnd, List<string> __listChip, Vector3 chipLocalPostion, float moveTime = 1.5f)
    {
        if (0 < __listChip.Count)
        {
            int iCount = 0;

            foreach (string chipName in __listChip)
            {
                _goChips[iCount].SetActive(true);
                _goChips[iCount].GetComponent<UISprite>().spriteName = chipName;
                ++iCount;
            }

            for (int i = iCount; i < _goChips.Length; i++)
            {
                _goChips[i].SetActive(false);
            }

            // The start is offset by chipLocalPostion and the end lowered 30 units. The fade waits
            // half of moveTime and then lasts moveTime, so 1.0 fades from 0.5 s to 1.5 s.
            pEnd += new Vector3(0, -30, 0);

            FadeOutDelay(moveTime, moveTime - (moveTime / 2));
            OnMove(pStart + chipLocalPostion, pEnd, moveTime);
        }
    }

    private void OnMove( Vector3 __pStart, Vector3 __pEnd, float __fTime )
    {
        // Snapping to the start and stopping the previous iTween keeps repeated calls from
        // blending two moves.
        transform.localPosition = __pStart;
        iTween.Stop(gameObject);
        iTween.MoveTo(gameObject, iTween.Hash("position", __pEnd, "time", __fTime, "isLocal", true, "easeType", iTween.EaseType.easeOutSine, "Space", Space.Self));
		
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.CHIP_MOVE_POT, ServerID, 0);
    }

    private void FadeOut(float time)
    {
        TweenAlpha ta = _trChips.gameObject.GetComponent<TweenAlpha>();
		
        ta.from = 1.0f;
        ta.to = 0.0f;
        ta.duration = time;
        ta.ResetToBeginning();
        ta.enabled = true;
    }

    private void FadeOutDelay(float time, float dealy)
    {
        TweenAlpha ta = _trChips.gameObject.GetComponent<TweenAlpha>();
		
        ta.from = 1.0f;
        ta.to = 0.0f;
        // Same as FadeOut plus a start delay in seconds.
        ta.delay = dealy;
        ta.duration = time;
        ta.ResetToBeginning();
        ta.enabled = true;
    }

    private string GetChipHighFileName( long __lMoney )
    {
        // Keeps the last step reached in the series 1, 5, 10, 50 and so on: 42 reaches 10 but not
        // 50, giving chip_2. Below 1 the result stays chip_0, and indices past 11 wrap modulo
        // _maxChipCount.
        string ret = "chip_0";
        long base_money = 1;

        for(int i = 0; i < _maxChipCount * 2; i += 2 )
        {
            if(__lMoney < base_money)
            {
                break;
            }

            ret = string.Format("chip_{0}", (i   )%_maxChipCount );

            if(__lMoney < base_money * 5)
            {
                break;
            }

            ret = string.Format("chip_{0}", (i + 1) % _maxChipCount);
            base_money *= 10;
        }

        return ret;
    }
}
