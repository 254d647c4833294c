// Stand-in for the game server's town functions: facilities, materials, NPC orders and forging,
// the weapon rack and the weapon collection.
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Server
    {
        // Item ids the client names through enum members the tables don't carry.
        private const long ItemCoin = 1;
        private const long ItemGold = 2;            // EItemID.EI_MEDAL (mission pay)
        private const long ItemGuildPermit = 4;     // EGameItem.EGI_Cert (adventure slots)
        private const long ItemHourglass = 5;       // the adventure speed-up item

        private static readonly string[] Qualities = new string[] { "Hardness", "Keen", "Destructive", "Mag", "Good", "Evil", "Luxury", "Legendry" };

        private void RegisterTownHandlers()
        {
            On("FacilityBuy", FacilityBuy);
            On("FacilityUnlock", FacilityUnlock);
            On("FacilityEquip", FacilityEquip);
            On("MaterialBuy", MaterialBuy);
            On("MaterialSell", MaterialSell);
            On("MaterialStrengthen", MaterialStrengthen);
            On("MaterialReverse", MaterialReverse);
            On("MaterialInitial", MaterialInitial);
            On("AddSearch", AddSearch);
            On("BeginForgeNpc", BeginForgeNpc);
            On("VerifyOrder", VerifyOrder);
            On("FriendForge", FriendForge);
            On("AddSell", AddSell);
            On("GatherArms", GatherArms);
            On("UnloadSell", UnloadSell);
            On("CollectReward", CollectReward);
            On("CollectBuff", CollectBuff);
        }

        // ------------------------------------------------------------------ facilities

        private static readonly string[] FacilityTables = new string[] { null, "BuildingTemplate", "IronTemplate", "HammerTemplate", "WeaponRackTemplate" };

        private PackedList FacilityList(Player p, int type)
        {
            switch (type)
            {
                case 1: return p.Buildings;
                case 2: return p.Irons;
                case 3: return p.Hammers;
                case 4: return p.WeaponRanks;
                default: return null;
            }
        }

        private Row FacilityRow(int type, long id)
        {
            return type >= 1 && type <= 4 ? m_Tables[FacilityTables[type]].Find(id) : null;
        }

        private JObject FacilityBuy(Request r, Player p)
        {
            int type = r.Int("item_type");
            long id = r.Long("item_id");
            Row t = FacilityRow(type, id);
            PackedList list = FacilityList(p, type);
            if (t == null || list == null || (list.Get(id) & 2) != 0)
                return Refuse();
            if (p.Lv < t.Int("LvLimit") && (list.Get(id) & 1) == 0)
                return Refuse();
            if (!Pay(p, t.Long("CostIdx"), t.Long("CostNum")))
                return Refuse();
            list.Set(id, list.Get(id) | 2);
            Progress(p, type == 1 ? 3 : type + 2, id, 1);
            return Ok();
        }

        private JObject FacilityUnlock(Request r, Player p)
        {
            int type = r.Int("item_type");
            long id = r.Long("item_id");
            Row t = FacilityRow(type, id);
            PackedList list = FacilityList(p, type);
            if (t == null || list == null || (list.Get(id) & 1) != 0)
                return Refuse();
            if (p.Lv < t.Int("UnlockLv"))
                return Refuse();
            if (!Pay(p, t.Long("UnlockCostIdx"), t.Long("UnlockCostNum")))
                return Refuse();
            list.Set(id, list.Get(id) | 1);
            return Ok();
        }

        private JObject FacilityEquip(Request r, Player p)
        {
            int type = r.Int("item_type");
            int id = r.Int("item_id");
            PackedList list = FacilityList(p, type);
            if (list == null || (list.Get(id) & 2) == 0)
                return Refuse();
            switch (type)
            {
                case 1: p.NowBuilding = id; break;
                case 2: p.NowIron = id; break;
                case 3: p.NowHammer = id; break;
                case 4: p.NowWeaponRank = id; break;
            }
            return Ok();
        }

        // ------------------------------------------------------------------ materials

        /// <summary>The ItemTemplate id of a material (the material item whose Idx is the material id).</summary>
        private long MaterialItemId(long materialId)
        {
            string idx = materialId.ToString(CultureInfo.InvariantCulture);
            foreach (Row item in m_Tables["ItemTemplate"].Rows)
                if (item.Int("Type") == 3 && item.Str("Idx") == idx)
                    return item.Id;
            return 0;
        }

        private JObject MaterialBuy(Request r, Player p)
        {
            long id = r.Long("item_id");
            int num = r.Int("num");
            Row m = m_Tables["MaterialTemplate"].Find(id);
            if (m == null || num <= 0 || p.Lv < m.Int("LvLimit"))
                return Refuse();
            long cost = (long)MaterialPrice(p, m) * num;
            if (!Pay(p, m.Long("CostIdx"), cost))
                return Refuse();
            AddMaterial(p, id, num);
            long item = MaterialItemId(id);
            Progress(p, 1, item, num);
            Progress(p, 2, item, num);
            return Ok();
        }

        private JObject MaterialSell(Request r, Player p)
        {
            long id = r.Long("item_id");
            int num = r.Int("num");
            Row m = m_Tables["MaterialTemplate"].Find(id);
            if (m == null || num <= 0 || !p.Materials.Has(id) || !HasMaterial(p, id, num))
                return Refuse();
            AddMaterial(p, id, -num);
            AddItem(p, ItemCoin, m.Long("SellPrice") * num);
            return Ok();
        }

        // ------------------------------------------------------------------ NPC orders and forging

        private JObject AddSearch(Request r, Player p)
        {
            Row npc = m_Tables["NPCTemplate"].Find(r.Long("npc_id"));
            if (npc == null)
                return Refuse();
            Regen(p);
            if (p.Hp < npc.Int("SearchHP"))
                return Refuse();
            p.SearchNpc = (int)npc.Id;
            ReduceHp(p, npc.Int("SearchHP"));
            return Ok();
        }

        /// <summary>Forge-strike buffs: none are granted, one 0 a strike.</summary>
        private static JArray NoBuffs(int strikes)
        {
            JArray a = new JArray();
            for (int i = 0; i < strikes; i++)
                a.Add(0);
            return a;
        }

        private int Strikes(Row npc)
        {
            int n = npc != null ? npc.Int("ForgingBox") : 0;
            return n > 0 ? n : 8;
        }

        /// <summary>The strikes of the running NPC forge whose material the double-edged-sword buff spares, by player.</summary>
        private readonly Dictionary<string, int[]> m_SparedStrikes = new Dictionary<string, int[]>();

        /// <summary>One flag a strike, 1 where a roll under the chance (percent) comes up; none when the buff is off.</summary>
        private int[] RollStrikes(int strikes, bool on, int chance)
        {
            int[] a = new int[strikes];
            for (int i = 0; i < strikes; i++)
                a[i] = on && m_Random.Next(100) < chance ? 1 : 0;
            return a;
        }

        /// <summary>
        /// The collection buffs' strike flags, as WeaponSystem reads them: the double-edged sword (1, 8) spares a strike's
        /// material with a chance of Norm8BuffPara1 * its buffs / Norm8BuffPara2; the giant sword (2, 1) adds to every
        /// quality with a chance of Multi1BuffPara1 * the giant swords collected (stars 2..11) / Multi1BuffPara2.
        /// </summary>
        private void StrikeBuffs(Player p, int strikes, out int[] decrease, out int[] attribute)
        {
            int lv;
            bool on = BuffOn(p, 1, 8, out lv);
            decrease = RollStrikes(strikes, on, P("Norm8BuffPara2") == 0 ? 0 : (int)((float)(P("Norm8BuffPara1") * lv) / P("Norm8BuffPara2")));
            on = BuffOn(p, 2, 1, out lv);
            int swords = 0;
            foreach (Row w in m_Tables["WeaponTemplate"].Rows)
            {
                if (w.Int("Type") == 2 && w.Int("ArmAttr") == 1 && w.Int("ArmStar") >= 2 && w.Int("ArmStar") <= 11 && w.Int("TitleAttr") == 0 && p.ArmCollect.Has(w.Id))
                    swords++;
            }
            attribute = RollStrikes(strikes, on, P("Multi1BuffPara2") == 0 ? 0 : (int)((float)(P("Multi1BuffPara1") * swords) / P("Multi1BuffPara2")));
        }

        private JObject BeginForgeNpc(Request r, Player p)
        {
            Row npc = m_Tables["NPCTemplate"].Find(r.Long("npc_id"));
            if (npc == null)
                return Refuse();
            int[] decrease, attribute;
            StrikeBuffs(p, Strikes(npc), out decrease, out attribute);
            m_SparedStrikes[p.Uid] = decrease;
            JObject o = Ok();
            o["decrease_buff"] = new JArray(decrease);
            o["attribute_buff"] = new JArray(attribute);
            return o;
        }

        private static int[] Attrs(List<long> values)
        {
            int[] a = new int[8];
            for (int i = 0; i < 8 && i < values.Count; i++)
                a[i] = (int)values[i];
            return a;
        }

        private static string Join(int[] values)
        {
            string[] s = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
                s[i] = values[i].ToString(CultureInfo.InvariantCulture);
            return string.Join(",", s);
        }

        private static int[] Needs(Row npc)
        {
            int[] a = new int[8];
            for (int i = 0; i < 8; i++)
                a[i] = npc.Int(Qualities[i]);
            return a;
        }

        /// <summary>The forge grade (1 D .. 5 S) from how far the weapon meets the NPC's needs, as ForgeStage grades it.</summary>
        private int Grade(int[] need, int[] forge)
        {
            long sum = 0, got = 0;
            for (int i = 0; i < 8; i++)
            {
                if (need[i] > 0)
                {
                    sum += need[i];
                    got += Math.Min(Math.Max(forge[i], 0), need[i]);
                }
            }
            float rate = sum == 0 ? 0f : (float)got / sum;
            float[] defaults = new float[] { 0f, 0f, 0.26f, 0.56f, 0.81f, 1f };
            for (int g = 5; g >= 1; g--)
            {
                Row score = m_Tables["ForgeScoreTemplate"].Find(g);
                float threshold = score != null ? score.Long("Score") / 100f : defaults[g];
                if (rate >= threshold)
                    return g;
            }
            return 1;
        }

        /// <summary>The building's bonus percentages (ExpAdd, MoneyAdd) as fractions.</summary>
        private void BuildingBonus(int buildingId, out float exp, out float money)
        {
            Row b = m_Tables["BuildingTemplate"].Find(buildingId);
            exp = b != null ? b.Long("ExpAdd") / 100f : 0f;
            money = b != null ? b.Long("MoneyAdd") / 100f : 0f;
        }

        /// <summary>Takes one of each material used by a strike (the forge stage took them on the client), but for the strikes spared.</summary>
        private void TakeForgeMaterials(Player p, List<long> materials, int[] spared = null)
        {
            for (int i = 0; i < materials.Count; i++)
            {
                long id = materials[i];
                if (id != 0 && p.Materials.Has(id) && !(spared != null && i < spared.Length && spared[i] == 1))
                    AddMaterial(p, id, -1);
            }
        }

        /// <summary>
        /// The brave's morale after an order: what the perfect strikes earned, plus the grade's StateNMorale for the band
        /// the morale stood in (BraveSystem.GetMoraleRewardByForge), kept inside the bands of NPCMoraleConfigTemplate.
        /// </summary>
        private long OrderMorale(Player p, Row npc, Row score, long strikes)
        {
            long before = p.NpcMorale.Get(npc.Id);
            long morale = before + strikes;
            if (score != null)
                morale += score.Long("State" + MoraleType(npc.Id, before) + "Morale");
            Row conf = MoraleConfig(npc.Id);
            if (conf != null)
                morale = Math.Min(conf.Long("State5End"), morale);
            return Math.Max(conf != null ? conf.Long("State1Begin") : 0, morale);
        }

        private JObject VerifyOrder(Request r, Player p)
        {
            Row npc = m_Tables["NPCTemplate"].Find(r.Long("npc_id"));
            if (npc == null)
                return Refuse();
            long weapon = r.Long("weapon");
            int[] need = Needs(npc);
            int[] forge = Attrs(r.Array("forge_attr"));
            Row weaponRow = m_Tables["WeaponTemplate"].Find(weapon);
            int grade = weaponRow == null ? 1 : Grade(need, forge);
            Row score = m_Tables["ForgeScoreTemplate"].Find(grade);
            float expRate = score != null ? score.Long("ExpRate") / 100f : 0f;
            float coinRate = score != null ? score.Long("CoinRate") / 100f : 0f;
            float bExp, bMoney;
            BuildingBonus(p.NowBuilding, out bExp, out bMoney);
            int exp = (int)(npc.Long("FeedExp") * expRate * (1 + bExp));
            int coin = (int)(npc.Long("FeedMoney") * coinRate * (1 + bMoney));
            if (npc.Int("Type") == 2 && !(need[6] > 0 && forge[6] >= need[6]))
                coin = (int)(coin * 0.5f);
            if (weaponRow == null)
            {
                exp = 0;
                coin = 0;
            }
            long morale = OrderMorale(p, npc, score, r.Long("morale"));
            p.NpcMorale.Set(npc.Id, morale);
            AddItem(p, ItemCoin, coin);
            AddItem(p, 3, exp);
            ReduceHp(p, npc.Int("NeedHP"));
            int[] spared;
            m_SparedStrikes.TryGetValue(p.Uid, out spared);
            m_SparedStrikes.Remove(p.Uid);
            TakeForgeMaterials(p, r.Array("material_arr"), spared);
            if (weaponRow != null)
            {
                p.ArmCollect.Set(weapon, p.ArmCollect.Get(weapon) + 1);
                Progress(p, 8, weapon, 1);
            }
            Progress(p, 7, npc.Id, 1);
            if (grade == 5)
                SetBroadcast("BROADCAST_S_FORGE", p.ShopName);
            if (weaponRow != null && score != null && score.Int("AdvFlag") == 1 && p.MyAdv.Count < p.MyBrave)
            {
                Adventure a = NewAdventure(p, npc, need, forge);
                a.Morale = (int)morale;
                p.MyAdv.Add(a);
            }
            JObject o = Ok();
            o["coin"] = coin;
            o["exp"] = exp;
            o["morale"] = morale;
            return o;
        }

        private JObject FriendForge(Request r, Player p)
        {
            Row npc = m_Tables["NPCTemplate"].Find(r.Long("npc_id"));
            string friendUid = TrimUid(r.Get("friend_uid"));
            Player friend = FindPlayer(friendUid);
            if (npc == null || friend == null || !p.Friends.ContainsKey(friend.Uid))
                return Refuse();
            p.VisitNum++;
            p.Friends[friend.Uid] = Now;
            int coin = P("FriendForgeCoinValue");
            int exp = P("FriendForgeExpValue");
            AddItem(p, ItemCoin, coin);
            AddItem(p, 3, exp);
            int[] need = Needs(npc);
            int[] forge = Attrs(r.Array("forge_attr"));
            Row score = m_Tables["ForgeScoreTemplate"].Find(Grade(need, forge));
            if (score != null && score.Int("AdvFlag") == 1 && p.FriAdv.Count < p.FriBrave)
            {
                Adventure a = NewAdventure(p, npc, need, forge);
                a.FriendShopName = friend.ShopName;
                p.FriAdv.Add(a);
            }
            Progress(p, 7, npc.Id, 1);
            JObject o = Ok();
            o["coin"] = coin;
            o["exp"] = exp;
            return o;
        }

        /// <summary>A friend uid as sent (zero-padded to 9 digits) back to the stored form.</summary>
        private static string TrimUid(string uid)
        {
            long v;
            return long.TryParse(uid, out v) ? v.ToString(CultureInfo.InvariantCulture) : uid;
        }

        /// <summary>An adventure the brave sets out on: a node for each needed quality, passed where the weapon met the need.</summary>
        private Adventure NewAdventure(Player p, Row npc, int[] need, int[] forge)
        {
            Adventure a = new Adventure();
            a.Idx = p.NextAdvIdx++;
            a.NpcId = (int)npc.Id;
            a.NpcNeed = Join(need);
            a.ForgeAttr = Join(forge);
            for (int i = 0; i < 8; i++)
            {
                if (need[i] <= 0)
                    continue;
                int state = 1;
                if (forge[i] >= need[i])
                    state |= 2 | 4;
                a.Node[i] = state;
            }
            a.StartTime = Now;
            return a;
        }

        // ------------------------------------------------------------------ weapon rack

        private JObject AddSell(Request r, Player p)
        {
            long id = r.Long("idx");
            int sellType = r.Int("sell_type");
            Row w = m_Tables["WeaponTemplate"].Find(id);
            Row rack = m_Tables["WeaponRackTemplate"].Find(p.NowWeaponRank);
            if (w == null || p.ArmCollect.Get(id) <= 0 || (sellType != 1 && sellType != 2))
                return Refuse();
            if (!p.HangSellArm.Has(id) && rack != null && p.HangSellArm.Count >= rack.Long("HangSellLimit"))
                return Refuse();
            int cost = w.Int("CostNum" + sellType);
            int output = w.Int("OutputNum" + sellType) + SellPlusCount(p);
            if (sellType == 1)
            {
                if (p.Gold < cost)
                    return Refuse();
                p.Gold -= cost;
            }
            else
            {
                Regen(p);
                if (p.Hp < cost)
                    return Refuse();
                ReduceHp(p, cost);
            }
            if (p.HangSellArm.Count == 0)
                p.HangSellTime = Now;
            p.HangSellArm.Set(id, output);
            p.ArmCollect.Set(id, Math.Max(0, p.ArmCollect.Get(id) - 1));
            return Ok();
        }

        /// <summary>The rack sells one of each listed weapon every SellTime seconds until MoneySave is reached, as WeaponRack counts it.</summary>
        private JObject GatherArms(Request r, Player p)
        {
            Row rack = m_Tables["WeaponRackTemplate"].Find(p.NowWeaponRank);
            long now = Now;
            int money = 0;
            if (rack != null && rack.Long("SellTime") > 0)
            {
                long sellTime = rack.Long("SellTime");
                long moneySave = rack.Long("MoneySave");
                while (p.HangSellArm.Count > 0 && (int)(now - p.HangSellTime) > sellTime && money < moneySave)
                {
                    p.HangSellTime += sellTime;
                    int sold = 0;
                    for (int i = 0; i < p.HangSellArm.Count; i++)
                    {
                        if (p.HangSellArm.Values[i] > 0)
                        {
                            Row w = m_Tables["WeaponTemplate"].Find(p.HangSellArm.Ids[i]);
                            sold += w != null ? w.Int("SellPrice") : 0;
                            p.HangSellArm.Values[i]--;
                        }
                    }
                    if (sold == 0)
                        break;
                    money += sold;
                }
            }
            AddItem(p, ItemCoin, money);
            p.HangSellCoin = 0;
            p.HangSellTime = now;
            JObject o = Ok();
            o["coin"] = money;
            o["exp"] = 0;
            o["hang_sell_arm"] = p.HangSellArm.ToString();
            return o;
        }

        private JObject UnloadSell(Request r, Player p)
        {
            long id = r.Long("idx");
            if (!p.HangSellArm.Has(id))
                return Refuse();
            p.HangSellArm.Remove(id);
            return Ok();
        }

        // ------------------------------------------------------------------ weapon collection

        private JObject CollectReward(Request r, Player p)
        {
            Row t = m_Tables["WeaponCollectRewardTemplate"].Find(r.Long("idx"));
            if (t == null)
                return Refuse();
            List<Row> weapons = new List<Row>();
            foreach (Row w in m_Tables["WeaponTemplate"].Rows)
            {
                if (w.Long("Type") == t.Long("Type") && w.Long("ArmAttr") == t.Long("ArmAttr") && w.Long("ArmStar") == t.Long("ArmStar") && w.Long("TitleAttr") == t.Long("TitleAttr"))
                    weapons.Add(w);
            }
            foreach (Row w in weapons)
                if (p.ArmCollect.Get(w.Id) < NeedCount(w))
                    return Refuse();
            AddItem(p, t.Long("RewardIdx"), t.Long("RewardNum"));
            foreach (Row w in weapons)
                p.ArmCollect.Set(w.Id, Math.Max(0, p.ArmCollect.Get(w.Id) - NeedCount(w)));
            return Ok();
        }

        /// <summary>How many of a weapon a collection takes: 16 / TitleStar, rounded up (1 without a title star).</summary>
        private static long NeedCount(Row weapon)
        {
            long star = weapon.Long("TitleStar");
            return star == 0 ? 1 : (long)Math.Ceiling(16 / (float)star);
        }

        private JObject CollectBuff(Request r, Player p)
        {
            long id = r.Long("idx");
            if (m_Tables["WeaponBuffTemplate"].Find(id) == null)
                return Refuse();
            p.ArmsBuff.Set(id, r.Long("close"));
            return Ok();
        }
    }
}
