// The adventure, mission and weapon-collection jobs (reference jobs.md §R 37-40, 93-98, 101-104, 106), each
// run by the built player against the server stand-in in this process, on a level 3 account past the
// tutorials whose adventures, missions and collection are seeded in the server's state.
using System;
using System.Linq;
using GameServer;
using Xunit;

public class AdventureJobTests
{
    /// <summary>A run whose stored account (in the player's prefs) is a level 3 shop past the tutorials.</summary>
    private static GameRun Shop(Action<Server, Player> edit)
    {
        return GameRun.WithStoredShop("Anvil & Ember", 3, (s, p) =>
        {
            p.Hp = 20;
            p.Gold = 100;
            p.GeneralItems.Set(4, 10);
            p.GeneralItems.Set(5, 10);
            edit(s, p);
        });
    }

    /// <summary>Aldo's adventure (idx 1), 100 s under way, and Brina's (idx 2), long over; both won every node.</summary>
    private static void TwoAdventures(Server s, Player p)
    {
        p.MyAdv.Add(new Adventure { Idx = 1, NpcId = 1, NpcNeed = "3,2,1,0,1,0,0,0", ForgeAttr = "3,2,1,0,1,0,0,0", Node = new[] { 7, 7, 7, 0, 7, 0, 0, 0 }, Morale = 500, StartTime = s.Now - 100 });
        p.MyAdv.Add(new Adventure { Idx = 2, NpcId = 2, NpcNeed = "4,3,2,1,1,0,0,0", ForgeAttr = "4,3,2,1,1,0,0,0", Node = new[] { 7, 7, 7, 7, 7, 0, 0, 0 }, Morale = 500, StartTime = s.Now - 100000 });
        p.NextAdvIdx = 3;
    }

    // ------------------------------------------------------------------ adventures

    // Job 93: the book lists my braves' adventures (time left, morale reward) and a friend's brave lent to me.
    [Fact]
    public void ViewAdventures()
    {
        using (GameRun run = Shop((s, p) =>
        {
            TwoAdventures(s, p);
            p.FriAdv.Add(new Adventure { Idx = 7, NpcId = 3, NpcNeed = "5,4,3,1,1,0,0,0", ForgeAttr = "5,4,3,1,1,0,0,0", Node = new[] { 7, 7, 7, 7, 7, 0, 0, 0 }, FriendShopName = "Brina Arms", StartTime = s.Now - 60 });
        }))
        {
            string output = run.Play(GameRun.LoginWithStoredAccount + "click TownUI.OnClickBraveAdventureUIButton\nwait 2\nshow BraveAdventureUI\nquit\n");
            Assert.Single(run.CallsOf("AdvBookGet"));
            Assert.Contains("stage: BraveAdventureStage", output);
            Assert.Contains("m_MyBraveUILabel: 2/3", output);
            Assert.Contains("m_BraveCompanoinUILabel: 1/3", output);
            Assert.Contains("m_MyBraveUIGrid/001/m_BraveNameUILabel: Aldo Lv1", output);
            Assert.Contains("m_MyBraveUIGrid/001/m_RemainingTimeUILabel: 00:58:", output);
            Assert.Contains("m_MyBraveUIGrid/002/m_BraveNameUILabel: Brina Lv2", output);
            Assert.Contains("m_BraveCompanoinUIGrid/007/m_BraveNameUILabel: Corin Lv3", output);
            Assert.Contains("m_MyBraveUIGrid/001/m_RewardCountUILabel: 20", output);   // general morale: AdvRewardMorale2
        }
    }

    // Job 94: a slot for my braves is bought with guild permits (AdvBookNumAddTemplate row 4: 1 permit).
    [Fact]
    public void AddAdventureSlot()
    {
        using (GameRun run = Shop(TwoAdventures))
        {
            string output = run.Play(GameRun.LoginWithStoredAccount + "click TownUI.OnClickBraveAdventureUIButton\nwait 2\nclick BraveAdventureUI.OnClickAddMyBraveUIButton\n"
                + "click MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\nshow BraveAdventureUI\nquit\n");
            Assert.Equal("1", run.CallsOf("AdvBookNumAdd").Single().Fields["type"][0]);
            Assert.Equal(4, run.StoredShop.MyBrave);
            Assert.Equal(9, run.StoredShop.GeneralItems.Get(4));
            Assert.Contains("m_MyBraveUILabel: 2/4", output);
            Assert.Contains("m_GuildPermitTimeUILabel: x9", output);
        }
    }

