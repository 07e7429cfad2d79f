// Stand-in answers of the game's web servers for the economy jobs' web calls (J31 bonus package, J33 attendance, J35 bonus spin, J36 mini board game, J37 ad reward).
using System;
using System.Collections.Generic;
using System.Text;

namespace StubServer
{
    static class JobsEconomy
    {
        // What each account holds here beyond its chips: the attendance days taken (of five) and the
        // day of the last; the bonus spin's grade, when the next spin is due and the spin not
        // yet collected; the ads left today and when the next may be watched; the board game's place,
        // its tickets (three basic, a silver and a gold to start) and today's throws.
        class State
        {
            public int DaysTaken;
            public DateTime LastDay = DateTime.MinValue;
            public int SpinGrade = 1;
            public DateTime NextSpin = DateTime.MinValue;
            public string PendingSpin;
            public long PendingSpinChips;
            public int AdsLeft = AdsADay;
            public DateTime NextAd = DateTime.MinValue;
            public int TotalDistance;
            public int NowDistance;
            public int[] Tickets = { 3, 1, 1 };
            public int TodayThrows;
        }

        // The chips of one of the web servers' units (the init info's GameMoneyBalance).
        const long ChipsPerUnit = 10;
        const int AttendanceDays = 5;
        // A bonus spin's six prizes (units) by item grade, the bonus percent by user grade and by spin grade.
        static readonly long[] SpinPrizes = { 1000, 2000, 3000, 5000, 10000, 20000 };
        static readonly int[] UserGradeBonus = { 5, 10, 15, 20, 25, 30 };
        static readonly int[] SpinGradeBonus = { 0, 10, 20, 30, 40, 50 };
        static readonly TimeSpan SpinWait = TimeSpan.FromHours(4);
        const long AdReward = 10000;
        const int AdsADay = 5;
        static readonly TimeSpan AdWait = TimeSpan.FromMinutes(10);
        // The board: twenty squares of ten paces a round (the first at ten paces, the last at the round's
        // end), and the chips (ItemType 1) on each square: every fifth square 20,000, the others 1,000; a
        // first whole round pays 200,000.
        const int Squares = 20;
        // The numbers on each ticket type's wheel (the basic, silver and gold spins).
        static readonly int[][] Wheels = { new[] { 1, 2 }, new[] { 1, 2, 3, 4 }, new[] { 4, 5, 6 } };
        const int Pace = 10;
        const long RoundPrize = 200000;

        static long SquarePrize(int __square)
        {
            return __square % 5 == 4 ? 20000 : 1000;
        }

        static readonly Dictionary<int, State> States = new Dictionary<int, State>();
        static readonly Random Dice = new Random();

        static State Of(Account __user)
        {
            lock (States)
            {
                State state;
                if (!States.TryGetValue(__user.UserNo, out state))
                    States[__user.UserNo] = state = new State();
                return state;
            }
        }

        static int SecondsUntil(DateTime __at)
        {
            return Math.Max(0, (int)Math.Ceiling((__at - DateTime.UtcNow).TotalSeconds));
        }

