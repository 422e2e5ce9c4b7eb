// Part of the game-server stand-in: the endpoints. Each answer is computed from the request and the
// accounts. Common keys (mainte, ban, ver_android, atd_android) go into every map answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace GameServer
{
    public sealed class Game
    {
        public const int ServerAppVersion = 1103;
        const int SessionError = 9;

        readonly Server server;
        readonly string resources;
        readonly MasterTables tables;
        readonly Random random = new Random(1);
        readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        readonly Dictionary<string, Account> sessions = new Dictionary<string, Account>();
        readonly DateTime started = DateTime.Now;

        // Switches a test sets through _control.php.
        public string Mainte = "0";
        public int AppVersion = ServerAppVersion;

        // the asset table's date: the newest download table's time
        DateTime AssetTableDate
        {
            get
            {
                List<string> files = DownloadTables();
                DateTime t = files.Count == 0 ? new DateTime(2000, 1, 1) : files.Max(f => File.GetLastWriteTime(f));
                return new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second);
            }
        }

        public Game(Server server, string resourcesRoot)
        {
            this.server = server;
            resources = resourcesRoot;
            tables = new MasterTables(resourcesRoot);
            // other players, for friends, searches and rentals
            foreach (string name in new[] { "Aoi", "Ren", "Sora" })
            {
                Account npc = NewAccount(name);
                npc.Level = 5 + accounts.Count;
                npc.Medal = accounts.Count;
                for (int i = 0; i < 7; i++) { npc.BestId[i] = new[] { 1, 4, 3 }[(i + accounts.Count) % 3]; npc.BestLevel[i] = npc.Level; npc.BestAbility[i] = (i % 3) + "," + (i % 3 + 1); }
            }
        }

        const int WelcomeCoins = 66, WelcomeFriendPoints = 67;   // GiftItem ItemIDs

        Account NewAccount(string name, string code = null)
        {
            while (code == null || accounts.ContainsKey(code)) code = random.Next(100000, 1000000).ToString();
            var a = new Account { InviteCode = code, Name = name ?? "Player" + code, GRCoin = 0 };
            accounts[code] = a;
            // the welcome gifts of the GiftItem table: 5 coins and 100 friend points
            a.AddPresent("運営", WelcomeCoins, GiftValue(WelcomeCoins), Now);
            a.AddPresent("運営", WelcomeFriendPoints, GiftValue(WelcomeFriendPoints), Now);
            // the start horses that the client gives a new player: the cards of the first TutorialStartCard row
            var start = tables.Rows("Download/TutorialStartCard").FirstOrDefault();
            foreach (string column in new[] { "CardProfileNo01", "CardProfileNo02", "CardProfileNo03" })
                if (MasterTables.Int(start, column) >= 0) a.AddCard(MasterTables.Int(start, column));
            return a;
        }

        DateTime Now { get { return DateTime.Now + Clock; } }
        public TimeSpan Clock = TimeSpan.Zero;

        public Answer Handle(Request req)
        {
            if (req.Path.StartsWith("AssetBundle/")) return Bundle(Path.GetFileName(req.Path));
            switch (req.Path)
            {
                case "_control.php": return Control(req);
                case "GetServerStatus2.php": return Map(req, ServerStatus(req));
                case "GetServerStatus.php": return Map(req, new Dictionary<string, object> { ["svtime"] = Now.ToString("yyyyMMddHHmmss"), ["sv0ip"] = "127.0.0.1:" + server.Port, ["sv0dir"] = "/", ["sv0live"] = Mainte == "0" ? 0 : 1 });
                case "GetSessionKey.php": return SessionKey(req);
                case "GetOneTimeKey.php": return Map(req, new Dictionary<string, object> { ["result"] = 0, ["OneTime"] = Guid.NewGuid().ToString("N").Substring(0, 16) });
                case "AssetVersion.php": return Map(req, new Dictionary<string, object> { ["result"] = 0, ["version"] = BundleVersion(req.Get("f")) });
                case "notice.php": case "aosct.php": case "privacy.php": case "guide.php":
                    return new Answer { Raw = Encoding.UTF8.GetBytes("<html><body>" + req.Path + "</body></html>"), ContentType = "text/html" };
            }
            Account a = Session(req);
            switch (req.Path)
            {
                case "Message.php": return Map(req, Telop(a));
                case "GetOshiraseDate.php": return Map(req, new Dictionary<string, object> { ["result"] = 0, ["datetime"] = started.ToString("yyyyMMddHHmmss") });
            }
            if (a == null) return Map(req, new Dictionary<string, object> { ["result"] = SessionError });
            Dictionary<string, object> m;
            switch (req.Path)
            {
                case "buy.php": m = Buy(req, a); break;
                case "roulette.php": m = Roulette(req, a); break;
                case "present.php": m = PresentBox(req, a); break;
                case "option.php": m = Serial(req, a); break;
                case "friend.php": m = Friend(req, a); break;
                case "race.php": m = Race(req, a); break;
                case "User.php": m = User(req, a); break;
                case "tutorial.php": m = Tutorial(req, a); break;
                case "winfive.php": m = WinFive(req, a); break;
                case "recovery.php": m = Recovery(req, a); break;
                case "dataTakeOver.php": m = TakeOver(req, a); break;
                default: return new Answer { Status = 404, Raw = Encoding.UTF8.GetBytes("not found: " + req.Path) };
            }
            if (m == null) return new Answer { Status = 403, Raw = Encoding.UTF8.GetBytes("refused: " + req.Path) };
            m["ban"] = a.Banned ? 1 : 0;
            return Map(req, m);
        }

        Answer Map(Request req, Dictionary<string, object> m)
        {
            if (!m.ContainsKey("mainte")) m["mainte"] = Mainte;
            m["ver_android"] = AppVersion;
            m["atd_android"] = AssetTableDate.ToString("yyyyMMddHHmmss");
            return new Answer { Map = m };
        }

        // Test switches: now=<yyyyMMddHHmmss> (the server's clock), mainte=<0|1|text>, ban=<0|1> (the caller's session), ver=<n>, expire=1 (drop all sessions);
        // for the caller's account: coin=<n>, monthly=<n> (the month's purchases), csize=<n> (card-box size).
        Answer Control(Request req)
        {
            if (req.Has("mainte")) Mainte = req.Get("mainte");
            if (req.Has("now")) Clock = DateTime.ParseExact(req.Get("now"), "yyyyMMddHHmmss", null) - DateTime.Now;
            if (req.Has("ver")) AppVersion = req.GetInt("ver");
            if (req.Has("expire")) sessions.Clear();
            Account a = Session(req);
            if (req.Has("ban") && a != null) a.Banned = req.GetInt("ban") == 1;
            if (req.Has("coin") && a != null) a.GRCoin = req.GetInt("coin");
            if (req.Has("monthly") && a != null) a.MonthlySpent = req.GetInt("monthly");
            if (req.Has("csize") && a != null) a.CardListSize = req.GetInt("csize");
            return new Answer { Raw = Encoding.UTF8.GetBytes("ok"), ContentType = "text/plain" };
        }

        Account Session(Request req)
        {
            // the first live session among the cookies, else the session key in the form
            Account a;
            foreach (string cookie in req.SessionCookies) if (sessions.TryGetValue(cookie, out a)) return a;
            if (sessions.TryGetValue(req.Get("s"), out a)) return a;
            return null;
        }

        Dictionary<string, object> ServerStatus(Request req)
        {
            // the server points the client back at itself
            return new Dictionary<string, object>
            {
                ["svtime"] = Now.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture),
                ["sv2http"] = server.BaseUrl,
                ["sv2https"] = server.BaseUrl,
                ["sv2dir"] = "",
                ["sv2live"] = Mainte == "0" ? 0 : 1,
            };
        }

        Answer SessionKey(Request req)
        {
            int result;
            Account a;
            string id = req.Get("id");
            if (id.Length > 0 && accounts.TryGetValue(id, out a)) result = 0;
            else if (id.Length > 0) { a = NewAccount(null, id); result = 2; }  // not on the server: made anew under that id
            else { a = NewAccount(null); result = 1; }
            string key = Guid.NewGuid().ToString("N");
            sessions[key] = a;
            a.LastLogin = Now;
            Answer answer = Map(req, new Dictionary<string, object> { ["result"] = result.ToString(), ["id"] = a.InviteCode });
            answer.SetCookie = "PHPSESSID=" + key + "; path=/";
            return answer;
        }

        static readonly string[] TelopKeys = { "Common", "Home", "MyBest", "Directory", "GRCH", "NEWS", "Present", "HorseBOX", "Strengthening", "Evolution", "DreamRace", "RaceMenu", "HorseSelect", "RaceComment", "RaceCard", "OrderOfArrival", "RideGrade", "OneDayRoulette", "FriendRequest", "GachaMenu", "ShopMenu", "GRCoin", "HeartRepair", "CardBoxExtension", "FriendMenu", "FriendInvitation", "FriendSearch" };

        Dictionary<string, object> Telop(Account a)
        {
            var m = new Dictionary<string, object>();
            foreach (string k in TelopKeys) m[k] = k;
            m["Common"] = Now.ToString("yyyy/MM/dd") + " のお知らせ";
            if (a == null) return m;
            m["Home"] = "ようこそ " + a.Name + " さん";
            m["Present"] = "プレゼントが " + a.Presents.Count + " 件あります";
            m["GRCoin"] = "GRコイン " + a.GRCoin + " 枚";
            m["HorseBOX"] = "所持カード " + a.Cards.Count + "/" + a.CardListSize;
            m["FriendMenu"] = "フレンド " + a.Friends.Count + "/" + a.FriendWaku;
            m["FriendRequest"] = "フレンド申請 " + a.RequestsFrom.Count + " 件";
            m["HeartRepair"] = "ハート " + a.Hearts;
            return m;
        }

        // ---- shop ----
        static readonly int[] CoinPacks = { 1, 5, 15, 30, 50 };
        static readonly int[] CoinPrices = { 100, 500, 1500, 3000, 5000 };

        // items bought with coins, by shop number: hearts (6..15) n for n coins, card-box size (16..25) 5n for 2n coins
        static int ItemCount(int no) { return no <= 15 ? no - 5 : (no - 15) * 5; }
        static int ItemPrice(int no) { return no <= 15 ? no - 5 : (no - 15) * 2; }

        Dictionary<string, object> Buy(Request req, Account a)
        {
            var m = new Dictionary<string, object> { ["result"] = 0 };
            if (req.Get("m") == "catalog")
            {
                m["monthly"] = a.MonthlySpent;
                for (int i = 0; i < 5; i++)
                {
                    m["productID" + (i + 1)] = "jp.co.welvaren.id2.gallop_racer.gr_coin_" + CoinPacks[i].ToString("00");
                    m["count" + (i + 1)] = CoinPacks[i];
                    m["price" + (i + 1)] = CoinPrices[i];
                }
                for (int no = 6; no <= 25; no++) { m["count" + no] = ItemCount(no); m["price" + no] = ItemPrice(no); }
                foreach (int id in new[] { 1, 6, 16 }) m["coment" + id] = 0;
                return m;
            }
            if (req.Get("m") != "receipt") { m["result"] = 1; return m; }
            int pno = req.GetInt("pno", -1), count = req.GetInt("count"), price = req.GetInt("price");
            if (req.Has("sig"))
            {
                // a store receipt: the signed data must name the product that is claimed
                string sig = req.Get("sig");
                if (string.IsNullOrEmpty(sig) || !sig.Contains("\"" + req.Get("pid") + "\"") || count <= 0)
                {
                    m["result"] = 2;
                    m["message"] = "invalid receipt";
                }
                else
                {
                    a.GRCoin += count;
                    a.MonthlySpent += price;
                }
                m["GRCoin"] = a.GRCoin;
                return m;
            }
            // an item bought with coins: hearts (stock) or card-box size (csize), at the catalogue's count and price; 1..5 are coin packs
            if (pno <= 5 || pno > 25) return Fail(m, 1);
            count = ItemCount(pno);
            price = ItemPrice(pno);
            if (price > a.GRCoin) { m["result"] = 3; m["GRCoin"] = a.GRCoin; return m; }
            a.GRCoin -= price;
            if (pno >= 16) a.CardListSize += count; else a.Hearts += count;
            m["GRCoin"] = a.GRCoin;
            m["stock"] = a.Hearts;
            m["csize"] = a.CardListSize;
            return m;
        }

        // ---- gacha and one-day roulette ----
        Dictionary<string, object> Roulette(Request req, Account a)
        {
            var m = new Dictionary<string, object> { ["result"] = 0 };
            switch (req.GetInt("m"))
            {
                case 6:
                    m["friend_cg"] = 1; m["friend_cp"] = 0; m["pay_cg"] = 1; m["pay_cp"] = 0;
                    m["event_cg"] = -1; m["event_cp"] = 0; m["event_use"] = "";
                    m["event_ticket"] = a.GachaTicket; m["premium_ticket"] = a.PremiumTicket;
                    return m;
                case 2:
                {
                    // g: the gacha, c: the draws, t: the tickets used for them (rare gacha, event and premium tickets);
                    // the rest is paid at the price of GachaPrice / GachaEventPrice, in coins or friend points
                    string kind = req.Get("g");
                    int times = Math.Max(1, Math.Min(10, req.GetInt("c", 1)));
                    int tickets = Math.Max(0, Math.Min(times, req.GetInt("t")));
                    if (a.Cards.Count + times > a.CardListSize) return Fail(m, 5);
                    bool byFriendPoint = kind == "friend" || kind == "eventfriend";
                    bool byPremium = kind == "premiumticket";
                    int price;
                    switch (kind)
                    {
                        case "friend": price = GachaPrice("Share/GachaPrice", 0, times); break;
                        case "pay": price = GachaPrice("Share/GachaPrice", 1, times - tickets); break;
                        case "eventfriend": price = GachaPrice("Share/GachaEventPrice", 0, times); break;
                        case "eventpay": price = GachaPrice("Share/GachaEventPrice", 1, times); break;
                        case "eventticket": price = 0; tickets = GachaPrice("Share/GachaEventPrice", 2, times); break;
                        case "premiumticket": price = 0; tickets = times; break;
                        default: return Fail(m, 1);
                    }
                    if (byFriendPoint ? a.FriendPoint < price : a.GRCoin < price) return Fail(m, 4);
                    if (byPremium ? a.PremiumTicket < tickets : a.GachaTicket < tickets) return Fail(m, 4);
                    if (byFriendPoint) a.FriendPoint -= price; else a.GRCoin -= price;
                    if (byPremium) a.PremiumTicket -= tickets; else a.GachaTicket -= tickets;
                    List<int> pool = GachaCards(kind);
                    for (int i = 0; i < times; i++) m["c" + (i + 1)] = a.AddCard(pool[random.Next(pool.Count)]).CardId;
                    m["GRCoin"] = a.GRCoin;
                    m["FriendPoint"] = a.FriendPoint;
                    return m;
                }
                case 1:
                    return OneDayRoulette(req, a, m);
            }
            return Fail(m, 1);
        }

        static Dictionary<string, object> Fail(Dictionary<string, object> m, int code) { m["result"] = code; return m; }

        // One-day roulette (m=1): the face (BanMen) from the grade points sent (r): 10 parts while no bonus
        // is hit that day, once its bonuses 1-6 are all hit and on the first play (p=1) (as
        // OneDayRouletteMain.ConvertToRouletteType chooses it), else 4 from 100 points, 6 from 90, 8;
        // the bonus hit drawn by OneDayRouletteBonusSelect's ratios among the face's bonuses below the top
        // rank (the first play hits the rare-gacha ticket), its rank raised. The ranks are the account's,
        // kept for the day; the hit that completes bonuses 1-6 pays the complete bonus in coins, and from
        // then the one-day race is open (Race1Day) for the rest of the day.
        const int RouletteRankMax = 5, RouletteCompleteCoins = 5;

        Dictionary<string, object> OneDayRoulette(Request req, Account a, Dictionary<string, object> m)
        {
            if (!a.UsedSendNo.Add(req.GetInt("SendNo", -1))) return Fail(m, 3);
            if (a.RouletteDay != Now.Date) { Array.Clear(a.RouletteRank, 0, a.RouletteRank.Length); a.RouletteDay = Now.Date; }
            bool first = req.GetInt("p") == 1, complete = RouletteComplete(a);
            int point = Math.Max(0, req.GetInt("r"));
            int banMen = first || complete || a.RouletteRank.All(r => r == 0) ? 10 : point >= 100 ? 4 : point >= 90 ? 6 : 8;
            // the bonuses on each face (OneDayRouletteMain.SetRouletteType)
            int[] face = banMen == 10 ? new[] { 1, 2, 3, 4, 5, 6 } : banMen == 4 ? new[] { 2, 3, 4, 5 } : new[] { 2, 3, 4, 5, 6 };
            var open = RouletteRatios().Where(kv => face.Contains(kv.Key) && a.RouletteRank[kv.Key] < RouletteRankMax).ToList();
            int hit = first ? 1 : face[face.Length - 1];
            if (!first && open.Count > 0)
            {
                double pick = random.NextDouble() * open.Sum(kv => kv.Value);
                hit = open[open.Count - 1].Key;
                foreach (var kv in open) if ((pick -= kv.Value) < 0) { hit = kv.Key; break; }
            }
            a.RouletteRank[hit] = Math.Min(RouletteRankMax, a.RouletteRank[hit] + 1);
            // the bonus paid now (as OneDayRouletteMain.MoveBonusElement pays it): tickets, hearts, friend points
            int paid = Convert.ToInt32(tables.Rows("Share/OneDayRouletteBonusRank").First(r => MasterTables.Int(r, "GroupID") == 1
                && MasterTables.Int(r, "ItemTypeNumber") == hit)["Rank" + a.RouletteRank[hit]]);
            if (hit == 1) a.GachaTicket += paid;
            if (hit == 3) a.Hearts += paid;
            if (hit == 6) a.FriendPoint += paid;
            bool completes = !complete && RouletteComplete(a);
            m["ItemType"] = hit; m["GroupID"] = 1; m["BanMen"] = banMen;
            for (int i = 1; i <= 7; i++) m["ItemType" + i + "Rank"] = a.RouletteRank[i];
            a.GRCoin += completes ? RouletteCompleteCoins : 0;
            m["GRCoin"] = completes ? RouletteCompleteCoins : 0;
            m["Race1Day"] = RouletteComplete(a) ? 1 : 0;
            return m;
        }

        static bool RouletteComplete(Account a) { return a.RouletteRank.Skip(1).Take(6).All(r => r > 0); }

        // OneDayRouletteBonusSelect: bonus type -> its weight in the draw
        List<KeyValuePair<int, double>> RouletteRatios()
        {
            return tables.Rows("Share/OneDayRouletteBonusSelect")
                .Select(r => new KeyValuePair<int, double>(MasterTables.Int(r, "ItemTypeNumber"), Convert.ToDouble(r["Ratio"]))).ToList();
        }

        // the price of that many draws: Point for each Count of draws, by the table's kind
        int GachaPrice(string table, int kind, int draws)
        {
            Dictionary<string, object> row = tables.Find(table, "kind", kind);
            return draws / Math.Max(1, MasterTables.Int(row, "Count", 1)) * MasterTables.Int(row, "Point", 0);
        }

        // the cards a draw gives: event gachas the event card list, the others GachaCardList; a friend
        // gacha only its cards of rarity 2 or less (CardProfile)
        List<int> GachaCards(string kind)
        {
            string list = kind.StartsWith("event") ? "Download/GachaEventCardList" : "Download/GachaCardList";
            List<int> cards = tables.Rows(list).Select(r => MasterTables.Int(r, "NormalHorse")).Where(c => c >= 0).Distinct().ToList();
            if (kind != "friend") return cards;
            List<Dictionary<string, object>> profile = tables.Rows("Share/CardProfile");
            return cards.Where(c => c < profile.Count && MasterTables.Int(profile[c], "Rarity") <= 2).ToList();
        }

        // ---- present box ----
        // a gift by its ItemID in the GiftItem table: what it is (ItemTypeID) and how many or which card (ItemValue); -1 if not there
        int GiftType(int itemId) { return MasterTables.Int(tables.Find("Share/GiftItem", "ItemID", itemId), "ItemTypeID"); }
        int GiftValue(int itemId) { return MasterTables.Int(tables.Find("Share/GiftItem", "ItemID", itemId), "ItemValue"); }

        Dictionary<string, object> PresentBox(Request req, Account a)
        {
            var m = new Dictionary<string, object> { ["result"] = 0 };
            DateTime now = Now;
            a.Presents.RemoveAll(p => p.Expiration < now);
            switch (req.Get("m"))
            {
                case "catalog":
                    m["recordNum"] = a.Presents.Count;
                    if (req.Get("d") == "1")
                        for (int i = 0; i < a.Presents.Count; i++)
                        {
                            Present p = a.Presents[i];
                            string n = (i + 1).ToString();
                            m["SendID" + n] = p.SendId; m["UserName" + n] = B64(p.UserName); m["ReceiveID" + n] = a.InviteCode;
                            m["SendNo" + n] = p.SendNo; m["ItemID" + n] = p.ItemId;
                            m["Distribution" + n] = p.Distribution.ToString("yyyy-MM-dd HH:mm:ss"); m["Expiration" + n] = p.Expiration.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                    return m;
                case "get":
                case "all":
                {
                    List<Present> taken = req.Get("m") == "all" ? a.Presents.ToList() : a.Presents.Where(p => p.SendNo == req.GetInt("SendNo", -1)).ToList();
                    if (taken.Count == 0) return Fail(m, 1);
                    if (a.Cards.Count + taken.Count(p => GiftType(p.ItemId) == 0) > a.CardListSize) return Fail(m, 2);   // the card box is full
                    var byType = new List<int>[13];
                    for (int t = 0; t < 13; t++) byType[t] = new List<int>();
                    foreach (Present p in taken)
                    {
                        Receive(a, p.ItemId, p.Value);
                        a.Presents.Remove(p);
                        byType[GiftType(p.ItemId)].Add(p.Value);
                    }
                    // cards (type 0) list each card id; the other types give their count and summed value
                    for (int t = 0; t < 13; t++)
                        m["ItemTypeID" + t] = byType[t].Count + "." + (t == 0 && byType[t].Count > 0 ? string.Join(".", byType[t]) : byType[t].Sum().ToString());
                    return m;
                }
                case "self":
                {
                    int itemId = req.GetInt("ItemID", -1);
                    if (GiftType(itemId) < 0) return Fail(m, 1);
                    a.AddPresent(a.InviteCode, itemId, GiftValue(itemId), now);
                    return m;
                }
            }
            return Fail(m, 1);
        }

        // what a gift gives, by ItemTypeID: 0 a card, 4 card-box size, 5 friend slots, 6 hearts,
        // 7 coins, 8 and 12 gacha tickets, 9 friend points, 11 premium tickets (whips and items are not kept)
        void Receive(Account a, int itemId, int value)
        {
            switch (GiftType(itemId))
            {
                case 0: a.AddCard(value); break;
                case 4: a.CardListSize += value; break;
                case 5: a.FriendWaku += value; break;
                case 6: a.Hearts += value; break;
                case 7: a.GRCoin += value; break;
                case 8: case 12: a.GachaTicket += value; break;
                case 9: a.FriendPoint += value; break;
                case 11: a.PremiumTicket += value; break;
            }
        }

        // serial codes: SERIAL<itemId> puts that gift in the present box once. Answers 3 without a code,
        // 4 for a code that does not exist, 2 for a SendNo already used, 1 for a code already used.
        Dictionary<string, object> Serial(Request req, Account a)
        {
            var m = new Dictionary<string, object> { ["result"] = 0 };
            string code = req.Get("c");
            if (req.Get("m") != "serial") return Fail(m, 1);
            if (code.Length == 0) return Fail(m, 3);
            if (!code.StartsWith("SERIAL") || !int.TryParse(code.Substring(6), out int itemId) || GiftType(itemId) < 0) return Fail(m, 4);
            int sendNo = req.GetInt("SendNo", -1);
            if (sendNo < a.SerialSendNo) return Fail(m, 2);
            if (!a.UsedSerials.Add(itemId)) return Fail(m, 1);
            a.SerialSendNo = sendNo + 1;
            a.AddPresent("serial", itemId, GiftValue(itemId), Now);
            return m;
        }

        // ---- friends ----
        static string B64(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }

        void PutUser(Dictionary<string, object> m, string suffix, Account u, bool withWaku)
        {
            m["Name" + suffix] = B64(u.Name); m["id" + suffix] = u.InviteCode; m["lv" + suffix] = u.Level;
            m["last" + suffix] = u.LastLogin.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture); m["friend" + suffix] = u.Friends.Count;
            m["medal" + suffix] = u.Medal;
            if (withWaku) m["waku" + suffix] = u.FriendWaku;
        }

        Dictionary<string, object> Friend(Request req, Account a)
        {
            var m = new Dictionary<string, object> { ["result"] = 0 };
            Account other = null;
            if (req.Has("id")) accounts.TryGetValue(req.Get("id"), out other);
            switch (req.Get("m"))
            {
                case "catalog":
                {
                    // status 3: friends, 1: my request waits for their approval (pending), 2: their request waits for mine (unapproved)
                    var list = a.Friends.Select(c => (3, accounts[c])).Concat(a.RequestsTo.Select(c => (1, accounts[c]))).Concat(a.RequestsFrom.Select(c => (2, accounts[c]))).ToList();
                    m["recordNum"] = list.Count; m["friendNum"] = a.Friends.Count; m["machiNum"] = a.RequestsFrom.Count; m["eventCP"] = 0;
                    if (req.Get("d") == "1")
                        for (int i = 0; i < list.Count; i++)
                        {
                            string n = (i + 1).ToString();
                            PutUser(m, n, list[i].Item2, true);
                            m["status" + n] = list[i].Item1;
                            m["whip" + n] = a.LastWhip.ContainsKey(list[i].Item2.InviteCode) && a.LastWhip[list[i].Item2.InviteCode].Date == Now.Date ? 1 : 0;
                            m["lastwhip" + n] = a.LastWhip.TryGetValue(list[i].Item2.InviteCode, out DateTime w) ? w.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) : "";
                        }
                    return m;
                }
                case "id":
                    if (other == null) return Fail(m, 2);   // no such player
                    if (other == a) return Fail(m, 1);
                    PutUser(m, "", other, true);
                    return m;
                case "name":
                case "recommend":
                {
                    string name = req.Get("name");
                    var found = accounts.Values.Where(u => u != a && !a.Friends.Contains(u.InviteCode) && (req.Get("m") == "recommend" || u.Name.Contains(name))).Take(10).ToList();
                    m["recordNum"] = found.Count;
                    for (int i = 0; i < found.Count; i++) PutUser(m, i.ToString(), found[i], true);
                    return m;
                }
                case "friend":
                    if (other == null || other == a || a.Friends.Contains(other.InviteCode) || a.RequestsFrom.Contains(other.InviteCode)) return Fail(m, 1);
                    if (a.Friends.Count >= a.FriendWaku) return Fail(m, 2);
                    if (!a.RequestsTo.Contains(other.InviteCode)) { a.RequestsTo.Add(other.InviteCode); other.RequestsFrom.Add(a.InviteCode); }
                    return m;
                case "cancel":
                    if (other == null) return Fail(m, 1);
                    if (!a.RequestsTo.Remove(other.InviteCode)) return Fail(m, 2);   // gone: they answered first
                    other.RequestsFrom.Remove(a.InviteCode);
                    return m;
                case "approval":
                    if (other == null || !a.RequestsFrom.Remove(other.InviteCode)) return Fail(m, 1);
                    other.RequestsTo.Remove(a.InviteCode);
                    if (req.Get("approval", "1") == "1") { a.Friends.Add(other.InviteCode); other.Friends.Add(a.InviteCode); }
                    return m;
                case "delete":
                    if (other == null || !a.Friends.Remove(other.InviteCode)) return Fail(m, 1);
                    other.Friends.Remove(a.InviteCode);
                    return m;
                case "whip":
                {
                    if (!accounts.TryGetValue(req.Get("ReceiveID"), out other) || !a.Friends.Contains(other.InviteCode)) return Fail(m, 1);
                    if (a.LastWhip.TryGetValue(other.InviteCode, out DateTime last) && last.Date == Now.Date) return Fail(m, 2);
                    a.LastWhip[other.InviteCode] = Now;
                    a.FriendPoint += 10;
                    other.FriendPoint += 10;
                    return m;
                }
                case "extend":
                {
                    // paid with friend points: oc before, nc after
                    int nwaku = req.GetInt("nwaku"), cost = req.GetInt("oc") - req.GetInt("nc");
                    if (req.GetInt("owaku") != a.FriendWaku || nwaku <= a.FriendWaku || cost < 0) return Fail(m, 1);
                    if (cost > a.FriendPoint) return Fail(m, 2);
                    a.FriendPoint -= cost;
                    a.FriendWaku = nwaku;
                    m["waku"] = a.FriendWaku; m["c"] = a.FriendPoint;
                    return m;
                }
                case "seven":
                    if (other == null) return Fail(m, 1);
                    for (int i = 0; i < 7; i++) { m["id" + (i + 1)] = other.BestId[i]; m["lv" + (i + 1)] = other.BestLevel[i]; m["ab" + (i + 1)] = other.BestAbility[i] ?? ""; }
                    return m;
                case "ability":
                {
                    // horses to race with: each owner's best horse of the race's category (cat 1-7: sprint,
                    // mile, middle, long, dirt, distaff, classic) that meets the race's ability (id), foot
                    // (type) and sex limits; friends first, then others; rental=1 counts a rental for the owner
                    int cat = BestOfCategory[Math.Max(1, Math.Min(7, req.GetInt("cat"))) - 1];
                    var owners = accounts.Values.Where(u => u != a && u.BestId[cat] > 0 && Fits(u.BestId[cat], u.BestAbility[cat], req))
                        .OrderBy(u => a.Friends.Contains(u.InviteCode) ? 0 : 1).Take(10).ToList();
                    for (int i = 0; i < owners.Count; i++)
                    {
                        Account u = owners[i];
                        string n = (i + 1).ToString();
                        m["id" + n] = u.BestId[cat]; m["lv" + n] = u.BestLevel[cat]; m["ab" + n] = u.BestAbility[cat] ?? "";
                        m["u" + n] = u.InviteCode; m["ul" + n] = u.Level; m["la" + n] = u.LastLogin.ToString("yyyyMMddHHmmss");
                        m["na" + n] = B64(u.Name); m["f" + n] = u.Friends.Count; m["fm" + n] = u.FriendWaku; m["medal" + n] = u.Medal;
                        if (req.Get("rental") == "1") u.RentalCount++;
                    }
                    m["friendNum"] = a.Friends.Count;
                    return m;
                }
            }
            return Fail(m, 1);
        }

        // race category (1-7) -> the index of the best horse (HorceConstants: sprint 0, mile 1, middle 2,
        // classic 3, long 4, dirt 5, distaff 6)
        static readonly int[] BestOfCategory = { 0, 1, 2, 4, 5, 6, 3 };

        // Whether a rented card meets the race's limits: "id" an ability it has, "type" its running style
        // (1 front, 2 stalker, 3 closer, 4 deep closer: its best of Nige/Senko/Sashi/Oikomi), "sex" as the
        // client's horse list reads it (0 colt, 1 filly, 2 gelding allowed alone; 3 colt or gelding...).
        bool Fits(int cardId, string abilities, Request req)
        {
            var card = tables.Find("Share/CardProfile", "CardNo", cardId);
            var horse = card == null ? null : tables.Find("Download/Horse", "DataNo", MasterTables.Int(card, "HorseDataNo"));
            if (horse == null) return false;
            if (req.Get("id", null) != null && !(abilities ?? "").Split(',').Contains(req.Get("id"))) return false;
            if (req.Get("type", null) != null)
            {
                string[] legs = { "Nige", "Senko", "Sashi", "Oikomi" };
                int type = req.GetInt("type");
                if (type < 1 || type > 4 || legs.Any(l => MasterTables.Int(horse, l) > MasterTables.Int(horse, legs[type - 1]))) return false;
            }
            if (req.Get("sex", null) != null)
            {
                int[][] excluded = { new[] { 1, 2, 3 }, new[] { 0, 2, 4 }, new[] { 0, 1, 5 } };
                int sex = MasterTables.Int(horse, "Sex");
                if (sex < 0 || sex > 2 || excluded[sex].Contains(req.GetInt("sex"))) return false;
            }
            return true;
        }

        // ---- races ----
        Dictionary<string, object> Race(Request req, Account a)
        {
            var m = new Dictionary<string, object> { ["result"] = 0 };
            switch (req.GetInt("m"))
            {
                case 1:
                {
                    // the hearts a race spends are the client's own (the lists spend them, RaceEntryStamina); the stock comes back as hs
                    var r = new RaceRecord { SendNo = a.NextSendNo++, RaceId = req.GetInt("n"), Mode = req.GetInt("racemode"), CardId = req.GetInt("c") };
                    a.Races.Add(r);
                    a.Level = Math.Max(a.Level, req.GetInt("l"));   // the player's level, which the client raises
                    a.CardListSize = Math.Max(a.CardListSize, req.GetInt("b"));   // and the card box that rises with it
                    // the ability borrowed for the race (a, AbilityFriend's choice) and whose it is (af)
                    server.Log?.Invoke("race.php m=1: ability " + req.Get("a") + " of " + req.Get("af"));
                    m["e"] = "";
                    // the card this race may drop: a card of the table (card 0 is no card, as the client reads it)
                    var cards = tables.Rows("Share/CardProfile").Where(c => MasterTables.Int(c, "CardNo") > 0).ToList();
                    m["c"] = MasterTables.Int(cards[(r.RaceId * 7 + r.SendNo) % cards.Count], "CardNo");
                    m["pop"] = 1 + (r.CardId + r.RaceId) % 10;
                    if (r.Mode == WinFiveMode) WinFiveEntry(req, r, m);
                    m["SendNo"] = r.SendNo;
                    return m;
                }
                case 2:
                {
                    RaceRecord r = a.Races.LastOrDefault(x => x.Rank == 0 && !x.Retired);
                    if (r == null) return Fail(m, 1);
                    // j: the finishing place counted from 0, r: the grade points earned, x: the player's experience now
                    r.Rank = Math.Max(0, req.GetInt("j")) + 1;
                    a.Hearts = req.GetInt("hs", a.Hearts);     // the heart stock left after what the list spent of it
                    r.Point = Math.Max(0, req.GetInt("r"));
                    if (r.Mode == WinFiveMode) r.WinFivePoint = Math.Max(0, req.GetInt("p"));
                    a.Exp = Math.Max(a.Exp, req.GetInt("x"));
                    a.Level = Math.Max(a.Level, req.GetInt("l"));
                    a.CardListSize = Math.Max(a.CardListSize, req.GetInt("b"));
                    return m;
                }
                case 3:
                {
                    // a race given up before its result; after a result it is the list's run that is given up (HiRaceList's retire)
                    RaceRecord r = a.Races.LastOrDefault(x => x.Rank == 0 && !x.Retired);
                    if (r != null) r.Retired = true;
                    a.Hearts = req.GetInt("hs", a.Hearts);
                    return m;
                }
            }
            return Fail(m, 1);
        }

        // ---- WIN5: the WIN5 races of race.php and the records of winfive.php ----
        const int WinFiveMode = 4;      // racemode of an event race (GameInfo.SCENE_CHECK.EVENT_RACE)
        const int WinFiveRaces = 5;     // races in a week (RaceSettingsID_01..05)

        static string Str(Dictionary<string, object> row, string key)
        {
            return row != null && row.TryGetValue(key, out object v) && v != null ? v.ToString() : string.Empty;
        }

        // The WinFiveSchedule row whose week holds the time (-1: none); racing: its races are not yet over.
        int WinFiveWeek(DateTime t, out bool racing)
        {
            var rows = tables.Rows("Share/WinFiveSchedule");
            for (int i = 0; i < rows.Count; i++)
            {
                DateTime start, raceEnd, end;
                if (DateTime.TryParse(Str(rows[i], "StartTime"), out start) && DateTime.TryParse(Str(rows[i], "RaceEndTime"), out raceEnd)
                    && DateTime.TryParse(Str(rows[i], "EndTime"), out end) && start <= t && t < end)
                {
                    racing = t < raceEnd;
                    return i;
                }
            }
            racing = false;
            return -1;
        }

        // race.php m=1 of a WIN5 race: the week, its n-th race's settings row and the horse (u, its umaban);
        // pop: the horse's popularity, 1 + the horses of the field with lower odds
        void WinFiveEntry(Request req, RaceRecord r, Dictionary<string, object> m)
        {
            bool racing;
            r.Week = WinFiveWeek(Now, out racing);
            r.Settings = r.Week < 0 ? -1 : MasterTables.Int(tables.Rows("Share/WinFiveSchedule")[r.Week], "RaceSettingsID_0" + (r.RaceId + 1));
            r.Umaban = req.GetInt("u");
            r.Date = Now;
            var rows = tables.Rows("Download/WinFiveSettings");
            if (r.Settings < 0 || rows.Count <= r.Settings) return;
            Func<int, double> odds = u => Convert.ToDouble(rows[r.Settings].TryGetValue("Odds" + u.ToString("00"), out object v) ? v : 0.0);
            m["pop"] = 1 + Enumerable.Range(1, WinFiveEntries(r.Settings)).Count(u => odds(u) < odds(r.Umaban));
        }

        // the horses of a WinFiveSettings row (HorseID01.. set)
        int WinFiveEntries(int settings)
        {
            var rows = tables.Rows("Download/WinFiveSettings");
            if (settings < 0 || rows.Count <= settings) return 0;
            int n = 0;
            for (int i = 1; i <= 18; i++) if (MasterTables.Int(rows[settings], "HorseID" + i.ToString("00")) >= 0) n++;
            return n;
        }

        // a race's trophy by its points and the WinFiveCommon row of its settings: 0 none, 1 bronze .. 4 platinum
        int WinFiveTrophy(int settings, int point)
        {
            var rows = tables.Rows("Download/WinFiveCommon");
            if (settings < 0 || rows.Count <= settings) return 0;
            string[] keys = { "BronzePoint", "SilverPoint", "GoldPoint", "PlatinumPoint" };
            int trophy = 0;
            for (int i = 0; i < keys.Length; i++)
            {
                int need = MasterTables.Int(rows[settings], keys[i], 0);
                if (0 < need && need <= point) trophy = i + 1;
            }
            return trophy;
        }

        static List<RaceRecord> WinFiveDone(Account a)
        {
            return a.Races.Where(r => r.Mode == WinFiveMode && r.Week >= 0 && r.Rank > 0 && !r.Retired).ToList();
        }

        // a race's points: the best points of each horse ridden
        static int WinFivePoint(IEnumerable<RaceRecord> rides)
        {
            return rides.GroupBy(r => r.Umaban).Sum(g => g.Max(r => r.WinFivePoint));
        }

        // Month and year records: races, wins (1st places), points, rank among the players, trophies by kind
        // ("n.w.p.rank.bronze.silver.gold.platinum"); the races of a week count where they were last run.
        string WinFiveAccumulation(Account a, Func<DateTime, bool> inPeriod)
        {
            Func<Account, int> points = u => WinFiveDone(u).GroupBy(r => new { r.Week, r.RaceId })
                .Where(g => inPeriod(g.Max(r => r.Date))).Sum(g => WinFivePoint(g));
            var rides = WinFiveDone(a).Where(r => inPeriod(r.Date)).ToList();
            int mine = points(a);
            int rank = mine <= 0 ? -1 : 1 + accounts.Values.Count(u => u != a && points(u) > mine);
            var trophies = new int[5];
            foreach (var g in WinFiveDone(a).GroupBy(r => new { r.Week, r.RaceId }).Where(g => inPeriod(g.Max(r => r.Date))))
                trophies[WinFiveTrophy(g.First().Settings, WinFivePoint(g))]++;
            return rides.Count + "." + rides.Count(r => r.Rank == 1) + "." + mine + "." + rank + "." + trophies[1] + "." + trophies[2] + "." + trophies[3] + "." + trophies[4];
        }

        // winfive.php m=result: this week's five races (each horse's best place and points), the months of
        // this year and the years from 2014 on, from the account's WIN5 races and the WinFive tables
        Dictionary<string, object> WinFive(Request req, Account a)
        {
            var m = new Dictionary<string, object> { ["result"] = 0 };
            if (req.Get("m") != "result") return Fail(m, 1);
            DateTime now = Now;
            bool racing;
            int week = WinFiveWeek(now, out racing);
            List<RaceRecord> done = WinFiveDone(a);
            if (0 <= week)
            {
                var row = tables.Rows("Share/WinFiveSchedule")[week];
                m["d1_h"] = B64(Str(row, "AggregateYears") + "年 " + Str(row, "Title"));
                int total = 0;
                for (int i = 0; i < WinFiveRaces; i++)
                {
                    string n = (i + 1).ToString();
                    int settings = MasterTables.Int(row, "RaceSettingsID_0" + n);
                    var rides = done.Where(r => r.Week == week && r.RaceId == i).ToList();
                    var horses = Enumerable.Range(1, WinFiveEntries(settings)).ToList();
                    int point = WinFivePoint(rides);
                    total += point;
                    m["r" + n] = settings + string.Concat(rides.Select(r => r.Umaban).Distinct().Select(u => "." + u));
                    DateTime date = rides.Count == 0 ? now : rides.Max(r => r.Date);
                    m["d1_" + n + "r"] = date.ToString("yyyyMMdd") + "." + rides.Count + "." + rides.Count(r => r.Rank == 1) + "." + point + "." + WinFiveTrophy(settings, point);
                    m["r" + n + "g"] = string.Join(".", horses.Select(u => rides.Where(r => r.Umaban == u).Select(r => r.Rank).DefaultIfEmpty(0).Min()));
                    m["r" + n + "p"] = string.Join(".", horses.Select(u => rides.Where(r => r.Umaban == u).Select(r => r.WinFivePoint).DefaultIfEmpty(0).Max()));
                }
                m["d1"] = total;
            }
            for (int month = 1; month <= 12; month++)
                if (done.Any(r => r.Date.Year == now.Year && r.Date.Month == month))
                    m["m" + month] = WinFiveAccumulation(a, t => t.Year == now.Year && t.Month == month);
            for (int year = 2014; year <= now.Year; year++)
                m["y" + (year % 100)] = WinFiveAccumulation(a, t => t.Year == year);
            return m;
        }

        // ---- user registration, push, tutorial ----
        Dictionary<string, object> User(Request req, Account a)
        {
            var m = new Dictionary<string, object> { ["result"] = 0 };
            switch (req.GetInt("m"))
            {
                case 1: a.Medal = req.GetInt("medal"); return m;
                case 2:
                case 5:
                    for (int i = 0; i < 7; i++)
                        if (req.Has("id" + (i + 1)))
                        {
                            a.BestId[i] = req.GetInt("id" + (i + 1));
                            a.BestLevel[i] = req.GetInt("lv" + (i + 1), a.BestLevel[i]);
                            if (req.Has("ab" + (i + 1))) a.BestAbility[i] = req.Get("ab" + (i + 1));
                        }
                        else if (req.GetInt("m") == 2)
                        {
                            // m=2 sends the whole best list: a slot without idN is empty
                            a.BestId[i] = 0; a.BestLevel[i] = 0; a.BestAbility[i] = null;
                        }
                    // m=2 carries the player's card box (card1..): cards thrown away, used up or evolved leave the server's box too
                    if (req.GetInt("m") == 2)
                    {
                        a.Cards.Clear();
                        for (int i = 1; req.Has("card" + i); i++) a.AddCard(req.GetInt("card" + i));
                    }
                    return m;
                case 3: a.Scene = req.Get("scene"); return m;
                case 4:
                    m["rental"] = a.RentalCount;
                    m["FriendPoint"] = a.RentalCount * 5;
                    a.FriendPoint += a.RentalCount * 5;
                    a.RentalCount = 0;
                    return m;
                case 9:
                    a.PushId = req.Get("f");
                    a.PushOn = req.Get("p") == "1";
                    return m;
            }
            return Fail(m, 1);
        }

        Dictionary<string, object> Tutorial(Request req, Account a)
        {
            var m = new Dictionary<string, object>();
            int mode = req.GetInt("m");
            if (mode != 1 && mode != 2) return Fail(m, 1);
            if (a.TutorialCard >= 0) { m["result"] = 2; m["c"] = a.TutorialCard; return m; }   // already given: repaired
            // the card of the TutorialStartCard row whose TypeNumber is the mode (1: played to the end, 2: skipped)
            int card = MasterTables.Int(tables.Find("Download/TutorialStartCard", "TypeNumber", mode), "CardProfileNo01");
            if (card < 0) return Fail(m, 1);
            a.TutorialCard = a.AddCard(card).CardId;
            m["result"] = 0;
            m["c"] = a.TutorialCard;
            return m;
        }

        // ---- recovery and data take-over ----
        // what the server knows of an account (oid), for a client that lost its data: its stats (m=1)
        // or its flags (m=2), and its cards until -1. The secret is the client's own: the first one that
        // the account's own session sends (here or with dataTakeOver m=1) is kept, and must match after.
        Dictionary<string, object> Recovery(Request req, Account a)
        {
            var m = new Dictionary<string, object> { ["result"] = 0 };
            if (!accounts.TryGetValue(req.Get("oid"), out Account old)) return Fail(m, 1);
            if (old == a && old.Secret.Length == 0) old.Secret = req.Get("secret");
            if (old.Secret.Length == 0 || old.Secret != req.Get("secret")) return Fail(m, 1);
            AddCards(m, old);
            if (req.GetInt("m") == 1)
            {
                AddStats(m, old);
                return m;
            }
            // the tutorial progression as GameInfo.SetTutorialFlag reads it: one "1" a finished step (47 steps and the end)
            m["TutorialFlag"] = old.TutorialCard >= 0 ? new string('1', 48) : "0";
            m["MissionFlag"] = "";
            return m;
        }

        static void AddCards(Dictionary<string, object> m, Account a)
        {
            int i = 1;
            foreach (Card c in a.Cards) m["card" + i++] = c.CardId;
            m["card" + i] = -1;
            m["CardSize"] = a.CardListSize;
        }

        static void AddStats(Dictionary<string, object> m, Account a)
        {
            m["JockeyTitleNo"] = a.Medal; m["CurrentExp"] = a.Exp; m["Level"] = a.Level;
            m["GRCoin"] = a.GRCoin; m["GRCoinFree"] = 0; m["FriendPoint"] = a.FriendPoint;
            m["GachaTicket"] = a.GachaTicket; m["HaertStock"] = a.Hearts; m["StaminaStock"] = 0;
            m["FriendWhip"] = 0; m["LoveWhip"] = 0;
        }

        Dictionary<string, object> TakeOver(Request req, Account a)
        {
            var m = new Dictionary<string, object> { ["result"] = 0 };
            if (req.GetInt("m") == 1)
            {
                a.TakeOver = new Dictionary<string, string>(req.Form);
                a.TakeOver.Remove("s"); a.TakeOver.Remove("m"); a.TakeOver.Remove("e");
                if (a.Secret.Length == 0) a.Secret = req.Get("secret");
                m["keyCode"] = a.InviteCode + a.Secret;
                return m;
            }
            string key = req.Get("inputPassword");
            Account from = accounts.Values.FirstOrDefault(u => u.TakeOver != null && u.InviteCode + u.Secret == key);
            // a wrong code: refused in the maintenance text that the client's common check shows (閉じる, back to Title)
            if (from == null) return new Dictionary<string, object> { ["result"] = 1, ["mainte"] = "引き継ぎコードが正しくありません。" };
            foreach (var kv in from.TakeOver) m[kv.Key] = kv.Value;
            // the account's own values as they are now on the server, in the keys that the recovery part reads
            AddCards(m, from);
            AddStats(m, from);
            m["HaertStock"] = from.TakeOver.TryGetValue("Item_Stamina", out string stock) ? stock : "0";   // the heart stock that m=1 sent
            m["result"] = 0;
            return m;
        }

        // ---- asset bundles ----
        // AssetTable.unity3d lists the bundles; TableDownload.unity3d holds Resources/Table/Download/*.bytes.
        const string TableBundle = "TableDownload.unity3d";

        List<string> DownloadTables()
        {
            string dir = resources == null ? null : Path.Combine(resources, "Table", "Download");
            return dir != null && Directory.Exists(dir) ? Directory.GetFiles(dir, "*.bytes", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal).ToList() : new List<string>();
        }

        int BundleVersion(string file)
        {
            if (file != TableBundle) return file == "AssetTable.unity3d" || file == "BannerAssetTable.unity3d" ? 0 : -1;
            // the version follows the content, so a changed table is downloaded again
            int h = 17;
            foreach (string f in DownloadTables()) foreach (byte b in File.ReadAllBytes(f)) h = unchecked(h * 31 + b);
            return 1 + (h & 0x3fffffff) % 1000000;
        }

        Answer Bundle(string file)
        {
            var entries = new Dictionary<string, byte[]>();
            var records = new List<object>();
            switch (file)
            {
                case "AssetTable.unity3d":
                    if (DownloadTables().Count > 0) records.Add(new Dictionary<string, object> { ["Name"] = TableBundle, ["Version"] = BundleVersion(TableBundle), ["Type"] = 0 });
                    entries["AssetTable/asset.bytes"] = Pack(new Dictionary<string, object> { ["Asset"] = new Dictionary<string, object> { ["record"] = records } });
                    break;
                case "BannerAssetTable.unity3d":
                    entries["BannerAssetTable/banner.bytes"] = Pack(new Dictionary<string, object> { ["Banner"] = new Dictionary<string, object> { ["record"] = records } });
                    break;
                case TableBundle:
                    foreach (string f in DownloadTables())
                        entries["Table/Download/" + Path.GetRelativePath(Path.Combine(resources, "Table", "Download"), f).Replace('\\', '/')] = File.ReadAllBytes(f);
                    break;
                default:
                    return new Answer { Status = 404, Raw = Encoding.UTF8.GetBytes("no bundle " + file) };
            }
            var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                foreach (var kv in entries)
                    using (Stream s = zip.CreateEntry(kv.Key).Open()) s.Write(kv.Value, 0, kv.Value.Length);
            return new Answer { Raw = ms.ToArray() };
        }

        static byte[] Pack(Dictionary<string, object> map)
        {
            return MessagePack.MessagePackSerializer.Serialize<object>(map, MessagePack.Resolvers.ContractlessStandardResolver.Options);
        }
    }
}
