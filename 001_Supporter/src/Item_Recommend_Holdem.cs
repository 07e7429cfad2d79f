/*
 * Fills one recommended hold'em table card from a TableOption. It derives the stakes and buy-in,
 * then calls the shared Item_Chanel setters. It also picks the card edge effect, lights the star
 * rating and decides whether the player's money covers the entry fee.
 */
using UnityEngine;

public class Item_Recommend_Holdem : Item_Chanel {

	public void SetItemRecommend( TableOption tableOption, int countOnlyNormal = 0 ) {
		if (tableOption == null) {
			Debug.Log ("Option Null");
			return;
		}

		// Big blind is twice the seed and buy-in is 40 big blinds. A seed of 100 gives 200 and
		// 8000.
		long sb = tableOption.n64SeedMoney;
		long bb = tableOption.n64SeedMoney*2;
		long table = tableOption.n64SeedMoney*2*40;
		int optionNo = tableOption.wTableOptionNo;

		// Only seeds of exactly 2500 or 25000 count as hot; the flag is passed on but not read by
		// SetBgRecommendHoldem.
		bool isHot = sb == 2500 || sb == 25000 ? true : false;

		Set_StakeTXT(tableOption.bSINo);	// arena check functuion setting
		SetParticipantsCount( tableOption.userCount );
		SetOptionNo (optionNo);
		SetStake (sb, bb, tableOption.bSINo);
		SetBuyIn( table, tableOption.bSINo, tableOption.bMaxSeat );
		SetBgRecommendHoldem (tableOption.isRecommand, tableOption.bSINo, tableOption.iEnumerate, isHot);
		SetStarRecommend (tableOption.bSINo, tableOption.iEnumerate);
		Set_MiniGameDice (tableOption.bSINo, bb);
		SetJoinAbleRecommendHoldem (tableOption.bSINo, tableOption.n64EnterFee);
	}

	public virtual void SetBgRecommendHoldem( bool isRecommand, byte bSINo, int iEnumerate, bool isHot ) {
		// Only the first option (iEnumerate 0) gets the big edge effect.
		bool isBigBtn = iEnumerate == 0;

		CardRank (bSINo, iEnumerate, 5);

		if(isBigBtn)
			CreateCardEffect (EffectManager.LOBBY_CHANNEL_EDGE.TYPE_BIG);
	}

	protected virtual void SetJoinAbleRecommendHoldem( byte bSINo, long n64TableMoney ) {
		UILabel label = null;
		Color32 color = Color.white;
		Color32 edgeColor = Color.white;
		if (MonthlyArena.DEF.IsArena (bSINo)) {
			label = _lbl_Arena_Play;
			color = _colorLabelAnte;
			edgeColor = Color.black;
		} else {
			label = _lbl_PlayNow;
			color = _colorLabelNormal;
			edgeColor = _colorLabelNormal;
		}

		long totAmount = GlobalData.GetDBLoginInfo().n64TotalAccount+GlobalData.GetDBLoginInfo().n64TotalPlayMoney;

		label.text = StringPack.GetString( "STRING_LOBBY_ROOMLIST_BUTTON_PLAYNOW" );
		label.color = color;
		label.effectColor = edgeColor;
		if( !MonthlyArena.DEF.IsArena( bSINo ) ) {
			OnOffBtnPlayNowDefault (true);
		}
		// Money check adds total account and play money. For example, 3000 + 2000 against a 5000
		// fee is enough.
		isEnughMoney = totAmount >= n64TableMoney ? true : false;
	}

	public void SetStarRecommend( byte bSINo, int iEnumerate ) {
		int totCnt = DataHelper.Instance().Find<TableOptions>().GetList(bSINo).Count;
		OffAllStar ();
		if (MonthlyArena.DEF.IsArena (bSINo)) {
			_sprStarBG.gameObject.SetActive (false);
			return;
		}

		// Later options get fewer stars. One option left shows one star, and iEnumerate 0 or below
		// lights them all.
		int optionCnt = totCnt - iEnumerate;
		if (optionCnt <= 1) {
			OnOffStar (0, true);
			return;
		}
		else if (optionCnt >= totCnt) {
			OnAllStar ();
			return;
		}

		// Scales by stars per option. With 5 stars, 10 options and iEnumerate 4: 6 * 0.5 = 3
		// stars. The clamp keeps this range between 2 and length - 1.
		float per = (float)_sprArrStar.Length / (float)totCnt;
		int index = Mathf.RoundToInt (optionCnt * per);
		index = Mathf.Clamp(index, 2, _sprArrStar.Length-1);

		for (int i = 0; i < index; i++) {
			OnOffStar (i, true);
		}
	}
}
