// The forge jobs (reference jobs.md §R 13, 15-17, 54-57, 99, 100), each run by the built player against the
// server stand-in in this process, on a level 5 account past the tutorials.
using System;
using System.Linq;
using GameServer;
using Xunit;

public class ForgeJobTests
{
    /// <summary>A run whose stored account (in the player's prefs) is a level 5 shop past the tutorials.</summary>
    private static GameRun Forge(Action<Player> edit = null)
    {
        return GameRun.WithStoredShop("Anvil & Ember", 5, (s, p) => { if (edit != null) edit(p); });
    }

    // Brina's order: the searched brave's talk, then the order panel.
    private const string OpenOrder = "click TownUI.OnClickBraveOrderUIButton\nwait 1\nclick BraveDialogueUI.OnClick\nwait 1\n";

    // Accepting, the ready-go, and Oak Wood (destructive only), Copper Ore (hardness only) and Oak Wood dropped on the
    // anvil one after the other.
    private const string ForgeOakOreOak = "click BraveOrderUI.OnClickAcceptUIButton\nwait 3\nshow ForgeMaterial\n"
        + "drop ForgeDragDropItem[2] ForgeDragDropSurface\ndrop ForgeDragDropItem[0] ForgeDragDropSurface\n"
        + "drop ForgeDragDropItem[2] ForgeDragDropSurface\nwait 6\n";

    // Jobs 99 and 100: a brave is searched with HP (the searched brave is kept, the HP spent) and the town
    // opens again; leaving the search costs nothing.
    [Fact]
    public void SearchBraveWithHpThenLeave()
    {
        using (GameRun run = Forge())
        {
            string output = run.Play(GameRun.LoginWithStoredAccount + "click TownUI.OnClickBraveSearchUIButton\nwait 2\nshow BraveSearchItemTemplate\n"
                + "click BraveSearchItemTemplate[1].OnClickUseHPUIButton\nwait 1\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 3\nshow TownUI\n"
                + "click TownUI.OnClickBraveSearchUIButton\nwait 2\nclick BraveSearchUI.OnClickCloseWindowUIButton\nwait 3\nshow TownUI\nquit\n");
            Assert.Contains("stage: BraveSearchStage", output);
            Assert.Contains("m_BraveNameUILabel: Brina", output);
            RecordedCall search = run.CallsOf("AddSearch").Single();
            Assert.Equal("2", search.Fields["npc_id"][0]);
            Assert.Equal(1, search.Result);
            Player me = run.StoredShop;
            Assert.Equal(2, me.SearchNpc);
            Assert.Equal(run.Server.MaxHp(me) - 5, me.Hp);
            Assert.Contains("m_HPUILabel: " + me.Hp + "/" + run.Server.MaxHp(me), output);
            Assert.EndsWith("stage: TownStage", output.Substring(0, output.LastIndexOf("panel TownUIPrefab")).TrimEnd());
        }
    }

    // Job 16: refusing shows the brave's refuse talk and starts nothing.
    [Fact]
    public void RefuseOrder()
    {
        using (GameRun run = Forge(p => p.SearchNpc = 2))
        {
            string output = run.Play(GameRun.LoginWithStoredAccount + OpenOrder + "click BraveOrderUI.OnClickRefuseUIButton\nwait 1\nshow BraveDialogueUI\nquit\n");
            Assert.Contains("m_DialogueContentUILabel: Maybe next time.", output);
            Assert.Empty(run.CallsOf("BeginForgeNpc"));
            Assert.DoesNotContain("stage: ForgeStage", output);
        }
    }

    // Job 17: a brave walking in the street is tapped; his order is taken the same way.
    [Fact]
    public void TakeOrderFromStreetBrave()
    {
        using (GameRun run = Forge())
        {
            string output = run.Play(GameRun.LoginWithStoredAccount + "wait 2\nclick BraveWalkUI.OnClick m_BraveNameUILabel\nwait 1\nclick BraveDialogueUI.OnClick\nwait 1\n"
                + "show BraveOrderUI\nclick BraveOrderUI.OnClickAcceptUIButton\nwait 3\nshow\nquit\n");
            RecordedCall begin = run.CallsOf("BeginForgeNpc").Single();
            Row npc = run.Server.Tables["NPCTemplate"].Find(long.Parse(begin.Fields["npc_id"][0]));
            Assert.Contains("m_HeroUILabel: " + npc.Str("Name") + " Lv" + npc.Str("Lv"), output);
            Assert.Contains("stage: ForgeStage", output);
        }
    }