        // The user a segment-style call names by its first segment.
        internal static Account SegmentUser(WebQuery __query)
        {
            int usn;
            return __query.Segments.Length > 0 && int.TryParse(__query.Segments[0], out usn) ? __query.Host.FindAccount(usn) : null;
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            // The bonus packages offered to the user (Shop/BonusPackage/{USN}/{Platform}/{Lanuage}): the
            // first chip product with a fifth more chips, buyable.
            GameServerHost.WebAnswers["shop/bonuspackage"] = query =>
            {
                if (SegmentUser(query) == null)
                    return "{\"BonusPackageList\":[]}";
                return "{\"BonusPackageList\":[{\"PackageType\":1,\"ProductsType\":1,\"MallCode\":\"chips_1\",\"ItemType\":1,\"ItemCount\":120000,"
                    + "\"BonusPercent\":20,\"PackagePrice\":0.99,\"PackageImageUrl\":\"\",\"BuyYN\":1,\"NextTimeSecond\":0,\"LeftProductsCount\":1,"
                    + "\"EndTimeSecond\":86400,\"NextPackageLeftTime\":0,\"PackageText\":\"\"}]}";
            };

            // The newcomer / returning-user attendance event (Attendance/NewUserInfo/{USN}): none runs
            // for the stand-in's accounts, so every user gets Result 12 (the plain daily bonus instead).
            GameServerHost.WebAnswers["attendance/newuserinfo"] = query =>
                "{\"Result\":" + (SegmentUser(query) == null ? 1 : 12) + "}";

            // Attendance (USN, CheckType 0 read, 1 claim): five days of chips, day n GiftCount 5n (thousands
            // of chips); a claim takes today's day once a day and credits it, else ReturnCode 12.
            GameServerHost.WebAnswers["api_attendance_get.asp"] = query =>
            {
                Account user = query.User("USN");
                string type;
                if (user == null || !query.TryGetValue("CheckType", out type) || (type != "0" && type != "1"))
                    return "{\"ReturnCode\":11}";
                State state = Of(user);
                lock (state)
                {
                    bool today = state.LastDay == DateTime.UtcNow.Date;
                    if (type == "1")
                    {
                        if (today)
                            return "{\"ReturnCode\":12}";
                        state.DaysTaken = state.DaysTaken % AttendanceDays + 1;
                        state.LastDay = DateTime.UtcNow.Date;
                        lock (user)
                            user.Money += state.DaysTaken * 5 * 1000L;
                        return "{\"ReturnCode\":0}";
                    }
                    // A new round starts the day after the fifth was taken.
                    int taken = today || state.DaysTaken < AttendanceDays ? state.DaysTaken : 0;
                    StringBuilder sb = new StringBuilder("{\"ReturnCode\":0,\"AttendanceToday\":").Append(today ? 1 : 0)
                        .Append(",\"AttendanceLeftTime\":").Append((int)(DateTime.UtcNow.Date.AddDays(1) - DateTime.UtcNow).TotalMinutes).Append(",\"AttendanceContent\":[");
                    for (int day = 1; day <= AttendanceDays; day++)
                    {
                        sb.Append(day == 1 ? "" : ",").Append("{\"AttendanceDay\":").Append(day).Append(",\"StandardDate\":\"\",\"AttendanceCheck\":")
                            .Append(day <= taken ? 1 : 0).Append(",\"GiftType\":1,\"GiftCount\":").Append(day * 5).Append(",\"GiftName\":0}");
                    }
                    return sb.Append("]}").ToString();
                }
            };

            // The user's diamonds: no account holds any here (the login info's n64Diamond is 0 too).
            GameServerHost.WebAnswers["api_diamondinfo_get.asp"] = query =>
            {
                Account user = query.User("USN");
                return user == null ? "{\"ReturnCode\":11}" : "{\"ReturnCode\":0,\"Diamond\":0}";
            };

            // The bonus spin's state: the prizes and bonus tables, the spin grade, the seconds to the
            // next spin (0: one is due).
            GameServerHost.WebAnswers["api_bonusspin_userinfo_get.asp"] = query =>
            {
                Account user = query.User("USN");
                if (user == null)
                    return "{\"ReturnCode\":11}";
                State state = Of(user);
                StringBuilder sb = new StringBuilder("{\"ReturnCode\":0,\"UserGrade\":1,\"SpinGrade\":");
                lock (state)
                    sb.Append(state.SpinGrade).Append(",\"SpinCoin\":0,\"SpinCoinRemainingTime\":0,\"SpinRemainingTime\":").Append(SecondsUntil(state.NextSpin));
                sb.Append(",\"MegaSpinYN\":0,\"MegaSpinShopOpenYN\":0,\"MegaSpinShopRemainTime\":0,\"MegaSpinMaxPrize\":0,\"ItemList\":[");
                for (int i = 0; i < SpinPrizes.Length; i++)
                    sb.Append(i == 0 ? "" : ",").Append("{\"ItemGrade\":").Append(i + 1).Append(",\"ItemCount\":").Append(SpinPrizes[i]).Append('}');
                sb.Append("],\"UserGradeList\":[");
                for (int i = 0; i < UserGradeBonus.Length; i++)
                    sb.Append(i == 0 ? "" : ",").Append("{\"UserGrade\":").Append(i + 1).Append(",\"BonusPercent\":").Append(UserGradeBonus[i]).Append('}');
                sb.Append("],\"SpinGradeList\":[");
                for (int i = 0; i < SpinGradeBonus.Length; i++)
                    sb.Append(i == 0 ? "" : ",").Append("{\"BonusGrade\":").Append(i + 1).Append(",\"BonusPercent\":").Append(SpinGradeBonus[i]).Append('}');
                return sb.Append("]}").ToString();
            };

            // A spin (USN, UserGrade, SpinType): when one is due, a prize grade is drawn, the grades'
            // bonuses added, and the result kept until collected; the next spin waits. Else ReturnCode 11.
            GameServerHost.WebAnswers["api_bonusspin_spinplay_set.asp"] = query =>
            {
                Account user = query.User("USN");
                if (user == null)
                    return "{\"ReturnCode\":11}";
                State state = Of(user);
                lock (state)
                {
                    if (SecondsUntil(state.NextSpin) > 0 || state.PendingSpin != null)
                        return "{\"ReturnCode\":11}";
                    int grade;
                    lock (Dice)
                        grade = Dice.Next(1, SpinPrizes.Length + 1);
                    long prize = SpinPrizes[grade - 1];
                    long spinBonus = prize * SpinGradeBonus[state.SpinGrade - 1] / 100;
                    long userBonus = prize * UserGradeBonus[0] / 100;
                    long total = prize + spinBonus + userBonus;
                    StringBuilder sb = new StringBuilder("{\"ReturnCode\":0,\"SpinType\":1,\"UserGrade\":1,\"SpinGrade\":").Append(state.SpinGrade)
                        .Append(",\"ItemGrade\":").Append(grade).Append(",\"ItemCount\":").Append(prize)
                        .Append(",\"SpinGradeBonusPercent\":").Append(SpinGradeBonus[state.SpinGrade - 1]).Append(",\"SpinGradeBonusItemCount\":").Append(spinBonus)
                        .Append(",\"UserGradeBonusPercent\":").Append(UserGradeBonus[0]).Append(",\"UserGradeBonusItemCount\":").Append(userBonus)
                        .Append(",\"MegaSpinBonusPercent\":0,\"MegaSpinBonusItemCount\":0,\"BonusItemCount\":").Append(spinBonus + userBonus)
                        .Append(",\"TotalItemCount\":").Append(total).Append(",\"ItemList\":[");
                    for (int i = 0; i < SpinPrizes.Length; i++)
                        sb.Append(i == 0 ? "" : ",").Append("{\"ItemCount\":").Append(SpinPrizes[i]).Append('}');
                    state.PendingSpin = sb.Append("]}").ToString();
                    state.PendingSpinChips = total * ChipsPerUnit;
                    state.NextSpin = DateTime.UtcNow + SpinWait;
                    state.SpinGrade = Math.Min(state.SpinGrade + 1, SpinGradeBonus.Length);
                    return state.PendingSpin;
                }
            };

            // Collecting the spin's result: its chips are credited; with none kept, ReturnCode 11.
            GameServerHost.WebAnswers["api_bonusspin_spinbonusitem_set.asp"] = query =>
            {
                Account user = query.User("USN");
                if (user == null)
                    return "{\"ReturnCode\":11}";
                State state = Of(user);
                lock (state)
                {
                    string result = state.PendingSpin;
                    if (result == null)
                        return "{\"ReturnCode\":11}";
                    lock (user)
                        user.Money += state.PendingSpinChips;
                    state.PendingSpin = null;
                    return result;
                }
            };

            // The spin's play log (USN): a spin not yet collected comes back whole (ReturnCode 0, the lobby
            // opens it to be collected); with none, ReturnCode 12. Both with the seconds to the next spin.
            GameServerHost.WebAnswers["api_bonusspin_playlog_get.asp"] = query =>
            {
                Account user = query.User("USN");
                if (user == null)
                    return "{\"ReturnCode\":11}";
                State state = Of(user);
                lock (state)
                {
                    string wait = "\"SpinRemainingTime\":" + SecondsUntil(state.NextSpin);
                    return state.PendingSpin == null ? "{\"ReturnCode\":12," + wait + "}" : "{" + wait + "," + state.PendingSpin.Substring(1);
                }
            };

            // The board game (MiniBoardGame/BasicInfo): running till the day's end, one ticket type a
            // blind, each square's prize and the prize for the first whole round.
            GameServerHost.WebAnswers["miniboardgame/basicinfo"] = query =>
            {
                string end = DateTime.UtcNow.Date.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss");
                StringBuilder sb = new StringBuilder("{\"Result\":0,\"RtnMsg\":\"\",\"GameStatus\":1,\"StartDate\":\"")
                    .Append(DateTime.UtcNow.Date.ToString("yyyy-MM-dd HH:mm:ss")).Append("\",\"GameEndDate\":\"").Append(end).Append("\",\"EventEndDate\":\"").Append(end)
                    .Append("\",\"NewCountingTime\":").Append(SecondsUntil(DateTime.UtcNow.Date.AddDays(1)))
                    .Append(",\"HoldemBlindInfo\":[{\"BigBlind\":100,\"TicketType\":1},{\"BigBlind\":1000,\"TicketType\":2},{\"BigBlind\":10000,\"TicketType\":3}]")
                    .Append(",\"OmahaBlindInfo\":[{\"BigBlind\":100,\"TicketType\":1}],\"Distance_PrizeInfo\":[");
                for (int i = 0; i < Squares; i++)
                    sb.Append(i == 0 ? "" : ",").Append("{\"Distance\":").Append((i + 1) * Pace).Append(",\"DistanceColor\":").Append(i % 3).Append(",\"ItemType\":1,\"ItemCount\":").Append(SquarePrize(i)).Append('}');
                return sb.Append("],\"TotalDistance_PrizeInfo\":[{\"Distance\":").Append(Squares * Pace).Append(",\"DistanceColor\":0,\"ItemType\":1,\"ItemCount\":").Append(RoundPrize).Append("}]}").ToString();
            };

            // The user's place on the board, tickets and today's throws (MiniBoardGame/UserInfo/{USN}).
            GameServerHost.WebAnswers["miniboardgame/userinfo"] = query =>
            {
                Account user = SegmentUser(query);
                if (user == null)
                    return "{\"Result\":1}";
                State state = Of(user);
                lock (state)
                {
                    return "{\"Result\":0,\"RtnMsg\":\"\",\"TotalDistance\":" + state.TotalDistance + ",\"NowDistance\":" + state.NowDistance + ",\"Ticket1\":" + state.Tickets[0]
                        + ",\"Ticket2\":" + state.Tickets[1] + ",\"Ticket3\":" + state.Tickets[2] + ",\"TodayCount\":" + state.TodayThrows
                        + ",\"ItemType1\":0,\"ItemCount1\":0,\"ItemType2\":0,\"ItemCount2\":0}";
                }
            };

            // A throw (MiniBoardGame/GamePlay/{USN}/{TicketType}): a ticket of that type is spent, its
            // wheel spun and the piece moved; a prize square's chips, and a whole round's, are credited.
            // Without a ticket, Result 12.
            GameServerHost.WebAnswers["miniboardgame/gameplay"] = query =>
            {
                Account user = SegmentUser(query);
                int type;
                if (user == null || query.Segments.Length < 2 || !int.TryParse(query.Segments[1], out type) || type < 1 || type > 3)
                    return "{\"Result\":1}";
                State state = Of(user);
                lock (state)
                {
                    if (state.Tickets[type - 1] == 0)
                        return "{\"Result\":12}";
                    state.Tickets[type - 1]--;
                    state.TodayThrows++;
                    int[] wheel = Wheels[type - 1];
                    int roll;
                    lock (Dice)
                        roll = wheel[Dice.Next(wheel.Length)];
                    // The piece moves roll squares; it takes the square it lands on, and the first whole round.
                    long round = state.TotalDistance < Squares * Pace && state.TotalDistance + roll * Pace >= Squares * Pace ? RoundPrize : 0;
                    state.TotalDistance += roll * Pace;
                    state.NowDistance = (state.TotalDistance - Pace) % (Squares * Pace) + Pace;
                    long square = SquarePrize(state.NowDistance / Pace - 1);
                    lock (user)
                        user.Money += square + round;
                    return "{\"Result\":0,\"RtnMsg\":\"\",\"RollNumber\":" + roll + ",\"TotalDistance\":" + state.TotalDistance + ",\"NowDistance\":" + state.NowDistance
                        + ",\"ItemType1\":1,\"ItemCount1\":" + square + ",\"ItemType2\":1,\"ItemCount2\":" + round + "}";
                }
            };

            // The ad reward (Shop/AdvertisingGift/{USN}/{SetType}/{Advertising}): SetType 0 asks the ads
            // left and the wait; 3 reports an ad watched to the end, which credits the reward when one is
            // due (else Result 11) and starts the next wait, after the day's last one till the day's reset,
            // which gives the day's ads again.
            GameServerHost.WebAnswers["shop/advertisinggift"] = query =>
            {
                Account user = SegmentUser(query);
                if (user == null || query.Segments.Length < 2)
                    return "{\"Result\":1}";
                State state = Of(user);
                lock (state)
                {
                    if (state.AdsLeft == 0 && SecondsUntil(state.NextAd) == 0)
                        state.AdsLeft = AdsADay;
                    int result = 0;
                    if (query.Segments[1] == "3")
                    {
                        if (state.AdsLeft == 0 || SecondsUntil(state.NextAd) > 0)
                            result = 11;
                        else
                        {
                            state.AdsLeft--;
                            state.NextAd = state.AdsLeft == 0 ? DateTime.UtcNow.Date.AddDays(1) : DateTime.UtcNow + AdWait;
                            lock (user)
                                user.Money += AdReward;
                        }
                    }
                    return "{\"Result\":" + result + ",\"AdCount\":" + state.AdsLeft + ",\"SendChip\":" + AdReward + ",\"RemainTime\":" + SecondsUntil(state.NextAd) + "}";
                }
            };
        }
    }
}
