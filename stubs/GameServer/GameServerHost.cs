// Stand-in for the game's servers: starts the web part and the lobby part on 127.0.0.1 and holds the accounts.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace StubServer
{
    /// <summary>
    /// One account of the stand-in's in-memory table: the whole state that every answer, web and
    /// lobby, reads and changes.
    /// </summary>
    public class Account
    {
        // What a free refill gives, and how many a day.
        public const long FreeRefillMoney = 50000;
        public const int DailyFreeRefills = 3;

        public string Id;
        public string Password;
        public string Nickname;
        public int NicknameChanges;
        public string Email = "";
        public int UserNo;
        public long Money;
        public long Gold;
        // Gold put aside for the user from the rake of gold tables, until claimed.
        public long GoldRakeBack;
        public long SafeBox;
        public long DailyLossLimit;
        public int RefillsLeft = DailyFreeRefills;
        public string LoginToken = "";
        // False for an account whose identity is not verified yet (STUB_UNCERTIFIED): its lobby login is refused.
        public bool Certified = true;
        // True for an account that is to change its password (STUB_PASSWORD_CHANGE), until it does.
        public bool PasswordChange;
        // The lobby connection logged in as this account, null when none is.
        public LobbySession Session;
        // Tournament tickets held: ticket number -> how many.
        public readonly Dictionary<int, int> Tickets = new Dictionary<int, int>();
        // Gold tournament vouchers held: voucher number (the gold buy-in it pays) -> how many.
        public readonly Dictionary<int, int> Vouchers = new Dictionary<int, int>();
        // The tournaments registered for, by number.
        public readonly List<int> Registrations = new List<int>();
        // Gifts waiting in the inbox, until collected.
        public readonly List<Gift> Inbox = new List<Gift>();
        // Friends, by user number.
        public readonly List<int> Friends = new List<int>();
        // League: grade (1 lowest to 5), this season's points, last season's place (0 none) and points,
        // and its prize not yet taken.
        public byte LeagueGrade = 1;
        public long LeaguePoints;
        public int LeaguePrePlace;
        public long LeaguePrePoints;
        public long LeaguePrize;
        // This month's arena points.
        public long ArenaPoints;
        // The event game's last ranking: the account's place and its prize, not yet told.
        public int EventPlace;
        public long EventPrize;
        // Table play: hands played and won (0 Hold'em, 1 Omaha), the largest pot won, and the
        // actions taken (raise, call, fold, check).
        public readonly int[] Hands = new int[2];
        public readonly int[] Wins = new int[2];
        public long MaxGain;
        public readonly int[] Actions = new int[4];
        // The tables waited for (their wait lists), by table number, with the game server each names.
        public readonly Dictionary<int, byte> WaitTables = new Dictionary<int, byte>();
        // The profile's status text, the avatars owned (by code) and the one worn, and whether a lobby
        // connection is logged in as this account.
        public string Thinking = "";
        public readonly List<string> Avatars = new List<string>();
        public string Avatar = "";
        public bool Online;
    }

    /// <summary>A gift in an account's inbox: ItemType as the inbox list names it (0 chips), how much, from whom.</summary>
    public class Gift
    {
        public int Seq;
        // The server's post type of a gift (1 the operator's, 2 a friend's present).
        public int PostType = 1;
        public int SenderNo;
        public int ItemType;
        public long Count;
        public string Sender;
        public string Title;
    }

    /// <summary>
    /// A web call's parameters (the query, then a posted form), the path segments after its
    /// controller and action, and the server it came to.
    /// </summary>
    public class WebQuery : Dictionary<string, string>
    {
        public GameServerHost Host;
        public string[] Segments = new string[0];

        public WebQuery() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        /// <summary>The account whose user number the parameter names (USN, usn...), or null.</summary>
        public Account User(string __key)
        {
            string value;
            int userNo;
            return TryGetValue(__key, out value) && int.TryParse(value, out userNo) ? Host.FindAccount(userNo) : null;
        }
    }

    /// <summary>
    /// Settings (constructor arguments, else environment variables): STUB_WEB_PORT, STUB_LOBBY_PORT
    /// (0 or unset = a free port), STUB_ACCOUNTS ("id:pw,id2:pw2:e-mail", default "player1:secret1"),
    /// STUB_COUNTRY (default "US"), STUB_MONEY (chips of each account, default 1000000), STUB_UNCERTIFIED
    /// (IDs whose identity is not verified), STUB_INIT_STATE (the init answer's proc_stat[:proc_msg]),
    /// STUB_MONTHLY_ARENA (the init info's MonthlyArena switch, default Y), STUB_PASSWORD_CHANGE (IDs to change their password).
    /// </summary>
    public class GameServerHost : IDisposable
    {
        public const string Address = "127.0.0.1";

        public int WebPort { get; private set; }
        public int LobbyPort { get; private set; }
        public string WebUrl { get { return "http://" + Address + ":" + WebPort; } }
        public string Country { get; set; }
        public bool MonthlyArena { get; set; }
        public Action<string> Log = Console.WriteLine;

        // What the stand-in was asked, in order: "GET /path?query" and "packet hWord/lWord" lines, and
        // each lobby packet's bytes; tests read them.
        public readonly ConcurrentQueue<string> Seen = new ConcurrentQueue<string>();
        public readonly ConcurrentQueue<byte[]> Packets = new ConcurrentQueue<byte[]>();

        // Answers beyond the start's, registered by the jobs' files of this folder: a lobby packet by
        // (hWord, lWord); a web call by the last part of its path ("api_x_get.asp") or by its controller
        // and action ("shop/bonuspackage", the path segments after them handed on), lower case, from its
        // parameters.
        public static readonly Dictionary<(int, int), Action<LobbySession, byte[]>> LobbyAnswers = new Dictionary<(int, int), Action<LobbySession, byte[]>>();
        public static readonly Dictionary<string, Func<WebQuery, string>> WebAnswers = new Dictionary<string, Func<WebQuery, string>>();

        // The Sign in with Apple client secret the init answer hands out (AppleCode).
        public readonly string AppleClientSecret = Guid.NewGuid().ToString("N");

        readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        WebServer _web;
        LobbyServer _lobby;

        public GameServerHost(int __webPort = -1, int __lobbyPort = -1, string __accounts = null)
        {
            WebPort = __webPort >= 0 ? __webPort : Setting("STUB_WEB_PORT", 0);
            LobbyPort = __lobbyPort >= 0 ? __lobbyPort : Setting("STUB_LOBBY_PORT", 0);
            Country = Environment.GetEnvironmentVariable("STUB_COUNTRY") ?? "US";
            MonthlyArena = Environment.GetEnvironmentVariable("STUB_MONTHLY_ARENA") != "N";
            string list = __accounts ?? Environment.GetEnvironmentVariable("STUB_ACCOUNTS") ?? "player1:secret1";
            foreach (string entry in list.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = entry.IndexOf(':');
                if (colon <= 0)
                    continue;
                // "id:pw:e-mail" gives the account its e-mail.
                string[] parts = entry.Substring(colon + 1).Split(new[] { ':' }, 2);
                AddAccount(entry.Substring(0, colon).Trim(), parts[0].Trim(), parts.Length > 1 ? parts[1].Trim() : "");
            }
            foreach (Account account in Listed("STUB_UNCERTIFIED"))
                account.Certified = false;
            foreach (Account account in Listed("STUB_PASSWORD_CHANGE"))
                account.PasswordChange = true;
        }

        // The accounts whose IDs a setting lists ("id,id2"); an ID of no account is passed over.
        IEnumerable<Account> Listed(string __variable)
        {
            foreach (string id in (Environment.GetEnvironmentVariable(__variable) ?? "").Split(','))
            {
                Account account = FindAccount(id.Trim());
                if (account != null)
                    yield return account;
            }
        }

        /// <summary>A new account (also a sign-up's), named by its ID; null when the ID is taken.</summary>
        public Account AddAccount(string __id, string __password, string __email)
        {
            lock (_accounts)
            {
                if (_accounts.ContainsKey(__id))
                    return null;
                Account account = new Account();
                account.Id = __id;
                account.Password = __password;
                account.Email = __email;
                account.UserNo = 1001 + _accounts.Count;
                account.Nickname = account.Id;
                account.Money = Setting("STUB_MONEY", 1000000);
                // Each account starts with one kind of tournament ticket, numbered by the account, and
                // the operator's welcome gift of chips.
                account.Tickets[account.UserNo] = 2;
                account.Inbox.Add(new Gift { Seq = 1, ItemType = 0, Count = 10000, Sender = "Operator", Title = "Welcome" });
                _accounts[account.Id] = account;
                return account;
            }
        }

        static int Setting(string __name, int __default)
        {
            int value;
            return int.TryParse(Environment.GetEnvironmentVariable(__name), out value) ? value : __default;
        }

        public Account FindAccount(string __id)
        {
            Account account;
            lock (_accounts)
            {
                return __id != null && _accounts.TryGetValue(__id, out account) ? account : null;
            }
        }

        public Account FindAccount(int __userNo)
        {
            lock (_accounts)
            {
                foreach (Account account in _accounts.Values)
                {
                    if (account.UserNo == __userNo)
                        return account;
                }
                return null;
            }
        }

        public IEnumerable<Account> Accounts { get { lock (_accounts) { return new List<Account>(_accounts.Values); } } }

        /// <summary>Binds both parts; a port of 0 becomes the free port the system picked.</summary>
        public void Start()
        {
            TcpListener lobbyListener = new TcpListener(IPAddress.Parse(Address), LobbyPort);
            lobbyListener.Start();
            LobbyPort = ((IPEndPoint)lobbyListener.LocalEndpoint).Port;
            TcpListener webListener = new TcpListener(IPAddress.Parse(Address), WebPort);
            webListener.Start();
            WebPort = ((IPEndPoint)webListener.LocalEndpoint).Port;

            _lobby = new LobbyServer(this, lobbyListener);
            _web = new WebServer(this, webListener);
            Write("[server] web " + WebUrl + "  lobby " + Address + ":" + LobbyPort);
        }

        public void Stop()
        {
            if (_web != null)
                _web.Stop();
            if (_lobby != null)
                _lobby.Stop();
            _web = null;
            _lobby = null;
        }

        public void Dispose()
        {
            Stop();
        }

        // Accepts connections on a thread of its own, handing each to serve, until the listener stops.
        internal static void Listen(TcpListener __listener, string __name, Action<TcpClient> __serve)
        {
            System.Threading.Thread thread = new System.Threading.Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = __listener.AcceptTcpClient();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    __serve(client);
                }
            });
            thread.IsBackground = true;
            thread.Name = __name;
            thread.Start();
        }

        internal void Saw(string __line)
        {
            Seen.Enqueue(__line);
        }

        internal void Write(string __line)
        {
            Action<string> log = Log;
            if (log != null)
                log(__line);
        }
    }
}
