// The social and mail jobs (reference jobs.md §R 83-88, 90, 91; leaving, 89 and 92, is run by
// TownJobTests.GoToEachStageAndBack), each run by the built player against the server stand-in in this
// process, on a level 5 account past the tutorials with a friend, friend requests and mail.
using System;
using System.Linq;
using GameServer;
using Xunit;

public class SocialJobTests
{
    // The login that opens the town with the stored account, then the social screen.
    private const string Social = GameRun.LoginWithStoredAccount + "click TownUI.OnClickCompanionUIButton\nwait 2\n";

    // The seeded shops (Server.SeedNpcPlayers): Aldo's Forge is the friend, Brina Arms and Corvo Smithy ask to be friends.
    private const string Aldo = "100000001", Brina = "100000002", Corvo = "100000003", Dalla = "100000004";

    /// <summary>A run whose stored account (in the player's prefs) is a level 5 shop with a friend, two requests and two mails.</summary>
    private static GameRun Run(Action<Server, Player> edit = null)
    {
        return GameRun.WithStoredShop("Tester", 5, (s, p) =>
        {
            s.MakeFriends(p.Uid, Aldo);
            s.AddFriendRequest(Brina, p.Uid);
            s.AddFriendRequest(Corvo, p.Uid);
            s.AddSystemMail(p.Uid, 1, s.Now + 86400);
            s.AddSystemMail(p.Uid, 2, s.Now + 86400);
            if (edit != null)
                edit(s, p);
        });
    }

    // Job 83: the friend list shows the seeded friend and the counts.
    [Fact]
    public void ListFriends()
    {
        using (GameRun run = Run())
        {
            string output = run.Play(Social + "click SocialUI.OnClickFriendListUIButton\nwait 1\nshow FriendListUI\nquit\n");
            Assert.Equal(1, run.CallsOf("SociaList").Single().Result);
            Assert.Contains("m_FriendCountLabel: SOCIAL_FRIEND_LIST_CURRENT_COUNT 1/5", output);
            Assert.Contains("m_FriendGrid/0/m_FriendNameLabel: Lv3 Aldo's Forge", output);
            Assert.Contains("m_VisitCountLabel: SOCIAL_TODAY_VISIT 0/5", output);
        }
    }

    // Job 84: removing the friend, confirmed in the yes/no box, ends the friendship on both sides.
    [Fact]
    public void RemoveFriend()
    {
        using (GameRun run = Run())
        {
            string output = run.Play(Social + "click SocialUI.OnClickFriendListUIButton\nwait 1\n"
                + "click FriendSlotTemplate[0].OnClickDeleteBtn\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\nshow FriendListUI\nquit\n");
            RecordedCall del = run.CallsOf("SocialDelFriend").Single();
            Assert.Equal(Aldo, del.Fields["friend_uid"][0]);
            Assert.Equal(1, del.Result);
            Assert.Contains("SOCIAL_FRIEND_LIST_CURRENT_COUNT 0/5", output);
            Assert.DoesNotContain("Aldo's Forge", output.Substring(output.LastIndexOf("> show FriendListUI", StringComparison.Ordinal)));
            Assert.Empty(run.StoredShop.Friends);
            Assert.Empty(run.Server.FindPlayer(Aldo).Friends);
        }
    }

    // Job 85: one request accepted (a new friend, listed), one rejected.
    [Fact]
    public void AcceptAndRejectFriendRequests()
    {
        using (GameRun run = Run())
        {
            string output = run.Play(Social + "click SocialUI.OnClickFriendAskUIButton\nwait 1\nshow AskFriendListUI\n"
                + "click AskFriendItemTemplate[0].OnClickConfirmBtn\nwait 1\nshow MessageBoxUI\nclick MessageBoxUI.OnClickUIButton\n"
                + "click AskFriendItemTemplate[0].OnClickDeleteBtn\nwait 1\nshow AskFriendListUI\n"
                + "click AskFriendListUI.OnClickCloseWindowUIButton\nclick SocialUI.OnClickFriendListUIButton\nwait 1\nshow FriendListUI\nquit\n");
            Assert.Contains("m_FriendGrid/1/m_FriendNameLabel: Lv5 Corvo Smithy", output);
            Assert.Contains("m_ContentUILabel: SOCIAL_ASK_FRIEND_SUCCESS", output);
            Assert.Contains("m_FriendCountLabel: SOCIAL_ASK_FRIEND_COUNT 0", output);
            Assert.Contains("m_FriendGrid/1/m_FriendNameLabel: Lv4 Brina Arms", output);
            RecordedCall[] actions = run.CallsOf("SocialMailAction");
            Assert.Equal(new[] { "2", "1" }, actions.Select(c => c.Fields["action_type"][0]));
            Assert.All(actions, c => Assert.Equal(1, c.Result));
            Player me = run.StoredShop;
            Assert.True(me.Friends.ContainsKey(Brina));
            Assert.False(me.Friends.ContainsKey(Corvo));
            Assert.Empty(me.SocialMails);
        }
    }

