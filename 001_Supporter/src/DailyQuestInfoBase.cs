/*
 * Pairs one server quest record (MS_Quest) with its table row, looked up by quest number, and
 * turns the pair into display values: progress texts, status text, fill ratio, reward sprite,
 * image name and label colour. GetNewInstance is the construction path shown here. It resolves the
 * table row through the ObserverDailyQuest singleton, builds a DailyQuestInfo_V2, and returns null
 * when the number has no row. Status, number and progress come from msQuest, while max, reward and
 * game-kind values come from the table row. Both must therefore be assigned before the getters are
 * used. The item views build a fresh instance on each SetData call.
 */
using UnityEngine;
using Supporter;

public abstract class DailyQuestInfoBase
{
	/// <summary>
	/// The data. 로비 퀘스트에서 쓰일지, 게임 프로세스에서만 쓰일 지...
	/// </summary>
	protected DailyQuestTable.QuestData	data;                       // quest table-data
	/// <summary>
	/// Public so the item views can hand it back by ref to SetData when they refresh from the
	/// stored record.
	/// </summary>
	public	MS_Quest				    msQuest;                    // 서버에서 받은 .. package

	public static DailyQuestInfoBase GetNewInstance(MS_Quest __msQuest)
	{
        // The quest number is passed by ref into the table lookup. A null row means the number is
        // not in the quest table.
        DailyQuestTable.QuestData questData = ClassSingleton<ObserverDailyQuest>.Instance.tableAdapter.GetQuestData(ref __msQuest.wQuestNo);

        if (questData == null)
        {
            // Callers receive null here, which is why the item views check IsVerifyQuestNo before
            // calling this factory.
            Debug.LogError("is wrong. : " + __msQuest.wQuestNo);
            return null;
        }

		DailyQuestInfoBase infoInstance						= null;
        // Every instance is a DailyQuestInfo_V2 regardless of quest data, so the V2 body-string
        // formatting applies to all quests.
        infoInstance                                        = new DailyQuestInfo_V2();

		infoInstance.msQuest    = __msQuest;
        infoInstance.data       = questData;

		return infoInstance;
	}

	/// <summary>
	/// Gets the quest body string. 사용하는 곳이 매우 많음.
	/// </summary>
	/// <returns>The quest body string.</returns>
    public abstract string[] GetQuestBodyString();

	#region MS_Quest
	public byte bStatus
	{
		get
		{
			return this.msQuest.bStatus;
		}
	}

	public ushort wQuestNo
	{
		get
		{
			return this.msQuest.wQuestNo;
		}
	}

	public long n64ProgressCount
	{
		get
		{
			return this.msQuest.n64ProgressCount;
		}
	}
    #endregion

    #region QuestData
    /// <summary>
    /// Gets the current progress text.
    /// </summary>
    /// <returns>The current progress text.</returns>
    public virtual string GetCurProgressText()
    {
        // Shows the raw server count with no cap, so it can exceed the max text; the views
        // substitute the max once a quest is no longer in progress.
        return this.msQuest.n64ProgressCount.ToString();
    }

    /// <summary>
    /// Gets the max progress text.
    /// </summary>
    /// <returns>The max progress text.</returns>
    public virtual string GetMaxProgressText()
    {
		if (this.data == null)
			return "0";

        // lParam2 is the quest's target count; it is also the denominator in GetFillAmount, so the
        // text and the ring agree.
        return this.data.lParam2.ToString();
    }

	public string GetGameKindString(DailyQuestDefine.E_GameKind __eGameKind)
	{
		return GameManager.Instance.GetStringOfGameKind_U((byte) __eGameKind);
	}

	public string GetQuestStatus()
	{
		string returnString = string.Empty;

		// Rewarded, and any unlisted status value, leave the result as the empty string.
		switch ((MS_Quest.Status) this.bStatus)
		{
			case MS_Quest.Status.InProgress:
				returnString = StringPack.GetString("STRING_QUEST_INGAME_NOTCLEAR");
				break;

			case MS_Quest.Status.Completed:
				returnString = StringPack.GetString("STRING_QUEST_INGAME_CLEAR");
				break;

			case MS_Quest.Status.Rewarded:
				break;
		}

		return returnString;
	}

	public virtual DailyQuestDefine.E_QuestType GetQuestType()
	{
		if (this.data == null)
			return DailyQuestDefine.E_QuestType.NONE;

		return this.data.eQuestType;
	}

	private readonly string[] ARR_SPRITENAME_REWARDCHIP = new string[] {
		"rewardChip_00",
		"rewardChip_01",
		"rewardChip_02",
		"rewardChip_03",
		"rewardChip_04"
	};

	public string GetRewardChipSpriteName()
	{
		// Picks the first tier whose threshold the reward reaches. For example, 1,000,000 fails
		// 5,000,000 and 1,500,000 but passes 300,000, so index 2 is used; anything under 100,000
		// falls to index 0.
		long rewardChip = GetRewardChip();

		if (rewardChip >= 5000000)
			return ARR_SPRITENAME_REWARDCHIP[4];

		if (rewardChip >= 1500000)
			return ARR_SPRITENAME_REWARDCHIP[3];

		if (rewardChip >= 300000)
			return ARR_SPRITENAME_REWARDCHIP[2];

		if (rewardChip >= 100000)
			return ARR_SPRITENAME_REWARDCHIP[1];

		return ARR_SPRITENAME_REWARDCHIP[0];
	}

