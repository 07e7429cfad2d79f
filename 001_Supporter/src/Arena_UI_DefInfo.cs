/*
 * Shows the arena-kind icon and an animated prize-pool label. Set_GameKind picks one of three icon
 * layouts by arena type. Set_PrizePool pulses the label with a ping-pong scale tween and counts
 * the shown value up from zero in steps. When the count reaches the target, CallBackEnd restores
 * the scale and removes the tween.
 */
using UnityEngine;
using System.Collections;

public class Arena_UI_DefInfo : MonoBehaviour
{
	[SerializeField] private UISprite _UISpriteIcon;
	public UILabel lbl_PrizePool;

	// Use this for initialization
	void Start () 
	{
		// Set_GameKind repeats this lookup when the field is still null, which covers calls made
		// before Start.
		Util.SafeFindComponent<UISprite>(ref _UISpriteIcon, transform, "SpriteIcon");
	}
	
	private void OnDestroy()
	{
		_UISpriteIcon = null;
	}
	
	private void SetSpriteTrubo()
	{
		_UISpriteIcon.gameObject.SetActive(true);
		_UISpriteIcon.spriteName = "Lobby_logo_turbo";
		_UISpriteIcon.transform.localPosition = new Vector3(72.5f,-106f,0);
		_UISpriteIcon.SetDimensions( 116, 97 );
	}
	
	private void SetSpriteAnte()
	{
		_UISpriteIcon.gameObject.SetActive(true);
		_UISpriteIcon.spriteName = "Lobby_logo_ante";
		_UISpriteIcon.transform.localPosition = new Vector3(68.3f,-115f,0);
		_UISpriteIcon.SetDimensions( 128, 84 );
	}
	
	private void SetSpriteAllin()
	{
		_UISpriteIcon.gameObject.SetActive(true);
		_UISpriteIcon.spriteName = "Ingame_allin_logo";
		_UISpriteIcon.transform.localPosition = new Vector3(67f, -117f,0);
		_UISpriteIcon.SetDimensions( 110, 58 );
	}
	
	public void Set_GameKind( byte __SINo )
	{
		if( null == _UISpriteIcon )
		{
			Util.SafeFindComponent<UISprite>(ref _UISpriteIcon, transform, "SpriteIcon");
		}
		
		// If no arena type matches, the icon is left as it was.
		if( true == MonthlyArena.DEF.IsArena_Turbo(__SINo) )
			SetSpriteTrubo();
		else if( true == MonthlyArena.DEF.IsArena_Ante(__SINo) )
			SetSpriteAnte();
		else if( true == MonthlyArena.DEF.ISArena_AllInFold(__SINo) )
			SetSpriteAllin();
	}
	
	public void Set_Init_PrizePool()
	{
		CallBackTextPrizePool(0);
	}

	public void Set_PrizePool( long __prize )
	{
		// A zero or negative prize shows 0 directly, with no tween and no counting.
		if( __prize <= 0 )
		{
			CallBackTextPrizePool(0);
			return;
		}
		UpdateTweenScale( );
		UpdateTexLong( __prize, CallBackTextPrizePool, 2f );
	}
	
	public void UpdateTweenScale( )
	{
		// PingPong keeps the label bouncing between full and 90% scale until CallBackEnd destroys
		// the TweenScale component.
		TweenScale ts =  UITweener.Begin<TweenScale>( lbl_PrizePool.gameObject, 0.1f, 0f );
		ts.from = Vector3.one;
		ts.to = Vector3.one * 0.9f;
		ts.style = UITweener.Style.PingPong;
	}
	
	public void CallBackTextPrizePool(long __prize)
	{
		lbl_PrizePool.text = GameManager.Instance.ToStringMoney_FullExp( __prize, Define.eMoneyType.MONEY_DEFAULT, false);
	}

	public void CallBackEnd( )
	{
		lbl_PrizePool.transform.localScale = Vector3.one;
		NGUITools.Destroy(lbl_PrizePool.gameObject.GetComponent<TweenScale>());
	}

	public void UpdateTexLong( long prize, System.Action<long> actionFunc, float duringTime = 1f)
	{
		StartCoroutine(this.UpdateCounting( prize, duringTime, actionFunc, CallBackEnd ));
	}
	
	private IEnumerator UpdateCounting( long prize, float duringTime, System.Action<long> actionFunc, System.Action actionEndFunc )
	{
		// Each 0.05 s tick adds prize*0.05/duration, plus a proportional share for any time past
		// 0.05 s. For example, a prize of 1000 over 2 s gives offSet 25, so about 40 ticks reach
		// 1000.
		float waitTime = 0.05f;
		float worthCount = prize*waitTime;
		float offSet = worthCount / duringTime;
		float totalFloatNum = 0;
		long intNum = 0;

		float startTime = Time.time;
		while( true )
		{
			if( Time.time - startTime >= waitTime )
			{
				totalFloatNum = totalFloatNum + offSet + ((Time.time - startTime - waitTime) * offSet);
				intNum = (long)totalFloatNum;
				
				// 마지막에 도달 
				if( intNum >= prize )
				{
					// The value is clamped so the last step never shows more than the target, and
					// the end callback runs exactly once before the loop exits.
					intNum = prize;
					actionFunc(intNum);
					actionEndFunc();
					break;
				}
				actionFunc(intNum);
				startTime = Time.time;
			}

			yield return null;			
		}
	}	
}
