/*
 * Holds client-wide session state in one MonoBehaviour that the Instance property finds in the
 * scene. That state covers entered tables and seat numbers per server, the option bitmask saved in
 * PlayerPrefs, tournament rebuy and add-on values, blocked chat users, and best-hand records per
 * game kind and money type. Start must run first: it creates the CALDERAClient, builds the
 * nation-flag table and loads options, which also set the AudioManager volumes. The money
 * formatters share one StringBuilder, which GoldToStringMoney clears before handing off to the
 * SetString helpers that append to it. Web calls build a URL with GetWebUrl and pass it to
 * DownManager.Add together with the names of callback methods on this gameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MPSC;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// The single cached best hand. It stays null until SaveBestHandCached receives a nonzero hand
    /// value, and ClearBestHandCached sets it back to null.
    /// </summary>
    private BestHandCached _BestHandCached;

    /// <summary>
    /// Lazily created by SetBreakTimeUIInfo and then reused. Values are copied into this object
    /// field by field, so the packet object passed in is never kept.
    /// </summary>
    private MPSC_BreakTimeUIInfoRes _cacheBreakTimeUIInfo;

    /// <summary>
    /// The cached object is reset before the field is nulled. A caller that got the same instance
    /// earlier from GetdBestHandCached therefore also holds the reset object.
    /// </summary>
    public void ClearBestHandCached()
    {
        if (_BestHandCached != null)
        {
            _BestHandCached.ResetBestHandCached();
            _BestHandCached = null;
        }
    }

    /// <summary>
    /// Returns the live cached instance, not a copy. The result is null before the first nonzero
    /// save or after ClearBestHandCached.
    /// </summary>
    public BestHandCached GetdBestHandCached()
    {
        return _BestHandCached;
    }

    /// <summary>
    /// Keeps whichever is better, the cached hand or the new one. A higher dwHand value wins
    /// outright; equal values are decided card by card. The new card list is stored by reference,
    /// so the caller should not reuse that list afterwards.
    /// </summary>
    public void SaveBestHandCached(uint dwDHand, List<byte> listDCard)
    {
        // A zero hand value counts as no hand. It never creates the cache and never replaces an
        // existing entry.
        if (dwDHand == 0)
            return;

        if (_BestHandCached == null)
        {
            _BestHandCached = new BestHandCached();
            _BestHandCached.dwHand = dwDHand;
            _BestHandCached.listHands = listDCard;
        }
        else
        {
            var dwOHand = _BestHandCached.dwHand;
            var listOHand = _BestHandCached.listHands;
            // A higher hand value replaces the cached one with no card comparison. For example, a
            // cached value of 16 is replaced by a new value of 32.
            if (dwOHand < dwDHand)
            {
                _BestHandCached.dwHand = dwDHand;
                _BestHandCached.listHands = listDCard;
            }
            else if (dwOHand == dwDHand)
            {
                // Tie-break walks the cached list in order and indexes the new list at the same
                // position. The new list must therefore have at least as many cards as the cached
                // one. The first differing rank decides, and a full tie keeps the cached hand.
                for (var i = 0; i < listOHand.Count; i++)
                {
                    var cardNum1 = CardDefine.CX_CARD_NUMBER(listOHand[i]);
                    var cardNum2 = CardDefine.CX_CARD_NUMBER(listDCard[i]);
                    // CX_CARD_NUMBER returns 0 for an ace (GetCardNumber prints 0 as "A"), so the
                    // ace is raised to 13 to rank above a king (12). An ace against a king
                    // compares 13 with 12, and the cached ace is kept.
                    if (cardNum1 == 0)
                        cardNum1 = 13;
                    if (cardNum2 == 0)
                        cardNum2 = 13;

                    if (cardNum1 < cardNum2)
                    {
                        _BestHandCached.dwHand = dwDHand;
                        _BestHandCached.listHands = listDCard;
                        break;
                    }
                    else if (cardNum1 > cardNum2)
                    {
                        // The cached card ranks higher at the first difference, so the cached hand
                        // stays and the loop ends.
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// This parameterless overload always returns null. The stored best hands are read through the
    /// GetBestHand overload that takes a money type and game number.
    /// </summary>
    public BestHandCached GetBestHand()
    {
        return null;
    }

    /// <summary>
    /// Scans several game numbers and returns the strongest of their stored best hands as a new
    /// BestHandCached, never the _BestHandCached field. An empty array returns null. Each candidate
    /// comes from GetBestHand for the given money type and is compared with IsCheck.
    /// </summary>
    public BestHandCached GetBestHandWithByte(bool isGoldMoneyType, byte[] bSINo)
    {
        if (bSINo.Length == 0)
        {
            return null;
        }

        BestHandCached tBestHandCahced = null;
        for (var i = 0; i < bSINo.Length; i++)
        {
            // The first game number seeds the result without any comparison, even when its stored
            // hand value is 0 and its card list is empty.
            if (tBestHandCahced == null)
            {
                uint d_dwOHand = 0;
                List<byte> d_listOHand = new();
                // A game number that GetBestHand does not recognise yields hand 0 and an empty
                // list, so it can only win if nothing better is stored.
                GetBestHand(isGoldMoneyType, bSINo[i], out d_dwOHand, out d_listOHand);
                tBestHandCahced = new BestHandCached();
                tBestHandCahced.dwHand = d_dwOHand;
                tBestHandCahced.listHands = d_listOHand;
                continue;
            }

            uint o_dwOHand = 0;
            List<byte> o_listOHand = new();
            GetBestHand(isGoldMoneyType, bSINo[i], out o_dwOHand, out o_listOHand);
            // The result is replaced only when IsCheck says the later entry is strictly better. On
            // a full tie the entry that came earlier in bSINo is kept.
            if (IsCheck(tBestHandCahced.dwHand, tBestHandCahced.listHands, o_dwOHand, o_listOHand))
            {
                tBestHandCahced.ResetBestHandCached();
                tBestHandCahced.dwHand = o_dwOHand;
                tBestHandCahced.listHands = o_listOHand;
            }
        }

        return tBestHandCahced;
    }

    /// <summary>
    /// 다른 인물의 족보가 우위 true, 아니면 false!
    /// </summary>
    public bool IsCheck(uint oriHand, List<byte> oriCards, uint destHand, List<byte> destCards)
    {
        bool isCheck = false;
        // The hand value is compared first. For example, 32 against 64 gives true without looking
        // at the cards.
        if (oriHand < destHand)
        {
            isCheck = true;
        }
        else if (oriHand == destHand)
        {
            // Card tie-break runs only when both lists have the same length. Equal hand values
            // with lists of different lengths return false.
            if (oriCards.Count == destCards.Count)
            {
                for (var i = 0; i < oriCards.Count; i++)
                {
                    int cardNum1 = CardDefine.CX_CARD_NUMBER(oriCards[i]);
                    int cardNum2 = CardDefine.CX_CARD_NUMBER(destCards[i]);
                    // Ace (0) is promoted to 13 so that it beats king (12), the same rule used by
                    // SaveBestHandCached and IsBestHand.
                    if (cardNum1 == 0) cardNum1 = 13;
                    if (cardNum2 == 0) cardNum2 = 13;

                    // The first position where the ranks differ settles the result, true only if
                    // the dest card is higher. If every rank matches, isCheck stays false.
                    if (cardNum1 != cardNum2)
                    {
                        if (cardNum1 < cardNum2)
                            isCheck = true;
                        break;
                    }
                }
            }
        }
        else
        {
            isCheck = false;
        }

        return isCheck;
    }

    public void ClearBreakTimeUIInfo()
    {
        if (_cacheBreakTimeUIInfo != null)
        {
            _cacheBreakTimeUIInfo = null;
        }
    }

    /// <summary>
    /// Copies the eleven counters from the packet into the single cached instance. A reference
    /// obtained earlier from GetBreakTimeUIInfo sees the new values, because the instance is reused
    /// rather than replaced.
    /// </summary>
    public void SetBreakTimeUIInfo(MPSC_BreakTimeUIInfoRes _pck)
    {
        if (_cacheBreakTimeUIInfo == null)
            _cacheBreakTimeUIInfo = new MPSC_BreakTimeUIInfoRes();

        _cacheBreakTimeUIInfo.dwTotalHandCount = _pck.dwTotalHandCount;
        _cacheBreakTimeUIInfo.dwTourCallCount = _pck.dwTourCallCount;
        _cacheBreakTimeUIInfo.dwTourCheckCount = _pck.dwTourCheckCount;
        _cacheBreakTimeUIInfo.dwTourFoldCount = _pck.dwTourFoldCount;
        _cacheBreakTimeUIInfo.dwTourRaiseCount = _pck.dwTourRaiseCount;
        _cacheBreakTimeUIInfo.dwWinHandCount = _pck.dwWinHandCount;
        _cacheBreakTimeUIInfo.n64FirstPlayerChip = _pck.n64FirstPlayerChip;
        _cacheBreakTimeUIInfo.n64MyBiggestChip = _pck.n64MyBiggestChip;
        _cacheBreakTimeUIInfo.wRebuyCount = _pck.wRebuyCount;
        _cacheBreakTimeUIInfo.wAddonCount = _pck.wAddonCount;
        _cacheBreakTimeUIInfo.bReEntryCount = _pck.bReEntryCount;
    }

    /// <summary>
    /// Null until SetBreakTimeUIInfo runs, and null again after ClearBreakTimeUIInfo.
    /// </summary>
    public MPSC_BreakTimeUIInfoRes GetBreakTimeUIInfo()
    {
        return _cacheBreakTimeUIInfo;
    }

    /// <summary>
    /// Totals received at tournament end. They are written only by SetData_Relay_TournamentEnd and
    /// read back by the three getters, and they stay 0 until that call.
    /// </summary>
    private int _bAddonTotalCount;
    private int _bRebuyTotalCount;
    private int _bReEntryTotalCount;

    public void SetData_Relay_TournamentEnd(int _bAddonTotalCount,
        int _bRebuyTotalCount, int _bReEntryTotalCount)
    {
        // The parameters share the fields' names, so the this. qualifier is what makes these
        // assignments write the fields.
        this._bAddonTotalCount = _bAddonTotalCount;
        this._bRebuyTotalCount = _bRebuyTotalCount;
        this._bReEntryTotalCount = _bReEntryTotalCount;
    }

    public int GetAddonTotalCount()
    {
        return this._bAddonTotalCount;
    }

    public int GetRebuyTotalCount()
    {
        return this._bRebuyTotalCount;
    }

    public int GetReEntryTotalCount()
    {
        return this._bReEntryTotalCount;
    }


    /// <summary>
    /// Korean unit suffixes. GetLanguageCurrency indexes them 0, 1 and 2, matching the TRILLION,
    /// MILLION and THOUSAND divisors in SetStringNotEng, so the order must not change.
    /// </summary>
    public readonly IList<string> ICurrencyKor = new List<string>
    {
        "조",
        "억",
        "만"
    }.AsReadOnly();

    /// <summary>
    /// Traditional Chinese unit suffixes, in the same index order as ICurrencyKor: index 0 goes
    /// with TRILLION, 1 with MILLION and 2 with THOUSAND.
    /// </summary>
    public readonly IList<string> ICurrencyChnTC = new List<string>
    {
        "兆",
        "億",
        "萬"
    }.AsReadOnly();

    /// <summary>
    /// Simplified Chinese unit suffixes, in the same index order as the other two lists.
    /// </summary>
    public readonly IList<string> ICurrencyChnSC = new List<string>
    {
        "兆",
        "亿",
        "万"
    }.AsReadOnly();

    // 접속 유형(__bJoinType): 토너먼트 입장은 다른 호출처처럼 1
    public enum eGameMode
    {
        TOURNAMENT = 1,
    }

    /// <summary>
    /// Request keys for GetWebUrl, GetWebUrl2 and GetWebUrl_Inbox. Members have no explicit values
    /// and are numbered from 0 in order, so inserting a member shifts the numeric value of every
    /// member after it.
    /// </summary>
    public enum eWebReqAddressType
    {
        eWebReqAddressType_GetMemoListCall,
        eWebReqAddressType_GetMemoContentCall,
        eWebReqAddressType_SetMemoPreventCall,
        eWebReqAddressType_SetMemoRemoveCall,
        eWebReqAddressType_SendMemoCall,
        eWebReqAddressType_SendSignIn,
        eWebReqAddressType_AddFriend,
        eWebReqAddressType_RemoveFriend,
        eWebReqAddressType_OnlineBuddyList,
        eWebReqaddressType_BuddyUserList,
        eWebReqaddressType_BuddyUserAddAns,
        eWebReqaddressType_BuddyUserDelAns,
        eWebReqaddressType_BuddyUserUpdateAns,
        eWebReqaddressType_BuddyDescAns,
        eWebReqaddressType_LobbyUserList,
        eWebReqaddressType_BuddySearch,
        eWebReqaddressType_LobbySearch,
        eWebReqaddressType_UserOnlineListInfo,
        eWebReqaddressType_SignIn,
        eWebReqAddressType_AuthMailSend,
        eWebReqAddressType_CertInfoCheck,
        eWebReqAddressType_NoticeList,
        eWebReqAddressType_NoticeContentsInfo,
        eWebReqAddressType_SendChipHistory,
        eWebReqAddressType_FacebookLoginReq,
        eWebReqAddressType_WebPaymentItemListReq,
        eWebReqAddressType_SportsEventOrderListReq,
        eWebReqAddressType_WebUserIdCheckReq,
        eWebReqAddressType_StoreLimitPayment,
        eWebReqAddressType_WebUserPolicy,
        eWebReqAddressType_WebUserCert,
        eWebReqAddressType_WebUserCert2,
        eWebreqAddressType_UserScreenNameChangeCheck,
        eWebreqAddressType_UserScreenNameChangeSet,
        eWebReqAddressType_DiamondCntReq,
        eWebReqAddressType_BannerListReq,
        eWebReqAddressType_ReviewVersionCashPaymentReq,
        eWebReqAddressType_ReviewVersionAvataPaymentReq,
        eWebReqAddressType_GlobalVersionChipStoreReq,
        eWebReqAddressType_AvatarInvenListReq,
        eWebReqAddressType_AvatarChangeReq,
        eWebReqAddressType_AvatarBuy,
        eWebReqAddressType_DiamondBuy,
        eWebReqAddressType_ChipBuy,
        eWebReqAddressType_GuideTextureList,
        eWebReqAddressType_DailyLossLimit,
        eWebReqAddressType_FriendSendSMS,
        eWebReqAddressType_ClientInfo,
        eWebReqAddressType_ClientInfo_v2,
        eWebReqAddressType_TutorialReward,
        eWebReqAddressType_OpeningBannerPopup,
        eWebReqAddressType_EventTableImg,
        eWebReqAddressType_IosPurchase,
        eWebReqAddressType_FreeDailyLossLimit,
        eWebReqAddressType_LimitTimeOffer,
        eWebReqAddressType_Service,
        eWebReqAddressType_Privacy,
        eWebReqAddressType_DailyBonus,
        eWebReqAddressType_NewbieBonus,
        eWebReqAddressType_CommunicationItems,
        eWebReqAddressType_PushReward,
        eWebReqAddressType_api_LuckyBoxCount,
        eWebReqAddressType_GameMarkUserList,
        eWebReqAddressType_SpecialOfferEvent,
        eWebReqAddressType_ChrismasInfoGet,
        eWebReqAddressType_ChrismasCardGet,
        eWebReqAddressType_ChrismasGiftSet,
        eWebReqAddressType_ChirstmasSaleInfoGet,
        eWebReqAddressType_EventAlert_Get,
        eWebReqAddressType_OlympicsMedal_Get,
        eWebReqAddressType_OlympicsMedalExchange_Set,
        eWebReqAddressType_BestHand_Get,
        eWebReqAddressType_BestHand_Set,
        eWebReqAddressType_BestHand_Gold_Get,
        eWebReqAddressType_BestHand_Gold_Set,
        eWebReqAddressType_AvatarShopListRes,
        eWebReqAddressType_AvatarShopBuyReq,
        eWebReqAddressType_AvatarShopChangeReq,
        eWebReqAddressType_FacebookID_Set,
        eWebReqAddressType_FacebookID_Del,
        eWebReqAddressType_FacebookAvatar_Get,
        eWebReqAddressType_FindPassword,
        eWebReqAddressType_LikeClick_Get,
        eWebReqAddressType_LikeClick_Set,
        eWebreqAddressType_InboxList_Get,
        eWebreqAddressType_InboxView_Set,
        eWebreqAddressType_InboxSend_Set,
        eWebreqAddressType_InboxView_All,
        eWebReqAddressType_TodayThinking_Get,
        eWebReqAddressType_TodayThinking_Set,
        eWebReqAddressType_RecentlyUserListInfo_Get,
        eWebReqAddressType_UserEmail_Set,
        eWebReqAddressType_GameChipShopList_V4_Get,
        eWebReqAddressType_GameChipShopBuy_V4_Set,
        eWebReqAddressType_BadUserReport,
        eWebReqAddressType_CardDeckList,
        eWebReqAddressType_CardDeckSelect_Get,
        eWebReqAddressType_CardDeckSelect_Set,
        eWebReqAddressType_FulpotRewardWebLink_Set,
        eWebReqAddressType_GameEvaluation_Get,
        eWebReqAddressType_GameEvaluation_Set,
        eWebReqAddressType_UserProfileView_Get,
        eWebReqAddressType_UserProfileSetting,
        eWebReqAddressType_EventDateCheck,
        eWebReqAddressType_DailyQuestInfo,
        eWebReqAddressType_Recommend,
        eWebReqAddressType_CouponReward,
        eWebReqAddressType_TutorialSet,
    }

    /// <summary>
    /// A three-state tag with None as the default value 0.
    /// </summary>
    public enum eTournaInfoRes_Type
    {
        InfoRes_Type_None,
        InfoRes_Type_Prize,
        InfoRes_Type_Info
    }

    /// <summary>
    /// Divisors for the East Asian unit breakdown: TRILLION is 10^12, MILLION is 10^8 and THOUSAND
    /// is 10^4. The English SetString methods divide by their own literals instead.
    /// </summary>
    private const ulong TRILLION = 1000000000000;
    private const ulong MILLION = 100000000;
    private const ulong THOUSAND = 10000;
    /// <summary>
    /// Shared buffer for GoldToStringMoney and the SetString helpers. Only GoldToStringMoney clears
    /// it; the helpers append and return the whole contents. A direct call to a helper therefore
    /// includes whatever the previous call left in the buffer.
    /// </summary>
    private StringBuilder sb = new();

    /// <summary>
    /// Chooses an integer path or a float path by size. Amounts of 1,000,000 or more go through
    /// GetLongCalCurrency; smaller ones go through GetFloatCalCurrency, which turns 12,345 into
    /// 12.34. The result is then formatted for English, for other languages, or without the dollar
    /// style.
    /// </summary>
    public string GoldToStringMoney(long lGold,
        Define.eMoneyType eTypeMoney = Define.eMoneyType.MONEY_DEFAULT,
        bool isDollar = true,
        bool _isTruncate = true)
    {
        // Clears what the previous call left, since every SetString helper appends to this same
        // buffer.
        sb.Remove(0, sb.Length);

        ulong lTempGold = 0;
        var fTempGold = 0f;

        // Only one of lTempGold and fTempGold is filled; the other stays 0. The branches below
        // rely on that.
        if (lGold >= 1000000)
        {
            lTempGold = GetLongCalCurrency(lGold, eTypeMoney);
        }
        else
        {
            fTempGold = GetFloatCalCurrency(lGold, eTypeMoney);
        }

        ulong lTempLand = 0;
        ulong lTempMillion = 0;
        if (isDollar)
        {
            if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
            {
                // A zero amount prints a bare "0" with no dollar sign.
                if (lGold == 0)
                {
                    return SetStrngEngZero();
                }

                // A positive float means a small MONEY_DEFAULT amount, printed with at most two
                // decimals, for example "$ 12.34".
                if (fTempGold > 0)
                {
                    return SetStrngEngFloat(fTempGold);
                }

                // The thresholds are tried from the largest down, and the first match returns. For
                // example, 2,500,000,000 reaches the billion branch and becomes "$ 2.5B".
                if (lTempGold >= TRILLION)
                {
                    return SetStringEngTrillion(lTempGold, _isTruncate);
                }

                if (lTempGold >= 1000000000)
                {
                    return SetStringEngBillion(lTempGold, _isTruncate);
                }

                if (lTempGold >= 1000000)
                {
                    return SetStringEngMillion(lTempGold, _isTruncate);
                }

                if (lTempGold >= 1000)
                {
                    return SetStringEngThousand(lTempGold, _isTruncate);
                }

                // A remaining positive value below 1000 is printed as a plain number without the
                // dollar prefix.
                if (lTempLand + lTempMillion <= 0 && lTempGold > 0)
                {
                    return SetStringEng(lTempGold);
                }
            }
            else
            {
                // The raw lGold is passed on so that SetStringNotEng can apply its own zero check
                // before looking at the scaled values.
                return SetStringNotEng(lGold, lTempGold, fTempGold);
            }
        }
        else
        {
            // Non-dollar formatting receives only the scaled values and the truncate flag.
            return SetNotDollar(lTempGold, fTempGold, _isTruncate);
        }

        // Reached only in English when nothing above matched. Examples are a negative amount, or a
        // non-default money type under 1,000,000 where both scaled values are 0. The buffer was
        // just cleared, so this returns an empty string.
        return sb.ToString();
    }

    /// <summary>
    /// Divides by 10^12 and formats with "##.##": up to two decimals, trailing zeros dropped, and
    /// no leading zero for values under 1. With _isTruncate true the format rounds, so 1.239 gives
    /// "1.24". With false the value is cut first, giving "1.23", and the result is "$ 1.23T".
    /// </summary>
    public string SetStringEngTrillion(ulong lTempGold, bool _isTruncate = true)
    {
        double lTempGame = lTempGold / 1000000000000.0;

        if (!_isTruncate)
        {
            // Multiplying by 100, truncating and dividing back keeps exactly two decimals without
            // rounding: 1.239 becomes 123.9, then 123, then 1.23.
            lTempGame = Math.Truncate(lTempGame * 100);
            lTempGame = lTempGame / 100;
        }

        var lResultGame = string.Format("{0:##.##}", lTempGame);
        sb.Append("$ ");
        sb.Append(lResultGame);
        sb.Append("T");
        return sb.ToString();
    }

    /// <summary>
    /// Same scheme at 10^9 with suffix "B". For example, 3,000,000,000 gives 3, and "##.##" prints
    /// "3", so the result is "$ 3B".
    /// </summary>
    public string SetStringEngBillion(ulong lTempGold, bool _isTruncate = true)
    {
        double lTempGame = lTempGold / 1000000000.0;

        if (!_isTruncate)
        {
            lTempGame = Math.Truncate(lTempGame * 100);
            lTempGame = lTempGame / 100;
        }

        var lResultGame = string.Format("{0:##.##}", lTempGame);
        sb.Append("$ ");
        sb.Append(lResultGame);
        sb.Append("B");
        return sb.ToString();
    }

    /// <summary>
    /// Same scheme at 10^6 with suffix "M". For example, 12,345,678 gives 12.345678, which rounds
    /// to "$ 12.35M", or is truncated to "$ 12.34M" when _isTruncate is false.
    /// </summary>
    public string SetStringEngMillion(ulong lTempGold, bool _isTruncate = true)
    {
        double lTempGame = lTempGold / 1000000.0;

        if (!_isTruncate)
        {
            lTempGame = Math.Truncate(lTempGame * 100);
            lTempGame = lTempGame / 100;
        }

        var lResultGame = string.Format("{0:##.##}", lTempGame);
        sb.Append("$ ");
        sb.Append(lResultGame);
        sb.Append("M");
        return sb.ToString();
    }

    /// <summary>
    /// Same scheme at 10^3 with suffix "K". For example, 12,500 gives "$ 12.5K".
    /// </summary>
    public string SetStringEngThousand(ulong lTempGold, bool _isTruncate = true)
    {
        double lTempGame = lTempGold / 1000.0;

        if (!_isTruncate)
        {
            lTempGame = Math.Truncate(lTempGame * 100);
            lTempGame = lTempGame / 100;
        }

        var lResultGame = string.Format("{0:##.##}", lTempGame);
        sb.Append("$ ");
        sb.Append(lResultGame);
        sb.Append("K");
        return sb.ToString();
    }

    /// <summary>
    /// Appends the bare number with no unit and no dollar sign.
    /// </summary>
    public string SetStringEng(ulong lTempGold)
    {
        sb.Append(lTempGold);
        return sb.ToString();
    }

    /// <summary>
    /// The "0.##" format keeps a leading zero, so 0.5 prints as "$ 0.5", while trailing zeros after
    /// the decimal point are dropped.
    /// </summary>
    public string SetStrngEngFloat(float fTempGold)
    {
        sb.Append("$ ");
        sb.Append(string.Format("{0:0.##}", fTempGold));

        return sb.ToString();
    }

    public string SetStrngEngZero()
    {
        sb.Append("0");
        return sb.ToString();
    }

    /// <summary>
    /// Splits the amount into 10^12, 10^8 and 10^4 groups, each followed by a localized unit. For
    /// 1,234,567,890,000 in Korean this gives "1조2345억6789만". A zero amount prints "0", and a
    /// positive float prints as a decimal with no unit.
    /// </summary>
    public string SetStringNotEng(long lGold, ulong lTempGold, float fTempGold)
    {
        ulong lTempLand = 0;
        ulong lTempMillion = 0;
        ulong lTempThousand = 0;

        // Fetches the unit strings for indexes 0, 1 and 2 under the current language. Unlisted
        // languages fall back to the Korean list.
        var currencyLand = GetLanguageCurrency(0);
        var currencyMillion = GetLanguageCurrency(1);
        var currencyThousand = GetLanguageCurrency(2);

        if (lGold == 0)
        {
            sb.Append("0");
        }
        else if (fTempGold > 0)
        {
            sb.Append(string.Format("{0:0.##}", fTempGold));
        }
        else
        {
            // Each group divides out its unit and keeps the remainder for the next, smaller unit,
            // so a group is only printed when it is nonzero.
            if (lTempGold >= TRILLION)
            {
                lTempLand = lTempGold / TRILLION;
                lTempGold = lTempGold - lTempLand * TRILLION;

                sb.Append(lTempLand);
                sb.Append(currencyLand);
            }

            if (lTempGold >= MILLION)
            {
                lTempMillion = lTempGold / MILLION;
                lTempGold = lTempGold - lTempMillion * MILLION;

                sb.Append(lTempMillion);
                sb.Append(currencyMillion);
            }

            if (lTempGold >= THOUSAND)
            {
                lTempThousand = lTempGold / THOUSAND;
                lTempGold = lTempGold - lTempThousand * THOUSAND;

                sb.Append(lTempThousand);
                sb.Append(currencyThousand);
            }

            // The part under 10,000 is printed only when no 10^12 or 10^8 group was emitted. So
            // 10,005 prints as "1만5", while 100,000,005 prints as "1억" alone.
            if (lTempGold > 0 && lTempLand + lTempMillion <= 0)
            {
                sb.Append(lTempGold);
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// English adds a "$ " prefix, other languages print no prefix. A positive float is shown with
    /// "F0", which rounds to a whole number, when _isTruncate is true, or with up to two decimals
    /// otherwise. Otherwise the integer is printed with "N0" group separators, which prints "0"
    /// when both values are zero.
    /// </summary>
    public string SetNotDollar(ulong lTempGold, float fTempGold, bool _isTruncate)
    {
        if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
        {
            if (fTempGold > 0)
            {
                sb.Append(_isTruncate ? string.Format("$ {0:F0}", fTempGold) : string.Format("$ {0:0.##}", fTempGold));
            }
            else
            {
                sb.Append(string.Format("$ {0:N0}", lTempGold));
            }
        }
        else
        {
            if (fTempGold > 0)
            {
                sb.Append(_isTruncate ? string.Format("{0:F0}", fTempGold) : string.Format("{0:0.##}", fTempGold));
            }
            else
            {
                sb.Append(string.Format("{0:N0}", lTempGold));
            }
        }

        return sb.ToString();
    }


    /// <summary>
    /// Only MONEY_DEFAULT amounts of at least 1,000,000 are scaled by FPDefine.MD_GOLD_CHIPS and
    /// cast to ulong. Every other type, and smaller amounts, return 0.
    /// </summary>
    private ulong GetLongCalCurrency(long lGold, Define.eMoneyType eTypeMoney)
    {
        switch (eTypeMoney)
        {
            case Define.eMoneyType.MONEY_DEFAULT:
            {
                if (lGold >= 1000000)
                {
                    return (ulong)(lGold * FPDefine.MD_GOLD_CHIPS);
                }

                break;
            }
            case Define.eMoneyType.MONEY_TOURNA:
            case Define.eMoneyType.MONEY_GOLD:
            default:
            {
                return 0;
            }
        }

        return 0;
    }

    /// <summary>
    /// For MONEY_DEFAULT this divides by 1000 and keeps two decimals, truncated by Floor: 12,345
    /// times 0.1 is 1234.5, floored to 1234, then times 0.01 gives 12.34. Every other money type
    /// returns 0. The math is done in float, so large inputs lose precision.
    /// </summary>
    private float GetFloatCalCurrency(long lGold, Define.eMoneyType eTypeMoney)
    {
        switch (eTypeMoney)
        {
            case Define.eMoneyType.MONEY_DEFAULT:
            {
                return (float)(Mathf.Floor(lGold * 0.1f) * 0.01f);
            }
            case Define.eMoneyType.MONEY_TOURNA:
            case Define.eMoneyType.MONEY_ORIGIN:
            case Define.eMoneyType.MONEY_GOLD:
            default:
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// An index past the end of a list falls back to 0. Languages without a case use the Korean
    /// units.
    /// </summary>
    private string GetLanguageCurrency(int index)
    {
        switch (GlobalDefine.eLanguage)
        {
            case E_LANGUAGE.eLanguage_Kor:
                index = index >= ICurrencyKor.Count ? 0 : index;
                return ICurrencyKor[index];

            case E_LANGUAGE.eLanguage_Chn_TC:
                index = index >= ICurrencyChnTC.Count ? 0 : index;
                return ICurrencyChnTC[index];

            case E_LANGUAGE.eLanguage_Chn_SC:
                index = index >= ICurrencyChnSC.Count ? 0 : index;
                return ICurrencyChnSC[index];

            default:
                index = index >= ICurrencyKor.Count ? 0 : index;
                return ICurrencyKor[index];
        }
    }

    /// <summary>
    /// Maps each ante type to the multiplier written in its member name, for example BBx05 to 0.5
    /// and BBx10 to 10. Values without a case return 0.
    /// </summary>
    public float GetManualAnte(FPDefineMC.MANUAL_ANTE_TYPE __bManualAnte)
    {
        switch (__bManualAnte)
        {
            case FPDefineMC.MANUAL_ANTE_TYPE.BBx01:
                return 0.1f;

            case FPDefineMC.MANUAL_ANTE_TYPE.BBx03:
                return 0.3f;

            case FPDefineMC.MANUAL_ANTE_TYPE.BBx05:
                return 0.5f;

            case FPDefineMC.MANUAL_ANTE_TYPE.BBx07:
                return 0.7f;

            case FPDefineMC.MANUAL_ANTE_TYPE.BBx09:
                return 0.9f;

            case FPDefineMC.MANUAL_ANTE_TYPE.BBx1:
                return 1f;

            case FPDefineMC.MANUAL_ANTE_TYPE.BBx2:
                return 2f;

            case FPDefineMC.MANUAL_ANTE_TYPE.BBx3:
                return 3f;

            case FPDefineMC.MANUAL_ANTE_TYPE.BBx4:
                return 4f;

            case FPDefineMC.MANUAL_ANTE_TYPE.BBx5:
                return 5f;

            case FPDefineMC.MANUAL_ANTE_TYPE.BBx6:
                return 6f;

            case FPDefineMC.MANUAL_ANTE_TYPE.BBx7:
                return 7f;

            case FPDefineMC.MANUAL_ANTE_TYPE.BBx8:
                return 8f;

            case FPDefineMC.MANUAL_ANTE_TYPE.BBx9:
                return 9f;

            case FPDefineMC.MANUAL_ANTE_TYPE.BBx10:
                return 10f;
        }

        return 0;
    }

    /// <summary>
    /// strApiUrl must already end with "/api/", because GetWebUrl passes its api_url and the paths
    /// here start with "mem/". Types not listed return null.
    /// </summary>
    public string GetWebUrl_Inbox(eWebReqAddressType type, string strApiUrl, string str)
    {
        string url = null;
        switch (type)
        {
            case eWebReqAddressType.eWebreqAddressType_InboxList_Get:
                url = string.Format("{0}mem/api_UserInboxList_Get.asp?{1}", strApiUrl, str);
                break;

            case eWebReqAddressType.eWebreqAddressType_InboxView_Set:
                url = string.Format("{0}mem/api_UserInboxView_Set.asp?{1}", strApiUrl, str);
                break;

            case eWebReqAddressType.eWebreqAddressType_InboxSend_Set:
                url = string.Format("{0}mem/api_UserInboxSend_Set.asp?{1}", strApiUrl, str);
                break;

            case eWebReqAddressType.eWebreqAddressType_InboxView_All:
                url = string.Format("{0}mem/api_UserInboxView_AllClear_Set.asp?{1}", strApiUrl, str);
                break;
        }

        return url;
    }

    /// <summary>
    /// Backing field for Instance, filled on first access.
    /// </summary>
    private static GameManager _instance;

    public static GameManager Instance {
        get
        {
            // UnityEngine.Object's bool conversion is false for both null and destroyed objects,
            // so after the old object is destroyed the scene is searched again. If no GameManager
            // exists, Instance returns null.
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(GameManager)) as GameManager;
            }

            return _instance;
        }
    }

    /// <summary>
    /// Created and resumed in Start, so it is null for anything that reads it before Start runs.
    /// </summary>
    public CALDERAClient _CALDERA;

    #region 게임정보

    // 스테이지 정보
    private Define.eStage _eStage = Define.eStage.STAGE_SPLASH;

    //ServerIDFormIPSector
    private int iActiveServerId;

    // 입장 성공한 방정보
    private Dictionary<int, TargetGameTable> _listEnterGameInfo = new();
    /// <summary>
    /// Seat number per server id. GetMySeatNo reports -1 for servers with no entry, and
    /// GetMySeaingCnt counts only values of 0 or more as seated.
    /// </summary>
    private Dictionary<int, sbyte> _listGameSeatNo = new();

    public bool _isAppOnceLogin = true;

    /// <summary>
    /// Set only through SetActiveServerID. It defaults to 0 until then.
    /// </summary>
    public int ActiveServerID {
        get
        {
            return iActiveServerId;
        }
    }

    public void SetActiveServerID(int __iServerID)
    {
        iActiveServerId = __iServerID;
    }

    /// <summary>
    /// Exposes the live dictionary itself. Changes made through it skip AddGameInfo, which also
    /// updates ReconnectGame.
    /// </summary>
    public Dictionary<int, TargetGameTable> ListEnterGameInfo => _listEnterGameInfo;


    // 테이블 정보
    private uint _dwTableNo;

    // 카드 뒤집어 보기 정보
    private string _strCardBackFileName = "card_back_000";
    private int _iCardBackEndDateCount;

    /// <summary>
    /// The face-down card sprite name that GetCardFileName returns for card values 0 and 128.
    /// </summary>
    public string strCardBackFileName {
        get { return _strCardBackFileName; }
        set
        {
            _strCardBackFileName = value;
        }
    }

    public int iCardBackEndDateCount {
        get { return _iCardBackEndDateCount; }
        set { _iCardBackEndDateCount = value; }
    }

    public Dictionary<int, Define.eGMAEUSER> _listGameMarkFP = new();

    #endregion


    /// <summary>
    /// Maps a two-letter country code to a flag number. It is built by InitFlag in Start, and
    /// GetFlag rebuilds it if it is still null.
    /// </summary>
    private Dictionary<string, int> _arrFlag;

    public Define.eStage Stage {
        get { return _eStage; }
        set { _eStage = value; }
    }

    public uint dwTableNo {
        get { return _dwTableNo; }
        set { _dwTableNo = value; }
    }

    /// <summary>
    /// ToStringMoney hands off to this object, and SetGameGoldMoneyType sets its gold-room flag.
    /// </summary>
    private StringMoney _stringMoney = new();

    /// <summary>
    /// iOption is a bitmask tested by GetOption, and fAutoRebuy is a separate float. LoadOption
    /// fills both from PlayerPrefs, and SaveOption writes them back.
    /// </summary>
    private stOPTION_DATA _Option = new();

    /// <summary>
    /// 베스트 핸드 읽기 및 저장 개편 Class
    /// </summary>
    private BestHand _bestHand = new();

    /// <summary>
    /// 베스트 핸드 골드머니 타입 분리
    /// </summary>
    private BestHand _bestHandGold = new();

    // 토너먼트 리바이, 애드온 정보
    private long _lTournamentRebuyMoney;
    private long _lTournamentRebuyChips;
    private byte _bTournamentRebuyCount;
    private long _lTournamentAddonMoney;
    private long _lTournamentAddonChips;

    /// <summary>
    /// Plain accessors for the tournament rebuy and add-on money, chips and count. Nothing here
    /// computes or validates them.
    /// </summary>
    public long lTournamentRebuyMoney {
        get { return _lTournamentRebuyMoney; }
        set { _lTournamentRebuyMoney = value; }
    }

    public long lTournamentRebuyChips {
        get { return _lTournamentRebuyChips; }
        set { _lTournamentRebuyChips = value; }
    }

    public byte bTournamentRebuyCount {
        get { return _bTournamentRebuyCount; }
        set { _bTournamentRebuyCount = value; }
    }

    public long lTournamentAddonMoney {
        get { return _lTournamentAddonMoney; }
        set { _lTournamentAddonMoney = value; }
    }

    public long lTournamentAddonChips {
        get { return _lTournamentAddonChips; }
        set { _lTournamentAddonChips = value; }
    }

    // 최종 테이블 여부
    public bool isTounaFinalTable;
    public bool isAllinUser;

    // 블럭 채팅 유저 리스트
    private List<int> _listBlockChat = new();

    private bool _isOnChangeTable;

    public bool isOnChangeTable {
        get { return _isOnChangeTable; }
        set { _isOnChangeTable = value; }
    }

    #region public
    /// <summary>
    /// The order matters: the client is created before anything can use it, and LoadOption needs
    /// the AudioManager singleton to exist because it sets the volumes right away.
    /// </summary>
    private void Start()
    {
        _CALDERA = new CALDERAClient();
        _CALDERA.Resume();

        InitFlag();
        LoadOption();
    }

    private void InitFlag()
    {
        // Each entry is "CODE, number". Several codes share one number, and some map to 0.
        string[] arrFlagCode = new string[]
        {
            "KR, 1", "US, 235", "AF, 2", "AX, 3", "AL, 4", "DZ, 5", "AS, 6", "AD, 7", "AO, 8", "AI, 9", "AQ, 0", "AG, 10",
            "AR, 11", "AM, 12", "AU, 14", "AT, 15", "AZ, 16", "BS, 17", "BH, 18", "BD, 19", "BB, 20", "BY, 21", "BE, 22",
            "BZ, 23", "BJ, 24",
            "BM, 25", "BT, 26", "BO, 27", "BQ, 155", "BA, 29", "BW, 30", "BV, 31", "BR, 32", "IO, 33", "BN, 34", "BG, 35",
            "BF, 36",
            "BI, 37", "KH, 38", "CM, 39", "CA, 40", "CV, 41", "KY, 42", "CF, 43", "TD, 44", "CL, 45", "CX, 47", "CC, 48",
            "CO, 49", "KM, 50", "CG, 51", "CD, 60", "CK, 52", "CR, 53", "CI, 54", "HR, 55", "CU, 56", "CW, 57", "CY, 58",
            "CZ, 59", "DK, 61", "DJ, 62",
            "DM, 63", "DO, 64", "EC, 65", "EG, 66", "SV, 67", "GQ, 68", "ER, 69", "EE, 70", "ET, 71", "FK, 72", "FO, 73",
            "FJ, 74", "FI, 75", "FR, 76",
            "GF, 76", "PF, 249", "TF, 250", "GA, 80", "GM, 81", "GE, 82", "DE, 83", "GH, 84", "GI, 85", "GR, 86", "GL, 87",
            "GD, 88", "GP, 79", "GU, 90",
            "GT, 91", "GG, 92", "GN, 93", "GW, 94", "GY, 95", "HT, 96", "HM, 97", "VA, 98", "HN, 99", "HK, 100", "HU, 101",
            "IS, 102", "IN, 103", "ID, 104",
            "IR, 105", "IQ, 106", "IE, 107", "IM, 108", "IL, 109", "IT, 110", "JM, 111", "JP, 112", "JE, 113", "JO, 114",
            "KZ, 115", "KE, 116", "KI, 117",
            "KP, 164", "KW, 118", "KG, 119", "LA, 120", "LV, 121", "ZM, 247", "ZW, 248", "CN, 46", "LB, 122", "LS, 123",
            "LR, 124", "LY, 132", "LI, 126",
            "LT, 127", "LU, 128", "MO, 129", "MK, 130", "MG, 131", "MW, 251", "MY, 133", "MV, 134", "ML, 135", "MT, 136",
            "MH, 137", "MQ, 76", "MR, 139",
            "MU, 140", "YT, 76", "MX, 142", "FM, 143", "MD, 144", "MC, 145", "MN, 146", "ME, 147", "MS, 148", "MA, 149",
            "MZ, 150", "MM, 151", "NA, 152",
            "NR, 153", "NP, 154", "NL, 155", "NC, 156", "NZ, 157", "NI, 158", "NE, 159", "NG, 160", "NU, 161", "NF, 162",
            "MP, 163", "NO, 165", "OM, 166",
            "PK, 167", "PW, 168", "PS, 0", "PA, 170", "PG, 171", "PY, 172", "PE, 252", "PH, 174", "PN, 206", "PL, 176",
            "PT, 177", "PR, 178", "QA, 179",
            "RE, 76", "RO, 181", "RU, 182", "RW, 183", "BL, 76", "SH, 229", "KN, 186", "LC, 187", "MF, 76", "PM, 76",
            "VC, 190", "WS, 191", "SM, 192", "ST, 193",
            "SA, 194", "SN, 195", "RS, 196", "SC, 197", "SL, 198", "SG, 199", "SX, 200", "SK, 201", "SI, 202", "SB, 203",
            "SO, 204", "ZA, 205", "GS, 206",
            "SS, 253", "ES, 208", "LK, 209", "SD, 210", "SR, 211", "SJ, 165", "SZ, 213", "SE, 214", "CH, 215", "SY, 216",
            "TW, 217", "TJ, 218", "TZ, 219",
            "TH, 220", "TL, 254", "TG, 222", "TK, 255", "TO, 224", "TT, 225", "TN, 226", "TR, 227", "TM, 228", "TC, 229",
            "TV, 230", "UG, 231", "UA, 232",
            "AE, 233", "GB, 234", "UM, 235", "UY, 237", "UZ, 238", "VU, 239", "VE, 240", "VN, 241", "VG, 256", "VI, 257",
            "WF, 76", "EH, 0", "YE, 246"
        };

        // A new dictionary is built on every call. Dictionary.Add throws on a repeated key, so
        // each code may appear only once in the table.
        _arrFlag = new Dictionary<string, int>();
        foreach (var t in arrFlagCode)
        {
            // Splitting on ',' leaves a leading space before the number. int.Parse accepts
            // surrounding whitespace, so " 235" parses as 235.
            var arrFlagBufCode = t.Split(',');
            _arrFlag.Add(arrFlagBufCode[0], int.Parse(arrFlagBufCode[1]));
        }
    }

    /// <summary>
    /// Empties only the table dictionary; seat numbers in _listGameSeatNo stay.
    /// </summary>
    public void ClearGameInfo()
    {
        _listEnterGameInfo.Clear();
    }

    /// <summary>
    /// Removing a server id that is not present does nothing. Its seat entry is kept.
    /// </summary>
    public void DelGameInfo(int iServerId)
    {
        _listEnterGameInfo.Remove(iServerId);
    }

    /// <summary>
    /// Stores a new TargetGameTable built from info, not info itself, and records it with the
    /// server id in ReconnectGame. Dictionary.Add throws if the server id is already present, so
    /// DelGameInfo must come first when re-entering.
    /// </summary>
    public void AddGameInfo(int iServerId, TargetGameTable info)
    {
        TargetGameTable tgt = new TargetGameTable(info);
        _listEnterGameInfo.Add(iServerId, tgt);
        ReconnectGame.currentGameTable = tgt;
        ReconnectGame.ServerID = iServerId;
    }

    /// <summary>
    /// Collects the table number of each entered table in the dictionary's enumeration order. The
    /// result is empty when no tables are entered.
    /// </summary>
    public List<ushort> GetEnterRoomNoList()
    {
        List<ushort> listRes = new();
        foreach (var info in _listEnterGameInfo)
        {
            var dwTableNo = info.Value._wTableNo;
            listRes.Add(dwTableNo);
        }

        return listRes;
    }

    /// <summary>
    /// Returns null for a server id that has no entered table.
    /// </summary>
    public TargetGameTable FindGameInfo(int iServerId)
    {
        if (_listEnterGameInfo.ContainsKey(iServerId))
            return _listEnterGameInfo[iServerId];

        return null;
    }

    /// <summary>
    /// Inserts a new entry or overwrites the existing one, so repeated calls for the same server
    /// keep only the latest seat.
    /// </summary>
    public void SetMySeatNo(int iServerId, sbyte bSeat)
    {
        if (_listGameSeatNo.ContainsKey(iServerId))
            _listGameSeatNo[iServerId] = bSeat;
        else
            _listGameSeatNo.Add(iServerId, bSeat);
    }

    /// <summary>
    /// Counts servers where the stored seat is 0 or higher; entries set to a negative seat do not
    /// count.
    /// </summary>
    public sbyte GetMySeaingCnt()
    {
        sbyte out_count = 0;
        using (Dictionary<int, sbyte>.Enumerator enumerator = _listGameSeatNo.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                KeyValuePair<int, sbyte> keyValuePair = enumerator.Current;
                if ((int)keyValuePair.Value >= 0)
                    ++out_count;
            }
        }

        return out_count;
    }

    /// <summary>
    /// Returns -1 when there is no entry, the same value treated as not seated by GetMySeaingCnt.
    /// </summary>
    public sbyte GetMySeatNo(int iServerId)
    {
        return _listGameSeatNo.ContainsKey(iServerId) ? _listGameSeatNo[iServerId] : (sbyte)-1;
    }


    /// 국적코드에 해당하는 국기파일
    public string GetFlag(string code)
    {
        // Lazily builds the table in case GetFlag is called before Start has run.
        if (_arrFlag == null)
            InitFlag();

        // Only the first two characters are used, so code must be at least two characters long.
        // The lookup is case-sensitive: "US..." gives "nation_235", while "us" falls through to
        // "nation_0".
        code = code.Substring(0, 2);
        if (_arrFlag.ContainsKey(code))
            return string.Format("nation_{0}", _arrFlag[code]);
        else
            return "nation_0";
    }


    #endregion

    #region 유료화 관련

    /// <summary>
    /// Stores the callback, then asks the daily-loss-limit API for this user with the login token.
    /// DownManager calls the handler back by method name on this gameObject. A second request
    /// before the response arrives replaces the stored callback.
    /// </summary>
    public void DayLimit_ReqData(Action<long, long, long> __callback_DailyLimit)
    {
        _callBack_DailyLimit = __callback_DailyLimit;
        var strAsp = string.Format("usn={0}&loginToken={1}", GlobalData.g_iMyUserNo, GlobalData.GetDBLoginInfo().szLoginToken);
        var url = Instance.GetWebUrl(eWebReqAddressType.eWebReqAddressType_DailyLossLimit, strAsp);
        DownManager.Add(EDownManagerType.API, url, false, gameObject, nameof(CBApiDailyLossLimit), "CBApiFailDailyLossLimit");
    }

    /// <summary>
    /// Parses the JSON and reads only the first element of LOSS_LIMIT_REMAIN. The numbers arrive as
    /// doubles and are cast to long.
    /// </summary>
    private void CBApiDailyLossLimit(CDownManagerItem item)
    {
        var json = item.objDownloaded as string;
        Debug.Log(string.Format("CBApiDailyLossLimit => {0}", json));

        JSONNode jsonNode = JSONNode.Parse(json);
        if (jsonNode == null)
            return;

        var limitseconds = jsonNode["LOSS_LIMIT_REMAIN"];
        if (limitseconds != null)
        {
            var userlimitchips = (long)limitseconds[0]["user_daily_limit_chips"].AsDouble;
            var publiclimitchips = (long)limitseconds[0]["public_daily_limit_chips"].AsDouble;
            var procMsg = (string)limitseconds[0]["proc_msg"];
            var leftsecondtime = (long)limitseconds[0]["leftsecondtime"].AsDouble;
            // The callback fires at most once per request and is then cleared. The global limits
            // are written whether or not a callback was waiting.
            if (_callBack_DailyLimit != null)
            {
                _callBack_DailyLimit(userlimitchips, publiclimitchips, leftsecondtime);
                _callBack_DailyLimit = null;
            }

            GlobalData.lLimitChips = userlimitchips;
            GlobalData.lFixLimitChips = publiclimitchips;
        }
    }

    public delegate void CallBack_evtSitOut(bool isSitOut);

    public CallBack_evtSitOut _callback_evtSitOut;
    private Action<long, long, long> _callBack_DailyLimit;

    #endregion

    #region [ UserProfile 정보 ]
    /// <summary>
    /// The hide-profile option maps to ProfileOpenYN 0 and the shown state to 1. The query also
    /// sends the site key, client version, language and platform to the profile-setting API.
    /// </summary>
    private void OnApiUserProfileSet()
    {
        int settingOption = GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_HIDE_PROFILE) ? 0 : 1;
        var strString = string.Format("USN={0}&ProfileOpenYN={1}&SiteKey={2}&ClientVer={3}&LangType={4}&Platform={5}", GlobalData.g_iMyUserNo, settingOption, GlobalDefine.iSiteKey, GlobalDefine.iBundleVersion, GlobalDefine.eLanguage, GlobalDefine.iPlatform);
        var url = GetWebUrl(eWebReqAddressType.eWebReqAddressType_UserProfileSetting, strString);
        DownManager.Add(EDownManagerType.API, url, false, gameObject, nameof(CBApiUserProfileSet), nameof(CBApiUserProfileSetFail));
    }

    /// <summary>
    /// Logs the raw response and returns early if it cannot be parsed. No client state is changed
    /// here.
    /// </summary>
    private void CBApiUserProfileSet(CDownManagerItem json)
    {
        var node = json.objDownloaded as string;
        Debug.Log(string.Format("CBApiUserProfileSet => {0}", node));

        JSONNode jsonNode = JSONNode.Parse(node);

        if (jsonNode == null)
            return;

        if (jsonNode["ReturnCode"].AsInt == 0)
        {
            var ProfileOpenYN = jsonNode["ProfileOpenYN"];
        }
    }

    private void CBApiUserProfileSetFail(CDownManagerItem json)
    {
        var node = json.objDownloaded as string;
        Debug.Log(string.Format("CBApiUserProfileSetFail => {0}", node));
    }
    #endregion

    #region 옵션

    /// <summary>
    /// When the "Option" key exists, both values are read from PlayerPrefs. Otherwise fixed
    /// defaults are used, a mask of 4081 and an auto-rebuy of 1.0. The BGM, effect and voice
    /// volumes are then set to 1 or 0 according to their flags.
    /// </summary>
    private void LoadOption()
    {
        if (PlayerPrefs.HasKey("Option"))
        {
            _Option.iOption = PlayerPrefs.GetInt("Option");
            _Option.fAutoRebuy = PlayerPrefs.GetFloat("OptionAutoRebuy");
        }
        else
        {
            _Option.iOption = 4081;
            _Option.fAutoRebuy = 1.0f;
        }

        var bgm = GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_BGM) ? 1 : 0;
        Singleton<AudioManager>.Instance.BGM.SetVolume(bgm);

        var effect = GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_SOUND_EFFECT) ? 1 : 0;
        Singleton<AudioManager>.Instance.EFFECT.SetVolume(effect);

        var voice = GetOption(stOPTION_DATA.eGameOption.GAME_OPTION_VOICE) ? 1 : 0;
        Singleton<AudioManager>.Instance.VOICE.SetVolume(voice);
    }

    /// <summary>
    /// Sends the profile-visibility setting to the server first, then writes both option values to
    /// PlayerPrefs under the same keys LoadOption reads.
    /// </summary>
    public void SaveOption()
    {
        OnApiUserProfileSet();

        PlayerPrefs.SetInt("Option", _Option.iOption);
        PlayerPrefs.SetFloat("OptionAutoRebuy", _Option.fAutoRebuy);

    }

    public bool GetOption(stOPTION_DATA.eGameOption typeOption)
    {
        // True only when every bit of typeOption is set in the mask. With iOption 0b0101 and a
        // flag of 0b0100, the AND is 0b0100, so the option is on.
        return (_Option.iOption & (int)typeOption) == (int)typeOption;
    }

    /// <summary>
    /// Replaces the whole mask, not a single bit, so callers must pass the complete combined value.
    /// The open scene is told through SendMessage "UpdateOption", and DontRequireReceiver avoids an
    /// error when no handler exists. Audio volumes are not re-applied here, and nothing is
    /// persisted until SaveOption.
    /// </summary>
    public void SetOption(int typeOption)
    {
        _Option.iOption = typeOption;
        SceneManager.Instance.getOpenScene.SendMessage("UpdateOption", SendMessageOptions.DontRequireReceiver);
    }

    public float GetOptionAutoRebuy()
    {
        return _Option.fAutoRebuy;
    }

    /// <summary>
    /// Changes the in-memory value only. It is written to PlayerPrefs by SaveOption.
    /// </summary>
    public void SetOptionAutoRebuy(float fPer)
    {
        _Option.fAutoRebuy = fPer;
    }

    #endregion


    /// <summary>
    /// Sends the message only on the REAL server kind. The message is URL-escaped so that it fits
    /// into the debugText query parameter.
    /// </summary>
    public void DebugAPILog(string msg)
    {
        if (NetworkManager.instance.eServerKind == E_SERVER.REAL) // 실서버만 남긴다
        {
            msg = WWW.EscapeURL(msg);

            string url = string.Format("{0}/api/etc/mobileDebugSet.asp?usn={1}&debugText={2}",
                GlobalDefine.szApiUrl,
                GlobalData.g_iMyUserNo,
                msg);

            DownManager.Add(EDownManagerType.API, url, false, this.gameObject, "CBApiLog", "CBApiFailLog");
        }
    }

    /// <summary>
    /// Empty handlers that give DownManager the methods named in DebugAPILog to call back.
    /// </summary>
    void CBApiFailLog()
    {
    }

    void CBApiLog(CDownManagerItem item)
    {
    }

    // 시계 String
    public string ToStringTime(double dTime)
    {
        double lTime = dTime;
        string sFormatTime;

        // Minutes and seconds are truncated toward zero. For 125.7 seconds the minutes are 2 and
        // the seconds 5, giving "02:05". "00" only pads, so 6000 seconds gives "100:00".
        int i_lTime_minute = (int)(lTime / 60);
        int i_lTime_second = (int)(lTime % 60);

        if (dTime < 0)
        {
            sFormatTime = string.Format("-{0:00}:{1:00}", i_lTime_minute, i_lTime_second);
        }
        else
        {
            sFormatTime = string.Format("{0:00}:{1:00}", i_lTime_minute, i_lTime_second);
        }

        return sFormatTime;
    }

    // 토너먼트에 사용되는 문자열 출력
    public string ToStringTournament(string strTournamentName, Define.eMoneyType eMoneytype = Define.eMoneyType.MONEY_DEFAULT)
    {
        // Replaces each "|digits|" segment with formatted money. The digits are multiplied by 1
        // for MONEY_GOLD and by 1000 otherwise, then formatted by ToStringMoney as MONEY_DEFAULT.
        // For example, "Cup |50|" formats 50,000.
        string strTournamentNameBuf = strTournamentName;
        int i = 0;
        while (-1 != (i = strTournamentNameBuf.IndexOf('|', i)))
        {
            // An opening '|' with no closing one logs an error and stops, leaving the rest of the
            // name unchanged.
            int endCharOfMoney = strTournamentNameBuf.IndexOf('|', i + 1);
            if (endCharOfMoney == -1)
            {
                Debug.LogError("Error ToStringTournamentName '|' ");
                break;
            }

            string sMoney = strTournamentNameBuf.Substring(i + 1, endCharOfMoney - i - 1);
            // An empty "||" pair is skipped. Non-empty content must be digits, because long.Parse
            // throws otherwise.
            if (sMoney.Length > 0)
            {
                long lMoney = long.Parse(sMoney) * (eMoneytype == Define.eMoneyType.MONEY_GOLD ? 1 : 1000);
                sMoney = ToStringMoney(lMoney, Define.eMoneyType.MONEY_DEFAULT, true, false);
                string strReplace = strTournamentNameBuf.Substring(i, endCharOfMoney - i + 1);
                // Replace swaps every occurrence of this exact segment, so a repeated "|50|" is
                // converted in one pass.
                strTournamentNameBuf = strTournamentNameBuf.Replace(strReplace, sMoney);
            }

            i = endCharOfMoney + 1;
            if (strTournamentNameBuf.Length < i)
                break;
        }

        return strTournamentNameBuf;
    }

    // 12.5 mb할때 쓰는거
    public string ToStringMoney_FullExp(long lMoney, Define.eMoneyType eTypeMoney = Define.eMoneyType.MONEY_DEFAULT,
        bool removeDolor = false)
    {
        // Tournament money is printed as is with separators. Gold is cut to a multiple of 10 and
        // scaled by MD_GOLD_CHIPS. Every other type is scaled by MD_MULTIPLY_CHIPS, and English
        // adds a "$ " prefix unless removeDolor is set.
        string sMoney = "";
        if (eTypeMoney == Define.eMoneyType.MONEY_TOURNA)
        {
            sMoney = string.Format("{0:N0}", lMoney);
        }
        else if (eTypeMoney == Define.eMoneyType.MONEY_GOLD)
        {
            double dSeed;
            dSeed = Math.Truncate(lMoney / 10.0) * 10; // 10자리 이하는 버림
            sMoney = string.Format("{0:#,##0.##}", dSeed * FPDefine.MD_GOLD_CHIPS);
        }
        else if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
        {
            if (removeDolor) sMoney = string.Format("{0:N0}", lMoney * FPDefine.MD_MULTIPLY_CHIPS);
            else sMoney = string.Format("$ {0:N0}", lMoney * FPDefine.MD_MULTIPLY_CHIPS);
        }
        else
        {
            sMoney = string.Format("{0:N0}", lMoney * FPDefine.MD_MULTIPLY_CHIPS);
        }

        return sMoney;
    }

    public long GetGameMoney(long __lDBMoney)
    {
        // Converts a stored amount to game chips by the same MD_MULTIPLY_CHIPS factor that the
        // display methods use.
        return __lDBMoney * (long)FPDefine.MD_MULTIPLY_CHIPS;
    }

    public void SetGameGoldMoneyType(bool __isGold)
    {
        _stringMoney.SetIsGoldRoom(__isGold);
    }

    /// <summary>
    /// Passes every argument, including the rounding flag, to the StringMoney instance, with null
    /// as its first argument.
    /// </summary>
    public string ToStringMoney(long lMoney,
        Define.eMoneyType eTypeMoney = Define.eMoneyType.MONEY_DEFAULT,
        bool isDollar = true,
        bool EngFullExp = false,
        bool __isRounds = true)
    {
        return _stringMoney.ToStringMoney(null, lMoney, eTypeMoney, isDollar, EngFullExp, __isRounds);
    }

    /// <summary>
    /// Only MONEY_DEFAULT and MONEY_TOURNA are scaled by MD_MULTIPLY_CHIPS into lTempGold. For
    /// other types it stays 0, so with isDollar the result is "0" or empty. Tournament money prints
    /// unscaled with "N0".
    /// </summary>
    public string CustomToStringMoney(long lMoney,
        Define.eMoneyType eTypeMoney = Define.eMoneyType.MONEY_DEFAULT,
        bool isDollar = true,
        bool EngFullExp = false)
    {
        string sMoney = "";
        ulong lTempGold = 0;
        ulong lTempLand = 0;
        ulong lTempMillion = 0;
        ulong lTempThousand = 0;

        if (eTypeMoney == Define.eMoneyType.MONEY_DEFAULT ||
            eTypeMoney == Define.eMoneyType.MONEY_TOURNA
           )
        {
            lTempGold = (ulong)(lMoney * FPDefine.MD_MULTIPLY_CHIPS);
        }

        if (eTypeMoney == Define.eMoneyType.MONEY_TOURNA)
        {
            sMoney = string.Format("{0:N0}", lMoney);
        }
        else
        {
            if (isDollar)
            {
                // Korean uses Q, W and E for the 10^12, 10^8 and 10^4 groups. As in
                // SetStringNotEng, the part under 10,000 is added only when neither of the top two
                // groups was printed.
                if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Kor)
                {
                    if (lTempGold >= TRILLION)
                    {
                        lTempLand = lTempGold / TRILLION;
                        lTempGold = lTempGold - lTempLand * TRILLION;
                        sMoney = sMoney + lTempLand + "Q";
                    }

                    if (lTempGold >= MILLION)
                    {
                        lTempMillion = lTempGold / MILLION;
                        lTempGold = lTempGold - lTempMillion * MILLION;
                        sMoney = sMoney + lTempMillion + "W";
                    }

                    if (lTempGold >= THOUSAND)
                    {
                        lTempThousand = lTempGold / THOUSAND;
                        lTempGold = lTempGold - lTempThousand * THOUSAND;
                        sMoney = sMoney + lTempThousand + "E";
                    }

                    if (lTempLand + lTempMillion <= 0 && lTempGold > 0)
                    {
                        sMoney = sMoney + lTempGold;
                    }

                    // A zero amount produces no groups, so "0" is added explicitly.
                    if (lMoney == 0)
                    {
                        sMoney = sMoney + "0";
                    }
                }
                else if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Chn_TC)
                {
                    if (lTempGold >= TRILLION)
                    {
                        lTempLand = lTempGold / TRILLION;
                        lTempGold = lTempGold - lTempLand * TRILLION;
                        sMoney = sMoney + lTempLand + "q";
                    }

                    if (lTempGold >= MILLION)
                    {
                        lTempMillion = lTempGold / MILLION;
                        lTempGold = lTempGold - lTempMillion * MILLION;
                        sMoney = sMoney + lTempMillion + "w";
                    }

                    if (lTempGold >= THOUSAND)
                    {
                        lTempThousand = lTempGold / THOUSAND;
                        lTempGold = lTempGold - lTempThousand * THOUSAND;
                        sMoney = sMoney + lTempThousand + "e";
                    }

                    if (lTempLand + lTempMillion <= 0 && lTempGold > 0)
                    {
                        sMoney = sMoney + lTempGold;
                    }

                    if (lMoney == 0)
                    {
                        sMoney = sMoney + "0";
                    }
                }
                else if (EngFullExp == false)
                {
                    // English without full expansion prints only the largest unit, T, B, M or K,
                    // with "F1" one-decimal rounding, and then adds the "$ " prefix. For example,
                    // 2,500,000 gives "2.5M", and 3,000,000 gives "3.0", trimmed to "3M".
                    if (lTempGold >= TRILLION)
                    {
                        float enTempGold = 0;

                        lTempLand = lTempGold / TRILLION;
                        enTempGold = (((float)lTempGold) / (float)(1000000000000.0f));
                        lTempGold = lTempGold - lTempLand * TRILLION;

                        string trillion = string.Format("{0:F1}", enTempGold);

                        // Drops a ".0" ending so that whole values print without a decimal. This
                        // splits on '.', so it assumes '.' is the decimal separator of the current
                        // culture.
                        if (trillion.Split('.')[1] == "0")
                        {
                            trillion = trillion.Split('.')[0];
                        }

                        sMoney = sMoney + trillion + "T";
                        Debug.Log("trillion test : " + enTempGold);
                    }
                    else if (lTempGold >= 1000000000)
                    {
                        float enTempGold = Convert.ToSingle(lTempGold) / 1000000000f;
                        lTempMillion = lTempGold / 1000000000;
                        lTempGold = lTempGold - lTempMillion * 1000000000;
                        string billion = string.Format("{0:F1}", enTempGold);

                        if (billion.Split('.')[1] == "0")
                        {
                            billion = billion.Split('.')[0];
                        }

                        sMoney = sMoney + billion + "B";
                    }
                    else if (lTempGold >= 1000000)
                    {
                        float enTempGold = Convert.ToSingle(lTempGold) / 1000000f;
                        lTempMillion = lTempGold / 1000000;
                        lTempGold = lTempGold - lTempMillion * 1000000;
                        string million = string.Format("{0:F1}", enTempGold);
                        if (million.Split('.')[1] == "0")
                        {
                            million = million.Split('.')[0];
                        }

                        sMoney = sMoney + million + "M";
                    }
                    else if (lTempGold >= 1000)
                    {
                        float enTempGold = Convert.ToSingle(lTempGold) / 1000f;
                        lTempThousand = lTempGold / 1000;
                        lTempGold = lTempGold - lTempThousand * 1000;
                        string thousand = string.Format("{0:F1}", enTempGold);
                        if (thousand.Split('.')[1] == "0")
                        {
                            thousand = thousand.Split('.')[0];
                        }

                        sMoney = sMoney + thousand + "K";
                    }
                    else if (lTempLand + lTempMillion <= 0 && lTempGold > 0)
                    {
                        sMoney = sMoney + lTempGold;
                    }

                    if (lMoney == 0)
                    {
                        sMoney = sMoney + "0";
                    }

                    sMoney = "$ " + sMoney;
                }
                else
                {
                    // Full expansion prints every digit with group separators, for example "$
                    // 1,234,567".
                    sMoney = string.Format("$ {0:N0}", lTempGold);
                }
            }
            else
            {
                sMoney = string.Format("{0:N0}", lTempGold);
            }
        }

        return sMoney;
    }

    /// <summary>
    /// Maps the power-of-two hand values, the same scale Conver_HandResultTo_HandRanking returns,
    /// to localized hand names. A value of 0 gives an empty string, and any other unlisted value
    /// shows the high-card name. bSINo only appears in the log line.
    /// </summary>
    public string GetStringJokbo(uint dwPHHandHi, byte bSINo)
    {
        string strJokbo = "";
        Debug.Log(string.Format("GameManager::GetStringJokbo dwPHHandHi:{0} bSINo{1}", dwPHHandHi, bSINo));
        switch (dwPHHandHi)
        {
            case 2048:
                strJokbo = StringPack.GetString("STRING_PKHAND_ROYALFLUSH");
                break;

            case 1024:
                strJokbo = StringPack.GetString("STRING_PKHAND_STRAIGHTFLUSH");
                break;

            case 512:
                strJokbo = StringPack.GetString("STRING_PKHAND_FOURCARD");
                break;

            case 256:
                strJokbo = StringPack.GetString("STRING_PKHAND_FULLHOUSE");
                break;

            case 128:
                strJokbo = StringPack.GetString("STRING_PKHAND_FLUSH");
                break;

            case 64:
                strJokbo = StringPack.GetString("STRING_PKHAND_STRAIGHT");
                break;

            case 32:
                strJokbo = StringPack.GetString("STRING_PKHAND_THREECARD");
                break;

            case 16:
                strJokbo = StringPack.GetString("STRING_PKHAND_TWOPAIR");
                break;

            case 8:
                strJokbo = StringPack.GetString("STRING_PKHAND_ONEPAIR");
                break;

            case 2:
                strJokbo = StringPack.GetString("STRING_PKHAND_TOP");
                break;

            case 0:
                strJokbo = string.Empty;
                break;

            default:
                strJokbo = StringPack.GetString("STRING_PKHAND_TOP");
                break;
        }

        return strJokbo;
    }


    // web request 주소 생성
    public string GetWebUrl2(eWebReqAddressType type, string str)
    {
        // Builds from szApiUrl2, a different base from GetWebUrl, and appends str as a path
        // segment, not a query. Every type except NewbieBonus returns null.
        string url = null;
        string api_url = string.Format("{0}/api/", GlobalDefine.szApiUrl2);

        switch (type)
        {
            // for new user
            case eWebReqAddressType.eWebReqAddressType_NewbieBonus:
                url = string.Format("{0}Attendance/NewUserInfo/{1}", api_url, str);
                break;
        }

        return url;
    }

    // web request 주소 생성
    public string GetWebUrl(eWebReqAddressType type, string str = null)
    {
        // Three bases are used. api_url is szApiUrl plus "/api/" and takes paths without a leading
        // slash; szApiUrl itself takes paths starting with "/mobile/" or similar; szApiUrlHttps
        // takes its own paths. string.Format prints a null str as empty, so the default leaves a
        // bare "?". Types with no case return null.
        string url = null;
        string api_url = string.Format("{0}/api/", GlobalDefine.szApiUrl);
        switch (type)
        {
            // 쪽지
            case eWebReqAddressType.eWebReqAddressType_GetMemoListCall:
                // Fixed paging and transfer parameters go before the caller's query, so str should
                // not repeat them.
                url = string.Format("{0}memo/getMemoListCall.asp?transType=R&curPage=1&pageSize=20&{1}", api_url, str);
                break;

            // 쪽지상세
            case eWebReqAddressType.eWebReqAddressType_GetMemoContentCall:
                url = string.Format("{0}memo/getMemoContentsCall.asp?transType=R&{1}", api_url, str);
                break;

            // 메모차단
            case eWebReqAddressType.eWebReqAddressType_SetMemoPreventCall:
                url = string.Format("{0}memo/setMemoPreventCall.asp?preventType=0&{1}", api_url, str);
                break;

            // 메모삭제
            case eWebReqAddressType.eWebReqAddressType_SetMemoRemoveCall:
                url = string.Format("{0}memo/setMemoRemoveCall.asp?transType=R&{1}", api_url, str);
                break;

            // 메모보내기
            case eWebReqAddressType.eWebReqAddressType_SendMemoCall:
                url = string.Format("{0}memo/sendMemoCall.asp?{1}", api_url, str);
                break;

            // 페이스북 로그인
            case eWebReqAddressType.eWebReqAddressType_SendSignIn:
                // Uses szApiUrl directly, without the "/api/" segment, unlike the memo calls
                // above.
                url = string.Format("{0}/mobile/member/api_Member_set.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            // 친구
            case eWebReqAddressType.eWebReqAddressType_AddFriend:
                url = string.Format("{0}mem/newBuddySet.asp?{1}", api_url, str);
                break;

            // 친구 삭제
            case eWebReqAddressType.eWebReqAddressType_RemoveFriend:
                url = string.Format("{0}mem/buddyUserDelete.asp?{1}", api_url, str);
                break;

            // 온라인 친구 리스트
            case eWebReqAddressType.eWebReqAddressType_OnlineBuddyList:
                url = string.Format("{0}mem/loginBuddyListGet.asp?{1}", api_url, str);
                break;

            // 용차 친구 리스트
            case eWebReqAddressType.eWebReqaddressType_BuddyUserList:
                // The buddy calls all go through one buddyServerCall.asp, and the method query
                // parameter picks the operation.
                url = string.Format("{0}buddyServer/buddyServerCall.asp?method=BUMsgSC_BuddyUserListAns&apiVersion=2.0&{1}", api_url, str);
                break;

            // 용차 친구추가
            case eWebReqAddressType.eWebReqaddressType_BuddyUserAddAns:
                url = string.Format("{0}buddyServer/buddyServerCall.asp?method=BUMsgSC_BuddyUserAddAns&apiVersion=2.0&{1}", api_url, str);
                break;

            // 용차친구 삭제
            case eWebReqAddressType.eWebReqaddressType_BuddyUserDelAns:
                url = string.Format("{0}buddyServer/buddyServerCall.asp?method=BUMsgSC_BuddyUserDelAns&apiVersion=2.0&{1}", api_url, str);
                break;

            // 용차 친구 업데이트
            case eWebReqAddressType.eWebReqaddressType_BuddyUserUpdateAns:
                url = string.Format("{0}buddyServer/buddyServerCall.asp?method=BUMsgSC_BuddyUserListAns&apiVersion=2.0&{1}", api_url, str);
                break;

            // 용차 친구 설명 추가 업데이트
            case eWebReqAddressType.eWebReqaddressType_BuddyDescAns:
                url = string.Format("{0}buddyServer/buddyServerCall.asp?method=BUMsgSC_BuddyUserListAns&apiVersion=2.0&{1}", api_url, str);
                break;

            // 대기실에서 온라인 친구 리스트
            case eWebReqAddressType.eWebReqaddressType_LobbyUserList:
                url = string.Format("{0}buddyServer/buddyServerCall.asp?method=BUMsgSC_BuddyWaitListAns&apiVersion=2.0&{1}", api_url, str);
                break;

            // 용차 친구 검색
            case eWebReqAddressType.eWebReqaddressType_BuddySearch:
                url = string.Format("{0}buddyServer/buddyServerCall.asp?method=BUMsgSC_BuddySearchAns&apiVersion=2.0&{1}", api_url, str);
                break;

            // 대기실에서 온라인 친구 검색
            case eWebReqAddressType.eWebReqaddressType_LobbySearch:
                url = string.Format("{0}buddyServer/buddyServerCall.asp?method=BUMsgSC_LobbySearchAns&apiVersion=2.0&{1}", api_url, str);
                break;

            case eWebReqAddressType.eWebReqaddressType_UserOnlineListInfo:
                url = string.Format("{0}/mobile/member/api_UserOnlineListInfo_get.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            // 회원가입
            case eWebReqAddressType.eWebReqaddressType_SignIn:
                url = string.Format("{0}mem/memberRegistrationChecker.asp?{1}", api_url, str);
                break;

            // 인증메일 전송
            case eWebReqAddressType.eWebReqAddressType_AuthMailSend:
                url = string.Format("{0}mem/registrationAuthMailSend.asp?{1}", api_url, str);
                break;

            // 본인인증 정보 확인
            case eWebReqAddressType.eWebReqAddressType_CertInfoCheck:
                url = string.Format("{0}mem/registrationCertInfoCheck.asp?{1}", api_url, str);
                break;

            // 게임 공지 리스트
            case eWebReqAddressType.eWebReqAddressType_NoticeList:
                url = string.Format("{0}notice/noticeListGet.asp?{1}", api_url, str);
                break;

            // 게임 공지 내용
            case eWebReqAddressType.eWebReqAddressType_NoticeContentsInfo:
                url = string.Format("{0}notice/noticeContentsInfoGet.asp?{1}", api_url, str);
                break;

            // 칩 선물 내역
            case eWebReqAddressType.eWebReqAddressType_SendChipHistory:
                url = string.Format("{0}chipTransfer/userChipTransferHistoryGet.asp?{1}", api_url, str);
                break;

            // 이벤트 프로시폴카드 경품보내기(code page)
            case eWebReqAddressType.eWebReqAddressType_SportsEventOrderListReq:
                url = string.Format("{0}sportsEvent/sportsEventApplicantInfoGet.asp?{1}", api_url, str);
                break;

            // 웹에서 사용가능한 아이디 검사
            case eWebReqAddressType.eWebReqAddressType_WebUserIdCheckReq:
                // Login, payment, store and avatar-mall calls in this stretch use the
                // szApiUrlHttps base.
                url = string.Format("{0}login/api_WebUserIdCheck_get.asp?{1}", GlobalDefine.szApiUrlHttps, str);
                break;

            // 상점 결제 제한 정보
            case eWebReqAddressType.eWebReqAddressType_StoreLimitPayment:
                url = string.Format("{0}member/api_CashInfo_get.asp?{1}", GlobalDefine.szApiUrlHttps, str);
                break;

            // 결제 약관 동의
            case eWebReqAddressType.eWebReqAddressType_WebUserPolicy:
                url = string.Format("{0}member/step_policy.asp?{1}", GlobalDefine.szApiUrlHttps, str);
                break;

            // 본인인증
            case eWebReqAddressType.eWebReqAddressType_WebUserCert:
                url = string.Format("{0}member/step_cert.asp?{1}", GlobalDefine.szApiUrlHttps, str);
                break;

            // 본인인증
            case eWebReqAddressType.eWebReqAddressType_WebUserCert2:
                url = string.Format("{0}member/web_UserCert_check.asp?{1}", GlobalDefine.szApiUrlHttps, str);
                break;

            // 닉네임 변경 확인
            case eWebReqAddressType.eWebreqAddressType_UserScreenNameChangeCheck:
                url = string.Format("{0}mem/api_UserScreenNameChangeLogCheck_get.asp?{1}", api_url, str);
                break;

            // 닉네임 변경 설정
            case eWebReqAddressType.eWebreqAddressType_UserScreenNameChangeSet:
                url = string.Format("{0}mem/api_UserScreenNameChange_set.asp?{1}", api_url, str);
                break;

            // 다이아 개수
            case eWebReqAddressType.eWebReqAddressType_DiamondCntReq:
                url = string.Format("{0}member/api_DiamondInfo_get.asp?{1}", GlobalDefine.szApiUrlHttps, str);
                break;

            // 하단 배너 이미지 리스트
            case eWebReqAddressType.eWebReqAddressType_BannerListReq:
                // Takes no query, so str is ignored for this type.
                url = string.Format("{0}lobby/api_BottomBanner_get.asp", GlobalDefine.szApiUrlHttps);
                break;

            // 심사용 캐시 상점 리스트
            case eWebReqAddressType.eWebReqAddressType_ReviewVersionCashPaymentReq:
                url = string.Format("{0}mall/api_CashShopList_get_Ver2.asp?{1}", GlobalDefine.szApiUrlHttps, str);
                break;

            // 심사용 아바타 상점 리스트
            case eWebReqAddressType.eWebReqAddressType_ReviewVersionAvataPaymentReq:
                url = string.Format("{0}mall/api_DiamondShopList_get.asp?{1}", GlobalDefine.szApiUrlHttps, str);
                break;

            // 글로벌 버전 칩 상점 리스트
            case eWebReqAddressType.eWebReqAddressType_GlobalVersionChipStoreReq:
                url = string.Format("{0}mall/api_GameChipShopList_get.asp?{1}", GlobalDefine.szApiUrlHttps, str);
                break;

            // 서버에서 체크되는 IOS 구매요청
            case eWebReqAddressType.eWebReqAddressType_IosPurchase:
                url = string.Format("{0}mall/api_GameChipShopBuy_IOS_Set.asp?{1}", GlobalDefine.szApiUrlHttps, str);
                break;

            // 자유게임 일일 한도액 리스트
            case eWebReqAddressType.eWebReqAddressType_FreeDailyLossLimit:
                url = string.Format("{0}/mobile/lobby/api_FreeTableSitOpenMoney_get.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            case eWebReqAddressType.eWebReqAddressType_AvatarInvenListReq:
                url = string.Format("{0}mall/api_UserAvatarList_get.asp?{1}", GlobalDefine.szApiUrlHttps, str);
                break;

            // 아바타 변경 요청
            case eWebReqAddressType.eWebReqAddressType_AvatarChangeReq:
                url = string.Format("{0}mall/api_UserAvatar_set.asp?{1}", GlobalDefine.szApiUrlHttps, str);
                break;

            case eWebReqAddressType.eWebReqAddressType_AvatarBuy:
                url = string.Format("{0}mall/api_BuyAvatar_set.asp?{1}", GlobalDefine.szApiUrlHttps, str);
                break;

            case eWebReqAddressType.eWebReqAddressType_DiamondBuy:
                url = string.Format("{0}mall/api_BuyDiamond_set.asp?{1}", GlobalDefine.szApiUrlHttps, str);
                break;

            case eWebReqAddressType.eWebReqAddressType_ChipBuy:
                url = string.Format("{0}mall/api_GameChipShopBuy_set.asp?{1}", GlobalDefine.szApiUrlHttps, str);
                break;

            case eWebReqAddressType.eWebReqAddressType_GuideTextureList:
                url = string.Format("{0}guide/api_guide_get.asp", GlobalDefine.szApiUrlHttps);
                break;

            case eWebReqAddressType.eWebReqAddressType_DailyLossLimit:
                url = string.Format("{0}mem/userDailyLossLimitRemainCntGet.asp?{1}", api_url, str);
                break;

            case eWebReqAddressType.eWebReqAddressType_FriendSendSMS:
                url = string.Format("{0}mem/HoldemFriendSendSms_Ver3.asp?{1}", api_url, str);
                break;

            //[클라이언트 정보]
            case eWebReqAddressType.eWebReqAddressType_ClientInfo:
                url = string.Format("{0}mem/api_UserLoginClientInfo_set.asp?{1}", api_url, str);
                break;

            //[클라이언트 정보] v2
            case eWebReqAddressType.eWebReqAddressType_ClientInfo_v2:
                url = string.Format("{0}mem/api_UserLoginClientInfo_set_V2.asp?{1}", api_url, str);
                break;

            //튜토리얼 보상
            case eWebReqAddressType.eWebReqAddressType_TutorialReward:
                url = string.Format("{0}mem/TutorialLogCheckSet.asp?{1}", api_url, str);
                break;

            case eWebReqAddressType.eWebReqAddressType_OpeningBannerPopup:
                url = string.Format("{0}/mobile/lobby/api_MobilePromotionBanner_get.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            case eWebReqAddressType.eWebReqAddressType_EventTableImg:
                url = string.Format("{0}event/api_TableBackgroundImage_get.asp?{1}", api_url, str);
                break;

            case eWebReqAddressType.eWebReqAddressType_LimitTimeOffer:
                url = string.Format("{0}/mobile/mall/api_LimitedTimeOfferInfo_get_V2.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            case eWebReqAddressType.eWebReqAddressType_Service:
                url = string.Format("{0}/service/service.asp", GlobalDefine.szApiUrl);
                break;
            case eWebReqAddressType.eWebReqAddressType_Privacy:
                url = string.Format("{0}/service/privacy.asp", GlobalDefine.szApiUrl);
                break;

            case eWebReqAddressType.eWebReqAddressType_DailyBonus:
                url = string.Format("{0}event/api_Attendance_get.asp?{1}", api_url, str);
                break;

            case eWebReqAddressType.eWebReqAddressType_CommunicationItems:
                url = string.Format("{0}event/api_CommunicationControl_get.asp?{1}", api_url, str);
                break;

            case eWebReqAddressType.eWebReqAddressType_PushReward:
                url = string.Format("{0}/mobile/lobby/api_PushReward_get.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            case eWebReqAddressType.eWebReqAddressType_api_LuckyBoxCount:
                url = string.Format("{0}event/api_LuckyBoxCount_get.asp?{1}", api_url, str);
                break;

            case eWebReqAddressType.eWebReqAddressType_GameMarkUserList:
                url = string.Format("{0}notice/GameMarkUserList.asp", api_url);
                break;

            case eWebReqAddressType.eWebReqAddressType_SpecialOfferEvent:
                url = string.Format("{0}/mobile/mall/api_Event_AngelinaOffer_get_V2.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            // 크리스마스 이벤트 정보
            case eWebReqAddressType.eWebReqAddressType_ChrismasInfoGet:
                url = string.Format("{0}event/api_ChristMas_Info_Get.asp?{1}", api_url, str);
                break;

            // 크리스마스 카드정보
            case eWebReqAddressType.eWebReqAddressType_ChrismasCardGet:
                url = string.Format("{0}event/api_ChristMas_Card_Get.asp?{1}", api_url, str);
                break;

            // 크리스마스 이벤트 선물 클릭
            case eWebReqAddressType.eWebReqAddressType_ChrismasGiftSet:
                url = string.Format("{0}event/api_ChristMas_Gift_Set.asp?{1}", api_url, str);
                break;

            // 크리스마스 상품 정보
            case eWebReqAddressType.eWebReqAddressType_ChirstmasSaleInfoGet:
                url = string.Format("{0}event/api_ChristMas_Sales_Get.asp?{1}", api_url, str);
                break;

            // 이벤트 레이어 경고창
            case eWebReqAddressType.eWebReqAddressType_EventAlert_Get:
                url = string.Format("{0}event/api_Alert_Get.asp?{1}", api_url, str);
                break;

            // 올림픽 메달 받기
            case eWebReqAddressType.eWebReqAddressType_OlympicsMedal_Get:
                url = string.Format("{0}event/api_OlympicsMedal_Get.asp?{1}", api_url, str);
                break;

            // 올림픽 메달 교환
            case eWebReqAddressType.eWebReqAddressType_OlympicsMedalExchange_Set:
                url = string.Format("{0}event/api_OlympicsMedalExchange_Set.asp?{1}", api_url, str);
                break;

            // 베스트핸드 가져오기
            case eWebReqAddressType.eWebReqAddressType_BestHand_Get:
                url = string.Format("{0}/mobile/member/api_BestCard_get.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            // 베스트핸드 저장하기
            case eWebReqAddressType.eWebReqAddressType_BestHand_Set:
                url = string.Format("{0}/mobile/member/api_BestCard_set.asp?{1}", GlobalDefine.szApiUrl, str);
                break;
            case eWebReqAddressType.eWebReqAddressType_BestHand_Gold_Get:
                url = string.Format("{0}/mobile/member/api_BestCard_Gold_get.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            case eWebReqAddressType.eWebReqAddressType_BestHand_Gold_Set:
                url = string.Format("{0}/mobile/member/api_BestCard_Gold_set.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            // 아바타 상점 리스트 받기
            case eWebReqAddressType.eWebReqAddressType_AvatarShopListRes:
                url = string.Format("{0}/mobile/mall/api_AvatarShopList_get.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            // 아바타 구입
            case eWebReqAddressType.eWebReqAddressType_AvatarShopBuyReq:
                url = string.Format("{0}/mobile/mall/api_AvatarShopBuy_set.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            // 아바타 변경 요청
            case eWebReqAddressType.eWebReqAddressType_AvatarShopChangeReq:
                url = string.Format("{0}/mobile/mall/api_AvatarShopChange_set.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            // 페이스북 ID 저장
            case eWebReqAddressType.eWebReqAddressType_FacebookID_Set:
                url = string.Format("{0}/mobile/member/api_UserFacebookId_set.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            // 페이스북 ID 삭제
            case eWebReqAddressType.eWebReqAddressType_FacebookID_Del:
                url = string.Format("{0}/mobile/member/api_UserFacebookIdDel_set.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            // 페이스북 아바타 이미지 가져오기
            case eWebReqAddressType.eWebReqAddressType_FacebookAvatar_Get:
                url = string.Format("{0}/mobile/member/api_UserFacebookAvatarImage_get.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            // 로그인 화면 비밀번호 찾기
            case eWebReqAddressType.eWebReqAddressType_FindPassword:
                url = string.Format("{0}/mobile/member/api_PasswordMail_get.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            // 좋아요 정보 가져오기
            case eWebReqAddressType.eWebReqAddressType_LikeClick_Get:
                url = string.Format("{0}mem/api_LikeClick_Get.asp?{1}", api_url, str);
                break;

            // 좋아요 버튼 누르기
            case eWebReqAddressType.eWebReqAddressType_LikeClick_Set:
                url = string.Format("{0}mem/api_LikeClick_Set.asp?{1}", api_url, str);
                break;

            // 마일리지 리스트가져오기
            case eWebReqAddressType.eWebreqAddressType_InboxList_Get:
            case eWebReqAddressType.eWebreqAddressType_InboxView_Set:
            case eWebReqAddressType.eWebreqAddressType_InboxSend_Set:
            case eWebReqAddressType.eWebreqAddressType_InboxView_All:
                // The four inbox types are handed off with api_url as their base.
                url = GetWebUrl_Inbox(type, api_url, str);
                break;

            // 오늘의 생각 정보 가져오기
            case eWebReqAddressType.eWebReqAddressType_TodayThinking_Get:
                url = string.Format("{0}mem/api_TodayThinking_Get.asp?{1}", api_url, str);
                break;

            // 오늘의 생각 노출 수 올리기
            case eWebReqAddressType.eWebReqAddressType_TodayThinking_Set:
                url = string.Format("{0}mem/api_TodayThinking_Set.asp?{1}", api_url, str);
                break;

            // 최근 함께한 유저 정보 가져오기
            case eWebReqAddressType.eWebReqAddressType_RecentlyUserListInfo_Get:
                url = string.Format("{0}/mobile/member/api_UserListInfo_get.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            // 유저 이메일 설정
            case eWebReqAddressType.eWebReqAddressType_UserEmail_Set:
                url = string.Format("{0}/mobile/member/api_UserEmail_set.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            // 게임 칩 상점 리스트 + 구매 V4
            case eWebReqAddressType.eWebReqAddressType_GameChipShopList_V4_Get:
                url = string.Format("{0}/mobile/mall/api_GameChipShopList_get_V4.asp?{1}", GlobalDefine.szApiUrl, str);
                break;
            case eWebReqAddressType.eWebReqAddressType_GameChipShopBuy_V4_Set:
                url = string.Format("{0}/mobile/mall/api_GameChipShopBuy_set_V4.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            // 불량 유저 신고
            case eWebReqAddressType.eWebReqAddressType_BadUserReport:
                // The bad-user report URL takes no query, so str is ignored here.
                url = string.Format("{0}badUserReport.asp", api_url);
                break;

            // 카드 덱 리스트
            case eWebReqAddressType.eWebReqAddressType_CardDeckList:
                url = string.Format("{0}mem/api_CardDeckList_Get.asp?{1}", api_url, str);
                break;

            // 카드 덱 보유 설정
            case eWebReqAddressType.eWebReqAddressType_CardDeckSelect_Set:
                url = string.Format("{0}mem/api_CardDeckInfo_Set.asp?{1}", api_url, str);
                break;

            // 카드 덱 보유 목록 가져오기
            case eWebReqAddressType.eWebReqAddressType_CardDeckSelect_Get:
                url = string.Format("{0}mem/api_CardDeckInfo_Get.asp?{1}", api_url, str);
                break;

            // Fulpot 닫기누르면 Relay_TourPrizePayment이벤트 발생 후
            case eWebReqAddressType.eWebReqAddressType_FulpotRewardWebLink_Set:
                url = string.Format("{0}/mobile/lobby/api_FulpotRewardWebLink_Set.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            // 게임평가 이벤트 정보
            case eWebReqAddressType.eWebReqAddressType_GameEvaluation_Get:
                url = string.Format("{0}/mobile/lobby/api_GameEvaluation_Get.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            // 게임평가 이벤트 기록
            case eWebReqAddressType.eWebReqAddressType_GameEvaluation_Set:
                url = string.Format("{0}/mobile/lobby/api_GameEvaluation_Set.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            // 유저 프로필 상세 정보 조회
            case eWebReqAddressType.eWebReqAddressType_UserProfileView_Get:
                url = string.Format("{0}/mem/api_UserProfileView_Get.asp?{1}", api_url, str);
                break;

            case eWebReqAddressType.eWebReqAddressType_UserProfileSetting:
                url = string.Format("{0}/mobile/member/api_UserProfileSetting_set.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            case eWebReqAddressType.eWebReqAddressType_EventDateCheck:
                url = string.Format("{0}event/api_EventDateCheck_Get.asp?{1}", api_url, str);
                break;

            // 데일리 퀘스트
            case eWebReqAddressType.eWebReqAddressType_DailyQuestInfo:
                url = string.Format("{0}/lobby/api_DailyQuestInfo_Get.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            // 추천인 이벤트
            case eWebReqAddressType.eWebReqAddressType_Recommend:
                url = string.Format("{0}/mobile/member/api_Member_Recommend_Set.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            case eWebReqAddressType.eWebReqAddressType_CouponReward:
                url = string.Format("{0}/mobile/lobby/api_CouponReward_get.asp?{1}", GlobalDefine.szApiUrl, str);
                break;

            case eWebReqAddressType.eWebReqAddressType_TutorialSet:
                url = string.Format("{0}/mobile/lobby/api_Tutorial_Set.asp?{1}", GlobalDefine.szApiUrl, str);
                break;


        }

        return url;
    }

    #region 이모티콘 메세지 데이터
    /// <summary>
    /// Each emoticon's position in this array is its index code, used by GetEmoticonIndex and
    /// GetEmoticonMsg, so reordering changes the meaning of any stored or sent index.
    /// </summary>
    private string[] _arrEmoticonMsg = new string[]
    {
        "(hi!)","(ohgod!)","(happy!)","(sorry!)","(sleeping!)",
        "(nicehands!)","(what!)","(goodluck!)", "(wow!)","(angry!)",
        "(hurryup!)","(tongue!)","(goodbye!)","(hush!)",
        "(welcome!)","(sad!)"
    };

    /// <summary>
    /// Needs an exact, case-sensitive match: "(hi!)" returns 0, and "(Hi!)" returns -1.
    /// </summary>
    public int GetEmoticonIndex(string msg)
    {
        for (int i = 0; i < _arrEmoticonMsg.Length; i++)
        {
            if (msg.Equals(_arrEmoticonMsg[i]))
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Indexes outside the array return null instead of throwing.
    /// </summary>
    public string GetEmoticonMsg(int iNum)
    {
        if (iNum < 0 || iNum >= _arrEmoticonMsg.Length)
            return null;

        return _arrEmoticonMsg[iNum];
    }

    #endregion

    // 기본바이인과 애드온바이인을 설정해준다.
    public long GetDefaultBuyin(long lSeedMoney, byte bSINo)
    {
        // The default buy-in is the seed money times 100. For example, a seed of 500 gives 50,000.
        // bSINo does not affect the result.
        long out_lDefaultBuyin = lSeedMoney * 2 * 50;

        return out_lDefaultBuyin;
    }

    // 인원수별 중앙 PanelSeat 구하기
    public GameObject GetPosTargetObject(byte bMaxUser, GameObject[] objsPos)
    {
        // Maps table sizes 2, 3, 5, 6 and 9 to positions 0 to 4 in objsPos, and any other size to
        // position 4. objsPos needs at least five entries.
        GameObject retObj = null;

        switch (bMaxUser)
        {
            case 2:
                {
                    retObj = objsPos[0];
                }
                break;
            case 3:
                {
                    retObj = objsPos[1];
                }
                break;
            case 5:
                {
                    retObj = objsPos[2];
                }
                break;
            case 6:
                {
                    retObj = objsPos[3];
                }
                break;
            case 9:
                {
                    retObj = objsPos[4];
                }
                break;
            default:
                {
                    retObj = objsPos[4];
                }
                break;
        }

        return retObj;
    }

    /// <summary>
    /// Sizes 2 and 3 give 1, 5 gives 2, 6 gives 3, and 9 or any unlisted size gives the initial 4.
    /// </summary>
    public byte GetUserCenterIdx(byte bMaxUser)
    {
        byte out_iRet = 4;
        switch (bMaxUser)
        {
            case 2:
                {
                    out_iRet = 1;
                }
                break;
            case 3:
                {
                    out_iRet = 1;
                }
                break;
            case 5:
                {
                    out_iRet = 2;
                }
                break;
            case 6:
                {
                    out_iRet = 3;
                }
                break;
            case 9:
                {
                    out_iRet = 4;
                }
                break;
        }

        return out_iRet;
    }

    public string GetCardNumber(int nCardNum)
    {
        string strNumber = "";
        // Ranks run from 0 for the ace to 12 for the king. 0 prints "A", 10 to 12 print J, Q and
        // K, and the rest print rank plus one, so 1 gives "2" and 9 gives "10".
        int s = CardDefine.CX_CARD_NUMBER(nCardNum);
        switch (s)
        {
            case 0:
                strNumber = string.Format("{0}", "A");
                break;
            case 10:
                strNumber = string.Format("{0}", "J");
                break;
            case 11:
                strNumber = string.Format("{0}", "Q");
                break;
            case 12:
                strNumber = string.Format("{0}", "K");
                break;
            default:
                strNumber = string.Format("{0}", s + 1);
                break;
        }

        return strNumber;
    }

    public string GetCardFileName(int nCardNum, bool b4ColorDeck = false)
    {
        string fileName = "";

        // 뒷장(카드 뒤집어보기 설정에 따라)
        if ((nCardNum == 128) || (nCardNum == 0))
        {
            // Reads the name through Instance, not this, so it relies on the singleton lookup
            // finding this object.
            fileName = GameManager.Instance.strCardBackFileName;
             return fileName;
        }

        // The file name is a suit letter plus a rank. Clubs and diamonds get the "4color_" prefix
        // when b4ColorDeck is set. For example, suit 1 with rank 9 gives "h10", and suit 0 with
        // rank 0 in four colours gives "4color_ca". A suit outside 0 to 3 returns an empty string.
        int s = CardDefine.CX_CARD_SUIT(nCardNum);
        int n = CardDefine.CX_CARD_NUMBER(nCardNum);
        switch (s)
        {
            // 클로버
            case 0:
                switch (n)
                {
                    case 0:
                        fileName = string.Format("{0}", "ca");
                        break;
                    case 10:
                        fileName = string.Format("{0}", "cj");
                        break;
                    case 11:
                        fileName = string.Format("{0}", "cq");
                        break;
                    case 12:
                        fileName = string.Format("{0}", "ck");
                        break;
                    default:
                        fileName = string.Format("{0}{1}", "c", n + 1);
                        break;
                }

                if (b4ColorDeck)
                {
                    fileName = fileName.Insert(0, "4color_");
                }

                break;
            // 하트
            case 1:
                switch (n)
                {
                    case 0:
                        fileName = string.Format("{0}", "ha");
                        break;
                    case 10:
                        fileName = string.Format("{0}", "hj");
                        break;
                    case 11:
                        fileName = string.Format("{0}", "hq");
                        break;
                    case 12:
                        fileName = string.Format("{0}", "hk");
                        break;
                    default:
                        fileName = string.Format("{0}{1}", "h", n + 1);
                        break;
                }

                break;
            // 다이아
            case 2:
                switch (n)
                {
                    case 0:
                        fileName = string.Format("{0}", "da");
                        break;
                    case 10:
                        fileName = string.Format("{0}", "dj");
                        break;
                    case 11:
                        fileName = string.Format("{0}", "dq");
                        break;
                    case 12:
                        fileName = string.Format("{0}", "dk");
                        break;
                    default:
                        fileName = string.Format("{0}{1}", "d", n + 1);
                        break;
                }

                if (b4ColorDeck)
                {
                    fileName = fileName.Insert(0, "4color_");
                }

                break;
            // 스페이드
            case 3:
                switch (n)
                {
                    case 0:
                        fileName = string.Format("{0}", "sa");
                        break;
                    case 10:
                        fileName = string.Format("{0}", "sj");
                        break;
                    case 11:
                        fileName = string.Format("{0}", "sq");
                        break;
                    case 12:
                        fileName = string.Format("{0}", "sk");
                        break;
                    default:
                        fileName = string.Format("{0}{1}", "s", n + 1);
                        break;
                }

                break;
        }

        return fileName;
    }

    /// <summary>
    /// Compares how far l1 and l2 are from lValue. It returns -1 if l1 is closer, 1 if l2 is
    /// closer, and 0 on a tie.
    /// </summary>
    private sbyte GetNear(long l1, long l2, long lValue)
    {
        long i_l1_a = 0;
        long i_l2_a = 0;

        if (l1 < lValue)
        {
            i_l1_a = lValue - l1;
        }
        else if (l1 > lValue)
        {
            i_l1_a = l1 - lValue;
        }
        else
        {
            i_l1_a = 0;
        }

        if (l2 < lValue)
        {
            i_l2_a = lValue - l2;
        }
        else if (l2 > lValue)
        {
            i_l2_a = l2 - lValue;
        }
        else
        {
            i_l2_a = 0;
        }

        if (i_l1_a < i_l2_a)
        {
            return -1;
        }
        else if (i_l1_a > i_l2_a)
        {
            return 1;
        }

        return 0;
    }

    // 최소금액 최대금액 단위 float(0 to 1) => Win7 Client longType!!!
    public long GetStepSlider(long lMin, long lMax, long lStep, float f)
    {
        if (lMin > lMax)
        {
            Debug.LogError(string.Format("GameManager::GetStepSlider lMin:{0} lMax:{1} lStep:{2} f:{3}", lMin, lMax, lStep, f));
            return 0;
        }

        // Values outside 0 to 1 return 0. The exact ends return lMin and lMax without snapping.
        if ((f < 0) || (f > 1))
        {
            return 0;
        }
        else if (f == 0)
        {
            return lMin;
        }
        else if (f == 1)
        {
            return lMax;
        }

        long lRet = 0;
        // Worked example with lMin 100, lMax 1000, lStep 50 and f 0.37: 900 times 0.37 is 333,
        // plus 100 gives 433. The neighbours are 400 and 450, and 450 is nearer, so the result is
        // 450.
        lRet = (long)((lMax - lMin) * f) + lMin;
        long l = lRet / lStep;
        long l1 = l * lStep;
        long l2 = (l + 1) * lStep;
        sbyte r = GetNear(l1, l2, lRet);
        if (r == -1)
        {
            lRet = l1;
        }
        else if (r == 1)
        {
            lRet = l2;
        }
        else
        {
            // On an exact tie the lower multiple wins.
            lRet = l1;
        }

        // Snapping can land outside the range, so the result is clamped back between lMin and
        // lMax.
        if (lRet < lMin)
            lRet = lMin;
        else if (lRet > lMax)
            lRet = lMax;

        return lRet;
    }

    /// <summary>
    /// Returns the MD5 digest as 32 lowercase hex characters. The input is encoded with
    /// Encoding.Default, so for non-ASCII text the bytes, and therefore the hash, depend on the
    /// platform's default encoding.
    /// </summary>
    public string MD5Hash(string str)
    {
        System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] bytearray = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(str));
        System.Text.StringBuilder stringbuilder = new System.Text.StringBuilder();

        for (int i = 0; i < bytearray.Length; i++)
        {
            stringbuilder.Append(bytearray[i].ToString("x2"));
        }

        return stringbuilder.ToString();
    }

    public string GetOrdinalSuffix(int num, bool withoutNumber = false, bool forceChange = false)
    {
        // Works only in English or when forceChange is set; otherwise it returns an empty string,
        // with no number either.
        if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng || forceChange)
        {
            // Endings 11, 12 and 13 are checked before 1, 2 and 3, so 111 gives "111th" and 112
            // gives "112th", while 21 gives "21st" and 23 gives "23rd".
            if (num.ToString().EndsWith("11"))
            {
                if (withoutNumber)
                {
                    return "th";
                }

                return string.Format("{0}th", num);
            }

            if (num.ToString().EndsWith("12"))
            {
                if (withoutNumber)
                {
                    return "th";
                }

                return string.Format("{0}th", num);
            }

            if (num.ToString().EndsWith("13"))
            {
                if (withoutNumber)
                {
                    return "th";
                }

                return string.Format("{0}th", num);
            }

            if (num.ToString().EndsWith("1"))
            {
                if (withoutNumber)
                {
                    return "st";
                }

                return string.Format("{0}st", num);
            }

            if (num.ToString().EndsWith("2"))
            {
                if (withoutNumber)
                {
                    return "nd";
                }

                return string.Format("{0}nd", num);
            }

            if (num.ToString().EndsWith("3"))
            {
                if (withoutNumber)
                {
                    return "rd";
                }

                return string.Format("{0}rd", num);
            }

            // Every other ending uses "th", for example 4 gives "4th". With withoutNumber set,
            // only the suffix is returned.
            if (withoutNumber)
            {
                return "th";
            }

            return string.Format("{0}th", num);
        }

        return "";
    }


    public string getUserGrade(int userlevel)
    {
        int iLevel = userlevel;

        // Each band of ten levels maps to one letter: 1 to 10 give "i", up to 51 and above giving
        // "d". Levels of 0 or below fall through to "i".
        if (iLevel >= 1 && iLevel < 11)
        {
            return "i";
        }
        else if (iLevel >= 11 && iLevel < 21)
        {
            return "b";
        }
        else if (iLevel >= 21 && iLevel < 31)
        {
            return "s";
        }
        else if (iLevel >= 31 && iLevel < 41)
        {
            return "g";
        }
        else if (iLevel >= 41 && iLevel < 51)
        {
            return "p";
        }
        else if (iLevel >= 51)
        {
            return "d";
        }

        return "i";
    }

    /// <summary>
    /// Shows the localized level label followed by the level padded to two digits, so 7 prints as
    /// "07".
    /// </summary>
    public string getUserGradeByString(int userlevel)
    {
        return string.Format("{0} {1:00}", StringPack.GetString("STRING_LEVEL"), userlevel);
    }

    public string getUserGradeLevelByString(int __iLevel)
    {
        if (__iLevel <= 0)
            return "Ⅰ";
        else if (__iLevel > 60)
            return "Ⅴ";

        string sOutInfo = "";
        // Inside each band of ten, levels go two per numeral: level 23 gives (23 - 1) % 10 = 2,
        // which is Ⅱ. Levels of 0 or below give Ⅰ, and levels above 60 give Ⅴ.
        int iClassNum = (__iLevel - 1) % 10;
        if (iClassNum < 2)
            sOutInfo = "Ⅰ";
        else if (iClassNum < 4)
            sOutInfo = "Ⅱ";
        else if (iClassNum < 6)
            sOutInfo = "Ⅲ";
        else if (iClassNum < 8)
            sOutInfo = "Ⅳ";
        else if (iClassNum < 10)
            sOutInfo = "Ⅴ";

        return sOutInfo;
    }

    /// <summary>
    /// Builds the band name plus a sub-tier from 01 to 05, or "_Frame" when __isFrameOnly is set.
    /// Level 35 gives (35 - 1) % 10 = 4, so the result is "gold03".
    /// </summary>
    public string getUserGradeImgFileName(int _level, bool __isFrameOnly = false)
    {
        if (_level <= 0)
        {
            return "iron01";
        }

        string gradePrefix = "", gradeSuffix = "";

        if (_level >= 1 && _level < 11)
        {
            gradePrefix = "iron";
        }
        else if (_level >= 11 && _level < 21)
        {
            gradePrefix = "bronze";
        }
        else if (_level >= 21 && _level < 31)
        {
            gradePrefix = "silver";
        }
        else if (_level >= 31 && _level < 41)
        {
            gradePrefix = "gold";
        }
        else if (_level >= 41 && _level < 51)
        {
            gradePrefix = "platinum";
        }
        else if (_level >= 51 && _level < 61)
        {
            gradePrefix = "diamond";
        }

        else
        {
            // Levels above 60 always return "diamond05", even when only the frame was asked for.
            gradePrefix = "diamond";
            gradeSuffix = "05";
            gradePrefix = string.Format("{0}{1}", gradePrefix, gradeSuffix);
            return gradePrefix;
        }

        int iLevel = (_level - 1) % 10;

        if (__isFrameOnly)
        {
            gradeSuffix = "_Frame";
        }
        else if (iLevel < 2)
        {
            gradeSuffix = "01";
        }
        else if (iLevel < 4)
        {
            gradeSuffix = "02";
        }
        else if (iLevel < 6)
        {
            gradeSuffix = "03";
        }
        else if (iLevel < 8)
        {
            gradeSuffix = "04";
        }
        else if (iLevel < 10)
        {
            gradeSuffix = "05";
        }

        gradePrefix = string.Format("{0}{1}", gradePrefix, gradeSuffix);

        return gradePrefix;
    }

    public string SimpleServerKindName()
    {
        string __sTemp = "";

        // Server kinds without a case return an empty string.
        switch (NetworkManager.instance.eServerKind)
        {
            case E_SERVER.DEVELOPER:
                __sTemp = "D";
                break;
            case E_SERVER.SERVER_DEV:
                __sTemp = "Dd";
                break;
            case E_SERVER.QA:
                __sTemp = "Q";
                break;
            case E_SERVER.REAL:
                __sTemp = "R";
                break;
        }

        return __sTemp;
    }

    #region 베스트 핸드 관련 함수
    /// <summary>
    /// 꼭~ Scene 변경 전에 호출해 주세요!
    /// </summary>
    public void ResetBestHand()
    {
        // Both stores are reset and then replaced with new instances. Any reference to the old
        // BestHand objects held elsewhere keeps their reset state, while this manager starts from
        // empty ones.
        _bestHand.ResetBestHand();
        _bestHandGold.ResetBestHand();

        if (_bestHand != null)
        {
            _bestHand = null;
            _bestHand = new BestHand();

            _bestHandGold = null;
            _bestHandGold = new BestHand();
        }
    }

    /// <summary>
    /// 베스트 핸드 Get 에 골드 머니 타입 여부 체크 추가
    /// </summary>
    public void GetBestHand(bool isGoldMoneyType, int iSINo, out uint dwHand, out List<byte> listCard, eHCP eType = eHCP.eHCP_BACK)
    {
        // Gold rooms read from _bestHandGold, and all others from _bestHand.
        BestHand pBestHand = isGoldMoneyType ? _bestHandGold : _bestHand;

        dwHand = 0;
        // The cards are copied into a new list, so changes the caller makes to listCard do not
        // reach the stored hand.
        listCard = new List<byte>();

        switch (iSINo)
        {
            // The six hold'em variants share one slot, so a best hand saved under any of them is
            // also read under the others.
            case (byte)eSelectedItemNo.HOLDEM_SEEDMONEY:
            case (byte)eSelectedItemNo.ANTE_HOLDEM_SEEDMONEY:
            case (byte)eSelectedItemNo.FL_HOLDEM_SEEDMONEY:
            case (byte)eSelectedItemNo.SPEED_HOLDEM_SEEDMONEY:
            case (byte)eSelectedItemNo.DEEP_HOLDEM_SEEDMONEY:
            case (byte)eSelectedItemNo.SHORT_HOLDEM_SEEDMONEY:
                {
                    dwHand = pBestHand.dwHoldemHand;
                    listCard.AddRange(pBestHand.listHoldemHand);
                }
                break;
            case (byte)eSelectedItemNo.ROYAL_HOLDEM_SEEDMONEY:
                {
                    dwHand = pBestHand.dwRoyalHoldemHand;
                    listCard.AddRange(pBestHand.listRoyalHoldemHand);
                }
                break;
            case (byte)eSelectedItemNo.OMAHA_SEEDMONEY:
                {
                    dwHand = pBestHand.dwOmahaHand;
                    listCard.AddRange(pBestHand.listOmahaHand);
                }
                break;
            case (byte)eSelectedItemNo.TOURNA_SEEDMONEY:
                {
                    dwHand = pBestHand.dwTournaHand;
                    listCard.AddRange(pBestHand.listTournaHand);
                }
                break;
            case (byte)eSelectedItemNo.SITANDGO_SEEDMONEY:
                {
                    dwHand = pBestHand.dwSitAndGoHand;
                    listCard.AddRange(pBestHand.listSitAndGoHand);
                }
                break;
            case (byte)eSelectedItemNo.GOLDHOLDEM_SEEDMONEY:
                {
                    dwHand = pBestHand.dwGoldHoldemHand;
                    listCard.AddRange(pBestHand.listGoldHoldemHand);
                }
                break;
            case (byte)eSelectedItemNo.GOLDOMAHA_SEEDMONEY:
                {
                    dwHand = pBestHand.dwGoldOmahaHand;
                    listCard.AddRange(pBestHand.listGoldOmahaHand);
                }
                break;
        }
    }

    public void SaveBestHand(bool isGoldMoneyType, byte bSINo, uint dwHands, List<byte> listCard, eHCP eType = eHCP.eHCP_BACK)
    {
        // Overwrites the slot for the game kind with no comparison, so callers should first check
        // with IsBestHand. Unlisted game numbers return without changing anything.
        BestHand pBestHand = isGoldMoneyType ? _bestHandGold : _bestHand;

        switch (bSINo)
        {
            case (byte)eSelectedItemNo.HOLDEM_SEEDMONEY:
            case (byte)eSelectedItemNo.ANTE_HOLDEM_SEEDMONEY:
            case (byte)eSelectedItemNo.FL_HOLDEM_SEEDMONEY:
            case (byte)eSelectedItemNo.SPEED_HOLDEM_SEEDMONEY:
            case (byte)eSelectedItemNo.DEEP_HOLDEM_SEEDMONEY:
            case (byte)eSelectedItemNo.SHORT_HOLDEM_SEEDMONEY:
                {
                    // The stored list is cleared and refilled rather than replaced, so it stays
                    // the same list object and only its contents come from listCard.
                    pBestHand.listHoldemHand.Clear();
                    pBestHand.dwHoldemHand = dwHands;
                    pBestHand.listHoldemHand.AddRange(listCard);
                }
                break;
            case (byte)eSelectedItemNo.ROYAL_HOLDEM_SEEDMONEY:
                {
                    pBestHand.listRoyalHoldemHand.Clear();
                    pBestHand.dwRoyalHoldemHand = dwHands;
                    pBestHand.listRoyalHoldemHand.AddRange(listCard);
                }
                break;
            case (byte)eSelectedItemNo.OMAHA_SEEDMONEY:
                {
                    pBestHand.listOmahaHand.Clear();
                    pBestHand.dwOmahaHand = dwHands;
                    pBestHand.listOmahaHand.AddRange(listCard);
                }
                break;
            case (byte)eSelectedItemNo.TOURNA_SEEDMONEY:
                {
                    pBestHand.listTournaHand.Clear();
                    pBestHand.dwTournaHand = dwHands;
                    pBestHand.listTournaHand.AddRange(listCard);
                }
                break;
            case (byte)eSelectedItemNo.SITANDGO_SEEDMONEY:
                {
                    pBestHand.listSitAndGoHand.Clear();
                    pBestHand.dwSitAndGoHand = dwHands;
                    pBestHand.listSitAndGoHand.AddRange(listCard);
                }
                break;
            case (byte)eSelectedItemNo.GOLDHOLDEM_SEEDMONEY:
                {
                    pBestHand.listGoldHoldemHand.Clear();
                    pBestHand.dwGoldHoldemHand = dwHands;
                    pBestHand.listGoldHoldemHand.AddRange(listCard);
                }
                break;
            case (byte)eSelectedItemNo.GOLDOMAHA_SEEDMONEY:
                {
                    pBestHand.listGoldOmahaHand.Clear();
                    pBestHand.dwGoldOmahaHand = dwHands;
                    pBestHand.listGoldOmahaHand.AddRange(listCard);
                }
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// 베스트 핸드 재정의 함수
    /// </summary>
    public bool IsBestHand(bool isGoldMoneyType,
                            byte bSINo,
                            uint dwDHand,
                            List<byte> listDCard,
                            int serverID,
                            eHCP eType = eHCP.eHCP_BACK)
    {
        // Loads the stored hand for this money type and game kind and reports whether the new one
        // is strictly better.
        uint o_dwOHand = 0;
        List<byte> o_listOHand = new List<byte>();
        GetBestHand(isGoldMoneyType, bSINo, out o_dwOHand, out o_listOHand, eType);

        bool isBestHand = false;
        // dwHandConvert returns the value unchanged, so this compares the raw hand values, for
        // example a stored 32 against a new 64.
        if (dwHandConvert(bSINo, o_dwOHand) < dwHandConvert(bSINo, dwDHand))
        {
            isBestHand = true;
        }
        else if (o_dwOHand == dwDHand)
        {
            // On equal values, ranks are compared in order with the ace promoted to 13. The loop
            // runs over the stored list and indexes the new list at the same position. If the
            // stored list is empty, for example nothing saved yet and a new hand value of 0, the
            // result is false.
            for (int i = 0; i < o_listOHand.Count; i++)
            {
                int cardNum1 = CardDefine.CX_CARD_NUMBER(o_listOHand[i]);
                int cardNum2 = CardDefine.CX_CARD_NUMBER(listDCard[i]);
                if (cardNum1 == 0) cardNum1 = 13;
                if (cardNum2 == 0) cardNum2 = 13;
                if (cardNum1 < cardNum2)
                {
                    isBestHand = true;
                    break;
                }
                else if (cardNum1 > cardNum2)
                {
                    break;
                }
            }
        }
        else
        {
            isBestHand = false;
        }

        return isBestHand;
    }
    #endregion


    /// <summary>
    /// Returns the uppercase display name of the game family. The hold'em variants and gold hold'em
    /// share one name, as do omaha and gold omaha, and unlisted numbers give an empty string.
    /// </summary>
    public string GetStringOfGameKind_U(byte __bSINo)
    {
        string sTemp = string.Empty;
        switch (__bSINo)
        {
            case (byte)eSelectedItemNo.HOLDEM_SEEDMONEY:
                sTemp = StringPack.GetString("STRING_HOLDEM_U");
                break;

            case (byte)eSelectedItemNo.ANTE_HOLDEM_SEEDMONEY:
                sTemp = StringPack.GetString("STRING_HOLDEM_U");
                break;

            case (byte)eSelectedItemNo.FL_HOLDEM_SEEDMONEY:
                sTemp = StringPack.GetString("STRING_HOLDEM_U");
                break;

            case (byte)eSelectedItemNo.ROYAL_HOLDEM_SEEDMONEY:
                sTemp = StringPack.GetString("STRING_ROYALHOLDEM_U");
                break;

            case (byte)eSelectedItemNo.OMAHA_SEEDMONEY:
                sTemp = StringPack.GetString("STRING_OMAHA_U");
                break;

            case (byte)eSelectedItemNo.FIVE_PLUS_SEEDMONEY:
                sTemp = StringPack.GetString("STRING_OFC");
                break;

            case (byte)eSelectedItemNo.GOLDHOLDEM_SEEDMONEY: // Gold텍사스
                sTemp = StringPack.GetString("STRING_HOLDEM_U");
                break;

            case (byte)eSelectedItemNo.GOLDOMAHA_SEEDMONEY: // Gold오마하하이
                sTemp = StringPack.GetString("STRING_OMAHA_U");
                break;

            default:
                sTemp = "";
                break;
        }

        return sTemp;
    }
    /// <summary>
    /// Like the uppercase version, but ante and fixed-limit hold'em get their own names here.
    /// </summary>
    public string GetStringOfGameKind(byte __bSINo)
    {
        string sTemp = string.Empty;
        switch (__bSINo)
        {
            case (byte)eSelectedItemNo.HOLDEM_SEEDMONEY:
                sTemp = StringPack.GetString("STRING_HOLDEM");
                break;

            case (byte)eSelectedItemNo.ANTE_HOLDEM_SEEDMONEY:
                sTemp = StringPack.GetString("STRING_ANTE_HOLDEM");
                break;

            case (byte)eSelectedItemNo.FL_HOLDEM_SEEDMONEY:
                sTemp = StringPack.GetString("STRING_FL_HOLDEM");
                break;

            case (byte)eSelectedItemNo.ROYAL_HOLDEM_SEEDMONEY:
                sTemp = StringPack.GetString("STRING_ROYALHOLDEM");
                break;

            case (byte)eSelectedItemNo.OMAHA_SEEDMONEY:
                sTemp = StringPack.GetString("STRING_OMAHA");
                break;

            case (byte)eSelectedItemNo.FIVE_PLUS_SEEDMONEY:
                sTemp = StringPack.GetString("STRING_OFC");
                break;

            case (byte)eSelectedItemNo.GOLDHOLDEM_SEEDMONEY: // Gold텍사스
                sTemp = StringPack.GetString("STRING_HOLDEM");
                break;

            case (byte)eSelectedItemNo.GOLDOMAHA_SEEDMONEY: // Gold오마하하이
                sTemp = StringPack.GetString("STRING_OMAHA");
                break;

            default:
                sTemp = "";
                break;
        }

        return sTemp;
    }


    /// <summary>
    /// Returns dwHand as given for every bSINo, so comparisons through it use the raw values.
    /// </summary>
    public uint dwHandConvert(byte bSINo, uint dwHand)
    {
        return dwHand;
    }

    public int Conver_HandResultTo_HandRanking(int handResult)
    {
        // Maps the calculator's enum to powers of two from 2048 for a royal straight flush down to
        // 2 for a high card, and unknown values to 0. A stronger hand always gets a larger number,
        // so the best-hand code can compare hands as plain integers.
        switch ((HandRanking_Calculator.HAND_RANKING)handResult)
        {
            case HandRanking_Calculator.HAND_RANKING.ROYAL_STRAIGHT_FLUSH:
                return 2048;

            case HandRanking_Calculator.HAND_RANKING.STRAIGHT_FLUSH:
                return 1024;

            case HandRanking_Calculator.HAND_RANKING.FOUR_OF_A_KINDS:
                return 512;

            case HandRanking_Calculator.HAND_RANKING.FULL_HOUSE:
                return 256;

            case HandRanking_Calculator.HAND_RANKING.FLUSH:
                return 128;

            case HandRanking_Calculator.HAND_RANKING.STRAIGHT:
                return 64;

            case HandRanking_Calculator.HAND_RANKING.THREE_OF_A_KINDS:
                return 32;

            case HandRanking_Calculator.HAND_RANKING.TWO_FAIR:
                return 16;

            case HandRanking_Calculator.HAND_RANKING.ONE_FAIR:
                return 8;

            case HandRanking_Calculator.HAND_RANKING.HIGH_CARD:
                return 2;

            default:
                return 0;
        }
    }

    #region [ 사용자 차단 ]
    public void ClearBlockUser()
    {
        _listBlockChat.Clear();
    }

    /// <summary>
    /// Removes the user number only if it is listed. Because RegBlockUser never adds duplicates,
    /// one Remove is enough.
    /// </summary>
    public void DelBlockUser(int __iUsn)
    {
        if (_listBlockChat.Contains(__iUsn))
        {
            _listBlockChat.Remove(__iUsn);
        }
    }

    /// <summary>
    /// Adds a user number only once, which keeps the list free of duplicates.
    /// </summary>
    public void RegBlockUser(int __iUsn)
    {
        if (!_listBlockChat.Contains(__iUsn))
        {
            _listBlockChat.Add(__iUsn);
        }
    }

    /// <summary>
    /// A linear scan that returns true as soon as the user number is found.
    /// </summary>
    public bool IsBlockUser(int __iUsn)
    {
        foreach (var usn in _listBlockChat)
        {
            if (usn == __iUsn)
                return true;
        }

        return false;
    }
    #endregion
}
