/*
 * Tracks daily and monthly quest state for the lobby. List, update and reward responses write into
 * the shared IQuestListInfo kept by DataHelper, play a sound effect when a quest's status changes,
 * and then notify receivers with the matching Quest.E_Event. QuestListRes must arrive first,
 * because the update and reward handlers and the completion checks all read that stored list and
 * return early without it. Reward requests go out through NetworkManager. Reward responses also
 * raise a toast built from the quest table and the per-quest strings of GetQuestBodyString. Status
 * 0 counts as in progress; a change to 1 plays the mission-complete effect and a change to 2 the
 * bonus-collect effect.
 */
using UnityEngine;


public class ObserverDailyQuest : ObserverBaseEvent<ObserverDailyQuest, Quest.E_Event>
{
	public const int QUEST_CLEAR_MAXIMUM_COUNT = 5;

	/// <summary>
	/// GetQuesType uses the daily bounds exclusively, and DailyQuestRewardRes compares against the
	/// two FINAL values to set the clear-reward flags.
	/// </summary>
	public const int DAILY_QUEST_NO_START = 600;
	public const int DAILY_QUEST_NO_FINAL = 605;

	public const int MONTHLY_QUEST_NO_START = 700;
	public const int MONTHLY_QUEST_NO_FINAL = 711;

	public bool isQuestLock = false;

	/// <summary>
	/// Quest number whose reward DailyQuestClearAtAll requests; it is 0 until QuestListRes sets it.
	/// </summary>
	public ushort dwQuestNoEveryClear { get; set; }

	/// <summary>
	/// Drops null payloads so receivers never get an event without data, then hands the event to
	/// the base broadcaster.
	/// </summary>
	public override void Execute(Quest.E_Event __event, object __tParam)
	{
		if(__tParam == null)
			return;
		base.Execute(__event, __tParam);
	}

	public DailyQuestTable tableAdapter = new DailyQuestTable();

	/// <summary>
	/// Returns true as soon as any daily quest has status 1. Otherwise it returns true only when no
	/// daily quest is at status 0 and the daily clear-reward flag is not 1. The flag is read only
	/// once a daily quest is seen, so a list with no daily quests gives true. Example: statuses
	/// 2,0,2,2 with flag 0 give false; statuses 0,1 give true because the 1 returns early.
	/// </summary>
	public bool IsCompleteDaily()
	{
		var __questData = DataHelper.Instance().Find<IQuestListInfo>();
		if(__questData == null)
			return false;

		bool bCanReward = true;

		for(int i=0;i<__questData.rQuest.Length;i++)
		{
			var msQuestData = __questData.rQuest[i];

			if(GetQuesType(msQuestData.wQuestNo) != Quest.E_Quest_Type.Daily)
				continue;
			
			if(msQuestData.bStatus == 1)
				return true;

			if(bCanReward)
			{
				if(__questData.bClearDailyQuestRewardYN == 1)
					bCanReward = false;
				else if(IsProgressQuest(msQuestData.bStatus))
					bCanReward = false;
			}
		}

		return bCanReward;
	}

	/// <summary>
	/// Same rule as IsCompleteDaily, applied to quests GetQuesType reports as Monthy and to the
	/// monthly clear-reward flag.
	/// </summary>
	public bool IsCompleteMonthly()
	{
		var __questData = DataHelper.Instance().Find<IQuestListInfo>();
		if(__questData == null)
			return false;

		bool bCanReward = true;

		for(int i=0;i<__questData.rQuest.Length;i++)
		{
			var msQuestData = __questData.rQuest[i];

			if(GetQuesType(msQuestData.wQuestNo) != Quest.E_Quest_Type.Monthy)
				continue;

			if(msQuestData.bStatus == 1)
				return true;

			if(bCanReward)
			{
				if(__questData.bClearMonthlyQuestRewardYN == 1)
					bCanReward = false;
				else if(IsProgressQuest(msQuestData.bStatus))
					bCanReward = false;
			}
		}

		return bCanReward;
	}