    // Job 95: speeding up the node under way, with HP then with an hourglass: each node is passed on the server,
    // paid for, and the time shown runs to the end of the next node (00:58 -> 01:58 -> 02:58).
    [Fact]
    public void SpeedUpAdventure()
    {
        using (GameRun run = Shop(TwoAdventures))
        {
            string output = run.Play(GameRun.LoginWithStoredAccount + "click TownUI.OnClickBraveAdventureUIButton\nwait 2\n"
                + "click BraveAdventureItemTemplate[0].OnClickUseHPButton\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\nshow BraveAdventureUI\n"
                + "click BraveAdventureItemTemplate[0].OnClickUseTimeHourglassButton\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\nshow BraveAdventureUI\nquit\n");
            RecordedCall[] calls = run.CallsOf("AdvBookSpeedUp");
            Assert.Equal(2, calls.Length);
            Assert.All(calls, c => Assert.Equal(1, c.Result));
            Assert.Equal(new[] { "1", "1" }, new[] { calls[0].Fields["node_idx"][0], calls[0].Fields["hp_use"][0] });
            Assert.Equal(new[] { "2", "0" }, new[] { calls[1].Fields["node_idx"][0], calls[1].Fields["hp_use"][0] });
            Player me = run.StoredShop;
            Assert.Equal(new[] { 15, 15, 7 }, me.MyAdv.Single(a => a.Idx == 1).Node.Take(3).ToArray());
            Assert.Equal(8, me.GeneralItems.Get(5));
            Assert.Contains("m_MyBraveUIGrid/001/m_RemainingTimeUILabel: 01:58:", output);
            Assert.Contains("m_MyBraveUIGrid/001/m_RemainingTimeUILabel: 02:58:", output);
            Assert.Contains("m_HourglassUILabel: x8", output);
        }
    }

    // Job 96: cancelling Aldo's adventure removes it on both sides.
    [Fact]
    public void CancelAdventure()
    {
        using (GameRun run = Shop(TwoAdventures))
        {
            string output = run.Play(GameRun.LoginWithStoredAccount + "click TownUI.OnClickBraveAdventureUIButton\nwait 2\nclick BraveAdventureItemTemplate[0].OnClickCancelButton\n"
                + "show MessageBoxYesNoUI\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\nshow BraveAdventureUI\nquit\n");
            Assert.Contains("m_ContentUILabel: NPC_ADVENTURE_CANCEL", output);
            Assert.Equal("1", run.CallsOf("AdvBookDel").Single().Fields["idx"][0]);
            Assert.Equal(new[] { 2 }, run.StoredShop.MyAdv.Select(a => a.Idx).ToArray());
            Assert.Contains("m_MyBraveUILabel: 1/3", output);
            Assert.DoesNotContain("m_MyBraveUIGrid/001/", output.Substring(output.LastIndexOf("> show BraveAdventureUI", StringComparison.Ordinal)));
        }
    }

    // Job 97: Brina's finished adventure pays its node materials (NodeRewardTemplate, +20 for general morale,
    // the last node's reward giving way to the boss's gold ore); Aldo's unfinished one is refused.
    [Fact]
    public void FinishAdventureAndCollect()
    {
        using (GameRun run = Shop((s, p) => { TwoAdventures(s, p); p.Materials = new PackedList(); }))
        {
            string output = run.Play(GameRun.LoginWithStoredAccount + "click TownUI.OnClickBraveAdventureUIButton\nwait 2\nclick BraveAdventureItemTemplate[0].OnClickFinishButton\nwait 1\n"
                + "click BraveAdventureItemTemplate[1].OnClickFinishButton\nwait 1\nshow BraveDialogueUI\nclick BraveDialogueUI.OnClick\nwait 1\nshow RewardUI\nquit\n");
            RecordedCall[] calls = run.CallsOf("AdvBookFinish");
            Assert.Equal(new[] { 2, 1 }, calls.Select(c => c.Result).ToArray());
            Assert.Equal("2", calls[1].Fields["idx"][0]);
            Assert.Contains("m_DialogueContentUILabel: The adventure went well!", output);
            Assert.Contains("m_NameUILabel: Copper Ore", output);
            Assert.Contains("m_CountUILabel: x24", output);    // node 1004: 4 + 20
            Assert.Contains("m_NameUILabel: Gold Ore", output);
            Assert.Contains("m_CountUILabel: x22", output);    // Brina's boss reward 2 + 20
            Assert.DoesNotContain("m_NameUILabel: Coin", output);
            Player me = run.StoredShop;
            Assert.Equal(new[] { 1 }, me.MyAdv.Select(a => a.Idx).ToArray());
            Assert.Equal(24, me.Materials.Get(1));
            Assert.Equal(23, me.Materials.Get(2));
            Assert.Equal(0, me.Materials.Get(5));      // the last node's reward is taken back
            Assert.Equal(22, me.Materials.Get(8));
        }
    }

