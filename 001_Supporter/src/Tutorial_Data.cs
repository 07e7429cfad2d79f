/*
 * Drives the tutorial table's labels and sprites for three seats: the player and two opponents,
 * held at indices 0, 1 and 2 of each per-user array. SetInitData applies a fixed preset for each
 * tutorial step. SetBetState, SetPotMoney, SetPlayerHandRank and SetWinMoney apply single changes,
 * and the first two take amounts as strings in thousands. All seat updates go through
 * SetBetAndMoney, which picks the bet-state sprite, text and colors and then writes the bet and
 * stack amounts. The blind label is filled once, in Start.
 */
using UnityEngine;

public class Tutorial_Data : MonoBehaviour {

	private TutorialPopup.MODE curMode;

    /// <summary>
    /// These are seat indices into every per-user array, so each of those arrays must hold at least
    /// three entries.
    /// </summary>
    private const int USERINDEX_PLAYER = 0;
    private const int USERINDEX_ENEMY0 = 1;
    private const int USERINDEX_ENEMY1 = 2;

	public UILabel[]	lbl_UsersOwnMoney;

	public UISprite[]	spr_UsersBetState;
	public UILabel[]	lbl_UsersBetState;
	public UILabel[]	lbl_UsersBetMoney;

	public UISprite[]	spr_UsersHandRank;
	public UILabel[]	lbl_UserHandRankScore;

	public UILabel		lbl_PotMoney;
	public UILabel		lbl_PlayerWinMoney;

	public UILabel		lbl_CurBlind;

    /// <summary>
    /// Text and outline colors for each group of bet states. All three blind states share one pair,
    /// and ANTEPLUS reuses the check pair.
    /// </summary>
    private Color COLOR_BLIND             = new Color(0f, 0.2431373f, 0.3058824f, 1f);
    private Color COLOR_BLIND_SHADOW      = new Color(0.4313726f, 0.8941177f, 1f, 1f);
    private Color COLOR_CALL              = new Color(0.02745098f, 0.2627451f, 0.1803922f, 1f);
    private Color COLOR_CALL_SHADOW       = new Color(0.5294118f, 0.9294118f, 0.7882353f, 1f);
    private Color COLOR_RAISE             = new Color(0.2627451f, 0.1254902f, 0.02745098f, 1f);
    private Color COLOR_RAISE_SHADOW      = new Color(1f, 0.8352941f, 0.4980392f, 1f);
    private Color COLOR_ALLIN             = new Color(0.3294118f, 0.0509804f, 0.0509804f, 1f);
    private Color COLOR_ALLIN_SHADOW      = new Color(1f, 0.6156863f, 0.4980392f, 1f);
    private Color COLOR_FOLD              = new Color(0.1254902f, 0.1254902f, 0.1254902f, 1f);
    private Color COLOR_FOLD_SHADOW       = new Color(0.6392157f, 0.6392157f, 0.6392157f, 1f);
    private Color COLOR_CHECK             = new Color(0.02352941f, 0.2666667f, 0.04313726f, 1f);
    private Color COLOR_CHECK_SHADOW      = new Color(0.5294118f, 0.9294118f, 0.7882353f, 1f);
    private Color COLOR_RATE              = Color.white;
    private Color COLOR_RATE_SHADOW       = Color.white;

	public void Start()
	{
		// The blind label shows 100000/200000, the same amounts that SetInitData posts for the
		// small and big blinds in steps 1 to 4.
		lbl_CurBlind.text = string.Format("{0}/{1}", GameManager.Instance.ToStringMoney(100000), GameManager.Instance.ToStringMoney(200000));
	}

	public void SetCurMode(TutorialPopup.MODE mode)
	{
		curMode = mode;
	}

	public void SetBetState(string strCommand)
	{
		// strCommand has the form USER_STATE_BET_STACK, with both amounts in thousands. For
		// example, PLAYER_CALL_200_9800 gives seat 0, the call state, a 200000 bet and a 9800000
		// stack. The string needs at least four underscore-separated parts.
		string	userindex = strCommand.Split('_')[0];
		string	betstate = strCommand.Split('_')[1];
		string	mymoney = strCommand.Split('_')[2];
		string	othermoney = strCommand.Split('_')[3];

		// An empty user, state or bet part leaves the table unchanged. The stack part is not
		// checked here and is parsed below.
		if( string.IsNullOrEmpty(userindex) || string.IsNullOrEmpty(betstate) || string.IsNullOrEmpty(mymoney))
		{
			return;
		}

		// An unrecognized user name falls back to the player seat (0), and an unrecognized state
		// falls back to 0.
		int			__userindex = ConvertUserIndex(userindex); 
		uint   		__eBetState = ConvertBetState(betstate);
		// Amounts are multiplied by 1000 because the string carries thousands, so "9800" becomes
		// 9800000.
		long		__mymoney = long.Parse(mymoney) * 1000;
		long		__othermoney = long.Parse(othermoney) * 1000;

		SetBetAndMoney(__userindex, __eBetState, __mymoney, __othermoney);
	}