	bool IsProgressQuest(byte __bStatus)
	{
		return __bStatus == 0;
	}

	/// <summary>
	/// Rejects a null or failed response, stores it as the shared list that the other handlers
	/// read, then broadcasts ListRes.
	/// </summary>
	public void QuestListRes(IQuestListInfo __res)
	{
		if(__res == null || __res.bErrorCode != 0)
		{
			Debug.LogWarning("DailyQuestListInfoRes.IQuestListInfo is null or error");
			return;
		}

		DataHelper.Instance().Overwrite(__res);
		// The final daily quest (605, which the list leaves out) is the one that every other daily
		// quest's clear rewards.
		dwQuestNoEveryClear = DAILY_QUEST_NO_FINAL;
		Execute(Quest.E_Event.ListRes,  __res);
	}

	public void DailyQuestListReloadReq()
	{
	}

	/// <summary>
	/// Both bounds are exclusive, so only 601 to 604 map to Daily; 600, 605, the 700 range and any
	/// other number map to Monthy.
	/// </summary>
	public Quest.E_Quest_Type GetQuesType(int __iQuestNo)
	{
		if (DAILY_QUEST_NO_START < __iQuestNo && DAILY_QUEST_NO_FINAL > __iQuestNo)
			return Quest.E_Quest_Type.Daily;
		else
			return Quest.E_Quest_Type.Monthy;
	}