    // Jobs 15, 54, 57, 56 and 13: the searched brave's order is accepted (BeginForgeNpc, then the forge opens with
    // its materials); Oak Wood, Copper Ore and Oak Wood forged on the anvil make a Sturdy hammer (the ore's hardness
    // its title); sharing it is refused (no Facebook); back in town the result is sent (VerifyOrder) and the server
    // pays the order, counts the weapon, takes the HP and the materials, and moves the brave's morale; the new weapon
    // opens the collection on its page, held in the first slot of its title's row; closing it, the brave talks.
    [Fact]
    public void ForgeShareFinishAndSendResult()
    {
        using (GameRun run = Forge(p => p.SearchNpc = 1))
        {
            Player me = run.StoredShop;
            int coin = me.Coin, hp = me.Hp;
            long morale = me.NpcMorale.Get(1);
            string output = run.Play(GameRun.LoginWithStoredAccount + OpenOrder + "show BraveOrderUI\n" + ForgeOakOreOak + "show ForgeFinish\nclick ForgeFinish.OnClickFBPostBtn\nwait 1\n"
                + "click ForgeFinish.OnClickConfirmBtn\nwait 4\nshow WeaponCollectionContent\nclick WeaponCollectionUI.OnClickCloseWindowUIButton\nwait 3\nshow BraveDialogueUI\nquit\n");
            Assert.Contains("m_HeroUILabel: Aldo Lv1", output);
            RecordedCall begin = run.CallsOf("BeginForgeNpc").Single();
            Assert.Equal("1", begin.Fields["npc_id"][0]);
            Assert.Contains("\"decrease_buff\":[0,0,0]", begin.Reply);
            Assert.Contains("stage: ForgeStage", output);
            Assert.Contains("m_NameLabel: Copper Ore", output);
            Assert.Contains("WeaponName: ", output);
            Assert.Empty(run.CallsOf("FBPostReward"));
            RecordedCall verify = run.CallsOf("VerifyOrder").Single();
            Assert.Equal(1, verify.Result);
            Assert.Equal(new[] { "3", "1", "3" }, verify.Fields["material_arr[]"]);
            Assert.Equal(3, verify.Fields["hit_arr[]"].Count);
            long weapon = long.Parse(verify.Fields["weapon"][0]);
            Row w = run.Server.Tables["WeaponTemplate"].Find(weapon);
            Assert.Equal((1, 2), (w.Long("TitleAttr"), w.Long("TitleStar")));
            Assert.Contains("WeaponName: " + w.Str("Name"), output);
            string collection = output.Substring(output.IndexOf("> show WeaponCollectionContent", StringComparison.Ordinal));
            Assert.Contains("stage: WeaponCollectionStage", collection);
            Assert.Contains("m_WeaponNameLabel: " + run.Server.Tables["WeaponTemplate"].Find(weapon / 10000 * 10000).Str("Name"), collection);
            Assert.Contains("m_WeaponCollectionUIGrid/0/m_TitleStar01UILabel: 1/8", collection);
            Newtonsoft.Json.Linq.JObject reply = Newtonsoft.Json.Linq.JObject.Parse(verify.Reply);
            Assert.Equal(coin + (int)reply["coin"], me.Coin);
            Assert.Equal(hp - 2, me.Hp);
            Assert.Equal((9, 8), (me.Materials.Get(1), me.Materials.Get(3)));
            Assert.Equal((long)reply["morale"], me.NpcMorale.Get(1));
            Assert.NotEqual(morale, me.NpcMorale.Get(1));
            Assert.Equal(1, me.ArmCollect.Get(weapon));
            Assert.Contains("stage: TownStage", output);
            Assert.Matches("m_DialogueContentUILabel: (A masterpiece, I love it!|A fine piece of work.|Hmm, this won't do...)", output);
        }
    }

    // Job 55: the forge pauses and resumes; abandoning it returns to town, where the unfinished forge is sent
    // as a failure (no weapon, the one ore used).
    [Fact]
    public void PauseResumeAndAbandon()
    {
        using (GameRun run = Forge(p => p.SearchNpc = 1))
        {
            string output = run.Play(GameRun.LoginWithStoredAccount + OpenOrder + "click BraveOrderUI.OnClickAcceptUIButton\nwait 3\nclick ForgePause.OnClick\nshow ForgePauseUI\n"
                + "click ForgePauseUI.Return\ndrop ForgeDragDropItem[0] ForgeDragDropSurface\nclick ForgePause.OnClick\nclick ForgePauseUI.Exit\nwait 4\nshow TownUI\nquit\n");
            Assert.Contains("panel ForgePauseUI (ForgePauseUI)", output);
            RecordedCall verify = run.CallsOf("VerifyOrder").Single();
            Assert.Equal(new[] { "1" }, verify.Fields["material_arr[]"]);
            Assert.Equal("100000000", verify.Fields["weapon"][0]);
            Assert.Equal(new[] { "0", "0", "0", "0", "0", "0", "0", "0" }, verify.Fields["forge_attr[]"]);
            Assert.Equal(9, run.StoredShop.Materials.Get(1));
            Assert.Contains("stage: TownStage", output);
        }
    }
}
