
/// <summary>
/// Static store for hand history. currentHandHistoryData accumulates the hand in progress, and
/// fixedHandHistoryDatas holds finished hands copied from it, alongside global game-number,
/// money-type and four-colour-deck settings. SetGameInfo resets and seeds the current hand. At hand
/// end, SetFixGameInfo copies it into the fixed collection only when Starting is set and the pot is
/// above zero, then clears Starting and resets the current hand. Clear resets everything; both data
/// objects are created once, at class initialization.
/// </summary>
public class HandHistoryData
{
    public const byte EMPTY_CARD_VALUE = 128;

    public static readonly HandHistoryGameInfo currentHandHistoryData = DataHelper.Instance().FindOrCreateNew<HandHistoryGameInfoPlaying>();
    public static readonly HandHistoryGameInfos fixedHandHistoryDatas = DataHelper.Instance().FindOrCreateNew<HandHistoryGameInfos>();
    public static byte bSINo;
    public static Define.eMoneyType eMoneyType;
    public static bool is4ColorDeck;

    private static bool _isStartFlag = false;
    public static bool Starting { get { return _isStartFlag; } set { _isStartFlag = value; } }
    /// <summary>
    /// Index 0 of the fixed collection; HandHistoryPopup checks this entry before drawing any page.
    /// </summary>
    public static HandHistoryGameInfo fixedHandHistoryData { get { return fixedHandHistoryDatas.GetItem(0); } }

    public static int GetFixedHandHistoryCount()
    {
        if (fixedHandHistoryDatas == null || fixedHandHistoryDatas.listInfo == null)
            return 0;
        return fixedHandHistoryDatas.listInfo.Count;
    }
    public static HandHistoryGameInfo GetFixedHandHIstoryData(int __iIndex) { return fixedHandHistoryDatas.GetItem(__iIndex); }

    public static void Clear()
    {
        bSINo = 0;
        eMoneyType = Define.eMoneyType.MONEY_DEFAULT;
        is4ColorDeck = false;
        _isStartFlag = false;

        currentHandHistoryData.Reset();
        fixedHandHistoryDatas.Reset();
    }

    private static bool IsFixDataHistory()
    {
        bool bRet = false;

        // A hand with a total pot of 0, or one recorded while Starting is false, is not kept.
        if (currentHandHistoryData.lTotalPot > 0)
            bRet = true;

        return bRet && Starting;
    }

    public static void SetFixGameInfo()
    {

        if (IsFixDataHistory() == true)
        {
            fixedHandHistoryDatas.Copy(currentHandHistoryData);
        }

        Starting = false;

        currentHandHistoryData.Reset();
    }

    public static void SetGameInfo(byte __bSINo, byte __bMaxUser, long __lSBlind, long __lBBlind)
    {
        currentHandHistoryData.Reset();
        currentHandHistoryData.SetDefaultGameInfo(__bSINo, __bMaxUser, __lSBlind, __lBBlind);
    }

    public static void SetMoneyType(Define.eMoneyType __moneyType)
    {
        eMoneyType = __moneyType;
    }
}
