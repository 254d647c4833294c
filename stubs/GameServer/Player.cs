// Stand-in for the game server's per-player records: what APIResult.PlayerInfo carries, plus the
// cards, missions, adventures, race standings, friends, friend requests, system mails and daily
// counters the real server kept for each account.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace GameServer
{
    /// <summary>An ordered "id,value|id,value|" list, the way PlayerInfo packs its lists.</summary>
    public sealed class PackedList
    {
        public readonly List<long> Ids = new List<long>();
        public readonly List<long> Values = new List<long>();

        public static PackedList Parse(string text)
        {
            PackedList p = new PackedList();
            if (string.IsNullOrEmpty(text))
                return p;
            foreach (string part in text.Split('|'))
            {
                string[] f = part.Split(',');
                long id, v;
                if (f.Length == 2 && long.TryParse(f[0], out id) && long.TryParse(f[1], out v))
                    p.Set(id, v);
            }
            return p;
        }

        public int Count { get { return Ids.Count; } }

        public bool Has(long id)
        {
            return Ids.IndexOf(id) >= 0;
        }

        /// <summary>The value of id, or def when absent.</summary>
        public long Get(long id, long def = 0)
        {
            int i = Ids.IndexOf(id);
            return i < 0 ? def : Values[i];
        }

        public void Set(long id, long value)
        {
            int i = Ids.IndexOf(id);
            if (i < 0)
            {
                Ids.Add(id);
                Values.Add(value);
            }
            else
            {
                Values[i] = value;
            }
        }

        public void Remove(long id)
        {
            int i = Ids.IndexOf(id);
            if (i >= 0)
            {
                Ids.RemoveAt(i);
                Values.RemoveAt(i);
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Ids.Count; i++)
                sb.Append(Ids[i].ToString(CultureInfo.InvariantCulture)).Append(',').Append(Values[i].ToString(CultureInfo.InvariantCulture)).Append('|');
            return sb.ToString();
        }
    }

    public sealed class Card
    {
        public int Id;
        public int CardId;
        public int LvType = 1;
        public int CardLv = 1;
        public int CardExp;
        public string Skill1 = "0,1,0";
        public string Skill2 = "0,1,0";
        public string Skill3 = "0,1,0";
        public string Weapon = "0";
        public int SkillGiveCount;
        public int ProtectFlag;
    }

    public sealed class Mission
    {
        public int MissionId;
        public int Time;
        public int PassMission;
        public int Type;
        public readonly int[] Num = new int[4];
        public readonly int[] Pay = new int[4];
    }

    public sealed class Adventure
    {
        public int Idx;
        public int NpcId;
        public string NpcNeed = "0,0,0,0,0,0,0,0";
        public string ForgeAttr = "0,0,0,0,0,0,0,0";
        public int[] Node = new int[8];
        public int Morale;
        public long StartTime;
        public string FriendShopName;
    }

    public sealed class SocialMail
    {
        public int Id;
        public string FromUid;
    }

    public sealed class SystemMail
    {
        public int Id;
        public long Expired;
    }

    /// <summary>One stored card fight, kept for replays and revenge.</summary>
    public sealed class FightRecord
    {
        public int Id;
        public string RivalUid;
        public string RivalName;
        public int RivalRank;
        public bool Win;
        public bool Attacker;
        public bool Revenge;
        public bool Avenged;
        public int Score;
        public Newtonsoft.Json.Linq.JObject Body;
    }

    /// <summary>A race the player takes part in (card, forge, income or asset).</summary>
    public sealed class RaceState
    {
        public long StartTime;
        public int GroupId;
        public int Total;
        public int Win;
        public int Lose;
        public int KeepWin;
        public int Topic;
        public readonly int[] Score = new int[] { -1, -1, -1 };
        public readonly int[] Refresh = new int[3];
        public int DailyForge;
    }

    public sealed class Player
    {
        // account
        public string Uid;
        public string Pwd;
        public string Key;
        public string ConnectId = "-1";
        public bool Npc;

        // PlayerInfo
        public string ShopName;
        public int Lv = 1;
        public int Exp;
        public int Hp;
        public long HpUpdate;
        public int Coin;
        public int Gold;
        public int Mycard;
        public PackedList GeneralItems = new PackedList();
        public int NowBuilding;
        public PackedList Buildings = new PackedList();
        public int NowIron;
        public PackedList Irons = new PackedList();
        public int NowHammer;
        public PackedList Hammers = new PackedList();
        public int NowWeaponRank;
        public PackedList WeaponRanks = new PackedList();
        public PackedList Materials = new PackedList();
        public readonly Dictionary<long, List<long>> MaterialUpgrades = new Dictionary<long, List<long>>();   // material id -> upgrade buff ids, oldest first
        public int SearchNpc;
        public PackedList HangSellArm = new PackedList();
        public long HangSellTime;
        public int HangSellCoin;
        public PackedList ArmsBuff = new PackedList();
        public PackedList ArmCollect = new PackedList();
        public PackedList NpcMorale = new PackedList();
        public int MyBrave;
        public int FriBrave;
        public int FriendNum;
        public int CardNum;
        public int CardRaceCount;
        public int BuyCardRace;
        public int PkCountRefresh;
        public int[] AtkTeam = new int[5];
        public int[] DefTeam = new int[5];
        public int[] AdvTeam = new int[5];
        public int CardCostExtraBuy;
        public int TeachFlag;
        public int LoginReward;
        public int LoginRewardCount = 1;

        // other records
        public readonly List<Card> Cards = new List<Card>();
        public readonly Mission[] Missions = new Mission[] { new Mission { Type = 1 }, new Mission { Type = 2 }, new Mission { Type = 3 }, new Mission { Type = 4 } };
        public readonly List<Adventure> MyAdv = new List<Adventure>();
        public readonly List<Adventure> FriAdv = new List<Adventure>();
        public readonly Dictionary<string, long> Friends = new Dictionary<string, long>();   // friend uid -> last visit (Unix s)
        public readonly List<string> FriendOrder = new List<string>();
        public readonly List<SocialMail> SocialMails = new List<SocialMail>();
        public readonly List<SystemMail> SystemMails = new List<SystemMail>();
        public readonly List<FightRecord> Records = new List<FightRecord>();
        public readonly Dictionary<int, int> DrawCounts = new Dictionary<int, int>();
        public readonly Dictionary<int, int> PacketCounts = new Dictionary<int, int>();
        public readonly Dictionary<int, int> FBPostCounts = new Dictionary<int, int>();
        public int VisitNum;
        public int InviteNum;
        public int InviteRewardFlag;
        public bool InvitedRewardTaken;
        public int CardRaceGroupType;       // 0 = not chosen yet
        public RaceState CardRace;
        public RaceState ForgeRace;
        public RaceState IncomeRace;
        public RaceState AssetRace;
        public long Day = -1;               // the day of the last daily reset
        public int NextCardId = 1;
        public int NextAdvIdx = 1;

        public Card FindCard(int id)
        {
            foreach (Card c in Cards)
                if (c.Id == id)
                    return c;
            return null;
        }

        public static string Team(int[] team)
        {
            StringBuilder sb = new StringBuilder();
            foreach (int id in team)
                sb.Append(id.ToString(CultureInfo.InvariantCulture)).Append('|');
            return sb.ToString();
        }
    }
}