    // Job 86: an unknown id finds no one; a known one is shown and asked (its result then hidden); a recommended
    // shop is asked too.
    [Fact]
    public void FindPlayersAndSendFriendRequests()
    {
        using (GameRun run = Run())
        {
            string output = run.Play(Social + "click SocialUI.OnClickSearchFriendUIButton\nwait 1\nshow SearchFriendUI\n"
                + "set SearchFriendUI.m_TargetIDInput 999999\nclick SearchFriendUI.OnClickSearchFriendBtn\nwait 1\nshow MessageBoxUI\nclick MessageBoxUI.OnClickUIButton\n"
                + "set SearchFriendUI.m_TargetIDInput " + Dalla + "\nclick SearchFriendUI.OnClickSearchFriendBtn\nwait 1\nshow SearchFriendUI\n"
                + "click SearchFriendUI.OnClickInviteSearchFriendBtn\nwait 1\nshow MessageBoxUI\nclick MessageBoxUI.OnClickUIButton\nshow SearchFriendUI\n"
                + "click RecommandFriendItemTemplate[0].OnClickInviteFriendBtn\nwait 1\nquit\n");
            Assert.Equal(3, run.CallsOf("SocialStrangerList").Single().Reply.Split("stranger_id").Length - 1);
            Assert.Contains("m_FriendGrid/0/m_FriendNameLabel: Brina Arms", output);
            Assert.Contains("m_ContentUILabel: SOCIAL_SEARCH_NOT_FOUND", output);
            Assert.Contains("m_ResultDataGroup/m_FriendNameLabel: Dalla Steelworks", output);
            Assert.Contains("m_ContentUILabel: Friend request sent.", output);
            Assert.DoesNotContain("m_ResultDataGroup/m_FriendNameLabel: Dalla Steelworks", output.Substring(output.LastIndexOf("> show SearchFriendUI")));
            RecordedCall[] search = run.CallsOf("SocialSearchFriend");
            Assert.Contains("\"find_res\":0", search[0].Reply);
            Assert.Contains("\"find_res\":1", search[1].Reply);
            Assert.Equal(new[] { Dalla, Brina }, run.CallsOf("SocialMailSend").Select(c => c.Fields["invite_uid"][0]));
            string me = run.StoredShop.Uid;
            Assert.Contains(run.Server.FindPlayer(Dalla).SocialMails, m => m.FromUid == me);
            Assert.Contains(run.Server.FindPlayer(Brina).SocialMails, m => m.FromUid == me);
        }
    }

    // Job 87: SMS, e-mail and LINE open their link with the server's invite link; Facebook's link is refused.
    [Fact]
    public void InviteOutsideFriends()
    {
        using (GameRun run = Run())
        {
            string output = run.Play(Social + "click SocialUI.OnClickInviteFriendUIButton\nwait 1\nclick SocialNoticeUI.OnClickYesButton\nwait 1\n"
                + "click InviteFriendUI.OnClickInviteSMSBtn\nclick InviteFriendUI.OnClickInviteEMailBtn\nclick InviteFriendUI.OnClickInviteLineBtn\n"
                + "click InviteFriendUI.OnClickInviteFBBtn\nwait 1\nshow MessageBoxUI\nquit\n");
            string link = run.Url + "invite?uid=" + run.StoredShop.Uid;
            Assert.Contains("Application.OpenURL: sms:?body=Tester invites you to forge weapons together!\n" + link, output);
            Assert.Contains("Application.OpenURL: mailto:?subject=An invitation from Tester&body=Tester invites you to forge weapons together!\n" + link, output);
            Assert.Contains("Application.OpenURL: line://msg/text/Tester%20invites%20you%20to%20forge%20weapons%20together!%0D%0A" + link, output);
            Assert.Equal(new[] { 1, 1, 1, 2 }, run.CallsOf("InviteLink").Select(c => c.Result));
            Assert.Contains("m_ContentUILabel: ERROR_INVITELINK2", output);
        }
    }

