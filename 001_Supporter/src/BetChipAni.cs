/*
 * Flies a temporary group of chip sprites between table positions: one chip from pot to player, a
 * list of named chips from a bet to the pot, or a tip list to the dealer. Each public method first
 * decides which _goChips entries are visible and with which sprite. It then starts an alpha fade
 * on _trChips, which must carry a TweenAlpha, and hands the movement to OnMove. OnMove drives
 * iTween and plays the chip sound. Callers must pass no more names than _goChips holds.
 */
using UnityEngine;
using System.Collections.Generic;

public class BetChipAni : MonoBehaviour {

	#region[protected]
	
	protected int	_iServerId;

	public int ServerID
	{
		get { return _iServerId; }
		
		set { _iServerId = value; }
	}

	#endregion

	#region[public]

	public Transform	_trChips;

	
	// 칩 모양 Sprite 배열
	public GameObject[] _goChips;

	#endregion

	#region[private]
	
	/// <summary>
	/// Duration of the pot and bet flights and their fades.
	/// </summary>
	private float				MOVE_TIME	= 0.5f;
	private readonly int		MAX_CHIP_CNT	= 12;
	private TweenPosition		_tpPos;

	#endregion



	#region[initialize]
	
	void Awake()
	{
		_tpPos		= GetComponent<TweenPosition>();
	}
	
	// Use this for initialization
	void Start () {

	}

	#endregion

	public void	 OnMovePotToUser( Vector3 pStart, Vector3 pEnd, long lMoney)
	{
		// Hides every chip first so leftovers from an earlier list do not travel with the single
		// chip.
		for( int i = 0; i < _goChips.Length; i++ )
		{
			_goChips[i].SetActive( false );
		}

		transform.localPosition = pStart;
		string chipFile		= GetChipHighFileName(lMoney);

		_goChips[0].SetActive( true );
		_goChips[0].GetComponent<UISprite>().spriteName = chipFile;

		FadeOut( MOVE_TIME );
		OnMove( pStart, pEnd, MOVE_TIME );
		
		Singleton<AudioManager>.Instance.EFFECT.Play( AudioModelEffect.E_Effect.CHIP_MOVE_POT, ServerID, 0 );
	}

	public void	 OnMoveBetToPot( Vector3 pStart, Vector3 pEnd, List<string> __listChip)
	{
		// An empty list starts nothing; otherwise chips beyond the list are hidden.
		if( 0 < __listChip.Count )
		{
			int iCount = 0;

			foreach(string chipName in __listChip )
			{
				_goChips[iCount].SetActive( true );
				_goChips[iCount].GetComponent<UISprite>().spriteName = chipName;
				++iCount;
			}

			for( int i = iCount; i < _goChips.Length; i++ )
			{
				_goChips[i].SetActive( false );
			}

			FadeOut( MOVE_TIME );
			OnMove( pStart, pEnd, MOVE_TIME );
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

               // The end point is lowered by 30 units and the fade waits half of moveTime. With
               // the default 1.5 s, the fade runs from 0.75 s to 2.25 s while the move ends at 1.5
               // s.
               pEnd += new Vector3(0, -30, 0);

               FadeOutDelay(moveTime, moveTime - (moveTime / 2));
               OnMove(pStart + chipLocalPostion, pEnd, moveTime);
          }
     }

	private void OnMove( Vector3 __pStart, Vector3 __pEnd, float __fTime )
	{
		// Snapping to the start and stopping the previous iTween keeps repeated calls from
		// stacking moves.
		transform.localPosition = __pStart;
		iTween.Stop( gameObject );
		iTween.MoveTo( gameObject, iTween.Hash( "position",__pEnd, "time", __fTime,"isLocal", true, "easeType", iTween.EaseType.easeOutSine, "Space", Space.Self ) );
		
		Singleton<AudioManager>.Instance.EFFECT.Play( AudioModelEffect.E_Effect.CHIP_MOVE_POT, ServerID, 0 );
	}

	private void FadeOut(float fTime)
	{
		TweenAlpha ta = _trChips.gameObject.GetComponent<TweenAlpha>();
		
		ta.from			= 1.0f;
		ta.to			= 0.0f;
		ta.duration 	= fTime;
		ta.ResetToBeginning();
		ta.enabled 		= true;
	}

	private void FadeOutDelay(float fTime, float fDealy)
	{
		TweenAlpha ta = _trChips.gameObject.GetComponent<TweenAlpha>();
		
		ta.from			= 1.0f;
		ta.to			= 0.0f;
		ta.delay = fDealy;
		ta.duration 	= fTime;
		ta.ResetToBeginning();
		ta.enabled 		= true;
	}

	private string GetChipHighFileName( long __lMoney )
	{
		// 730 reaches 500 but not 1000, giving chip_5.
		string ret = "chip_0";
		long base_money = 1;

		for(int i = 0; i < MAX_CHIP_CNT*2; i+=2 )
		{
			if(__lMoney < base_money) break;
			ret = string.Format("chip_{0}", (i   )%MAX_CHIP_CNT );
			if(__lMoney < base_money * 5) break;

			ret = string.Format("chip_{0}", (i +1)%MAX_CHIP_CNT );
			base_money *= 10;
		}

		return ret;
	}
}
