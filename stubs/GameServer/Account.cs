// Stand-in for the game server's system and account functions: SyetmeStatus, GetBroadcast,
// CreatePlayer, Login, UserInfo, Lvup, SetName, Teaching, LoginReward, and the refused
// Facebook-bound InheritAccount / BindingAccount.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Server
    {
        private void RegisterHandlers()
        {
            On("SyetmeStatus", SyetmeStatus);
            On("GetBroadcast", GetBroadcast);
            On("CreatePlayer", CreatePlayerApi);
            On("Login", Login);
            On("InheritAccount", (r, p) => Refuse());
            On("BindingAccount", (r, p) => Refuse());
            On("UserInfo", UserInfo);
            On("Lvup", Lvup);
            On("SetName", SetName);
            On("Teaching", Teaching);
            On("LoginReward", LoginRewardApi);
            RegisterTownHandlers();
            RegisterCardHandlers();
            RegisterAdventureHandlers();
            RegisterRaceHandlers();
            RegisterSocialHandlers();
            RegisterShopHandlers();
        }

        private JObject SyetmeStatus(Request r, Player p)
        {
            JObject o = Ok();
            o["ver"] = Version;
            o["assetVer"] = AssetVersion;
            return o;
        }

        private string m_BroadcastKey = string.Empty;
        private string m_BroadcastArgu1 = string.Empty;

        /// <summary>Puts up the broadcast every player gets from GetBroadcast: a StaticString key and its one
        /// argument (an empty key takes it down).</summary>
        public void SetBroadcast(string key, string argu1)
        {
            lock (m_Lock)
            {
                m_BroadcastKey = key ?? string.Empty;
                m_BroadcastArgu1 = argu1 ?? string.Empty;
            }
        }

        private JObject GetBroadcast(Request r, Player p)
        {
            JObject o = Ok();
            o["send_broadcast"] = m_BroadcastKey.Length > 0 ? "1" : "0";
            o["broadcast_key"] = m_BroadcastKey;
            o["broadcast_argu1"] = m_BroadcastArgu1;
            return o;
        }

        private JObject CreatePlayerApi(Request r, Player none)
        {
            string name = r.Get("name");
            Player p = CreatePlayer(string.IsNullOrEmpty(name) ? "AutoCreateAccount" : name);
            if (SeedNewPlayers)
                SeedNewPlayer(p);
            JObject o = Ok();
            o["uid"] = p.Uid;
            o["pwd"] = p.Pwd;
            // No Facebook here: a Facebook id is never bound, the account is a plain one.
            o["state"] = 3;
            o["binding_rwd_flag"] = 3;
            return o;
        }

        private JObject Login(Request r, Player none)
        {
            Player p = FindPlayer(r.Get("uid"));
            if (p == null || p.Npc || p.Pwd != r.Get("pwd"))
                return Refuse();
            DailyReset(p);
            p.Key = RandomHex(8);
            JObject o = Ok();
            o["PlayerInfo"] = PlayerInfoJson(p);
            o["FBPostInfo"] = FBPostInfoJson(p);
            o["key"] = p.Key;
            o["visit_num"] = p.VisitNum;
            return o;
        }

        private JArray FBPostInfoJson(Player p)
        {
            JArray a = new JArray();
            List<Row> posts = m_Tables["FacebookPostConfig"].Rows;
            if (posts.Count == 0)
            {
                for (int i = 1; i <= 8; i++)
                    a.Add(new JObject { ["post_id"] = i, ["post_count"] = 0 });
                return a;
            }
            foreach (Row post in posts)
            {
                int count;
                p.FBPostCounts.TryGetValue((int)post.Id, out count);
                a.Add(new JObject { ["post_id"] = post.Id, ["post_count"] = count });
            }
            return a;
        }

        private JObject UserInfo(Request r, Player p)
        {
            JObject o = Ok();
            o["PlayerInfo"] = PlayerInfoJson(p);
            return o;
        }

        private JObject Lvup(Request r, Player p)
        {
            Row level = m_Tables["LevelTemplate"].Find(p.Lv);
            Row next = m_Tables["LevelTemplate"].Find(p.Lv + 1);
            if (level == null || next == null || p.Exp < level.Long("NeedEXP"))
                return Refuse();
            p.Exp -= (int)level.Long("NeedEXP");
            p.Lv++;
            Regen(p);
            if (p.Hp < MaxHp(p))
                p.Hp = MaxHp(p);
            for (int i = 1; i <= 3; i++)
                AddItem(p, next.Long("RewardIdx" + i), next.Long("RewardNum" + i));
            return Ok();
        }

        private JObject SetName(Request r, Player p)
        {
            string name = r.Get("name");
            if (string.IsNullOrEmpty(name))
                return Refuse();
            // The naming in the tutorial (before its rename step, tutorial flag 1, is set) is free; a rename from
            // the town's shop-name button costs SetNameCost gems, refused when the player holds fewer.
            bool tutorial = (p.TeachFlag & 1) == 0;
            if (!tutorial)
            {
                if (p.Gold < P("SetNameCost"))
                    return Refuse();
                p.Gold -= P("SetNameCost");
            }
            p.ShopName = name;
            return Ok();
        }

        private JObject Teaching(Request r, Player p)
        {
            int bit = r.Int("teach_id");
            // bits are numbered from 1, as the game's Flags reads them (255 = flags 1-8 set)
            if (bit < 1 || bit > 31)
                return Refuse();
            p.TeachFlag |= 1 << (bit - 1);
            return Ok();
        }

        private JObject LoginRewardApi(Request r, Player p)
        {
            if (p.LoginReward != 0)
                return Refuse();
            Row day = m_Tables["LoginRewardInfo"].Find(p.LoginRewardCount);
            p.LoginReward = 1;
            if (day != null)
            {
                for (int i = 1; i <= 3; i++)
                    AddItem(p, day.Long("GetItem" + i), day.Long("GetNum" + i));
            }
            return Ok();
        }
    }
}