    // Job 98: the map button does nothing; closing goes back to town.
    [Fact]
    public void AdventureMapAndLeave()
    {
        using (GameRun run = Shop(TwoAdventures))
        {
            string output = run.Play(GameRun.LoginWithStoredAccount + "click TownUI.OnClickBraveAdventureUIButton\nwait 2\nclick BraveAdventureUI.OnClickAdvertureMapUIButton\nwait 1\nshow\n"
                + "click BraveAdventureUI.OnClickCloseWindowUIButton\nwait 2\nshow\nquit\n");
            int close = output.IndexOf("> click BraveAdventureUI.OnClickCloseWindowUIButton", StringComparison.Ordinal);
            Assert.Contains("stage: BraveAdventureStage", output.Substring(0, close));
            Assert.Contains("stage: TownStage", output.Substring(close));
            Assert.Single(run.CallsOf("AdvBookGet"));
        }
    }

    // ------------------------------------------------------------------ missions

    /// <summary>Login, then a finger on the town's missions toggle (its only toggle), which shows the head icons.</summary>
    private const string Missions = GameRun.LoginWithStoredAccount + "click UIToggle.OnClick\nwait 1\n";

    // Job 37: the first missions are accepted on entering town; the kingdom NPC's head icon tells its story,
    // then the mission with its sub-mission.
    [Fact]
    public void OpenMissionNpc()
    {
        using (GameRun run = Shop((s, p) => { }))
        {
            string output = run.Play(Missions + "click MissionHeadIconUI.OnClickMissionHeadIconUIButton m_MissionIcon03UIButton\nwait 1\nshow MissionDialogueUI\n"
                + "click MissionDialogueUI.OnClick\nwait 1\nclick MissionDialogueUI.OnClick\nwait 1\nshow MissionUI\nquit\n");
            Assert.Equal(new[] { "1001", "2001", "3001", "4001" }, run.CallsOf("MissionGet").Select(c => c.Fields["mission_id"][0]).ToArray());
            Assert.True(run.CallsOf("MissionInfo").Length >= 2);
            Assert.Contains("m_DialogueContentUILabel: Can you help us?", output);
            Assert.Contains("m_TitleUILabel: Mission 3001", output);
            Assert.Contains("m_MissionUIGrid/31/m_ContentUILabel: Own a workshop", output);
            Assert.Contains("m_MissionUIGrid/31/m_NoFinish/m_FinishCountUILabel: 0/1", output);
            Assert.Equal(3001, run.StoredShop.Missions[2].MissionId);
        }
    }

    // Job 37 past level 6: a level 8 shop's daily NPC gets the daily mission within MissionLvOffsetType2 (2)
    // levels below its own (2003, RequireLv 7), and shows it.
    [Fact]
    public void DailyMissionAtLevelEight()
    {
        using (GameRun run = GameRun.WithStoredShop("Anvil & Ember", 8))
        {
            string output = run.Play(Missions + "click MissionHeadIconUI.OnClickMissionHeadIconUIButton m_MissionIcon02UIButton\nwait 1\n"
                + "click MissionDialogueUI.OnClick\nwait 1\nclick MissionDialogueUI.OnClick\nwait 1\nshow MissionUI\nquit\n");
            Assert.Contains("2003", run.CallsOf("MissionGet").Select(c => c.Fields["mission_id"][0]));
            Assert.DoesNotContain("_RandomList empty", output);
            Assert.Contains("m_TitleUILabel: Mission 2003", output);
            Assert.Contains("m_MissionUIGrid/22/m_ContentUILabel: Forge for Brina", output);
            Assert.Equal(2003, run.StoredShop.Missions[1].MissionId);
        }
    }

