// Stand-in for the game server's adventure book: the braves' adventures after an order (own) or
// a friend's order (friend), their rewards, speed-ups and book slots.
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Server
    {
        private void RegisterAdventureHandlers()
        {
            On("AdvBookGet", AdvBookGet);
            On("AdvBookDel", AdvBookDel);
            On("AdvBookFinish", AdvBookFinish);
            On("AdvBookSpeedUp", AdvBookSpeedUp);
            On("AdvBookNumAdd", AdvBookNumAdd);
        }

        private static JObject AdventureJson(Adventure a, bool friend)
        {
            string[] nodes = new string[8];
            for (int i = 0; i < 8; i++)
                nodes[i] = a.Node[i].ToString(CultureInfo.InvariantCulture);
            JObject o = new JObject();
            o["idx"] = a.Idx;
            o["npc_id"] = a.NpcId;
            o["npc_need"] = a.NpcNeed;
            o["forge_attr"] = a.ForgeAttr;
            o["node"] = string.Join(",", nodes);
            if (friend)
                o["friend_shop_name"] = a.FriendShopName ?? string.Empty;
            else
                o["morale"] = a.Morale;
            o["start_time"] = a.StartTime.ToString(CultureInfo.InvariantCulture);
            return o;
        }

        private JObject AdvBookGet(Request r, Player p)
        {
            JArray mine = new JArray(), friends = new JArray();
            foreach (Adventure a in p.MyAdv)
                mine.Add(AdventureJson(a, false));
            foreach (Adventure a in p.FriAdv)
                friends.Add(AdventureJson(a, true));
            JObject o = Ok();
            o["MyBraveAdv"] = mine;
            o["FriBraveAdv"] = friends;
            return o;
        }

        private static Adventure FindAdventure(List<Adventure> list, int idx)
        {
            foreach (Adventure a in list)
                if (a.Idx == idx)
                    return a;
            return null;
        }

        private static List<Adventure> AdventureList(Player p, int type)
        {
            return type == 1 ? p.MyAdv : type == 2 ? p.FriAdv : null;
        }

        private JObject AdvBookDel(Request r, Player p)
        {
            List<Adventure> list = AdventureList(p, r.Int("type"));
            Adventure a = list == null ? null : FindAdventure(list, r.Int("idx"));
            if (a == null)
                return Refuse();
            list.Remove(a);
            return Ok();
        }

        private static int[] ParseInts(string text)
        {
            int[] a = new int[8];
            string[] f = (text ?? string.Empty).Split(',');
            for (int i = 0; i < 8 && i < f.Length; i++)
                int.TryParse(f[i], out a[i]);
            return a;
        }

        private int MoraleRewardNum(long npcId, int morale)
        {
            if (morale == 0)
                return 0;
            return P("AdvRewardMorale" + MoraleType(npcId, morale));
        }

        /// <summary>The rewards of an adventure's nodes, worked out the way the adventure book does on the client.</summary>
        private List<KeyValuePair<long, long>> AdventureRewards(Adventure a, Row npc, int morale)
        {
            List<KeyValuePair<long, long>> rewards = new List<KeyValuePair<long, long>>();
            int[] need = ParseInts(a.NpcNeed);
            int[] forge = ParseInts(a.ForgeAttr);
            int moraleBonus = MoraleRewardNum(npc.Id, morale);
            bool success = true, node8Reward = false;
            long lastId = 0, lastNum = 0;
            for (int i = 0; i < 8; i++)
            {
                int state = a.Node[i];
                if ((state & 1) == 0)
                    continue;
                if ((state & 2) == 0)
                    success = false;
                if ((state & 4) == 0)
                    continue;
                if (i == 7)
                {
                    node8Reward = true;
                    continue;
                }
                int level = forge[i] % 5 == 0 ? (forge[i] / 5) * 5 : ((forge[i] / 5) + 1) * 5;
                level = Math.Min(Math.Max(level, 5), need[i]);
                Row node = m_Tables["NodeRewardTemplate"].Find((i + 1) * 1000 + level);
                if (node == null)
                    continue;
                long id = npc.Int("Type") == 1 ? node.Long("LegRewardIdx") : node.Long("NornRewardIdx");
                long num = npc.Int("Type") == 1 ? node.Long("LegRewardNum") : node.Long("NornRewardNum");
                if (id > 0 && num > 0)
                    AddReward(rewards, id, num + moraleBonus);
                lastId = id;
                lastNum = num;
            }
            if (success)
            {
                if (!node8Reward && lastId > 0 && lastNum > 0)
                    AddReward(rewards, lastId, -(lastNum + moraleBonus));
                if (npc.Long("RewardIdx") > 0 && npc.Long("RewardNum") > 0)
                    AddReward(rewards, npc.Long("RewardIdx"), npc.Long("RewardNum") + moraleBonus);
            }
            return rewards;
        }

        private static void AddReward(List<KeyValuePair<long, long>> rewards, long id, long num)
        {
            for (int i = 0; i < rewards.Count; i++)
            {
                if (rewards[i].Key == id)
                {
                    rewards[i] = new KeyValuePair<long, long>(id, rewards[i].Value + num);
                    return;
                }
            }
            if (num > 0)
                rewards.Add(new KeyValuePair<long, long>(id, num));
        }

        /// <summary>
        /// Seconds until an adventure is over, counted the way the adventure book shows it: each open node not
        /// sped up takes its NodeTimeTemplate time after the ones before; a failed node or the last one ends it.
        /// </summary>
        private long AdventureRemaining(Adventure a)
        {
            long elapsed = Now - a.StartTime, need = 0;
            int uiNode = 0;
            for (int i = 0; i < 8; i++)
            {
                if ((a.Node[i] & 1) == 0)
                    continue;
                uiNode++;
                if ((a.Node[i] & 8) == 0)
                {
                    Row time = m_Tables["NodeTimeTemplate"].Find(uiNode);
                    if (time != null)
                        need += time.Long("NeedHour") * 3600 + time.Long("NeedMin") * 60;
                    if (elapsed < need)
                        return need - elapsed;
                }
                if ((a.Node[i] & 2) == 0)
                    return 0;
            }
            return 0;
        }

        private JObject AdvBookFinish(Request r, Player p)
        {
            int type = r.Int("type");
            List<Adventure> list = AdventureList(p, type);
            Adventure a = list == null ? null : FindAdventure(list, r.Int("idx"));
            if (a == null || AdventureRemaining(a) > 0)
                return Refuse();
            Row npc = m_Tables["NPCTemplate"].Find(a.NpcId);
            list.Remove(a);
            int bonus = 0;
            if (npc != null)
            {
                int morale = type == 1 ? a.Morale : (int)p.NpcMorale.Get(a.NpcId);
                // The client adds only the material rewards of the nodes.
                foreach (KeyValuePair<long, long> reward in AdventureRewards(a, npc, morale))
                {
                    Row item = m_Tables["ItemTemplate"].Find(reward.Key);
                    if (item != null && item.Int("Type") == 3 && reward.Value > 0)
                        AddItem(p, reward.Key, reward.Value);
                }
                if (npc.Long("BonusItemID") != 0 && m_Random.Next(100) < npc.Int("BonusWeight"))
                {
                    bonus = 1;
                    AddItem(p, npc.Long("BonusItemID"), npc.Long("BonusItemNum"));
                }
            }
            JObject o = Ok();
            o["bonus"] = bonus;
            return o;
        }

        private JObject AdvBookSpeedUp(Request r, Player p)
        {
            List<Adventure> list = AdventureList(p, r.Int("type"));
            Adventure a = list == null ? null : FindAdventure(list, r.Int("idx"));
            int attr = r.Int("node_idx") - 1;
            if (a == null || attr < 0 || attr > 7 || (a.Node[attr] & 1) == 0 || (a.Node[attr] & 8) != 0)
                return Refuse();
            int uiNode = 0;
            for (int i = 0; i <= attr; i++)
                if ((a.Node[i] & 1) != 0)
                    uiNode++;
            Row time = m_Tables["NodeTimeTemplate"].Find(uiNode);
            if (r.Int("hp_use") == 1)
            {
                int hp = time != null ? time.Int("SpendHP") : 0;
                Regen(p);
                if (p.Hp < hp)
                    return Refuse();
                ReduceHp(p, hp);
            }
            else if (!Pay(p, ItemHourglass, time != null ? time.Long("SpendTimeGlass") : 0))
            {
                return Refuse();
            }
            a.Node[attr] |= 8;
            return Ok();
        }

        private JObject AdvBookNumAdd(Request r, Player p)
        {
            int type = r.Int("type");
            int now = type == 1 ? p.MyBrave : type == 2 ? p.FriBrave : -1;
            int max = type == 1 ? P("MyBraveMax") : P("FriBraveMax");
            if (now < 0 || now + 1 > max)
                return Refuse();
            Row t = m_Tables["AdvBookNumAddTemplate"].Find(now + 1);
            long need = t != null ? t.Long("RequestNum") : 0;
            if (p.GeneralItems.Get(ItemGuildPermit) < need)
                return Refuse();
            p.GeneralItems.Set(ItemGuildPermit, p.GeneralItems.Get(ItemGuildPermit) - need);
            if (type == 1)
                p.MyBrave++;
            else
                p.FriBrave++;
            return Ok();
        }
    }
}