	/// <summary>
	/// Finds the stored entry with the same quest number, plays effects by comparing old and new
	/// status, then replaces that entry with the packet object itself; only the first match is
	/// replaced. UpdateRes is broadcast even when no entry matches.
	/// </summary>
	public void DailyQuestUpdateRes(MS_Quest __msQuestIsNewPacketData)
	{
		if(__msQuestIsNewPacketData == null)
		{
			Debug.LogError("DailyQuestInfoRes.MS_Quest is null.");
			return;
		}
		Debug.Log(string.Format("[Debug:Kestrel]DailyQuestInfoRes, bStatus:{0}, progressCount:{1}, wQuestNo:{2}", __msQuestIsNewPacketData.bStatus, __msQuestIsNewPacketData.n64ProgressCount, __msQuestIsNewPacketData.wQuestNo));

		IQuestListInfo __questData = DataHelper.Instance().Find<IQuestListInfo>();
		if(__questData == null)
		{
			Debug.LogError("DailyQuestRewardRes.quest is null?");
			return;
		}

		MS_Quest[] arrQuest = __questData.rQuest;
		if(arrQuest == null)
		{
			Debug.LogError("LMSC_DailyQuestListInfo(MS_Quest[]) is null.");
			return;
		}

		for(int i=0;i<arrQuest.Length;i++)
		{
			if(arrQuest[i].wQuestNo == __msQuestIsNewPacketData.wQuestNo)
			{
				if(__msQuestIsNewPacketData.bStatus == 1 && arrQuest[i].bStatus != 1)
				{
					Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_MISSION_COMPLETE, 0, 0);
				}
				// The every-clear quest plays the bonus effect on every update, whatever its
				// status.
				if((__msQuestIsNewPacketData.bStatus == 2 && arrQuest[i].bStatus != 2) || __msQuestIsNewPacketData.wQuestNo == ClassSingleton<ObserverDailyQuest>.Instance.dwQuestNoEveryClear)
				{
					Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BONUS_COLLECT, 0, 0);
				}
				arrQuest[i] = __msQuestIsNewPacketData;
				break;
			}
		}
	
		Execute(Quest.E_Event.UpdateRes, __msQuestIsNewPacketData);
	}

	public void QuestRewardReq(ushort __wQuestNo)
	{
		Debug.Log("[Debug.Kestrel]DailyQuestRewardReq.__wQuestNo:" + __wQuestNo);        
		// The header words are fixed for this request type; only wQuestNo varies.
		NetworkManager.SendPacketToLobby(new LMCS_QuestRewardReq
		{
			HWord = 28928,
			LWord = 1812,
			wQuestNo = __wQuestNo
		});
	}

	/// <summary>
	/// Requests the reward for dwQuestNoEveryClear, so it depends on QuestListRes having set that
	/// number first.
	/// </summary>
	public void DailyQuestClearAtAll()
	{
		QuestRewardReq(dwQuestNoEveryClear);
	}

	public void QuestRewardRes(LMSC_QuestRewardRes packetData)
	{
		if(packetData == null)
			return;
		DailyQuestRewardRes(packetData);
	}

	/// <summary>
	/// A nonzero error code logs and returns without touching the list or notifying receivers.
	/// Unlike DailyQuestUpdateRes, this copies only the status, into every entry with the matching
	/// number, and plays at most one effect per entry.
	/// </summary>
	public void DailyQuestRewardRes(IQuestRewardRes __res)
	{
		Debug.Log(string.Format("questNo:{0}, bStatus:{1}", __res.wQuestNo, __res.bStatus));
		if(__res.bErrorCode != 0)
		{
			Debug.LogError("__res.bErrorCode:" + (IQuestRewardRes.ErrorCode)__res.bErrorCode + ", QuestNo: " + __res.wQuestNo);
			return;
		}

		var __questData = DataHelper.Instance().Find<IQuestListInfo>();
		if(__questData == null)
		{
			Debug.LogError("DailyQuestRewardRes.quest is null?");
			return;
		}

		MS_Quest[] arrQuest = __questData.rQuest;
		if(arrQuest == null)
		{
			Debug.LogError("DailyQuestRewardRes.arrQuest is null.");
			return;
		}

		for(int i=0;i<arrQuest.Length;i++)
		{
			if(arrQuest[i].wQuestNo == __res.wQuestNo)
			{
				if(arrQuest[i].bStatus != 1 && __res.bStatus == 1)
				{
					Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_MISSION_COMPLETE, 0, 0);
				}

				else if(arrQuest[i].bStatus != 2 && __res.bStatus == 2)
				{
					Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BONUS_COLLECT, 0, 0);
				}

				arrQuest[i].bStatus = __res.bStatus;
			}
			else
			{	
				// The clear-reward flags are set only while visiting entries whose number differs
				// from the rewarded one, so the list must hold at least one other entry for a flag
				// to change.
				if(DAILY_QUEST_NO_FINAL == __res.wQuestNo && __res.bStatus == 2)
				{
					__questData.bClearDailyQuestRewardYN = 1;
				}
				if(MONTHLY_QUEST_NO_FINAL == __res.wQuestNo && __res.bStatus == 2)
				{
					__questData.bClearMonthlyQuestRewardYN = 1;
				}
			}
		}

		// The quest number goes by ref into the table lookup. The reward shows as chips when
		// bAccountType is 0 and as champ money otherwise, formatted into the third string of
		// GetQuestBodyString.
		var adapter					 = tableAdapter.GetQuestData(ref __res.wQuestNo);
		string strReceiveGold = string.Format(GetQuestBodyString(__res.wQuestNo)[2], GameManager.Instance.ToStringMoney(adapter.lReward, adapter.bAccountType == 0 ? Define.eMoneyType.MONEY_TYPE_CHIP : Define.eMoneyType.MONEY_TYPE_CHAMP, true, false, true));
		Singleton<ToastPopup>.Instance.toastMessage(strReceiveGold,ToastPopup.ePos.ePos_Center, false);

		Execute(Quest.E_Event.RewardRes, __res);
	}

	/// <summary>
	/// Returns three StringPack strings per quest number; index 2 is the format the reward toast
	/// fills with the money text. Numbers without a case, such as 600 or 700, fall back to the keys
	/// of 701 with the first result string.
	/// </summary>
	public string[] GetQuestBodyString(ushort __wQuest)
	{
		string[] strSentence = new string[3];
		switch (__wQuest)
		{
		case 601:
			strSentence[0] = StringPack.GetString("STRING_QUEST_INGAME_DAILY1");
			strSentence[1] = StringPack.GetString("STRING_QUEST_INGAME_DAILY1_1");
			strSentence[2] = StringPack.GetString("STRING_QUEST_SUCCECE_RESULT1_GOLD");
			break;

		case 602:
			strSentence[0] = StringPack.GetString("STRING_QUEST_INGAME_DAILY2");
			strSentence[1] = StringPack.GetString("STRING_QUEST_INGAME_DAILY2_1");
			strSentence[2] = StringPack.GetString("STRING_QUEST_SUCCECE_RESULT2_GOLD");
			break;

		case 603:
			strSentence[0] = StringPack.GetString("STRING_QUEST_INGAME_DAILY3");
			strSentence[1] = StringPack.GetString("STRING_QUEST_INGAME_DAILY3_1");
			strSentence[2] = StringPack.GetString("STRING_QUEST_SUCCECE_RESULT5");
			break;

		case 604:
			strSentence[0] = StringPack.GetString("STRING_QUEST_INGAME_DAILY4");
			strSentence[1] = StringPack.GetString("STRING_QUEST_INGAME_DAILY4_1");
			strSentence[2] = StringPack.GetString("STRING_QUEST_SUCCECE_RESULT6");
			break;

		case 605:
			strSentence[0] = StringPack.GetString("STRING_QUEST_INGAME_DAILY5");
			strSentence[1] = StringPack.GetString("STRING_QUEST_INGAME_DAILY5_1");
			strSentence[2] = StringPack.GetString("STRING_QUEST_SUCCECE_RESULT7");
			break;
		case 701:
			strSentence[0] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY1");
			strSentence[1] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY1_1");
			strSentence[2] = StringPack.GetString("STRING_QUEST_SUCCECE_RESULT3");
			break;
		case 702:
			strSentence[0] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY2");
			strSentence[1] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY2_1");
			strSentence[2] = StringPack.GetString("STRING_QUEST_SUCCECE_RESULT1");
			break;
		case 703:
			strSentence[0] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY3");
			strSentence[1] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY3_1");
			strSentence[2] = StringPack.GetString("STRING_QUEST_SUCCECE_RESULT4");
			break;
		case 704:
			strSentence[0] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY4");
			strSentence[1] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY4_1");
			strSentence[2] = StringPack.GetString("STRING_QUEST_SUCCECE_RESULT2");
			break;
		case 705:
			strSentence[0] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY5");
			strSentence[1] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY5_1");
			strSentence[2] = StringPack.GetString("STRING_QUEST_SUCCECE_RESULT8");
			break;
		case 706:
			strSentence[0] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY6");
			strSentence[1] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY6_1");
			strSentence[2] = StringPack.GetString("STRING_QUEST_SUCCECE_RESULT9");
			break;
		case 707:
			strSentence[0] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY7");
			strSentence[1] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY7_1");
			strSentence[2] = StringPack.GetString("STRING_QUEST_SUCCECE_RESULT10");
			break;
		case 708:
			strSentence[0] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY8");
			strSentence[1] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY8_1");
			strSentence[2] = StringPack.GetString("STRING_QUEST_SUCCECE_RESULT3_GOLD");
			break;
		case 709:
			strSentence[0] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY9");
			strSentence[1] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY9_1");
			strSentence[2] = StringPack.GetString("STRING_QUEST_SUCCECE_RESULT11");
			break;
		case 710:
			strSentence[0] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY10");
			strSentence[1] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY10_1");
			strSentence[2] = StringPack.GetString("STRING_QUEST_SUCCECE_RESULT7");
			break;
		case 711:
			strSentence[0] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY11");
			strSentence[1] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY11_1");
			strSentence[2] = StringPack.GetString("STRING_QUEST_SUCCECE_RESULT12");
			break;

		default:
			strSentence[0] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY1");
			strSentence[1] = StringPack.GetString("STRING_QUEST_INGAME_MONTHLY1_1");
			strSentence[2] = StringPack.GetString("STRING_QUEST_SUCCECE_RESULT1");
			break;
		}
		return strSentence;
	}
}