    // Job 38: paying a sub-mission with gems (PayNum 5) marks it done on both sides; its row no longer shows its
    // progress and price.
    [Fact]
    public void PayMissionSubTask()
    {
        using (GameRun run = Shop((s, p) => { p.Missions[2].MissionId = 3001; }))
        {
            string output = run.Play(Missions + "click MissionHeadIconUI.OnClickMissionHeadIconUIButton m_MissionIcon03UIButton\nwait 1\n"
                + "click MissionDialogueUI.OnClick\nwait 1\nclick MissionDialogueUI.OnClick\nwait 1\nclick MissionItemTemplate[0].OnClickPayUIButton\nwait 1\nshow MissionUI\nshow TownUI\nquit\n");
            RecordedCall pay = run.CallsOf("MissionPay").Single();
            Assert.Equal(1, pay.Result);
            Assert.Equal("3001", pay.Fields["mission_id"][0]);
            Assert.Equal("1", pay.Fields["pay"][0]);
            Assert.Equal(1, run.StoredShop.Missions[2].Pay[0]);
            Assert.Equal(95, run.StoredShop.Gold);
            Assert.Contains("m_GemUILabel: 95", output);
            Assert.Contains("m_MissionUIGrid/31/m_ContentUILabel: Own a workshop", output);
            Assert.DoesNotContain("m_FinishCountUILabel: 0/1", output);
            Assert.DoesNotContain("m_PayCountUILabel: 5", output);
        }
    }

    // Jobs 39 and 40: a done mission pays its reward (200 coin, 20 exp), and the next of its line is accepted;
    // sharing the reward on Facebook: the stand-in is not logged in, so the game says so and posts nothing.
    [Fact]
    public void ClaimMissionRewardAndShareRefused()
    {
        using (GameRun run = Shop((s, p) => { p.Missions[0].MissionId = 1001; p.Missions[0].Num[0] = 5; }))
        {
            string output = run.Play(Missions + "click MissionHeadIconUI.OnClickMissionHeadIconUIButton m_MissionIcon01UIButton\nwait 1\n"
                + "click MissionDialogueUI.OnClick\nwait 1\nclick MissionDialogueUI.OnClick\nwait 1\nclick MissionUI.OnClickGetRwardUIButton\nwait 1\n"
                + "show MissionDialogueUI\nclick MissionDialogueUI.OnClick\nwait 1\nclick MissionDialogueUI.OnClick\nwait 1\nshow RewardUI\n"
                + "click RewardUI.OnClickShareToFacebookUIButton\nwait 1\nshow MessageBoxUI\nquit\n");
            Assert.Equal(1, run.CallsOf("MissionReward").Single().Result);
            Assert.Equal("1002", run.CallsOf("MissionGet").Last().Fields["mission_id"][0]);
            Assert.Contains("m_DialogueContentUILabel: Well done!", output);
            Assert.Contains("m_RewardUIGrid/01/m_CountUILabel: x200", output);
            Player me = run.StoredShop;
            Assert.Equal(1001, me.Missions[0].PassMission);
            Assert.Equal(1002, me.Missions[0].MissionId);
            Assert.Equal(20, me.Exp);
            Assert.Contains("m_ContentUILabel: Link your account to Facebook first.", output);
            Assert.Empty(run.CallsOf("FBPostReward"));
        }
    }

    // ------------------------------------------------------------------ weapon collection

