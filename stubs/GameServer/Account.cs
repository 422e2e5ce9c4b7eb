// Part of the game-server stand-in: the in-memory state of one player.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public sealed class Card
    {
        public int ListId;      // the player's own numbering
        public int CardId;      // the master card id
        public int Level = 1;
    }

    public sealed class Present
    {
        public int SendNo;
        public string SendId;
        public string UserName;
        public int ItemId;      // ItemTypeID of the gift
        public int Value;       // how many / which card
        public DateTime Distribution;
        public DateTime Expiration;
    }

    public sealed class RaceRecord
    {
        public int SendNo;
        public int RaceId;
        public int Mode;
        public int CardId;
        public int Rank;        // 0 = still running
        public bool Retired;
        public int Point;
        // a WIN5 race (racemode 4): the week (WinFiveSchedule row), the settings row, the horse ridden
        public int Week = -1;
        public int Settings = -1;
        public int Umaban;
        public int WinFivePoint;
        public DateTime Date;
    }

    public sealed class Account
    {
        public string InviteCode;
        public string Name;
        public int Level = 1;
        public int Exp;
        public int GRCoin;
        public int Hearts;                   // the heart stock (UserInfo.Item_Stamina, none at the start)
        public int FriendPoint;
        public int GachaTicket;
        public int PremiumTicket;
        public int CardListSize = 30;        // UserInfo.CARD_LIST_SIZE_DEFAULT
        public int FriendWaku = 20;
        public int Medal;
        public string Scene = string.Empty;
        public DateTime LastLogin = DateTime.Now;
        public int MonthlySpent;
        public bool Banned;
        public string PushId = string.Empty;
        public bool PushOn;
        public int TutorialCard = -1;
        public int RentalCount;              // times another player rented this player's horse, not yet paid out
        public string Secret = string.Empty;
        public int NextCardListId = 1;
        public int NextSendNo = 1;
        public readonly List<Card> Cards = new List<Card>();
        public readonly List<Present> Presents = new List<Present>();
        public readonly List<string> Friends = new List<string>();
        public readonly List<string> RequestsFrom = new List<string>();   // friend requests received
        public readonly List<string> RequestsTo = new List<string>();     // friend requests sent
        public readonly Dictionary<string, DateTime> LastWhip = new Dictionary<string, DateTime>();
        public readonly List<RaceRecord> Races = new List<RaceRecord>();
        public readonly HashSet<int> UsedSendNo = new HashSet<int>();
        public readonly HashSet<int> UsedSerials = new HashSet<int>();
        public int SerialSendNo;
        public readonly int[] RouletteRank = new int[8];   // one-day roulette: each bonus type's rank today (1..7)
        public DateTime RouletteDay;
        public readonly int[] BestId = new int[7];
        public readonly int[] BestLevel = new int[7];
        public readonly string[] BestAbility = new string[7];
        public Dictionary<string, string> TakeOver;    // data left by dataTakeOver.php m=1

        public Card AddCard(int cardId, int level = 1)
        {
            var c = new Card { ListId = NextCardListId++, CardId = cardId, Level = level };
            Cards.Add(c);
            return c;
        }

        public Present AddPresent(string from, int itemId, int value, DateTime now)
        {
            var p = new Present { SendNo = NextSendNo++, SendId = from, UserName = from, ItemId = itemId, Value = value, Distribution = now, Expiration = now.AddDays(30) };
            Presents.Add(p);
            return p;
        }
    }
}