	public void SetPotMoney(string strMoney)
	{
		// As in SetBetState, the amount is in thousands: "600" is shown as 600000 in full
		// notation.
		long		potmomey = long.Parse(strMoney) * 1000;
		lbl_PotMoney.text = GameManager.Instance.ToStringMoney_FullExp(potmomey);
	}

	public void SetInitData(int targetIndex)
	{
		// Each case is a fixed snapshot of all three seats and the pot for one tutorial step. Step
		// 0 and any value above 11 change nothing. Steps 1 to 4 share the opening state, where the
		// player calls 200000 against the two blinds.
		switch(targetIndex)
		{
		case 0:
			break;

		case 1:
		case 2:
		case 3:
		case 4:
			SetBetAndMoney(USERINDEX_PLAYER, Define.BETSTATE_CALL       , 200000,   10000000);
			SetBetAndMoney(USERINDEX_ENEMY0, Define.BETSTATE_SMALLBLIND , 100000,    9900000);
			SetBetAndMoney(USERINDEX_ENEMY1, Define.BETSTATE_BIGBLIND   , 200000,    9800000);			 
				
			// The pot and hand rank are reset too. An empty rank shows the high-card sprite with
			// "(K)".
			SetPotMoney("0");
			SetPlayerHandRank("");
			break;			

		case 5:
			SetBetAndMoney(USERINDEX_PLAYER, Define.BETSTATE_RAISE      , 400000,    9800000);			
			SetBetAndMoney(USERINDEX_ENEMY0, Define.BETSTATE_CALL       , 200000,    9800000);
			SetBetAndMoney(USERINDEX_ENEMY1, Define.BETSTATE_CALL       , 200000,    9800000);
				
			SetPotMoney("600");			
			SetPlayerHandRank("");
			break;			

		case 6:
			SetBetAndMoney(USERINDEX_PLAYER, Define.BETSTATE_RAISE      , 400000,    9400000);			
			SetBetAndMoney(USERINDEX_ENEMY0, Define.BETSTATE_CALL       , 200000,    9400000);
			SetBetAndMoney(USERINDEX_ENEMY1, Define.BETSTATE_CALL       , 200000,    9400000);
				
			SetPotMoney("1800");	
			SetPlayerHandRank("OnePair");
			break;			

		case 7:
			SetBetAndMoney(USERINDEX_PLAYER, Define.BETSTATE_RAISE      , 1000000,   8400000);			
			SetBetAndMoney(USERINDEX_ENEMY0, Define.BETSTATE_CALL       , 1000000,   8400000);
			SetBetAndMoney(USERINDEX_ENEMY1, Define.BETSTATE_CALL       , 1000000,   8400000);
				
			SetPotMoney("4800");
			SetPlayerHandRank("OnePair");
			break;			

		case 8:
			// A zero bet hides that seat's bet amount, and a zero stack is formatted as 0, so both
			// all-in seats show only the state text.
			SetBetAndMoney(USERINDEX_PLAYER, Define.BETSTATE_ALLIN_CALL , 0,         0);			
			SetBetAndMoney(USERINDEX_ENEMY0, Define.BETSTATE_ALLIN_CALL , 0,         0);
			// The folded seat keeps its 8400000 stack from step 7.
			SetBetAndMoney(USERINDEX_ENEMY1, Define.BETSTATE_FOLD       , 0,         8400000);			
				
			SetPotMoney("21600");
			SetPlayerHandRank("Royal");
			break;			

        case 9:
		SetBetAndMoney(USERINDEX_PLAYER, Define.BETSTATE_ALLIN_CALL , 0,         0);			
		SetBetAndMoney(USERINDEX_ENEMY0, Define.BETSTATE_ALLIN_CALL , 0,         0);
		SetBetAndMoney(USERINDEX_ENEMY1, Define.BETSTATE_ALLIN_CALL , 0,         0);			
				
		// Steps 9 to 11 set the same table and leave the hand rank as the previous call left it.
		SetPotMoney("30000");
		break;			

        case 10:
		SetBetAndMoney(USERINDEX_PLAYER, Define.BETSTATE_ALLIN_CALL , 0,         0);			
		SetBetAndMoney(USERINDEX_ENEMY0, Define.BETSTATE_ALLIN_CALL , 0,         0);
		SetBetAndMoney(USERINDEX_ENEMY1, Define.BETSTATE_ALLIN_CALL , 0,         0);			
				
		SetPotMoney("30000");
		break;			

        case 11:
		SetBetAndMoney(USERINDEX_PLAYER, Define.BETSTATE_ALLIN_CALL , 0,         0);			
		SetBetAndMoney(USERINDEX_ENEMY0, Define.BETSTATE_ALLIN_CALL , 0,         0);
		SetBetAndMoney(USERINDEX_ENEMY1, Define.BETSTATE_ALLIN_CALL , 0,         0);			
				
		SetPotMoney("30000");
		break;			
		}

	}

