/*
 * Fills one memory-test ranking row from an MS_MemoryRakingInfo: a rank badge or number, the
 * nickname, time, combo and score, with a highlighted background on the player's own row.
 */
using UnityEngine;

public class itemTourna_BreakRanking : ADUI_Wrapper_ScrollItem<MS_MemoryRakingInfo>
{
	public UISprite sprRank;
	public UILabel lblRank;
	public UILabel lblNickName;
	public UILabel lblTime;
	public UISprite sprMaxCombo;
	public UISprite sprCombo;
	public UISprite sprComboNum;
	public UILabel lblScore;
	public UISprite sprBackgroud;

	int nTotalTime = 60;

	public override void SetData(MS_MemoryRakingInfo __data, int __iIndex, bool __isUniqueItem)
	{
		uint dwPoint = __data.dwGamePoint;

		// Ranks below 4 use a numbered badge sprite, e.g. rank 2 gives
		// TournamentBreak_icon_Rank02; higher ranks show the number as text.
		if (__data.wRank < 4)
		{
			sprRank.enabled = true;
			lblRank.enabled = false;
			sprRank.spriteName = string.Format("TournamentBreak_icon_Rank0{0}", __data.wRank);
		}
		else
		{
			sprRank.enabled = false;
			lblRank.enabled = true;
			lblRank.text = string.Format("{0}", __data.wRank);
		}

		if (__data.osNickName == GlobalData.g_strNickName)
		{
			gameObject.GetComponent<UISprite>().spriteName = "Tournament_list_bg_003";
		}
		else
		{
			gameObject.GetComponent<UISprite>().spriteName = "Tournament_list_bg_002";
		}

		lblNickName.text = __data.osNickName;
		// The shown seconds are the 60-second total minus bClearTime, e.g. a clear time of 45
		// shows 15.
		lblTime.text = string.Format(StringPack.GetString("STRING_MEMORYTEST_RANKING_SECOND"), nTotalTime - __data.bClearTime);

		// A combo of 9 shows the max sprite alone. Other counts pick a numbered sprite, e.g. 3
		// gives TournamentBreak_imgTX_03_A.
		if (9 == __data.bComboCount)
		{
			sprMaxCombo.enabled = true;
			sprCombo.enabled = false;
			sprComboNum.enabled = false;
		}
		else
		{
			sprComboNum.spriteName = string.Format("TournamentBreak_imgTX_0{0}_A", __data.bComboCount);
			sprCombo.enabled = true;
			sprComboNum.enabled = true;
			sprMaxCombo.enabled = false;
		}

		lblScore.text = dwPoint.ToString();
	}

	public override void InitUniqueUI(bool __isUniqueItem)
	{
		sprBackgroud.spriteName = __isUniqueItem ? "Tournament_list_bg_003" : "Tournament_list_bg_002";
	}
}
