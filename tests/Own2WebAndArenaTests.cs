using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class Own2WebAndArenaTests
{
    // The parameter text APIManager.SendAPI appends to the request's address.
    static string Url(API_HEADER_REQ req, APIManager.eParamType type)
    {
        MethodInfo make = typeof(APIManager).GetMethod("MakeStringParam", BindingFlags.NonPublic | BindingFlags.Instance)
            .MakeGenericMethod(req.GetType());
        return req.GetWebUrl((string)make.Invoke(new APIManager(), new object[] { req, type }));
    }

    [Fact]
    public void SignInQueryMatchesTheHandWrittenLoginQuery()
    {
        GlobalDefine.szApiUrl = "http://api.test";
        API_SignIn_Req req = new API_SignIn_Req();
        req.UserId = "user%40mail";
        req.SiteKey = 161;
        req.MediaSource = "ms";
        req.Campaign = "cp";
        req.AdSet = "ad";
        req.LangType = 2;

        Assert.Equal("http://api.test/mobile/member/api_Member_set.asp?UserId=user%40mail&SiteKey=161&MediaSource=ms&Campaign=cp&AdSet=ad&LangType=2",
            Url(req, APIManager.eParamType.QueryString));
    }

    [Fact]
    public void BonusPackageSegmentsFollowTheCallersOrder()
    {
        GlobalDefine.szApiUrl2 = "http://api2.test";
        Protocols.API_BonusPackage_Req req = new Protocols.API_BonusPackage_Req();
        req.USN = 7;
        req.Platform = 2;
        req.Lanuage = 1;

        Assert.Equal("http://api2.test/api/Shop/BonusPackage/7/2/1", Url(req, APIManager.eParamType.Segment));
    }

    [Fact]
    public void DailyRankingPrizePoolIsTheSumOfTheListedPrizes()
    {
        List<byte> body = new List<byte>();
        body.AddRange(BitConverter.GetBytes(40));
        body.AddRange(BitConverter.GetBytes(3));
        body.AddRange(BitConverter.GetBytes(900L));
        for (int i = 0; i < MPSC_MonthlyArenaDailyRankingRes.eMAX_DAILY_RANKING; i++)
        {
            body.AddRange(BitConverter.GetBytes(i + 1));
            body.AddRange(BitConverter.GetBytes(1000 + i));
            body.AddRange(new byte[33]);
            body.AddRange(BitConverter.GetBytes(10L));
            body.AddRange(BitConverter.GetBytes(i < 3 ? 100L * (i + 1) : 0L));
        }
        MPSC_MonthlyArenaDailyRankingRes res = new MPSC_MonthlyArenaDailyRankingRes();
        res.ReadContent(body.ToArray(), 0);

        MonthlyArena.InGame.DailyRanking ranking = new MonthlyArena.InGame.DailyRanking();
        ranking.PackData = res;

        Assert.Equal(600L, ranking.TotalPrize);
    }

    [Fact]
    public void ArenaRankingPagesAddUpAndCarryTheUsersRank()
    {
        MonthlyArena.Data.PacketData data = new MonthlyArena.Data.PacketData();
        for (int page = 0; page < 2; page++)
        {
            LMSC_MonthlyArenaRankingListRes res = new LMSC_MonthlyArenaRankingListRes();
            res.nMyMonthlyRanking = 120;
            res.n64MyMonthlyWinPoint = 77;
            res.infos = new List<MS_MonthlyRankingInfo> { new MS_MonthlyRankingInfo(), new MS_MonthlyRankingInfo() };
            data.PushPacket_ArenaRankingList(res);
        }

        Assert.Equal(4, data.GetCurrentArenaRankingList().Count);
        Assert.Equal(120, data.GetCurrentMyRanking().iRank);
        Assert.Equal(77L, data.GetCurrentMyRanking().lPoint);

        data.RestoreData();
        Assert.Empty(data.GetCurrentArenaRankingList());
    }

    [Fact]
    public void ArenaGradesFollowThePrizeBands()
    {
        Assert.Equal(MonthlyArena.DEF.eGrade.NONE, MonthlyArena.DEF.Get_GradeByRank(0));
        Assert.NotEqual(MonthlyArena.DEF.eGrade.baron, MonthlyArena.DEF.Get_GradeByRank(30));
        Assert.Equal(MonthlyArena.DEF.eGrade.baron, MonthlyArena.DEF.Get_GradeByRank(51));
        Assert.Equal(MonthlyArena.DEF.eGrade.NONE, MonthlyArena.DEF.Get_GradeByRank(101));
        Assert.Equal("", MonthlyArena.DEF.Get_SpriteName_UserBox(MonthlyArena.DEF.eGrade.baron));
    }
    [Fact]
    public void ListedHoldemStakeIsTheBuyinOfAGoldTableOption()
    {
        TableOption option = new TableOption();
        option.wTableOptionNo = 901;
        option.bSINo = (byte)FieldGameRule.ENUM_FIELD_TYPE.FIELD_ELITE;
        option.n64SeedMoney = 200;
        TableOptions options = DataHelper.Instance().FindOrCreateNew<TableOptions>();
        options.table[option.wTableOptionNo] = option;
        try
        {
            Dictionary<long, byte> stakes = new Dictionary<long, byte>();
            MakeRoom.Buyin.TakeOut_BuyinDict(MakeRoom.GameKind.TYPE.holdem, ref stakes);

            long stake = MakeRoom.Buyin.Calc_Buyin(option.n64SeedMoney);
            Assert.True(stakes.ContainsKey(stake));
            Assert.True(MakeRoom.GameKind.IsValid_Tab(MakeRoom.GameKind.TYPE.holdem, stakes[stake]));
            Assert.False(MakeRoom.GameKind.IsValid_Tab(MakeRoom.GameKind.TYPE.omaha, stakes[stake]));
        }
        finally
        {
            options.table.Remove(option.wTableOptionNo);
        }
    }
}
