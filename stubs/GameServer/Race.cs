// Stand-in for the game server's arena: the card race (fights against other shops' defence
// teams, records, revenge, replays), the forge race and the income and asset races, each lasting
// three days, with standings over every shop and rewards by rank once a race is over.
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Server
    {
        private const long RaceSeconds = 3 * 86400;
        private const int KindCard = 0, KindForge = 1, KindIncome = 2, KindAsset = 3;

        private void RegisterRaceHandlers()
        {
            On("CardRaceLogin", CardRaceLogin);
            On("CardRaceSelectGroupState", CardRaceSelectGroupState);
            On("CardRaceSelectGroup", CardRaceSelectGroup);
            On("CardRaceFight", CardRaceFight);
            On("CardRaceRevenge", CardRaceRevenge);
            On("CardRaceRecord", CardRaceRecordApi);
            On("CardRaceRecordList", CardRaceRecordList);
            On("CardRaceReward", (r, p) => RaceReward(p, KindCard));
            On("ForgeRaceLogin", ForgeRaceLogin);
            On("ForgeRaceStart", ForgeRaceStart);
            On("ForgeRaceVerify", ForgeRaceVerify);
            On("ForgeRaceRefresh", ForgeRaceRefresh);
            On("ForgeRaceReward", (r, p) => RaceReward(p, KindForge));
            On("IncomeRaceLogin", IncomeRaceLogin);
            On("IncomeRaceReward", (r, p) => RaceReward(p, KindIncome));
            On("AssetRaceLogin", AssetRaceLogin);
            On("AssetRaceReward", (r, p) => RaceReward(p, KindAsset));
        }

        // ------------------------------------------------------------------ races and standings

        private long RacePeriodStart()
        {
            return FloorDiv(Now, RaceSeconds) * RaceSeconds;
        }

        private RaceState GetRace(Player p, int kind)
        {
            switch (kind)
            {
                case KindCard: return p.CardRace;
                case KindForge: return p.ForgeRace;
                case KindIncome: return p.IncomeRace;
                default: return p.AssetRace;
            }
        }

        private void SetRace(Player p, int kind, RaceState race)
        {
            switch (kind)
            {
                case KindCard: p.CardRace = race; break;
                case KindForge: p.ForgeRace = race; break;
                case KindIncome: p.IncomeRace = race; break;
                default: p.AssetRace = race; break;
            }
        }

        /// <summary>The player's race of a kind; a new one in the running period when there is none.</summary>
        private RaceState Race(Player p, int kind)
        {
            RaceState race = GetRace(p, kind);
            if (race == null)
            {
                race = NewRace(p, kind, RacePeriodStart());
                SetRace(p, kind, race);
            }
            return race;
        }

        private RaceState NewRace(Player p, int kind, long start)
        {
            RaceState race = new RaceState();
            race.StartTime = start;
            Row lvGroup = null;
            foreach (Row g in m_Tables["RaceLVGroupTemplate"].Rows)
                if (p.Lv >= g.Int("BeginLv") && p.Lv <= g.Int("EndLv"))
                    lvGroup = g;
            switch (kind)
            {
                case KindCard:
                    race.GroupId = CardGroupId(p.CardRaceGroupType == 0 ? 1 : p.CardRaceGroupType);
                    break;
                case KindForge:
                    race.GroupId = lvGroup != null ? lvGroup.Int("ForgeGroup") : 1;
                    race.Topic = ForgeTopic(race.GroupId, start);
                    break;
                case KindIncome:
                    race.GroupId = lvGroup != null ? lvGroup.Int("IncomeGroup") : 1;
                    break;
                default:
                    race.GroupId = lvGroup != null ? lvGroup.Int("AssetGroup") : 1;
                    race.Total = p.Coin;
                    break;
            }
            if (p.Npc)
            {
                // The other shops have standings of their own, by their level.
                race.Total = p.Lv * 10;
                race.Win = p.Lv;
                race.Lose = p.Lv / 2;
            }
            return race;
        }

        private int CardGroupId(int groupType)
        {
            foreach (Row g in m_Tables["CardRaceGroupTemplate"].Rows)
                if (g.Int("GroupType") == groupType)
                    return (int)g.Id;
            return groupType;
        }

        /// <summary>The topic of a forge race: one of the group's ForgeRaceScheduleTemplate rows (id = group * 100 + topic), in turn by period.</summary>
        private int ForgeTopic(int groupId, long start)
        {
            List<int> topics = new List<int>();
            foreach (Row s in m_Tables["ForgeRaceScheduleTemplate"].Rows)
                if (s.Id / 100 == groupId)
                    topics.Add((int)(s.Id % 100));
            if (topics.Count == 0)
                return 1;
            return topics[(int)(Math.Abs(FloorDiv(start, RaceSeconds)) % topics.Count)];
        }

        /// <summary>Coin earned counts into the running income race; the coin held is the running asset race's total.</summary>
        private void CountCoin(Player p, int n)
        {
            if (n > 0 && p.IncomeRace != null && !RaceOver(p.IncomeRace))
                p.IncomeRace.Total += n;
            if (p.AssetRace != null && !RaceOver(p.AssetRace))
                p.AssetRace.Total = p.Coin;
        }

        /// <summary>Every shop in a race of the same start, best first.</summary>
        private List<KeyValuePair<Player, int>> Standings(int kind, long start)
        {
            List<KeyValuePair<Player, int>> list = new List<KeyValuePair<Player, int>>();
            foreach (Player o in m_PlayerOrder)
            {
                RaceState race = GetRace(o, kind);
                if (o.Npc && (race == null || race.StartTime != start))
                {
                    race = NewRace(o, kind, start);
                    SetRace(o, kind, race);
                }
                if (race == null || race.StartTime != start)
                    continue;
                list.Add(new KeyValuePair<Player, int>(o, race.Total));
            }
            list.Sort((a, b) => a.Value != b.Value ? b.Value.CompareTo(a.Value) : string.CompareOrdinal(a.Key.Uid, b.Key.Uid));
            return list;
        }

        private static int RankOf(List<KeyValuePair<Player, int>> standings, Player p)
        {
            for (int i = 0; i < standings.Count; i++)
                if (standings[i].Key == p)
                    return i + 1;
            return standings.Count + 1;
        }

        private static int RankPercent(int rank, int count)
        {
            if (rank <= 10)
                return -1;
            return Math.Min(100, Math.Max(0, rank * 100 / Math.Max(1, count)));
        }

        private JObject RankRow(Player o, int rank, int total, int kind, bool withUid)
        {
            JObject row = new JObject();
            if (withUid)
                row["uid"] = o.Uid;
            row["shop_name"] = o.ShopName;
            row["connect_id"] = o.ConnectId;
            row["now_rank"] = rank;
            row["total"] = total;
            if (kind == KindCard)
            {
                RaceState race = GetRace(o, kind);
                row["win_count"] = race != null ? race.Win : 0;
                row["lose_count"] = race != null ? race.Lose : 0;
                row["keep_win"] = race != null ? race.KeepWin : 0;
            }
            return row;
        }

        private void AddRanking(JObject o, Player p, int kind, RaceState race, string topKey, string myKey, out int rank, out int percent)
        {
            List<KeyValuePair<Player, int>> standings = Standings(kind, race.StartTime);
            JArray top = new JArray();
            for (int i = 0; i < standings.Count && i < 10; i++)
                top.Add(RankRow(standings[i].Key, i + 1, standings[i].Value, kind, kind != KindCard));
            rank = RankOf(standings, p);
            percent = RankPercent(rank, standings.Count);
            JArray mine = new JArray();
            mine.Add(RankRow(p, rank, race.Total, kind, true));
            o[topKey] = top;
            o[myKey] = mine;
        }

        private bool RaceOver(RaceState race)
        {
            return Now >= race.StartTime + RaceSeconds;
        }

        /// <summary>A finished race's reward by the rank the shop ended on, once; then the shop joins the running race.</summary>
        private JObject RaceReward(Player p, int kind)
        {
            RaceState race = GetRace(p, kind);
            if (race == null || !RaceOver(race))
                return Refuse();
            List<KeyValuePair<Player, int>> standings = Standings(kind, race.StartTime);
            int rank = RankOf(standings, p);
            int percent = RankPercent(rank, standings.Count);
            string table;
            long groupType = race.GroupId;
            int items = 5;
            switch (kind)
            {
                case KindCard:
                    table = "CardRaceRewardTemplate";
                    Row g = m_Tables["CardRaceGroupTemplate"].Find(race.GroupId);
                    groupType = g != null ? g.Long("GroupType") : 1;
                    items = 3;
                    break;
                case KindForge: table = "ForgeRaceRewardTemplate"; break;
                case KindIncome: table = "IncomeRaceRewardTemplate"; break;
                default: table = "AssetRaceRewardTemplate"; break;
            }
            foreach (Row t in m_Tables[table].Rows)
            {
                if (t.Long("GroupType") != groupType)
                    continue;
                long begin = t.Long("BeginRank"), end = t.Long("EndRank");
                bool found;
                if (begin == -1 && end == -1)
                    found = percent >= t.Long("BeginPercent") && percent <= t.Long("EndPercent");
                else if (begin == end)
                    found = rank == begin;
                else
                    found = rank >= begin && rank <= end;
                if (!found)
                    continue;
                for (int i = 1; i <= items; i++)
                    AddItem(p, t.Long("RewardID" + i), t.Long("RewardNUM" + i));
                break;
            }
            SetRace(p, kind, NewRace(p, kind, RacePeriodStart()));
            return Ok();
        }

        // ------------------------------------------------------------------ card race

        private JObject CardRaceLogin(Request r, Player p)
        {
            RaceState race = Race(p, KindCard);
            JObject o = Ok();
            int rank, percent;
            AddRanking(o, p, KindCard, race, "cardTopTen", "cardMyRank", out rank, out percent);
            JObject me = new JObject();
            me["start_time"] = race.StartTime;
            me["group_id"] = race.GroupId;
            me["total"] = race.Total;
            me["win_count"] = race.Win;
            me["lose_count"] = race.Lose;
            me["keep_win"] = race.KeepWin;
            me["now_rank"] = rank;
            me["rank_percent"] = percent;
            me["card_race_count"] = p.CardRaceCount;
            me["buy_card_race"] = p.BuyCardRace;
            me["pk_count_refresh"] = p.PkCountRefresh;
            o["playerCardRace"] = me;
            return o;
        }

        private JObject CardRaceSelectGroupState(Request r, Player p)
        {
            JObject o = Ok();
            o["select_flag"] = p.CardRaceGroupType == 0 ? 1 : 0;
            o["new_flag"] = p.CardRaceGroupType == 0 ? 1 : 0;
            return o;
        }

        private JObject CardRaceSelectGroup(Request r, Player p)
        {
            int type = r.Int("group_type");
            if (type != 1 && type != 2)
                return Refuse();
            p.CardRaceGroupType = type;
            RaceState race = Race(p, KindCard);
            race.GroupId = CardGroupId(type);
            JObject o = Ok();
            o["group_id"] = race.GroupId;
            return o;
        }

        /// <summary>A card's fight value as the game shows it: attack + defence + magic from its level over all
        /// lower grades (LVTypeTemplate.MaxLv), plus the weapon's Atk/Def/Mag percent of those values.</summary>
        private int CardPower(Card c)
        {
            if (c == null)
                return 0;
            Row t = m_Tables["CardNPCTemplate"].Find(c.CardId);
            if (t == null)
                return 0;
            int lv = c.CardLv;
            for (int i = 1; i < c.LvType; i++)
            {
                Row grade = m_Tables["LVTypeTemplate"].Find(i);
                if (grade != null)
                    lv += grade.Int("MaxLv");
            }
            int atk = (int)(t.Long("BaseAtk") + t.Long("AtkAdd") * (lv - 1));
            int def = (int)(t.Long("BaseDef") + t.Long("DefAdd") * (lv - 1));
            int mag = (int)(t.Long("BaseMag") + t.Long("MagAdd") * (lv - 1));
            long weaponId;
            string weapon = c.Weapon ?? string.Empty;
            long.TryParse(weapon.Split(',')[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out weaponId);
            Row w = weaponId != 0 ? m_Tables["WeaponTemplate"].Find(weaponId) : null;
            int total = atk + def + mag;
            if (w != null)
                total += atk * w.Int("Atk") / 100 + def * w.Int("Def") / 100 + mag * w.Int("Mag") / 100;
            return total;
        }

        private static JArray TeamJson(Player o, int[] team)
        {
            JArray a = new JArray();
            for (int i = 0; i < 5; i++)
            {
                Card c = o.FindCard(team[i]);
                JObject row = new JObject();
                row["card_id"] = c != null ? c.CardId : 0;
                row["lv_type"] = c != null ? c.LvType : 0;
                row["card_lv"] = c != null ? c.CardLv : 0;
                row["skill1"] = c != null ? c.Skill1 : "0,1,0";
                row["skill2"] = c != null ? c.Skill2 : "0,1,0";
                row["skill3"] = c != null ? c.Skill3 : "0,1,0";
                row["weapon"] = c != null ? c.Weapon : "0";
                a.Add(row);
            }
            return a;
        }

        private int WinScore(int keepWin)
        {
            Table t = m_Tables["CardRaceWinBonusTemplate"];
            Row row = t.Find(keepWin);
            if (row == null && t.Rows.Count > 0)
                row = keepWin > 0 ? t.Rows[t.Rows.Count - 1] : t.Rows[0];
            return row != null ? row.Int("Score") : 1;
        }

        /// <summary>A fight of the attacker's team against the defender's, slot against slot (an empty attacker slot loses, a tie goes
        /// to the attacker); more than two slot wins win the fight.</summary>
        private JObject Fight(Player atk, Player def, bool revenge, out bool win)
        {
            JObject o = Ok();
            JArray rounds = new JArray();
            int wins = 0;
            for (int i = 0; i < 5; i++)
            {
                int atkPower = CardPower(atk.FindCard(atk.AtkTeam[i]));
                bool atkWins = atkPower > 0 && atkPower >= CardPower(def.FindCard(def.DefTeam[i]));
                if (atkWins)
                    wins++;
                rounds.Add(new JObject { ["winner"] = atkWins ? "atk" : "def", ["skillLunch"] = new JArray() });
            }
            win = wins > 2;
            o["TeamSkillLunch"] = new JArray();
            o["Round"] = rounds;
            o["BattleGet"] = new JArray();
            o["SkillState"] = new JArray(0, 0, 0, 0, 0);
            o["AtkRaceTeam"] = TeamJson(atk, atk.AtkTeam);
            o["DefRaceTeam"] = TeamJson(def, def.DefTeam);
            o["AtkPlayerInfo"] = new JObject { ["shop_name"] = atk.ShopName };
            o["DefPlayerInfo"] = new JObject { ["shop_name"] = def.ShopName };

            RaceState a = Race(atk, KindCard);
            RaceState d = Race(def, KindCard);
            int score = 0;
            if (win)
            {
                a.Win++;
                a.KeepWin++;
                score = WinScore(a.KeepWin);
                a.Total += score;
                d.Lose++;
                d.KeepWin = 0;
            }
            else
            {
                a.Lose++;
                a.KeepWin = 0;
                d.Win++;
            }
            List<KeyValuePair<Player, int>> standings = Standings(KindCard, a.StartTime);
            JObject body = (JObject)o.DeepClone();
            body.Remove("result");
            atk.Records.Add(new FightRecord { Id = m_NextRecordId++, RivalUid = def.Uid, RivalName = def.ShopName, RivalRank = RankOf(standings, def), Win = win, Attacker = true, Revenge = revenge, Score = score, Body = body });
            def.Records.Add(new FightRecord { Id = m_NextRecordId++, RivalUid = atk.Uid, RivalName = atk.ShopName, RivalRank = RankOf(standings, atk), Win = !win, Attacker = false, Revenge = revenge, Body = body });
            Progress(atk, 12, 0, 1);
            return o;
        }

        private JObject CardRaceFight(Request r, Player p)
        {
            if (p.CardRaceCount <= 0)
                return Refuse();
            List<Player> rivals = new List<Player>();
            foreach (Player o in m_PlayerOrder)
            {
                if (o == p)
                    continue;
                foreach (int id in o.DefTeam)
                {
                    if (id != 0 && o.FindCard(id) != null)
                    {
                        rivals.Add(o);
                        break;
                    }
                }
            }
            if (rivals.Count == 0)
                return Refuse();
            Player rival = rivals[m_Random.Next(rivals.Count)];
            p.CardRaceCount--;
            bool win;
            return Fight(p, rival, false, out win);
        }

        private FightRecord FindRecord(Player p, int id)
        {
            foreach (FightRecord rec in p.Records)
                if (rec.Id == id)
                    return rec;
            return null;
        }

        private JObject CardRaceRevenge(Request r, Player p)
        {
            FightRecord rec = FindRecord(p, r.Int("revenge_id"));
            Player rival = rec != null ? FindPlayer(rec.RivalUid) : null;
            if (rec == null || rival == null || rec.Attacker || rec.Win || rec.Avenged || p.CardRaceCount <= 0)
                return Refuse();
            rec.Avenged = true;
            p.CardRaceCount--;
            bool win;
            return Fight(p, rival, true, out win);
        }

        private JObject CardRaceRecordApi(Request r, Player p)
        {
            FightRecord rec = FindRecord(p, r.Int("record_id"));
            if (rec == null)
                return Refuse();
            JObject o = (JObject)rec.Body.DeepClone();
            o.AddFirst(new JProperty("result", OK));
            return o;
        }

        private JObject CardRaceRecordList(Request r, Player p)
        {
            JArray list = new JArray();
            for (int i = p.Records.Count - 1; i >= 0; i--)
            {
                FightRecord rec = p.Records[i];
                int type = rec.Attacker ? (rec.Win ? 1 : 2) : (rec.Win ? 4 : 3);
                if (rec.Revenge)
                    type += 4;
                JObject row = new JObject();
                row["id"] = rec.Id;
                row["win_flag"] = rec.Win ? "1" : "0";
                row["avenge_flag"] = !rec.Attacker && !rec.Win && !rec.Avenged ? "1" : "0";   // "1": the revenge button shows
                row["query_type"] = type;
                row["rival_name"] = rec.RivalName;
                row["rival_rank"] = rec.RivalRank.ToString(CultureInfo.InvariantCulture);
                row["score"] = rec.Score.ToString(CultureInfo.InvariantCulture);
                list.Add(row);
            }
            JObject o = Ok();
            o["Record"] = list;
            return o;
        }

        // ------------------------------------------------------------------ forge race

        private int ForgeDay(RaceState race)
        {
            long day = FloorDiv(Now - race.StartTime, 86400);
            return (int)Math.Min(2, Math.Max(0, day));
        }

        private static int ForgeTotal(RaceState race)
        {
            int total = 0;
            foreach (int s in race.Score)
                if (s > 0)
                    total += s;
            return total;
        }

        private JObject ForgeRaceLogin(Request r, Player p)
        {
            RaceState race = Race(p, KindForge);
            JObject o = Ok();
            int rank, percent;
            AddRanking(o, p, KindForge, race, "forgeRaceTopTen", "forgeRaceMyRank", out rank, out percent);
            JObject me = new JObject();
            for (int i = 0; i < 3; i++)
            {
                me["score" + i] = race.Score[i];
                me["refresh" + i] = race.Refresh[i];
            }
            me["start_time"] = race.StartTime;
            me["topic"] = race.Topic;
            me["group_id"] = race.GroupId;
            me["daily_forge"] = race.DailyForge;
            me["now_rank"] = rank;
            me["rank_percent"] = percent;
            o["playerForgeRace"] = me;
            return o;
        }

        private JObject ForgeRaceStart(Request r, Player p)
        {
            RaceState race = Race(p, KindForge);
            if (RaceOver(race) || (race.DailyForge & (1 << ForgeDay(race))) != 0)
                return Refuse();
            JObject o = Ok();
            o["decrease_buff"] = NoBuffs(8);
            o["attribute_buff"] = NoBuffs(8);
            return o;
        }

        /// <summary>The weapon's score: its ForgeSocre when it is one of the topic's weapons, plus the sum of its qualities.</summary>
        private JObject ForgeRaceVerify(Request r, Player p)
        {
            RaceState race = Race(p, KindForge);
            int day = ForgeDay(race);
            if (RaceOver(race) || (race.DailyForge & (1 << day)) != 0)
                return Refuse();
            long weapon = r.Long("weapon");
            int[] forge = Attrs(r.Array("forge_attr"));
            int attribute = 0;
            foreach (int v in forge)
                attribute += Math.Max(0, v);
            int topic = 0;
            Row w = m_Tables["WeaponTemplate"].Find(weapon);
            Row schedule = m_Tables["ForgeRaceScheduleTemplate"].Find(race.GroupId * 100 + race.Topic);
            if (w != null && schedule != null)
            {
                for (int i = 1; i <= 3; i++)
                {
                    long match = schedule.Long("MatchArm" + i);
                    if (match != 0 && (match == weapon || match * 1000 == weapon))
                        topic = w.Int("ForgeSocre");
                }
            }
            TakeForgeMaterials(p, r.Array("material_arr"));
            race.Score[day] = topic + attribute;
            race.DailyForge |= 1 << day;
            race.Total = ForgeTotal(race);
            if (w != null)
                p.ArmCollect.Set(weapon, p.ArmCollect.Get(weapon) + 1);
            JObject o = Ok();
            o["Score"] = new JObject { ["topic"] = topic, ["attribute"] = attribute };
            return o;
        }

        private JObject ForgeRaceRefresh(Request r, Player p)
        {
            RaceState race = Race(p, KindForge);
            int day = ForgeDay(race);
            if (RaceOver(race))
                return Refuse();
            Table replay = m_Tables["ForgeRaceReplayTemplate"];
            Row cost = replay.Find(race.Refresh[day] + 1) ?? (replay.Rows.Count > 0 ? replay.Rows[replay.Rows.Count - 1] : null);
            if (cost != null && !Pay(p, cost.Long("PayID"), cost.Long("PayNum")))
                return Refuse();
            race.Refresh[day]++;
            race.Score[day] = -1;
            race.DailyForge &= ~(1 << day);
            race.Total = ForgeTotal(race);
            return Ok();
        }

        // ------------------------------------------------------------------ income and asset races

        private JObject IncomeRaceLogin(Request r, Player p)
        {
            RaceState race = Race(p, KindIncome);
            JObject o = Ok();
            int rank, percent;
            AddRanking(o, p, KindIncome, race, "incomeTopTen", "incomeMyRank", out rank, out percent);
            o["playerIncomeRace"] = new JObject { ["group_id"] = race.GroupId, ["now_rank"] = rank, ["rank_percent"] = percent };
            return o;
        }

        private JObject AssetRaceLogin(Request r, Player p)
        {
            RaceState race = Race(p, KindAsset);
            JObject o = Ok();
            int rank, percent;
            AddRanking(o, p, KindAsset, race, "assetTopTen", "assetMyRank", out rank, out percent);
            o["playerAssetRace"] = new JObject { ["group_id"] = race.GroupId, ["now_rank"] = rank, ["rank_percent"] = percent };
            return o;
        }
    }
}
