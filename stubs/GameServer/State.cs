// Stand-in for the game server's account rules: new players from the Parameter table's defaults,
// daily resets, HP regeneration, item grants and the reply shapes of the player records.
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Server
    {
        private Row Param { get { return m_Tables.Parameter; } }

        private int P(string column)
        {
            return Param.Int(column);
        }

        // ------------------------------------------------------------------ accounts

        /// <summary>Creates an account from the Parameter defaults (no welcome seeding).</summary>
        public Player CreatePlayer(string shopName)
        {
            lock (m_Lock)
            {
                Player p = new Player();
                p.Uid = (m_NextUid++).ToString(CultureInfo.InvariantCulture);
                p.Pwd = RandomHex(16);
                p.ShopName = shopName;
                p.Lv = 1;
                p.Hp = P("PlayerDefaultHP");
                p.HpUpdate = Now;
                p.Coin = P("PlayerDefaultCoin");
                p.Gold = P("PlayerDefaultGold");
                foreach (Row item in m_Tables["ItemTemplate"].Rows)
                    if (item.Int("Type") == 2)
                        p.GeneralItems.Set(item.Id, 0);
                p.NowBuilding = P("PlayerDefaultBuilding");
                p.NowIron = P("PlayerDefaultIron");
                p.NowHammer = P("PlayerDefaultHammer");
                p.NowWeaponRank = P("PlayerDefaultWeaponRank");
                if (p.NowBuilding != 0) p.Buildings.Set(p.NowBuilding, 3);
                if (p.NowIron != 0) p.Irons.Set(p.NowIron, 3);
                if (p.NowHammer != 0) p.Hammers.Set(p.NowHammer, 3);
                if (p.NowWeaponRank != 0) p.WeaponRanks.Set(p.NowWeaponRank, 3);
                for (int i = 1; i <= 5; i++)
                {
                    int id = P("PlayerDefaultMaterial" + i);
                    if (id != 0)
                        p.Materials.Set(id, p.Materials.Get(id) + P("PlayerDefaultMaterialNum" + i));
                }
                for (int i = 1; i <= 2; i++)
                {
                    int cardId = P("PlayerDefaultCard" + i);
                    if (cardId != 0)
                        NewCard(p, cardId);
                }
                foreach (Row npc in m_Tables["NPCTemplate"].Rows)
                {
                    Row conf = MoraleConfig(npc.Id);
                    p.NpcMorale.Set(npc.Id, conf != null ? conf.Long("DefaultMorale") : 0);
                }
                p.MyBrave = P("MyBraveDfeault");
                p.FriBrave = P("FriBraveDfeault");
                p.FriendNum = P("FriendNumAdd");
                p.CardNum = P("CardNumAdd");
                p.CardRaceCount = P("PlayerDefaultCardRaceCount");
                p.LoginReward = 0;
                p.LoginRewardCount = 1;
                p.Day = Today;
                m_Players[p.Uid] = p;
                m_PlayerOrder.Add(p);
                return p;
            }
        }

        /// <summary>Adds a player run by no one (a friend, opponent or stranger for the social and arena jobs).</summary>
        public Player AddNpcPlayer(string shopName, int lv, params int[] cardIds)
        {
            lock (m_Lock)
            {
                Player p = CreatePlayer(shopName);
                p.Npc = true;
                p.Lv = lv;
                p.Hp = MaxHp(p);
                for (int i = 0; i < cardIds.Length; i++)
                {
                    Card c = NewCard(p, cardIds[i]);
                    if (i < 5)
                        p.DefTeam[i] = c.Id;
                }
                if (cardIds.Length == 0)
                {
                    for (int i = 0; i < p.Cards.Count && i < 5; i++)
                        p.DefTeam[i] = p.Cards[i].Id;
                }
                return p;
            }
        }

        /// <summary>Puts a system mail (a SystemMailTemplate id) into a player's mail box.</summary>
        public SystemMail AddSystemMail(string uid, int templateId, long expired)
        {
            lock (m_Lock)
            {
                Player p = FindPlayer(uid);
                if (p == null)
                    return null;
                SystemMail m = new SystemMail { Id = templateId, Expired = expired };
                p.SystemMails.Add(m);
                return m;
            }
        }

        /// <summary>A friend request from one player to another.</summary>
        public void AddFriendRequest(string fromUid, string toUid)
        {
            lock (m_Lock)
            {
                Player to = FindPlayer(toUid);
                if (to == null || FindPlayer(fromUid) == null)
                    return;
                foreach (SocialMail m in to.SocialMails)
                    if (m.FromUid == fromUid)
                        return;
                to.SocialMails.Add(new SocialMail { Id = m_NextMailId++, FromUid = fromUid });
            }
        }

        public void MakeFriends(string uidA, string uidB)
        {
            lock (m_Lock)
            {
                Player a = FindPlayer(uidA), b = FindPlayer(uidB);
                if (a == null || b == null || a == b)
                    return;
                if (!a.Friends.ContainsKey(b.Uid)) { a.Friends[b.Uid] = 0; a.FriendOrder.Add(b.Uid); }
                if (!b.Friends.ContainsKey(a.Uid)) { b.Friends[a.Uid] = 0; b.FriendOrder.Add(a.Uid); }
            }
        }

        public void RemoveFriends(Player a, Player b)
        {
            a.Friends.Remove(b.Uid); a.FriendOrder.Remove(b.Uid);
            b.Friends.Remove(a.Uid); b.FriendOrder.Remove(a.Uid);
        }

        private static readonly string[] NpcNames = new string[] { "Aldo's Forge", "Brina Arms", "Corvo Smithy", "Dalla Steelworks" };

        /// <summary>A few players who exist from the start, as other shops in the world.</summary>
        private void SeedNpcPlayers()
        {
            List<int> cards = new List<int>();
            foreach (Row r in m_Tables["CardNPCTemplate"].Rows)
                cards.Add((int)r.Id);
            for (int i = 0; i < NpcNames.Length; i++)
            {
                int[] team = new int[Math.Min(5, cards.Count)];
                for (int k = 0; k < team.Length; k++)
                    team[k] = cards[(i + k) % cards.Count];
                AddNpcPlayer(NpcNames[i], 3 + i, team);   // levels 3-6: the content has braves of these levels
            }
        }

        /// <summary>What a new account finds: the system mails of the SystemMailTemplate table, a friend and a friend request.</summary>
        private void SeedNewPlayer(Player p)
        {
            long expired = Now + (long)Math.Max(1, P("MailExpired")) * 86400;
            foreach (Row mail in m_Tables["SystemMailTemplate"].Rows)
                AddSystemMail(p.Uid, (int)mail.Id, expired);
            List<Player> npcs = new List<Player>();
            foreach (Player o in m_PlayerOrder)
                if (o.Npc)
                    npcs.Add(o);
            if (npcs.Count > 0)
                MakeFriends(p.Uid, npcs[0].Uid);
            if (npcs.Count > 1)
                AddFriendRequest(npcs[1].Uid, p.Uid);
        }

        private string RandomHex(int length)
        {
            const string digits = "0123456789abcdef";
            char[] c = new char[length];
            for (int i = 0; i < length; i++)
                c[i] = digits[m_Random.Next(16)];
            return new string(c);
        }

        /// <summary>The daily counters go back to their start values on the first request of a new day.</summary>
        private void DailyReset(Player p)
        {
            long today = Today;
            if (p.Day == today)
                return;
            if (p.Day >= 0)
            {
                if (p.LoginReward != 0)
                {
                    int days = m_Tables["LoginRewardInfo"].Rows.Count;
                    p.LoginRewardCount = days > 0 ? (p.LoginRewardCount % days) + 1 : p.LoginRewardCount + 1;
                }
                p.LoginReward = 0;
                p.VisitNum = 0;
                p.BuyCardRace = 0;
                p.CardRaceCount = P("PlayerDefaultCardRaceCount");
                p.DrawCounts.Clear();
                p.PacketCounts.Clear();
                p.FBPostCounts.Clear();
            }
            p.Day = today;
        }

        /// <summary>The NPCMoraleConfigTemplate row of an NPC's level.</summary>
        private Row MoraleConfig(long npcId)
        {
            Row npc = m_Tables["NPCTemplate"].Find(npcId);
            if (npc == null)
                return null;
            int lv = npc.Int("Lv");
            foreach (Row conf in m_Tables["NPCMoraleConfigTemplate"].Rows)
                if (lv >= conf.Int("BeginLv") && lv <= conf.Int("EndLv"))
                    return conf;
            return null;
        }

        /// <summary>The morale band (1 anxiety .. 5 ecstasy) of a morale value for an NPC; 2 (general) when no band holds it.</summary>
        private int MoraleType(long npcId, long morale)
        {
            Row conf = MoraleConfig(npcId);
            if (conf == null)
                return 2;
            for (int i = 1; i <= 5; i++)
                if (morale >= conf.Long("State" + i + "Begin") && morale <= conf.Long("State" + i + "End"))
                    return i;
            return 2;
        }

        // ------------------------------------------------------------------ HP

        public int MaxHp(Player p)
        {
            return P("BaseHP") + P("BaseLvToHP") * p.Lv;
        }

        private int RegenInterval(Player p)
        {
            int minus = 0;
            int lv;
            if (BuffOn(p, 1, 5, out lv))
                minus = P("Norm5BuffPara1") * lv;
            return Math.Max(0, P("HpRecover") - minus);
        }

        /// <summary>One HP per interval since hp_update, up to the maximum, as the client counts it.</summary>
        private void Regen(Player p)
        {
            int max = MaxHp(p);
            if (p.Hp >= max)
                return;
            int interval = RegenInterval(p);
            long now = Now;
            if (now < p.HpUpdate)
                return;
            if (interval <= 0)
            {
                p.Hp = max;
                return;
            }
            long ticks = (now - p.HpUpdate) / interval;
            int add = (int)Math.Min(ticks, max - p.Hp);
            p.Hp += add;
            p.HpUpdate += (long)add * interval;
        }

        private void ReduceHp(Player p, int value)
        {
            Regen(p);
            if (p.Hp >= MaxHp(p))
                p.HpUpdate = Now;
            p.Hp -= value;
        }

        private void AddHp(Player p, int value)
        {
            Regen(p);
            if (p.Hp >= MaxHp(p))
                p.HpUpdate = Now;
            p.Hp += value;
        }

        // ------------------------------------------------------------------ items

        /// <summary>What the player holds of an item id (coin, gold, exp, HP, my-card, general items, materials).</summary>
        private long Holding(Player p, long itemId)
        {
            Row item = m_Tables["ItemTemplate"].Find(itemId);
            if (item == null)
                return long.MaxValue;   // the client skips an item it doesn't know, so it costs nothing
            int type = item.Int("Type");
            if (type == 1)
            {
                switch (itemId)
                {
                    case 1: return p.Coin;
                    case 2: return p.Gold;
                    case 3: return p.Exp;
                    case 6: Regen(p); return p.Hp;
                    case 18: return p.Mycard;
                    default: return 0;
                }
            }
            if (type == 2)
                return p.GeneralItems.Get(itemId);
            long mat;
            if (long.TryParse(item.Str("Idx"), out mat))
            {
                long n = p.Materials.Get(mat, 0);
                return n < 0 ? long.MaxValue : n;
            }
            return 0;
        }

        private bool CanPay(Player p, long itemId, long count)
        {
            return itemId == 0 || count <= 0 || Holding(p, itemId) >= count;
        }

        /// <summary>Adds (or with a negative count takes) an item, the way the client's AddItemByItemID does.</summary>
        private void AddItem(Player p, long itemId, long count)
        {
            if (itemId == 0 || count == 0)
                return;
            Row item = m_Tables["ItemTemplate"].Find(itemId);
            if (item == null)
                return;
            int type = item.Int("Type");
            int n = (int)count;
            if (type == 1)
            {
                switch (itemId)
                {
                    case 1: p.Coin = Math.Max(0, p.Coin + n); CountCoin(p, n); break;
                    case 2: p.Gold = Math.Max(0, p.Gold + n); break;
                    case 3: p.Exp = Math.Max(0, p.Exp + n); break;
                    case 6: if (n > 0) AddHp(p, n); else ReduceHp(p, -n); break;
                    case 18: p.Mycard = Math.Max(0, p.Mycard + n); break;
                }
            }
            else if (type == 2)
            {
                if (p.GeneralItems.Has(itemId))
                    p.GeneralItems.Set(itemId, Math.Max(0, p.GeneralItems.Get(itemId) + n));
            }
            else if (type == 3)
            {
                long mat;
                if (long.TryParse(item.Str("Idx"), out mat))
                {
                    AddMaterial(p, mat, n);
                    if (n > 0)
                        Progress(p, 1, itemId, n);
                }
            }
        }

        /// <summary>Adds to a material count; a negative count (unlimited) stays as it is, and a count never drops below 0.</summary>
        private static void AddMaterial(Player p, long materialId, int count)
        {
            if (!p.Materials.Has(materialId))
                p.Materials.Set(materialId, Math.Max(0, count));
            else if (p.Materials.Get(materialId) >= 0)
                p.Materials.Set(materialId, Math.Max(0, p.Materials.Get(materialId) + count));
        }

        private static bool HasMaterial(Player p, long materialId, long count)
        {
            if (!p.Materials.Has(materialId))
                return count <= 0;
            long n = p.Materials.Get(materialId);
            return n < 0 || n >= count;
        }

        /// <summary>Takes a cost, or answers false (and takes nothing) when the player can't pay it.</summary>
        private bool Pay(Player p, long itemId, long count)
        {
            if (!CanPay(p, itemId, count))
                return false;
            if (itemId != 0 && count > 0)
                AddItem(p, itemId, -count);
            return true;
        }

        // ------------------------------------------------------------------ weapon collection buffs

        /// <summary>A collection buff kind is on when the player owns some of its buffs and none of them is switched off.</summary>
        private bool BuffOn(Player p, int type, int armAttr, out int lv)
        {
            lv = 0;
            bool off = false;
            foreach (Row b in m_Tables["WeaponBuffTemplate"].Rows)
            {
                if (b.Int("Type") != type || b.Int("ArmAttr") != armAttr)
                    continue;
                if (p.ArmsBuff.Has(b.Id))
                {
                    lv++;
                    if (p.ArmsBuff.Get(b.Id) == 0)
                        off = true;
                }
            }
            return !off && lv > 0;
        }

        private int MaterialPrice(Player p, Row material)
        {
            int price = material.Int("CostNum");
            int lv;
            if (BuffOn(p, 2, 2, out lv))
            {
                int value = P("Multi2BuffPara1") * lv;
                price = (int)Math.Ceiling(price * ((100 - value) * 0.01f));
            }
            return price;
        }

        private int SellPlusCount(Player p)
        {
            int lv;
            return BuffOn(p, 1, 4, out lv) ? P("Norm4BuffPara1") * lv : 0;
        }

        // ------------------------------------------------------------------ missions

        /// <summary>Advances the running sub-missions of a condition type (EMissionConditionType) for an item.</summary>
        private void Progress(Player p, int condition, long item, int amount)
        {
            foreach (Mission m in p.Missions)
            {
                if (m.MissionId == 0)
                    continue;
                Row path = m_Tables["MissionPathTemplate"].Find(m.MissionId);
                if (path == null)
                    continue;
                for (int k = 0; k < 4; k++)
                {
                    Row sub = m_Tables["SubMissionTemplate"].Find(path.Long("MissionIdx" + (k + 1)));
                    if (sub == null || sub.Int("Type") != condition)
                        continue;
                    long need = sub.Long("RequireItem");
                    if (condition == 8 && need != 0 && need < 1000000)
                        need *= 1000;
                    if (need == 0 || need == item)
                        m.Num[k] += amount;
                }
            }
        }

        // ------------------------------------------------------------------ reply shapes

        private JObject PlayerInfoJson(Player p)
        {
            Regen(p);
            JObject o = new JObject();
            o["uid"] = p.Uid;
            o["connect_id"] = p.ConnectId;
            o["shop_name"] = p.ShopName;
            o["lv"] = p.Lv;
            o["exp"] = p.Exp;
            o["hp"] = p.Hp;
            o["hp_update"] = p.HpUpdate;
            o["coin"] = p.Coin;
            o["gold"] = p.Gold;
            o["mycard"] = p.Mycard;
            o["general_item_str"] = p.GeneralItems.ToString();
            o["now_buliding"] = p.NowBuilding;
            o["building_str"] = p.Buildings.ToString();
            o["now_iron"] = p.NowIron;
            o["iron_str"] = p.Irons.ToString();
            o["now_hammer"] = p.NowHammer;
            o["hammer_str"] = p.Hammers.ToString();
            o["now_weapon_rank"] = p.NowWeaponRank;
            o["weapon_rank_str"] = p.WeaponRanks.ToString();
            o["material_str"] = p.Materials.ToString();
            o["material_upgrade"] = MaterialUpgradeJson(p);
            o["search_npc"] = p.SearchNpc;
            o["hang_sell_arm"] = p.HangSellArm.ToString();
            o["hang_sell_time"] = p.HangSellTime;
            o["hang_sell_coin"] = p.HangSellCoin;
            o["arms_buff"] = p.ArmsBuff.ToString();
            o["arm_collect"] = p.ArmCollect.ToString();
            o["npc_morale"] = p.NpcMorale.ToString();
            o["my_brave"] = p.MyBrave;
            o["fri_brave"] = p.FriBrave;
            o["now_myBrave"] = p.MyAdv.Count;
            o["now_friBrave"] = p.FriAdv.Count;
            o["friend_num"] = p.FriendNum;
            o["card_num"] = p.CardNum;
            o["card_race_count"] = p.CardRaceCount;
            o["buy_card_race"] = p.BuyCardRace;
            o["pk_count_refresh"] = p.PkCountRefresh;
            o["atk_team"] = Player.Team(p.AtkTeam);
            o["def_team"] = Player.Team(p.DefTeam);
            o["adv_team"] = Player.Team(p.AdvTeam);
            o["card_cost_extra_buy"] = p.CardCostExtraBuy;
            o["teach_flag"] = p.TeachFlag;
            o["now_cards"] = p.Cards.Count;
            o["login_reward"] = p.LoginReward;
            o["login_reward_count"] = p.LoginRewardCount;
            return o;
        }

        private static JObject CardJson(Card c)
        {
            JObject o = new JObject();
            o["id"] = c.Id;
            o["card_id"] = c.CardId;
            o["lv_type"] = c.LvType;
            o["card_lv"] = c.CardLv;
            o["card_exp"] = c.CardExp;
            o["skill1"] = c.Skill1;
            o["skill2"] = c.Skill2;
            o["skill3"] = c.Skill3;
            o["weapon"] = c.Weapon;
            o["skill_give_count"] = c.SkillGiveCount;
            o["protect_flag"] = c.ProtectFlag;
            return o;
        }

        private static JArray CardsJson(IEnumerable<Card> cards)
        {
            JArray a = new JArray();
            foreach (Card c in cards)
                a.Add(CardJson(c));
            return a;
        }

        private static JObject MissionJson(Mission m)
        {
            JObject o = new JObject();
            o["mission_id"] = m.MissionId;
            o["time"] = m.Time;
            o["pass_mission"] = m.PassMission;
            o["type"] = m.Type;
            JArray subs = new JArray();
            for (int k = 0; k < 4; k++)
            {
                JObject s = new JObject();
                s["num"] = m.Num[k];
                s["pay"] = m.Pay[k];
                subs.Add(s);
            }
            o["sub_mission"] = subs;
            return o;
        }

        // ------------------------------------------------------------------ cards

        private Card NewCard(Player p, int cardId)
        {
            Card c = new Card();
            c.Id = p.NextCardId++;
            c.CardId = cardId;
            Row t = m_Tables["CardNPCTemplate"].Find(cardId);
            if (t != null)
            {
                c.Skill1 = t.Long("Skill1_1").ToString(CultureInfo.InvariantCulture) + ",1,0";
                c.Skill2 = t.Long("Skill2_1").ToString(CultureInfo.InvariantCulture) + ",1,0";
                c.Skill3 = t.Long("Skill3_1").ToString(CultureInfo.InvariantCulture) + ",1,0";
            }
            p.Cards.Add(c);
            return c;
        }

        private void RemoveCard(Player p, int id)
        {
            Card c = p.FindCard(id);
            if (c == null)
                return;
            p.Cards.Remove(c);
            for (int i = 0; i < 5; i++)
            {
                if (p.AtkTeam[i] == id) p.AtkTeam[i] = 0;
                if (p.DefTeam[i] == id) p.DefTeam[i] = 0;
                if (p.AdvTeam[i] == id) p.AdvTeam[i] = 0;
            }
        }
    }
}