    // Job 88: a visit to the friend: their order forged (4 materials for Corin, the level 3 brave), FriendForge sent
    // on the return to town, then back to the friend list, where the friend now waits out the visit gap.
    [Fact]
    public void VisitFriendAndForge()
    {
        using (GameRun run = Run())
        {
            Player me = run.StoredShop;
            int coin = me.Coin;
            string drop = "drop ForgeDragDropItem[0] ForgeDragDropSurface\nwait 1\n";
            string output = run.Play(Social + "click SocialUI.OnClickFriendListUIButton\nwait 1\nclick FriendSlotTemplate[0].OnClickVisitBtn\nwait 3\n"
                + "click BraveDialogueUI.OnClick\nwait 1\nshow BraveOrderUI\nclick BraveOrderUI.OnClickAcceptUIButton\nwait 3\n"
                + drop + drop + drop + drop + "wait 5\nclick ForgeFinish.OnClickConfirmBtn\nwait 4\nclick BraveDialogueUI.OnClick\nwait 4\n"
                + "click SocialUI.OnClickFriendListUIButton\nwait 1\nshow FriendListUI\nclick FriendSlotTemplate[0].OnClickVisitBtn\nwait 2\nshow SocialUI\nquit\n");
            Assert.Contains("m_HeroUILabel: Corin Lv3", output);
            Assert.Equal(Aldo, run.CallsOf("SocialVisit").Single().Fields["friend_uid"][0]);
            RecordedCall forge = run.CallsOf("FriendForge").Single();
            Assert.Equal(1, forge.Result);
            Assert.Equal(Aldo, forge.Fields["friend_uid"][0]);
            Assert.Equal("3", forge.Fields["npc_id"][0]);
            Assert.Contains("m_VisitCountLabel: SOCIAL_TODAY_VISIT 1/5", output);
            Assert.Contains("m_FriendGrid/0/m_RemainTimeLabel: Visit again in 0d 23h 59m", output);
            Assert.Contains("stage: SocialStage", output.Substring(output.LastIndexOf("> show SocialUI", StringComparison.Ordinal)));
            Assert.Equal(1, me.VisitNum);
            Assert.Equal(coin + 50, me.Coin);
            Assert.NotEqual(0, me.Friends[Aldo]);
        }
    }

    // Job 88 at the seeded shop of the highest level: its brave (the content's brave of that level) gives the order.
    [Fact]
    public void VisitHighestLevelShopReachesOrder()
    {
        Player top = null;
        using (GameRun run = Run((s, p) => s.MakeFriends(p.Uid, (top = s.Players.Where(o => o.Npc).OrderByDescending(o => o.Lv).First()).Uid)))
        {
            string output = run.Play(Social + "click SocialUI.OnClickFriendListUIButton\nwait 1\nclick FriendSlotTemplate[1].OnClickVisitBtn\nwait 3\n"
                + "click BraveDialogueUI.OnClick\nwait 1\nshow BraveOrderUI\nquit\n");
            Assert.Equal(top.Uid, run.CallsOf("SocialVisit").Single().Fields["friend_uid"][0]);
            Assert.Matches("m_HeroUILabel: [A-Za-z]+ Lv" + top.Lv + "\n", output);
        }
    }

    // Jobs 90 and 91: the mail box lists the system mails by name; the attachments are claimed one at a time (the
    // game hides its get-all button): the items arrive and the mails go.
    [Fact]
    public void ReadMailAndClaimAttachments()
    {
        using (GameRun run = Run())
        {
            Player me = run.StoredShop;
            int coin = me.Coin, gold = me.Gold;
            string output = run.Play(GameRun.LoginWithStoredAccount + "click TownUI.OnClickMailUIButton\nwait 2\nshow MailUI\n"
                + "click MailItemTemplate[0].OnClickGetRewardUIButton\nwait 1\nshow GetInviteRewardMessageBoxUI\n"
                + "click MailItemTemplate[0].OnClickGetRewardUIButton\nwait 1\nshow MailUI\nquit\n");
            Assert.Equal(1, run.CallsOf("SystemMailInfo").First().Result);
            Assert.Contains("m_MailUIGrid/1/m_ContentUILabel: Welcome gift", output);
            Assert.Contains("m_MailUIGrid/2/m_ContentUILabel: Forge support", output);
            Assert.Equal(new[] { "1", "2" }, run.CallsOf("SystemMailGet").Select(c => c.Fields["mail_arr[]"][0]));
            Assert.All(run.CallsOf("SystemMailGet"), c => Assert.Equal(1, c.Result));
            Assert.Contains("m_ItemCountLabel: x500", output);
            Assert.DoesNotContain("m_MailUIGrid/", output.Substring(output.LastIndexOf("> show MailUI", StringComparison.Ordinal)));
            Assert.Equal(coin + 500, me.Coin);
            Assert.Equal(gold + 20, me.Gold);
            Assert.Empty(me.SystemMails);
        }
    }
}
