// Stand-in for the game server's missions, shop, capacity purchases, packs, invites, and the
// refused outside services: billing (PurchasesVerify: nothing is ever paid) and Facebook posts.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Server
    {
        private const long PayCash = 16;    // a real-money price: only the store (billing) sells it

        private void RegisterShopHandlers()
        {
            On("MissionInfo", MissionInfo);
            On("MissionGet", MissionGet);
            On("MissionReward", MissionReward);
            On("MissionPay", MissionPay);
            On("ShopBuy", ShopBuy);
            On("BuyFriendNum", BuyFriendNum);
            On("BuyCardNum", BuyCardNum);
            On("BuyCardRaceCount", BuyCardRaceCount);
            On("BuyHPfull", BuyHPfull);
            On("PacketBuyInfo", PacketBuyInfo);
            On("PacketBuy", PacketBuy);
            On("PurchasesVerify", (r, p) => { JObject o = Refuse(); o["state"] = 0; return o; });
            On("InviteCountInfo", InviteCountInfo);
            On("InviteCountReward", InviteCountReward);
            On("InvitedReward", InvitedReward);
            On("FBPostReward", (r, p) => Refuse());
        }

        // ------------------------------------------------------------------ missions

        private JObject MissionInfo(Request r, Player p)
        {
            JArray list = new JArray();
            foreach (Mission m in p.Missions)
                list.Add(MissionJson(m));
            JObject o = Ok();
            o["MissionData"] = list;
            return o;
        }

        private Mission MissionSlot(Player p, Row path)
        {
            int type = path.Int("Type");
            return type >= 1 && type <= 4 ? p.Missions[type - 1] : null;
        }

        private static void ResetSubs(Mission m)
        {
            for (int k = 0; k < 4; k++)
            {
                m.Num[k] = 0;
                m.Pay[k] = 0;
            }
        }

        private JObject MissionGet(Request r, Player p)
        {
            Row path = m_Tables["MissionPathTemplate"].Find(r.Long("mission_id"));
            Mission slot = path != null ? MissionSlot(p, path) : null;
            if (slot == null || p.Lv < path.Int("RequireLv"))
                return Refuse();
            slot.MissionId = (int)path.Id;
            slot.Time = (int)Now;
            ResetSubs(slot);
            return Ok();
        }

        /// <summary>A sub-mission is done when paid for or counted up to RequireNum, as GameClient.IsSubMissionFinish says.</summary>
        private static bool SubDone(Mission m, int k, Row sub)
        {
            return sub == null || m.Pay[k] != 0 || m.Num[k] >= sub.Long("RequireNum");
        }

        private JObject MissionReward(Request r, Player p)
        {
            Row path = m_Tables["MissionPathTemplate"].Find(r.Long("mission_id"));
            Mission slot = path != null ? MissionSlot(p, path) : null;
            if (slot == null || slot.MissionId != path.Id)
                return Refuse();
            Row[] subs = new Row[4];
            for (int k = 0; k < 4; k++)
            {
                subs[k] = m_Tables["SubMissionTemplate"].Find(path.Long("MissionIdx" + (k + 1)));
                if (!SubDone(slot, k, subs[k]))
                    return Refuse();
            }
            for (int i = 1; i <= 3; i++)
                AddItem(p, path.Long("RewardItem" + i), path.Long("RewardNum" + i));
            for (int k = 0; k < 4; k++)
                if (subs[k] != null && slot.Pay[k] != 1 && subs[k].Int("Type") == 2)
                    AddItem(p, subs[k].Long("RequireItem"), -subs[k].Long("RequireNum"));
            slot.PassMission = (int)path.Id;
            slot.MissionId = 0;
            ResetSubs(slot);
            return Ok();
        }

        /// <summary>Pays sub-missions off (bit mask 1/2/4/8) with their PayNum of gems.</summary>
        private JObject MissionPay(Request r, Player p)
        {
            Row path = m_Tables["MissionPathTemplate"].Find(r.Long("mission_id"));
            Mission slot = path != null ? MissionSlot(p, path) : null;
            int mask = r.Int("pay");
            if (slot == null || slot.MissionId != path.Id || mask <= 0 || mask > 15)
                return Refuse();
            long cost = 0;
            for (int k = 0; k < 4; k++)
            {
                if ((mask & (1 << k)) == 0)
                    continue;
                Row sub = m_Tables["SubMissionTemplate"].Find(path.Long("MissionIdx" + (k + 1)));
                if (sub != null)
                    cost += sub.Long("PayNum");
            }
            if (!Pay(p, ItemGold, cost))
                return Refuse();
            for (int k = 0; k < 4; k++)
                if ((mask & (1 << k)) != 0)
                    slot.Pay[k] = 1;
            return Ok();
        }

        // ------------------------------------------------------------------ shop

        private JObject ShopBuy(Request r, Player p)
        {
            Row t = m_Tables["ShopTemplate"].Find(r.Long("item_id"));
            if (t == null || t.Long("PayID") == PayCash)
                return Refuse();
            if (!Pay(p, t.Long("PayID"), t.Long("PayNum")))
                return Refuse();
            AddItem(p, t.Long("GetItem1"), t.Long("GetNum1"));
            if (t.Long("ExtraGetItem1") != 0)
                AddItem(p, t.Long("ExtraGetItem1"), t.Long("ExtraGetNum1"));
            return Ok();
        }

        private long ExpansionStep(int type)
        {
            Row e = m_Tables["ExpansionItem"].Find(type);
            return e != null && e.Long("Count") > 0 ? e.Long("Count") : 1;
        }

        private JObject BuyFriendNum(Request r, Player p)
        {
            long next = p.FriendNum + ExpansionStep(3);
            Row t = m_Tables["FriendNumAddTemplate"].Find(next);
            if (t == null || !Pay(p, t.Long("PayID"), t.Long("PayNum")))
                return Refuse();
            p.FriendNum = (int)next;
            return Ok();
        }

        private JObject BuyCardNum(Request r, Player p)
        {
            long next = p.CardNum + ExpansionStep(2);
            Row t = m_Tables["CardNumAddTemplate"].Find(next);
            if (t == null || !Pay(p, t.Long("PayID"), t.Long("PayNum")))
                return Refuse();
            p.CardNum = (int)next;
            return Ok();
        }

        private JObject BuyCardRaceCount(Request r, Player p)
        {
            long next = p.BuyCardRace + ExpansionStep(1);
            Row t = m_Tables["CardRaceAddTimesTemplate"].Find(next);
            if (t == null || !Pay(p, t.Long("PayID"), t.Long("PayNum")))
                return Refuse();
            p.CardRaceCount += 1;
            p.BuyCardRace += 1;
            return Ok();
        }

        private JObject BuyHPfull(Request r, Player p)
        {
            if (!Pay(p, ItemGold, P("HPFullPayNum")))
                return Refuse();
            Regen(p);
            if (p.Hp < MaxHp(p))
                p.Hp = MaxHp(p);
            return Ok();
        }

        private JObject PacketBuyInfo(Request r, Player p)
        {
            JObject o = Ok();
            o["PacketInfo"] = CountsJson(m_Tables["PacketShopTemplate"], p.PacketCounts);
            return o;
        }

        private JObject PacketBuy(Request r, Player p)
        {
            Row t = m_Tables["PacketShopTemplate"].Find(r.Long("item_id"));
            if (t == null || t.Long("PayID") == PayCash)
                return Refuse();
            int count;
            p.PacketCounts.TryGetValue((int)t.Id, out count);
            if (t.Long("DailyBuy") > 0 && count >= t.Long("DailyBuy"))
                return Refuse();
            if (!Pay(p, t.Long("PayID"), t.Long("PayNum")))
                return Refuse();
            for (int i = 1; i <= 6; i++)
                AddItem(p, t.Long("GetItem" + i), t.Long("GetNum" + i));
            p.PacketCounts[(int)t.Id] = count + 1;
            return Ok();
        }

        // ------------------------------------------------------------------ invites

        private JObject InviteCountInfo(Request r, Player p)
        {
            JObject o = Ok();
            o["reward_flag"] = p.InviteRewardFlag;
            o["invite_num"] = p.InviteNum;
            return o;
        }

        private JObject InviteCountReward(Request r, Player p)
        {
            int id = r.Int("reward_id");
            Row t = m_Tables["InviteAccumulation"].Find(id);
            if (t == null || id < 1 || id > 30 || (p.InviteRewardFlag & (1 << (id - 1))) != 0 || p.InviteNum < t.Long("RequireInvite"))
                return Refuse();
            p.InviteRewardFlag |= 1 << (id - 1);   // bits numbered from 1, as the game reads them
            AddItem(p, t.Long("GetItem1"), t.Long("GetNum1"));
            return Ok();
        }

        /// <summary>The invited player names the shop that invited them; that shop's invite count goes up, once per player.</summary>
        private JObject InvitedReward(Request r, Player p)
        {
            Player inviter = FindPlayer(TrimUid(r.Get("invite_uid")));
            if (inviter == null || inviter == p || p.InvitedRewardTaken)
                return Refuse();
            p.InvitedRewardTaken = true;
            inviter.InviteNum++;
            return Ok();
        }
    }
}
