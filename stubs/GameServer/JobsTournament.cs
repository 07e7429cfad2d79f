// Stand-in for the game's tournament server (J27-J30): the Sit & Go games and tournaments it runs, who
// registered, the account's tickets spent on them, and the tournament's table on the game server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StubServer
{
    static class JobsTournament
    {
        // What every ticket of the stand-in pays for: the register money of the Sit & Go it enters
        // (the ticket list names it, with the fee).
        internal const long TicketMoney = 10000;
        internal const long TicketFee = 1000;

        /// <summary>A Sit & Go game or a scheduled tournament: its option, seats, entry and players.</summary>
        internal class Tournament
        {
            public int No;
            public ushort OptionNo;
            public int Seats;
            public long Money;
            public bool Finished;
            public readonly List<Account> Players = new List<Account>();
        }

        static readonly Dictionary<int, Tournament> Tournaments = new Dictionary<int, Tournament>();

        /// <summary>A new Sit & Go game of an option, with its first player registered.</summary>
        internal static Tournament Open(int __no, ushort __optionNo, int __seats, long __money, Account __user)
        {
            Tournament t = new Tournament { No = __no, OptionNo = __optionNo, Seats = __seats, Money = __money };
            t.Players.Add(__user);
            __user.Registrations.Add(__no);
            lock (Tournaments)
                Tournaments[__no] = t;
            return t;
        }

        internal static Tournament Find(int __no)
        {
            lock (Tournaments)
            {
                Tournament t;
                return Tournaments.TryGetValue(__no, out t) ? t : null;
            }
        }

        /// <summary>The Sit & Go game this account is registered for and that is not over, if any.</summary>
        internal static Tournament SitAndGoOf(Account __user)
        {
            if (__user == null)
                return null;
            lock (Tournaments)
                return Tournaments.Values.FirstOrDefault(t => t.OptionNo != 0 && !t.Finished && t.Players.Contains(__user));
        }

        /// <summary>Spends one of the account's tickets on an entry of this register money; false when it has none for it.</summary>
        internal static bool SpendTicket(Account __user, long __money)
        {
            lock (__user.Tickets)
            {
                int no = __user.Tickets.Where(k => k.Value > 0).Select(k => k.Key).FirstOrDefault();
                if (__money != TicketMoney || no == 0)
                    return false;
                if (--__user.Tickets[no] == 0)
                    __user.Tickets.Remove(no);
                return true;
            }
        }
    }
}
