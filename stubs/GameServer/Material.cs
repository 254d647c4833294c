// Stand-in for the game server's material enhancing: MaterialStrengthen, MaterialReverse and
// MaterialInitial, by the MaterialUpgradeConf steps the client's MaterialManager reads.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Server
    {
        private List<long> Upgrades(Player p, long materialId)
        {
            List<long> list;
            if (!p.MaterialUpgrades.TryGetValue(materialId, out list))
            {
                list = new List<long>();
                p.MaterialUpgrades[materialId] = list;
            }
            return list;
        }

        private JArray MaterialUpgradeJson(Player p)
        {
            JArray a = new JArray();
            foreach (KeyValuePair<long, List<long>> kv in p.MaterialUpgrades)
            {
                if (kv.Value.Count == 0)
                    continue;
                a.Add(new JObject { ["id"] = kv.Key, ["buff_list"] = string.Join(",", kv.Value) });
            }
            return a;
        }

        private JObject MaterialStrengthen(Request r, Player p)
        {
            long id = r.Long("item_id");
            bool useGem = r.Int("ensure_max") != 0;
            Row m = m_Tables["MaterialTemplate"].Find(id);
            if (m == null || m.Long("MaxLv") <= 0 || m.Long("LvToStar") <= 0 || !p.Materials.Has(id))
                return Refuse();
            List<long> list = Upgrades(p, id);
            if (list.Count >= m.Long("MaxLv") * m.Long("LvToStar"))
                return Refuse();
            Row conf = m_Tables["MaterialUpgradeConf"].Find(list.Count + 1);
            if (conf == null)
                return Refuse();
            if (!CanPay(p, conf.Long("CostItemID1"), conf.Long("CostItemCount1")) || !CanPay(p, conf.Long("CostItemID2"), conf.Long("CostItemCount2")))
                return Refuse();
            if (useGem && !CanPay(p, conf.Long("MaximunItemID"), conf.Long("MaximunItemCount")))
                return Refuse();
            long buff;
            if (useGem)
            {
                buff = conf.Long("MaximunBuffID");
            }
            else
            {
                List<long> buffs = new List<long>();
                foreach (string s in conf.Str("BuffIDList").Split(','))
                {
                    long b;
                    if (long.TryParse(s, out b) && b != 0 && m_Tables["MaterialUpgradeBuff"].Find(b) != null)
                        buffs.Add(b);
                }
                buff = buffs.Count > 0 ? buffs[m_Random.Next(buffs.Count)] : conf.Long("MaximunBuffID");
            }
            Pay(p, conf.Long("CostItemID1"), conf.Long("CostItemCount1"));
            Pay(p, conf.Long("CostItemID2"), conf.Long("CostItemCount2"));
            if (useGem)
                Pay(p, conf.Long("MaximunItemID"), conf.Long("MaximunItemCount"));
            list.Add(buff);
            JObject o = Ok();
            o["grade_id"] = buff;
            return o;
        }

        private JObject MaterialReverse(Request r, Player p)
        {
            long id = r.Long("item_id");
            List<long> list = Upgrades(p, id);
            if (list.Count == 0)
                return Refuse();
            Row conf = m_Tables["MaterialUpgradeConf"].Find(list.Count);
            if (conf != null && !Pay(p, conf.Long("ReverseCostItemID1"), conf.Long("ReverseCostItemCount1")))
                return Refuse();
            list.RemoveAt(list.Count - 1);
            return Ok();
        }

        private JObject MaterialInitial(Request r, Player p)
        {
            long id = r.Long("item_id");
            List<long> list = Upgrades(p, id);
            if (list.Count == 0)
                return Refuse();
            Row conf = m_Tables["MaterialUpgradeConf"].Find(list.Count);
            if (conf != null && !Pay(p, conf.Long("InitialCostItemID1"), conf.Long("InitialCostItemCount1")))
                return Refuse();
            list.Clear();
            return Ok();
        }
    }
}