	public void SetPlayerHandRank(string strRank)
	{
		// Only seat 0's sprite and score are written. The checks are substring tests run in order,
		// so the first match wins. "TwoPair" does not contain "OnePair", and any other text,
		// including an empty string, falls through to the high-card branch.
		if(strRank.Contains("Royal"))
		{
			spr_UsersHandRank[0].spriteName = "HnadRankingText_Royalflush";
			lbl_UserHandRankScore[0].text = "";
		}else if(strRank.Contains("OnePair"))
		{
			spr_UsersHandRank[0].spriteName = "HnadRankingText_OnePair";
			lbl_UserHandRankScore[0].text = "(10)";
		}else if(strRank.Contains("Pair_K"))
		{
			spr_UsersHandRank[0].spriteName = "HnadRankingText_OnePair";
			lbl_UserHandRankScore[0].text = "(K)";
		}else if(strRank.Contains("TwoPair"))
		{
			spr_UsersHandRank[0].spriteName = "HnadRankingText_TwoPair";
			lbl_UserHandRankScore[0].text = "(K,10)";
		}else
		{
			spr_UsersHandRank[0].spriteName = "HnadRankingText_HighCard";
			lbl_UserHandRankScore[0].text = "(K)";
		}
	}

	private void SetBetAndMoney(int userIndex, uint __dwBetState, long lMoney=0, long lOwnMoney=0)
	{
		// The bet label is shown before the state is checked. A state that matches no branch
		// therefore returns with the label visible and still holding its old text and colors.
		lbl_UsersBetMoney[userIndex].gameObject.SetActive(true);

		// States are tested in this fixed order and only the first passing BITCOMPARE is applied,
		// so if more than one test would pass, the earliest one listed wins.
		if( Define.BITCOMPARE( Define.BETSTATE_SMALLBLIND, __dwBetState) )
		{
			spr_UsersBetState[userIndex].spriteName		= "Ingame_user_bar_Blind";			
			lbl_UsersBetState[userIndex].text			= StringPack.GetString("STRING_SBLIND_U");
			lbl_UsersBetState[userIndex].color			= COLOR_BLIND;
			lbl_UsersBetState[userIndex].effectColor	= COLOR_BLIND_SHADOW;
			lbl_UsersBetMoney[userIndex].color			= COLOR_BLIND;
			lbl_UsersBetMoney[userIndex].effectColor	= COLOR_BLIND_SHADOW;
			
		}else if( Define.BITCOMPARE( Define.BETSTATE_BIGBLIND, __dwBetState) )
		{
			spr_UsersBetState[userIndex].spriteName		= "Ingame_user_bar_Blind";			
			lbl_UsersBetState[userIndex].text			= StringPack.GetString("STRING_BBLIND_U");
			lbl_UsersBetState[userIndex].color			= COLOR_BLIND;
			lbl_UsersBetState[userIndex].effectColor	= COLOR_BLIND_SHADOW;
			lbl_UsersBetMoney[userIndex].color			= COLOR_BLIND;
			lbl_UsersBetMoney[userIndex].effectColor	= COLOR_BLIND_SHADOW;
			
		}else if( Define.BITCOMPARE( Define.BETSTATE_POSTBLIND, __dwBetState ) )
		{
			spr_UsersBetState[userIndex].spriteName		= "Ingame_user_bar_Blind";			
			lbl_UsersBetState[userIndex].text			= StringPack.GetString("STRING_PBLIND_U");
			lbl_UsersBetState[userIndex].color			= COLOR_BLIND;
			lbl_UsersBetState[userIndex].effectColor	= COLOR_BLIND_SHADOW;
			lbl_UsersBetMoney[userIndex].color			= COLOR_BLIND;
			lbl_UsersBetMoney[userIndex].effectColor	= COLOR_BLIND_SHADOW;
		
		}else if( Define.BITCOMPARE( Define.BETSTATE_CHECK, __dwBetState) )
		{
			spr_UsersBetState[userIndex].spriteName		= "Ingame_user_bar_check";
			lbl_UsersBetState[userIndex].text			= StringPack.GetString("STRING_CHECK_U");
			lbl_UsersBetState[userIndex].color			= COLOR_CHECK;
			lbl_UsersBetState[userIndex].effectColor	= COLOR_CHECK_SHADOW;
			lbl_UsersBetMoney[userIndex].color			= COLOR_CHECK;
			lbl_UsersBetMoney[userIndex].effectColor	= COLOR_CHECK_SHADOW;
			
		}else if( Define.BITCOMPARE( Define.BETSTATE_BET, __dwBetState) )
		{
			spr_UsersBetState[userIndex].spriteName		= "Ingame_user_bar_raise";			
			lbl_UsersBetState[userIndex].text			= StringPack.GetString("STRING_BET_U");
			lbl_UsersBetState[userIndex].color			= COLOR_RAISE;
			lbl_UsersBetState[userIndex].effectColor	= COLOR_RAISE_SHADOW;
			lbl_UsersBetMoney[userIndex].color			= COLOR_RAISE;
			lbl_UsersBetMoney[userIndex].effectColor	= COLOR_RAISE_SHADOW;
		
		}else if( Define.BITCOMPARE( Define.BETSTATE_CALL, __dwBetState) )
		{
			spr_UsersBetState[userIndex].spriteName		= "Ingame_user_bar_call";			
			lbl_UsersBetState[userIndex].text			= StringPack.GetString("STRING_CALL_U");
			lbl_UsersBetState[userIndex].color			= COLOR_CALL;
			lbl_UsersBetState[userIndex].effectColor	= COLOR_CALL_SHADOW;
			lbl_UsersBetMoney[userIndex].color			= COLOR_CALL;
			lbl_UsersBetMoney[userIndex].effectColor	= COLOR_CALL_SHADOW;
		
		}else if( Define.BITCOMPARE( Define.BETSTATE_RAISE, __dwBetState) )
		{
			spr_UsersBetState[userIndex].spriteName		= "Ingame_user_bar_raise";			
			lbl_UsersBetState[userIndex].text			= StringPack.GetString("STRING_RAISE_U");
			lbl_UsersBetState[userIndex].color			= COLOR_RAISE;
			lbl_UsersBetState[userIndex].effectColor	= COLOR_RAISE_SHADOW;
			lbl_UsersBetMoney[userIndex].color			= COLOR_RAISE;
			lbl_UsersBetMoney[userIndex].effectColor	= COLOR_RAISE_SHADOW;
		
		}else if( Define.BITCOMPARE(Define.BETSTATE_ALLIN_CALL, __dwBetState) )
		{
			// Both all-in states share the all-in sprite, text and colors.
			spr_UsersBetState[userIndex].spriteName		= "Ingame_user_bar_allin";			
			lbl_UsersBetState[userIndex].text			= StringPack.GetString("STRING_ALLIN_U");
			lbl_UsersBetState[userIndex].color			= COLOR_ALLIN;
			lbl_UsersBetState[userIndex].effectColor	= COLOR_ALLIN_SHADOW;
			lbl_UsersBetMoney[userIndex].color			= COLOR_ALLIN;
			lbl_UsersBetMoney[userIndex].effectColor	= COLOR_ALLIN_SHADOW;
		
		}else if( Define.BITCOMPARE( Define.BETSTATE_ALLIN_RAISE, __dwBetState) )
		{
			spr_UsersBetState[userIndex].spriteName		= "Ingame_user_bar_allin";			
			lbl_UsersBetState[userIndex].text			= StringPack.GetString("STRING_ALLIN_U");
			lbl_UsersBetState[userIndex].color			= COLOR_ALLIN;
			lbl_UsersBetState[userIndex].effectColor	= COLOR_ALLIN_SHADOW;
			lbl_UsersBetMoney[userIndex].color			= COLOR_ALLIN;
			lbl_UsersBetMoney[userIndex].effectColor	= COLOR_ALLIN_SHADOW;
		
		}else if( Define.BITCOMPARE(Define.BETSTATE_FOLD, __dwBetState) )
		{
			spr_UsersBetState[userIndex].spriteName		= "Ingame_user_bar_fold";			
			lbl_UsersBetState[userIndex].text			= StringPack.GetString("STRING_FOLD_U");
			lbl_UsersBetState[userIndex].color			= COLOR_FOLD;
			lbl_UsersBetState[userIndex].effectColor	= COLOR_FOLD_SHADOW;
			lbl_UsersBetMoney[userIndex].color			= COLOR_FOLD;
			lbl_UsersBetMoney[userIndex].effectColor	= COLOR_FOLD_SHADOW;
			
		}else if( Define.BITCOMPARE(Define.BETSTATE_ANTEPLUS, __dwBetState) )
		{
			// ANTEPLUS reuses the check bar sprite and colors, with its own text.
			spr_UsersBetState[userIndex].spriteName		= "Ingame_user_bar_check";
			lbl_UsersBetState[userIndex].text			= StringPack.GetString("STRING_ANTE_U");
			lbl_UsersBetState[userIndex].color			= COLOR_CHECK;
			lbl_UsersBetState[userIndex].effectColor	= COLOR_CHECK_SHADOW;
			lbl_UsersBetMoney[userIndex].color			= COLOR_CHECK;
			lbl_UsersBetMoney[userIndex].effectColor	= COLOR_CHECK_SHADOW;
		
		}else
		{
			return;
		}

		// With a bet, the state text shrinks to size 15 and moves up 8 to sit above the amount.
		// Without one, it is size 17 and centered, and the amount label is hidden; for example,
		// step 8's player with a bet of 0 gets the second layout.
		if(lMoney > 0)
		{
			lbl_UsersBetState[userIndex].fontSize	= 15;
			lbl_UsersBetState[userIndex].transform.localPosition	= new Vector3(0f, 8f, 0f);
			lbl_UsersBetMoney[userIndex].text		= GameManager.Instance.ToStringMoney(lMoney);
		}else
		{
			lbl_UsersBetState[userIndex].fontSize					= 17;
			lbl_UsersBetState[userIndex].transform.localPosition	= new Vector3(0f, 0f, 0f);
			lbl_UsersBetMoney[userIndex].gameObject.SetActive(false);
		}

		// Unlike the bet amount, the stack goes through the ToStringMoney overload that takes a
		// money type and three flags.
		Define.eMoneyType eType = Define.eMoneyType.MONEY_DEFAULT;
		
		lbl_UsersOwnMoney[userIndex].text = GameManager.Instance.ToStringMoney(lOwnMoney, eType, true, true, true);
	}