	public string GetGameKindImageFileName()
	{
		string imageFileName = string.Empty;

		// Reads data without a null check, so it needs an instance built by GetNewInstance. Common
		// and Spin share the spin image, Monthly_DailyQuest and Daily_Final share the daily image,
		// and unlisted kinds use the four-card image.
		switch (this.data.eGameKind)
		{
		case DailyQuestDefine.E_GameKind.Common:
			imageFileName = "quests_spin_image";
			break;

		case DailyQuestDefine.E_GameKind.Holdem:
			imageFileName = "quests_holdem_image";
			break;

		case DailyQuestDefine.E_GameKind.Omaha:
			imageFileName = "quests_omaha_image";
			break;

		case DailyQuestDefine.E_GameKind.SitAndGo:
			imageFileName = "quests_sitgo_image";
			break;

		case DailyQuestDefine.E_GameKind.Tournament:
			imageFileName = "quests_tournament_image";
			break;


		case DailyQuestDefine.E_GameKind.Spin:
			imageFileName = "quests_spin_image";
			break;

		case DailyQuestDefine.E_GameKind.LuckyChips:
			imageFileName = "quests_chip_image";
			break;

		case DailyQuestDefine.E_GameKind.ActionEmoticon:
			imageFileName = "quests_action_image";
			break;

		case DailyQuestDefine.E_GameKind.FourCard_Hand:
			imageFileName = "quests_four_image";
			break;

		case DailyQuestDefine.E_GameKind.Monthly_DailyQuest:
			imageFileName = "quests_daily_image";
			break;

		case DailyQuestDefine.E_GameKind.Daily_Final:
			imageFileName = "quests_daily_image";
			break;

		case DailyQuestDefine.E_GameKind.Monthly_Final:
			imageFileName = "quests_monthly_image";
			break;

		default:
			imageFileName = "quests_four_image";
			break;
		}

		return imageFileName;
	}

	private readonly Color LABEL_COLOR_HOLDEM	= Supporter.CalculateSupporter.GetColorFromHex("96BBFF");
	private readonly Color LABEL_COLOR_OMAHA	= Supporter.CalculateSupporter.GetColorFromHex("D497FF");
	private readonly Color LABEL_COLOR_TOUR		= Supporter.CalculateSupporter.GetColorFromHex("65D4F1");
	private readonly Color LABEL_COLOR_ETC		= Supporter.CalculateSupporter.GetColorFromHex("9394F5");
	
	public Color GetGameKindColor()
	{
		Color returnColor;
		// Only Common, Holdem, Omaha and Tournament have a tint; any other kind logs and falls
		// through to white.
		switch (this.data.eGameKind)
		{
		case DailyQuestDefine.E_GameKind.Common:
			returnColor = LABEL_COLOR_ETC;
			return returnColor;

        case DailyQuestDefine.E_GameKind.Holdem:
			returnColor = LABEL_COLOR_HOLDEM;
			return returnColor;

		case DailyQuestDefine.E_GameKind.Omaha:
			returnColor = LABEL_COLOR_OMAHA;
			return returnColor;
			
		case DailyQuestDefine.E_GameKind.Tournament:
			returnColor = LABEL_COLOR_TOUR;
			return returnColor;
		}

		Debug.Log("eGameKind is wrong:" + this.data.eGameKind);
		returnColor = UnityEngine.Color.white;

		return returnColor;
	}

	public byte GetRewardType()
	{
		// DailyQuestItem reads 0 as the default money type and any other value as gold when it
		// formats the reward.
		return this.data.bAccountType;
	}

	public long GetRewardChip()
	{
		return this.data.lReward;
	}

	/// <summary>
	/// Gets the fill amount. 원형 진행바의 후프 값을 반환한다.
	/// </summary>
	/// <returns>The fill amount.</returns>
	/// <param name="__isInProgressing">If set to <c>true</c> progressing.</param>
	public virtual float GetFillAmount(bool __isInProgressing)
	{
		long	n64CurProgress;
        long	n64MaxProgress;

        // A NONE quest type forces 0/1, so the ring shows empty instead of using table values.
        if (this.data.eQuestType == DailyQuestDefine.E_QuestType.NONE)
		{
			Debug.LogError("quest type is wrong. __wQuestNo: " + this.wQuestNo);
	
			n64CurProgress		= 0;
			n64MaxProgress		= 1;
		}
		else
		{
			n64CurProgress		= this.n64ProgressCount;
            n64MaxProgress      = this.data.lParam2;
		}

        // Float division and clamping give the ring fraction. For example, 15 of 30 gives 0.5, and
        // 40 of 30 gives 1.33, which is clamped to 1.
        return Mathf.Clamp01(n64CurProgress / (float) n64MaxProgress);
	}

	#endregion

	/// <summary>
	/// 퀘스트팝업에서 퀘스트 정보를 출력할때 특정 조건이 아닌경우 버튼을 미출력하여 게임입장을 막는 형태
	/// </summary>
	/// <value><c>true</c> if is show shotcuts; otherwise, <c>false</c>.</value>
	public virtual bool IsShowShotcuts()
	{
		// DailyQuestItemLobby reads this to decide whether the go-to-game button appears while a
		// quest is in progress.
		return true;
	}
}

#region quest_info_v2
public class DailyQuestInfo_V2 : DailyQuestInfoBase
{
    public override string[] GetQuestBodyString()
    {
        string[] arrLabel = new string[3];

        #region get arrLabel
        // The observer supplies the body strings for this quest number; the first element is a
        // format string with {0} for current progress and {1} for the target.
        arrLabel            = ClassSingleton<ObserverDailyQuest>.Instance.GetQuestBodyString(base.wQuestNo);
        // For example, a current count of 12 and a target of 30 fill {0} and {1} with "12" and
        // "30"; the other elements are returned as the observer gave them.
        arrLabel[0]         = string.Format(arrLabel[0], GetCurProgressText(), GetMaxProgressText());
        #endregion

        return arrLabel;
    }
}
#endregion
