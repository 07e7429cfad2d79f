/// <summary>
/// Maps each request class to the endpoint URL it is sent to, keyed by the class's simple name.
/// API_BASE_REQ&lt;TReq&gt; calls GetAddress&lt;TReq&gt;() from its constructor, so each request
/// object carries its address from creation. Addresses built on GlobalDefine.szApiUrl end in '?'
/// and those built on GlobalDefine.szApiUrl2 end in '/'; GetWebUrl later appends its parameter
/// string directly after that last character.
/// </summary>
public class APIDefine
{
	/// <summary>
	/// Declared static readonly rather than const, so the value is read at run time instead of
	/// being copied into the code that references it.
	/// </summary>
	public static readonly int dailyQuestClientVersion = 1;

	/// <summary>
	/// Matches on typeof(T).Name, the unqualified type name, so renaming a request class makes it
	/// fall through to the default, and a generic request type would appear with an arity suffix
	/// such as 'Name`1'.
	/// </summary>
	public static string GetAddress<T>()
    {
        switch (typeof(T).Name)
        {
            case "APIDailyQuestInfoReq":
                return string.Format("{0}/lobby/api_DailyQuestInfo_Get.asp?", GlobalDefine.szApiUrl);
			case "APIGameEvaluationGetReq":
                return string.Format("{0}/mobile/lobby/api_GameEvaluation_Get.asp?", GlobalDefine.szApiUrl);
			case "APIRewardWebLinkSetReq":
                return string.Format("{0}/mobile/lobby/api_CalriviaRewardWebLink_Set.asp?", GlobalDefine.szApiUrl);
			case "APIBonusSpin_UserInfo_Req":
				return string.Format("{0}/api/event/api_BonusSpin_UserInfo_Get.asp?", GlobalDefine.szApiUrl);
			case "APIBonusSpin_SpinPlaySet_Req":
				return string.Format("{0}/api/event/api_BonusSpin_SpinPlay_Set.asp?", GlobalDefine.szApiUrl);
			case "APIBonusSpin_SpinBonusItemSet_Req":
				return string.Format("{0}/api/event/api_BonusSpin_SpinBonusItem_Set.asp?", GlobalDefine.szApiUrl);
			case "APIBonusSpin_MegaSpinGet_Req":
				return string.Format("{0}/api/event/api_BonusSpin_MegaSpinGet_Set.asp?", GlobalDefine.szApiUrl);
			case "APIBonusSpin_PlayLogGet_Req":
				return string.Format("{0}/api/event/api_BonusSpin_PlayLog_Get.asp?", GlobalDefine.szApiUrl);
			case "APINewGameRankingListReq":
				return string.Format("{0}/api/event/api_NewGame_RankingList_Get.asp?", GlobalDefine.szApiUrl);
			case "APIMobilePromotionBannerReq":
				return string.Format("{0}/mobile/lobby/api_MobilePromotionBanner_get.asp?", GlobalDefine.szApiUrl);
			case "API_RankingList_Req":
				return string.Format("{0}/lobby/api_RankingList_Get.asp?", GlobalDefine.szApiUrl);
			case "API_ActionControll_Req":
				return string.Format("{0}/api/event/api_ActionControl_Set.asp?", GlobalDefine.szApiUrl);															
			case "API_SignIn_Req":
                return string.Format("{0}/mobile/member/api_Member_set.asp?", GlobalDefine.szApiUrl);
			case "API_MemberGuest_Req":
				return string.Format("{0}/mobile/member/api_Member_Guest_set.asp?", GlobalDefine.szApiUrl);
            case "API_EventDateCheck_Req":
                return string.Format("{0}/api/event/api_EventDateCheck_Get.asp?", GlobalDefine.szApiUrl);
			case "API_BonusPackage_Req":
				// BonusPackage is the first route on GlobalDefine.szApiUrl2 with a trailing '/'
				// instead of '?'. Pairing the wrong base or ending still yields a string with no
				// error raised.
				return string.Format("{0}/api/Shop/BonusPackage/", GlobalDefine.szApiUrl2);
			// Mini게임
			case "API_MiniGame_BasicInfo_Req":
				return string.Format("{0}/api/MiniBoardGame/BasicInfo/", GlobalDefine.szApiUrl2);
			case "API_MiniGame_UserInfo_Req":
				return string.Format("{0}/api/MiniBoardGame/UserInfo/", GlobalDefine.szApiUrl2);
			case "API_MiniGame_GamePlay_Req":
				return string.Format("{0}/api/MiniBoardGame/GamePlay/", GlobalDefine.szApiUrl2);
			case "APIMonthlyArenaRankingPrizeReq":
				return string.Format("{0}/api/MonthlyArena/RankingPrize/", GlobalDefine.szApiUrl2);
			case "APIMonthlyArenaPointPrizeReq":
				return string.Format("{0}/api/MonthlyArena/PointPrize/", GlobalDefine.szApiUrl2);
			case "API_AdvertisingReq":
				return string.Format("{0}/api/Shop/AdvertisingGift/", GlobalDefine.szApiUrl2);			
			case "API_RecommenderReq":
				// Recommender and tutorial return to the szApiUrl '.asp?' form, while the action
				// emoticon route below uses szApiUrl2 again.
				return string.Format("{0}/mobile/member/api_Member_Recommend_Set.asp?", GlobalDefine.szApiUrl);		
			case "API_TutorialReq":
				return string.Format("{0}/mobile/lobby/api_Tutorial_Set.asp?", GlobalDefine.szApiUrl);	
			case "API_ActionEmoticon_Req":
				return string.Format("{0}/api/GameData/ActionEmoticonInfo/", GlobalDefine.szApiUrl2);
			// An unknown type gets an empty string rather than an exception, so Address is empty
			// and GetWebUrl returns just the parameter string, or an empty string if that is empty
			// too.
			default:
				return "";
        }
    }
}