	private uint ConvertBetState(string strState)
	{
		// Maps command names to bet-state constants. ALLIN maps to the all-in call state, ANTEPLUS
		// and the all-in raise state have no name here, and anything else yields 0.
		if(strState == "SMALL")
			return Define.BETSTATE_SMALLBLIND;
		else if(strState == "BIG")
			return Define.BETSTATE_BIGBLIND;
		else if(strState == "POST")
			return Define.BETSTATE_POSTBLIND;
		else if(strState == "CHECK")
			return Define.BETSTATE_CHECK;
		else if(strState == "BET")
			return Define.BETSTATE_BET;
		else if(strState == "CALL")
			return Define.BETSTATE_CALL;
		else if(strState == "RAISE")
			return Define.BETSTATE_RAISE;
		else if(strState == "ALLIN")
			return Define.BETSTATE_ALLIN_CALL;
		else if(strState == "FOLD")
			return Define.BETSTATE_FOLD;
		else return 0;
	}

	private int ConvertUserIndex(string strIndex)
	{
		// Unknown names return 0, so they update the player's seat.
		if(strIndex == "PLAYER")
			return USERINDEX_PLAYER;
		else if(strIndex == "ENEMY0")
			return USERINDEX_ENEMY0;
		else if(strIndex == "ENEMY1")
			return USERINDEX_ENEMY1;
		else return 0;
	}

	public void SetWinMoney(string strMoney)
	{
		// The text is shown as given, without the thousands scaling that SetBetState and
		// SetPotMoney apply.
		lbl_PlayerWinMoney.text = strMoney;
	}

}
