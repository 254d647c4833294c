// Stand-in for the game server's social functions: friends, friend requests, strangers, search,
// visits, invite links, and the system mail box. A Facebook invite link is refused (Facebook-bound).
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Server
    {
        private void RegisterSocialHandlers()
        {
            On("SociaList", SociaList);
            On("SocialMailInfo", SocialMailInfo);
            On("SocialMailAction", SocialMailAction);
            On("SocialStrangerList", SocialStrangerList);
            On("SocialSearchFriend", SocialSearchFriend);
            On("SocialMailSend", SocialMailSend);
            On("SocialDelFriend", SocialDelFriend);
            On("SocialVisit", SocialVisit);
            On("InviteLink", InviteLink);
            On("SystemMailInfo", SystemMailInfo);
            On("SystemMailGet", SystemMailGet);
        }

        private JObject SociaList(Request r, Player p)
        {
            JArray list = new JArray();
            foreach (string uid in p.FriendOrder)
            {
                Player f = FindPlayer(uid);
                if (f == null)
                    continue;
                JObject row = new JObject();
                row["friend_uid"] = f.Uid;
                row["shop_name"] = f.ShopName;
                row["lv"] = f.Lv;
                row["search_npc"] = f.SearchNpc;
                row["visit_time"] = p.Friends[uid];
                row["connect_id"] = f.ConnectId;
                list.Add(row);
            }
            JObject o = Ok();
            o["SocialListInfo"] = list;
            o["visit_num"] = p.VisitNum;
            return o;
        }

        private JObject SocialMailInfo(Request r, Player p)
        {
            JArray list = new JArray();
            foreach (SocialMail m in p.SocialMails)
            {
                Player from = FindPlayer(m.FromUid);
                if (from == null)
                    continue;
                list.Add(new JObject { ["id"] = m.Id, ["connect_id"] = from.ConnectId, ["lv"] = from.Lv, ["shop_name"] = from.ShopName });
            }
            JObject o = Ok();
            o["SocialMailData"] = list;
            return o;
        }

        /// <summary>Deletes (1) or accepts (2) a friend request; state 0 not friends, 1 friends, 2 my list full, 3 theirs full.</summary>
        private JObject SocialMailAction(Request r, Player p)
        {
            int id = r.Int("mail_id");
            int action = r.Int("action_type");
            SocialMail mail = null;
            foreach (SocialMail m in p.SocialMails)
                if (m.Id == id)
                    mail = m;
            if (mail == null || (action != 1 && action != 2))
                return Refuse();
            p.SocialMails.Remove(mail);
            int state = 0;
            Player from = FindPlayer(mail.FromUid);
            if (action == 2 && from != null)
            {
                if (p.Friends.ContainsKey(from.Uid))
                    state = 1;
                else if (p.FriendNum > 0 && p.Friends.Count >= p.FriendNum)
                    state = 2;
                else if (from.FriendNum > 0 && from.Friends.Count >= from.FriendNum)
                    state = 3;
                else
                {
                    MakeFriends(p.Uid, from.Uid);
                    state = 1;
                }
            }
            JObject o = Ok();
            o["state"] = state;
            return o;
        }

        private JObject SocialStrangerList(Request r, Player p)
        {
            JArray list = new JArray();
            foreach (Player o in m_PlayerOrder)
            {
                if (o == p || p.Friends.ContainsKey(o.Uid) || list.Count >= 10)
                    continue;
                list.Add(new JObject { ["stranger_id"] = o.Uid, ["connect_id"] = o.ConnectId, ["lv"] = o.Lv, ["shop_name"] = o.ShopName });
            }
            JObject reply = Ok();
            reply["SocialStranger"] = list;
            return reply;
        }

        private JObject SocialSearchFriend(Request r, Player p)
        {
            Player f = FindPlayer(TrimUid(r.Get("search_uid")));
            JObject o = Ok();
            o["find_res"] = f != null && f != p ? 1 : 0;
            o["FindData"] = f != null && f != p
                ? new JObject { ["connect_id"] = f.ConnectId, ["lv"] = f.Lv, ["shop_name"] = f.ShopName }
                : new JObject { ["connect_id"] = "-1", ["lv"] = 0, ["shop_name"] = string.Empty };
            return o;
        }

        private JObject SocialMailSend(Request r, Player p)
        {
            Player to = FindPlayer(TrimUid(r.Get("invite_uid")));
            if (to == null || to == p || p.Friends.ContainsKey(to.Uid))
                return Refuse();
            int max = P("SocialMailMax");
            if (max > 0 && to.SocialMails.Count >= max)
                return Refuse();
            AddFriendRequest(p.Uid, to.Uid);
            return Ok();
        }

        private JObject SocialDelFriend(Request r, Player p)
        {
            Player f = FindPlayer(TrimUid(r.Get("friend_uid")));
            if (f == null || !p.Friends.ContainsKey(f.Uid))
                return Refuse();
            RemoveFriends(p, f);
            return Ok();
        }

        private JObject SocialVisit(Request r, Player p)
        {
            Player f = FindPlayer(TrimUid(r.Get("friend_uid")));
            if (f == null || !p.Friends.ContainsKey(f.Uid))
                return Refuse();
            if (p.Friends[f.Uid] != 0 && p.Friends[f.Uid] + P("VisitGap") * 86400L > Now)
                return Refuse();    // a friend is visited again only after VisitGap days
            int max = P("DailyVistNum");
            if (max > 0 && p.VisitNum >= max)
                return Refuse();
            JObject o = Ok();
            o["state"] = 1;
            o["buliding"] = f.NowBuilding;
            o["hammer"] = f.NowHammer;
            o["iron"] = f.NowIron;
            return o;
        }

        /// <summary>The link an invited friend installs through (type 1 SMS, 2 e-mail, 4 LINE); it carries the inviter's uid.</summary>
        private JObject InviteLink(Request r, Player p)
        {
            int type = r.Int("type");
            if (type != 1 && type != 2 && type != 4)
                return Refuse();
            JObject o = Ok();
            o["url"] = Url + "invite?uid=" + p.Uid;
            return o;
        }

        private JObject SystemMailInfo(Request r, Player p)
        {
            long now = Now;
            p.SystemMails.RemoveAll(m => m.Expired <= now);
            JArray list = new JArray();
            foreach (SystemMail m in p.SystemMails)
                list.Add(new JObject { ["id"] = m.Id, ["expired"] = m.Expired });
            JObject o = Ok();
            o["SystemMail"] = list;
            return o;
        }

        private JObject SystemMailGet(Request r, Player p)
        {
            long now = Now;
            List<SystemMail> taken = new List<SystemMail>();
            foreach (long id in r.Array("mail_arr"))
            {
                SystemMail mail = null;
                foreach (SystemMail m in p.SystemMails)
                    if (m.Id == id && m.Expired > now && !taken.Contains(m))
                        mail = m;
                if (mail == null)
                    return Refuse();
                taken.Add(mail);
            }
            if (taken.Count == 0)
                return Refuse();
            foreach (SystemMail m in taken)
            {
                Row t = m_Tables["SystemMailTemplate"].Find(m.Id);
                if (t != null)
                    AddItem(p, t.Long("GetItem1"), t.Long("GetNum1"));
                p.SystemMails.Remove(m);
            }
            return Ok();
        }
    }
}