    // Jobs 101 and 106: the storehouse opens on the first collected kind (axes) at its first star, with the rack;
    // the sword tab shows the swords' first star (the Fine Sword and two Sturdy Fine Swords, the first title's row:
    // 2 of 8 held), the next star tab the next, and closing goes back to town.
    [Fact]
    public void BrowseCollectionAndLeave()
    {
        using (GameRun run = Shop((s, p) => { p.ArmCollect.Set(101020000, 1); p.ArmCollect.Set(102020000, 1); p.ArmCollect.Set(102020102, 2); p.ArmCollect.Set(102030000, 1); }))
        {
            string output = run.Play(GameRun.LoginWithStoredAccount + "click TownUI.OnClickWeaponRackUIButton\nwait 2\nshow WeaponCollectionUI\n"
                + "set WeaponCollectionUI.m_SwordUIToggle on\nclick WeaponSwitchBtn[1].OnClick\nwait 1\nshow WeaponCollectionContent\n"
                + "set WeaponCollectionTab.m_Tab02UIToggle on\nwait 1\nshow WeaponCollectionContent\n"
                + "click WeaponCollectionUI.OnClickCloseWindowUIButton\nwait 2\nshow\nquit\n");
            int sword = output.IndexOf("> set WeaponCollectionUI.m_SwordUIToggle", StringComparison.Ordinal);
            int star = output.IndexOf("> set WeaponCollectionTab.m_Tab02UIToggle", StringComparison.Ordinal);
            int close = output.IndexOf("> click WeaponCollectionUI.OnClickCloseWindowUIButton", StringComparison.Ordinal);
            Assert.Contains("stage: WeaponCollectionStage", output.Substring(0, close));
            Assert.Contains("m_WeaponRackUI/CollectMoneyLable: X 0/500", output.Substring(0, sword));
            Assert.Contains("m_Content01/m_WeaponCollectionContent/m_WeaponNameLabel: Fine Axe", output.Substring(0, sword));
            Assert.Contains("m_WeaponNameLabel: Fine Sword", output.Substring(sword, star - sword));
            Assert.Contains("m_BuffProportionUILabel: 2/8", output.Substring(sword, star - sword));
            Assert.Contains("m_WeaponCollectionUIGrid/0/m_TitleStar01UILabel: 2/8", output.Substring(sword, star - sword));
            Assert.Contains("m_WeaponNameLabel: Superior Sword", output.Substring(star, close - star));
            Assert.Contains("stage: TownStage", output.Substring(close));
            Assert.DoesNotContain("WeaponRack.cs", output);
            Assert.DoesNotContain("TitleStar == 0", output);
        }
    }

    // Job 102: more of a weapon on the rack, paid with HP (CostNum2 4, 1 more) and then gems (CostNum1 20, 1 more).
    [Fact]
    public void PutWeaponOnRack()
    {
        using (GameRun run = Shop((s, p) => { p.ArmCollect.Set(101020102, 8); p.HangSellArm.Set(101020102, 2); p.HangSellTime = s.Now; }))
        {
            string output = run.Play(GameRun.LoginWithStoredAccount + "click TownUI.OnClickWeaponRackUIButton\nwait 2\nclick WeaponCollectionUI.OnClickWeaponRackItemUIButton m_RootGameObject/m_WeaponRackUI/Template(Clone)\n"
                + "show WeaponSellUI\nclick WeaponSellUI.OnClickUseHPUIButton\nwait 1\n"
                + "click WeaponCollectionUI.OnClickWeaponRackItemUIButton m_RootGameObject/m_WeaponRackUI/Template(Clone)\nclick WeaponSellUI.OnClickUseGemUIButton\nwait 1\nquit\n");
            Assert.Contains("m_WeaponNameUILabel: Sturdy Fine Axe", output);
            Assert.Contains("m_HPNeedCountUILabel: 4", output);
            Assert.Contains("m_GemNeedCountUILabel: 20", output);
            RecordedCall[] calls = run.CallsOf("AddSell");
            Assert.Equal(new[] { "2", "1" }, calls.Select(c => c.Fields["sell_type"][0]).ToArray());
            Assert.All(calls, c => Assert.Equal(1, c.Result));
            Player me = run.StoredShop;
            Assert.Equal(6, me.ArmCollect.Get(101020102));
            Assert.Equal(80, me.Gold);
        }
    }

