// The rules the social and mail jobs rest on: the server stand-in's visit gap, daily visit cap, mail expiry and
// invite links (answered in this process, without HTTP), and the client's one-shot friend-list refetch flag.
using System;
using GameServer;
using Xunit;

public class SocialRuleTests
{
    private static string Ask(Server s, Player p, string function, params string[] fields)
    {
        Request r = new Request();
        r.Function = function;
        r.Add("uid", p.Uid);
        for (int i = 0; i + 1 < fields.Length; i += 2)
            r.Add(fields[i], fields[i + 1]);
        return s.Handle(r);
    }

    // A friend is visited again only after Parameter.VisitGap days, and no more than DailyVistNum times a day.
    [Fact]
    public void VisitGapAndDailyCap()
    {
        using (GameRun run = new GameRun(startServer: false))
        {
            Server s = run.Server;
            Player me = s.CreatePlayer("Visitor"), aldo = s.Players[0], brina = s.Players[1];
            s.MakeFriends(me.Uid, aldo.Uid);
            s.MakeFriends(me.Uid, brina.Uid);
            Assert.Contains("\"result\":1", Ask(s, me, "SocialVisit", "friend_uid", aldo.Uid));
            Assert.Contains("\"result\":1", Ask(s, me, "FriendForge", "friend_uid", aldo.Uid.PadLeft(9, '0'), "npc_id", "1", "forge_attr[]", "0"));
            Assert.Contains("\"result\":2", Ask(s, me, "SocialVisit", "friend_uid", aldo.Uid));
            Assert.Contains("\"result\":1", Ask(s, me, "SocialVisit", "friend_uid", brina.Uid));
            me.VisitNum = s.Tables.Parameter.Int("DailyVistNum");
            Assert.Contains("\"result\":2", Ask(s, me, "SocialVisit", "friend_uid", brina.Uid));
            s.ClockOffset = TimeSpan.FromDays(s.Tables.Parameter.Int("VisitGap"));
            Assert.Contains("\"result\":1", Ask(s, me, "SocialVisit", "friend_uid", aldo.Uid));
            Assert.Equal(0, me.VisitNum);
        }
    }

    // An expired mail is neither listed nor claimable; a live one is claimed once.
    [Fact]
    public void ExpiredMailCannotBeClaimed()
    {
        using (GameRun run = new GameRun(startServer: false))
        {
            Server s = run.Server;
            Player me = s.CreatePlayer("Reader");
            s.AddSystemMail(me.Uid, 1, s.Now + 60);
            s.AddSystemMail(me.Uid, 2, s.Now - 1);
            int coin = me.Coin, gold = me.Gold;
            Assert.Contains("\"result\":2", Ask(s, me, "SystemMailGet", "mail_arr[]", "2"));
            Assert.Contains("\"SystemMail\":[{\"id\":1,", Ask(s, me, "SystemMailInfo"));
            Assert.Contains("\"result\":1", Ask(s, me, "SystemMailGet", "mail_arr[]", "1"));
            Assert.Contains("\"result\":2", Ask(s, me, "SystemMailGet", "mail_arr[]", "1"));
            Assert.Equal(coin + 500, me.Coin);
            Assert.Equal(gold, me.Gold);
        }
    }

    // SMS, e-mail and LINE invites get a link naming the inviter; a Facebook invite is refused.
    [Fact]
    public void InviteLinksOutsideFacebook()
    {
        using (GameRun run = new GameRun(startServer: false))
        {
            Server s = run.Server;
            Player me = s.CreatePlayer("Inviter");
            foreach (string type in new[] { "1", "2", "4" })
                Assert.Contains("\"url\":\"" + s.Url + "invite?uid=" + me.Uid + "\"", Ask(s, me, "InviteLink", "type", type));
            Assert.Contains("\"result\":2", Ask(s, me, "InviteLink", "type", "3"));
        }
    }

    // The friend list is fetched on the first check, then once for any number of requests made between two checks.
    [Fact]
    public void FriendListRefetchFlagIsOneShot()
    {
        SocialUI.NeedSocialListAPI();
        Assert.True(SocialUI.CheckSocialListAPIFlag());
        Assert.False(SocialUI.CheckSocialListAPIFlag());
        SocialUI.NeedSocialListAPI();
        SocialUI.NeedSocialListAPI();
        Assert.True(SocialUI.CheckSocialListAPIFlag());
        Assert.False(SocialUI.CheckSocialListAPIFlag());
    }
}
