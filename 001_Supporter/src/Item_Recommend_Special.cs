/*
 * Fills one recommended arena table card from a TableOption. It derives the stakes and buy-in,
 * then calls the shared Item_Chanel setters. It chooses the background sprite and edge effect by
 * arena kind and sets the play label and money check. It finally enables the arena play button's
 * collider.
 */
using UnityEngine;

public class Item_Recommend_Special : Item_Chanel {

	public void SetItemRecommend( TableOption tableOption, int countOnlyNormal = 0 ) {
		if (tableOption == null) {
			Debug.Log ("Option Null");
			return;
		}

		long sb = tableOption.n64SeedMoney;
		long bb = tableOption.n64SeedMoney*2;
		// The default buy-in is 80 times the seed, as on the hold'em card. Ante arenas replace it
		// with the table's own n64TableMoney.
		long table = tableOption.n64SeedMoney*2*40;
		if (MonthlyArena.DEF.IsArena_Ante(tableOption.bSINo)) {
			table = tableOption.n64TableMoney;
		}
		int optionNo = tableOption.wTableOptionNo;

		bool isHot = sb == 2500 || sb == 25000 ? true : false;

		Set_StakeTXT(tableOption.bSINo);	// arena check functuion setting
		SetParticipantsCount (tableOption.userCount);
		SetOptionNo (optionNo);
		SetStake (sb, bb, tableOption.bSINo);
		SetBuyIn (table, tableOption.bSINo, tableOption.bMaxSeat);
		SetBgRecommendSpecial (tableOption.isRecommand, tableOption.bSINo, tableOption.iEnumerate, isHot);
		Set_Arena (tableOption.bSINo, tableOption.wTableOptionNo);
		SetJoinAbleRecommendSpecial (tableOption.bSINo, tableOption.n64EnterFee);

		// Runs after Set_Arena, so the button's collider ends up enabled whatever the earlier
		// setters did.
		if(_btn_Arena_Play != null)
			_btn_Arena_Play.GetComponent<BoxCollider> ().enabled = true;
	}

	public virtual void SetBgRecommendSpecial( bool isRecommand, byte bSINo, int iEnumerate, bool isHot ) {
		// A non-arena option keeps this empty name, so its background sprite is cleared.
		string spriteName = "";
		if (MonthlyArena.DEF.IsArena (bSINo)) {
			if (MonthlyArena.DEF.IsArena_Turbo (bSINo)) {
				spriteName = "Lobby_btn_turbo";
				CreateCardEffect (EffectManager.LOBBY_CHANNEL_EDGE.TYPE_TURBO);
			} else if (MonthlyArena.DEF.IsArena_Ante (bSINo)) {
				spriteName = "Lobby_btn_ante";
				CreateCardEffect (EffectManager.LOBBY_CHANNEL_EDGE.TYPE_ANTE);
			} else if (MonthlyArena.DEF.ISArena_AllInFold (bSINo)) {
				spriteName = "Lobby_btn_allin";
				CreateCardEffect (EffectManager.LOBBY_CHANNEL_EDGE.TYPE_ALLIN);
			}
			// Every arena kind, including one matching none of the three checks, shows the arena
			// play button.
			_btn_Arena_Play.gameObject.SetActive (true);
		}
		_sprBg.spriteName = spriteName;
	}

	protected virtual void SetJoinAbleRecommendSpecial( byte bSINo, long n64TableMoney ) {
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

		// Money check adds total account and play money and compares them with the entry fee
		// passed in, not with the buy-in shown.
		long totAmount = GlobalData.GetDBLoginInfo().n64TotalAccount+GlobalData.GetDBLoginInfo().n64TotalPlayMoney;

		label.text = StringPack.GetString( "STRING_LOBBY_ROOMLIST_BUTTON_PLAYNOW" );
		label.color = color;
		label.effectColor = edgeColor;
		if( !MonthlyArena.DEF.IsArena( bSINo ) ) {
			OnOffBtnPlayNowDefault (true);
		}
		isEnughMoney = totAmount >= n64TableMoney ? true : false;
	}
}