    // Job 103: all of the Keen Fine Axe set (eight Keen Fine Axes, the second title's row) pays its reward, 10 gold, and
    // takes the eight back.
    [Fact]
    public void ClaimCollectionReward()
    {
        using (GameRun run = Shop((s, p) => { p.Gold = 100; p.ArmCollect.Set(101020000, 1); p.ArmCollect.Set(101020202, 9); }))
        {
            string output = run.Play(GameRun.LoginWithStoredAccount + "click TownUI.OnClickWeaponRackUIButton\nwait 2\nclick WeaponCollectionItemTemplate[1].OnClickRewardUIButton\n"
                + "show WeaponRewardUI\nclick WeaponRewardUI.OnClickOKUIButton\nwait 2\nshow WeaponCollectionContent\nquit\n");
            Assert.Contains("m_MaterialNameUILabel: Gold", output);
            Assert.Contains("m_MaterialCountUILabel: 10", output);
            RecordedCall claim = run.CallsOf("CollectReward").Single();
            Assert.Equal(1, claim.Result);
            Assert.Equal("106", claim.Fields["idx"][0]);
            Assert.Equal(110, run.StoredShop.Gold);
            Assert.Equal(1, run.StoredShop.ArmCollect.Get(101020202));
            Assert.Contains("m_WeaponCollectionUIGrid/1/m_TitleStar01UILabel: 1/8", output.Substring(output.LastIndexOf("> show", StringComparison.Ordinal)));
        }
    }

    // Job 104 (and 102 from a collection item): the full Fine Staff collection (the Fine Staff and a weapon of each of
    // its seven titled rows) has its buff switched on, and the staff buff puts one more Sturdy Fine Staff on the rack
    // for the same HP (output 1 + 1); the giant sword's buff is switched on and, tapped again, off.
    [Fact]
    public void SwitchCollectionBuff()
    {
        using (GameRun run = Shop((s, p) =>
        {
            p.ArmCollect.Set(101020000, 1);
            p.ArmCollect.Set(104020000, 1);
            p.ArmCollect.Set(104020102, 8);
            foreach (long staff in new long[] { 104020202, 104020302, 104020502, 104020602, 104020702, 104020802 })
                p.ArmCollect.Set(staff, 1);
            p.ArmCollect.Set(201020000, 1);
        }))
        {
            string output = run.Play(GameRun.LoginWithStoredAccount + "click TownUI.OnClickWeaponRackUIButton\nwait 2\nset WeaponCollectionUI.m_StaffUIToggle on\nwait 1\n"
                + "click WeaponCollectionContent.OnClicBuffIconUIButton\nclick WeaponRewardUI.OnClickOKUIButton\nwait 2\n"
                + "click WeaponCollectionItemTemplate[0].OnClickTitleStarUIButton m_TitleStarBG01UISprite\nshow WeaponSellUI\n"
                + "click WeaponSellUI.OnClickUseHPUIButton\nwait 1\n"
                + "set WeaponCollectionUI.m_GiantSwordUIToggle on\nwait 1\nshow WeaponCollectionGiantSwordContent\n"
                + "click WeaponCollectionGiantSwordContent.OnClicBuffIconUIButton\nclick WeaponRewardUI.OnClickOKUIButton\nwait 2\n"
                + "set WeaponCollectionUI.m_GiantSwordUIToggle on\nwait 1\nclick WeaponCollectionGiantSwordContent.OnClicBuffIconUIButton\nwait 1\nquit\n");
            RecordedCall[] buffs = run.CallsOf("CollectBuff");
            Assert.Equal(new[] { "14:1", "9:1", "9:0" }, buffs.Select(c => c.Fields["idx"][0] + ":" + c.Fields["close"][0]).ToArray());
            Assert.All(buffs, c => Assert.Equal(1, c.Result));
            Assert.Contains("m_WeaponNameUILabel: Sturdy Fine Staff", output);
            Assert.Contains("m_UseHPProduceWeaponCountCountUILabel: 2", output);
            Assert.Contains("m_GiantSwordBuffProportionUILabel: 1/10", output);
            Player me = run.StoredShop;
            Assert.Equal(1, me.ArmsBuff.Get(14));
            Assert.Equal(0, me.ArmsBuff.Get(9));
            Assert.True(me.ArmsBuff.Has(9));
            Assert.Equal(1, run.CallsOf("AddSell").Single().Result);
            Assert.Equal(2, me.HangSellArm.Get(104020102));
            Assert.Equal(7, me.ArmCollect.Get(104020102));
        }
    }
}
