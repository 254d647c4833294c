// The lobby jobs (reference jobs.md §R 71-82), each run by the built player against the server
// stand-in in this process, on a level 5 account past the tutorials holding eight cards (the lobby opens
// at Parameter.OpenLobbyLvLimit).
using System;
using System.Linq;
using GameServer;
using Xunit;

public class LobbyJobTests
{
    private const string Open = GameRun.LoginWithStoredAccount + "click TownUI.OnClickLobbyUIButton\nwait 3\n";

    // The lounge cells in base mode, named by the lobby's sort (newest first); cell n holds card id n.
    private static readonly string[] Cell =
    {
        null, "100000_099947_000001_000000", "099999_099942_000002_000001", "099998_099947_000001_000002", "099997_099927_000001_000003",
        "099996_099805_000003_000004", "099995_099880_000003_000005", "099994_099822_000001_000006", "099993_099894_000004_000007",
    };

    /// <summary>
    /// A level 5 shop with cards 1 Knight and 2 Archer (the account's own), 3 Knight, 4 Knight Lv5, 5 Mage grade B,
    /// 6 Mage grade C, 7 Knight grade B, 8 Monk grade C.
    /// </summary>
    private static GameRun Lobby(Action<Player> edit = null)
    {
        return GameRun.WithStoredShop("Anvil & Ember", 5, (s, p) =>
        {
            p.Coin = 100000;
            p.Gold = 500;
            p.CardNum = 50;
            p.GeneralItems.Set(11, 20);
            p.GeneralItems.Set(12, 20);
            Add(p, 1, 1, 1, "1001,1,0", "1002,1,0", "1003,1,0");
            Add(p, 1, 1, 5, "1001,1,0", "1002,1,0", "1003,1,0");
            Add(p, 3, 3, 1, "1001,1,0", "1002,1,0", "1004,1,0");
            Add(p, 3, 2, 1, "1001,1,0", "1002,1,0", "1004,1,0");
            Add(p, 1, 3, 1, "1001,1,0", "1002,1,0", "1003,1,0");
            Add(p, 4, 2, 1, "1005,1,0", "1002,1,0", "1003,1,0");
            if (edit != null)
                edit(p);
        });
    }

    private static void Add(Player p, int cardId, int lvType, int lv, string s1, string s2, string s3)
    {
        p.Cards.Add(new Card { Id = p.NextCardId++, CardId = cardId, LvType = lvType, CardLv = lv, Skill1 = s1, Skill2 = s2, Skill3 = s3 });
    }

    /// <summary>
    /// A finger on a lounge card: its check box turns on (or off) and reports to the lobby. The shown cells
    /// (the cards the mode lets be picked, default all eight) are in the order of their names.
    /// </summary>
    private static string Tap(int cardId, int[] shown = null, bool on = true)
    {
        string[] names = (shown ?? Enumerable.Range(1, 8).ToArray()).Select(id => Cell[id]).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        return "set LoungeItemTemplate[" + Array.IndexOf(names, Cell[cardId]) + "].m_CheckBoxUIToggle " + (on ? "on" : "off")
            + "\nclick BraveLobbyUI.OnClickCheck m_RootGameObject/m_RealShowLoungeUIGrid/" + Cell[cardId] + "/m_CheckBoxUIToggle\n";
    }

    private static string Visit(GameRun run, string commands)
    {
        return run.Play(Open + commands + "quit\n");
    }

    // Job 71: the lobby asks for the cards and lists them; the details of a chosen card (5, the grade-B Mage) open.
    [Fact]
    public void ViewCardsAndDetails()
    {
        using (GameRun run = Lobby())
        {
            string output = Visit(run, "show BraveLobbyUI\nclick BraveLobbyUI.OnCardInfoTip 5\nwait 1\nshow CardInfoUI\n");
            Assert.Equal(1, run.CallsOf("CardsInfo").Single().Result);
            Assert.Contains("m_LoungeLimitUILabel: 8/50", output);
            Assert.Contains("m_RealShowLoungeUIGrid/" + Cell[4] + "/m_BraveLvUILabel: Lv5", output);
            Assert.Contains("m_TeamItemTemplate/m_BraveNameUILabel: Mage", output);
            Assert.Contains("m_TeamItemTemplate/m_StarLabel: 3", output);
            Assert.Contains("m_SkillInfoItemTemplate03/m_SkillNameUILabel: Lv1 Arcane Bolt", output);
        }
    }

    /// <summary>A finger on a team tab (the toggles UIToggle[0..2]: attack, defence, adventure): its panel shows.</summary>
    private static string TeamTab(int tab, string name)
    {
        return "click UIToggle[" + tab + "].OnClick\nclick BraveLobbyUI.OnChangeTab m_RootGameObject/m_TeamGroup/" + name + "\n";
    }

    // Job 72: a lounge card put in the first slot of each team (the team whose tab is on): each team goes to
    // the server and the shown team's cost counts.
    [Fact]
    public void ArrangeTeam()
    {
        using (GameRun run = Lobby())
        {
            string output = Visit(run, Tap(6) + "set TeamItemTemplate[0].m_CheckBoxUIToggle on\n"
                + "click BraveLobbyUI.OnClickCheck m_RootGameObject/m_TeamGroup/m_HitTeamUIGrid/000/m_CheckBoxUIToggle\nwait 1\nshow BraveLobbyUI\n"
                + TeamTab(1, "DefensiveTeamTab") + Tap(5) + "set TeamItemTemplate[5].m_CheckBoxUIToggle on\n"
                + "click BraveLobbyUI.OnClickCheck m_RootGameObject/m_TeamGroup/m_DefensiveTeamUIGrid/000/m_CheckBoxUIToggle\nwait 1\nshow BraveLobbyUI\n"
                + TeamTab(2, "CrusadersTeamTab") + Tap(7) + "set TeamItemTemplate[10].m_CheckBoxUIToggle on\n"
                + "click BraveLobbyUI.OnClickCheck m_RootGameObject/m_TeamGroup/m_CrusadersTeamUIGrid/000/m_CheckBoxUIToggle\nwait 1\n");
            RecordedCall[] changes = run.Server.Calls.Where(c => c.Function == "CardTeamChange").ToArray();
            Assert.Equal(new[] { 1, 1, 1 }, changes.Select(c => c.Result).ToArray());
            Assert.Equal(new[] { 0, 0, 0, 0, 6 }, run.StoredShop.AtkTeam);
            Assert.Equal(new[] { 0, 0, 0, 0, 5 }, run.StoredShop.DefTeam);
            Assert.Equal(new[] { 0, 0, 0, 0, 7 }, run.StoredShop.AdvTeam);
            Assert.Contains("m_HitTeamUIGrid/000/m_BraveNameUILabel: Mage", output);
            Assert.Contains("m_DefensiveTeamUIGrid/000/m_BraveNameUILabel: Mage", output);
            // A Mage (2 stars) at grade C (no extra cost) against 20 + 5/5 + 0 bought; the grade-B Mage counts 3.
            Assert.Contains("m_StarLimitUILabel: 2/21", output);
            Assert.Contains("m_StarLimitUILabel: 3/21", output);
        }
    }

    // Job 73: the sort panel. Its filters are OR-ed (a Knight shows as a man with Legendary off); the panel's toggles
    // change one another without re-entering its handler, so All brings every type back.
    [Fact]
    public void SortAndFilter()
    {
        using (GameRun run = Lobby(p => p.Cards[5].CardLv = 3))
        {
            const string Sort = "click BraveLobbyUI.OnClickSortUIButton\n";
            const string Accept = "click BraveLobbySortUI.OnClickAcceptUIButton\nwait 1\nshow LoungeItemTemplate\n";
            string output = Visit(run, Sort + "set BraveLobbySortUI.m_TypeLeg off\n" + Accept
                + Sort + "set BraveLobbySortUI.m_TypeAll on\nset BraveLobbySortUI.m_TypeAll off\nset BraveLobbySortUI.m_TypeWomen on\nset BraveLobbySortUI.m_SortTime off\nset BraveLobbySortUI.m_SortLV on\n" + Accept
                + Sort + "set BraveLobbySortUI.m_TypeAll on\nset BraveLobbySortUI.m_SortLV off\nset BraveLobbySortUI.m_SortATK on\n" + Accept);
            string[][] shown = output.Split("> show LoungeItemTemplate").Skip(1)
                .Select(part => part.Split('\n').TakeWhile(l => !l.StartsWith("> ", StringComparison.Ordinal))
                    .Where(l => l.StartsWith("panel ", StringComparison.Ordinal) || l.Contains("m_BraveLvUILabel")).Select(l => l.Trim()).ToArray())
                .ToArray();
            // Legendary off: the Knights and the Monk still show as men, so all eight are there.
            Assert.Equal(8, shown[0].Count(l => l.StartsWith("panel ", StringComparison.Ordinal)));
            // Women only, by level: the Lv3 Mage (card 6), then the Lv1 Mage (5) and the Archer (2).
            Assert.Equal(new[] { "panel 099997_099870_000003_000005 (LoungeItemTemplate)", "m_BraveLvUILabel: Lv3",
                "panel 099999_099805_000003_000004 (LoungeItemTemplate)", "m_BraveLvUILabel: Lv1",
                "panel 099999_099942_000002_000001 (LoungeItemTemplate)", "m_BraveLvUILabel: Lv1" }, shown[1]);
            // All again, by attack: all eight, the label showing each one's attack, highest first.
            Assert.Equal(new[] { "85", "75", "59", "45", "33", "30", "25", "25" },
                shown[2].Where(l => l.StartsWith("m_BraveLvUILabel", StringComparison.Ordinal)).Select(l => l.Substring(18)).ToArray());
            Assert.DoesNotContain(run.Server.Calls, c => c.Function.StartsWith("Card", StringComparison.Ordinal) && c.Function != "CardsInfo");
        }
    }

    // Job 74: one more team cost bought with 10 gems.
    [Fact]
    public void BuyTeamCost()
    {
        using (GameRun run = Lobby())
        {
            string output = Visit(run, "click BraveLobbyUI.OnClickExpansionUIButton\nwait 1\nshow StarLimitMsgUI\n"
                + "click StarLimitMsgUI.OnClickYesUIButton\nwait 1\nshow BraveLobbyUI\n");
            Assert.Contains("m_PayCountUILabel: 10", output);
            Assert.Equal(1, run.CallsOf("BuyExtraCardCost").Single().Result);
            Assert.Equal(1, run.StoredShop.CardCostExtraBuy);
            Assert.Equal(490, run.StoredShop.Gold);
            Assert.Contains("m_StarLimitUILabel: 0/22", output);
        }
    }

    private static readonly int[] Training = { 1, 2, 3, 5, 6, 7, 8 };

    // Job 75: the Lv5 Knight (100 of its 150 exp) eats two Lv1 Knights: 2 x (50 + 10) x 50% x 1.5 = 90 exp, Lv6.
    [Fact]
    public void TrainCard()
    {
        using (GameRun run = Lobby(p => p.Cards[3].CardExp = 100))
        {
            string output = Visit(run, Tap(4) + "click BraveLobbyUI.OnClickTrainingUIButton\nwait 1\n"
                + Tap(1, Training) + Tap(3, Training)
                + "show BraveLobbyTrainingUI\nclick BraveLobbyTrainingUI.OnClickTrainingYesUIButton\nwait 1\n"
                + "click TrainingMsgUI.OnClickYesUIButton\nwait 3\n");
            // The coin: RequireCoin of Lv5 (250) x 1.01, rounded up, for each Lv1 card.
            Assert.Contains("m_TrainingUIPayCountUILabel: 506", output);
            Assert.Contains("m_TrainingUITargetLVUILabel: 6", output);
            RecordedCall mix = run.CallsOf("CardMix").Single();
            Assert.Equal(1, mix.Result);
            Assert.Equal(new[] { "1", "3" }, mix.Fields["mix_cards[]"]);
            Card trained = run.StoredShop.FindCard(4);
            Assert.Equal(100000 - 506, run.StoredShop.Coin);
            Assert.Null(run.StoredShop.FindCard(1));
            Assert.Null(run.StoredShop.FindCard(3));
            Assert.True(trained.CardLv >= 6, "level " + trained.CardLv);
        }
    }

    // Job 76: the grade-D Knight evolves with a grade-B Knight (100%), protected for 20 gems.
    [Fact]
    public void EvolveCard()
    {
        using (GameRun run = Lobby())
        {
            string output = Visit(run, Tap(1) + "click BraveLobbyUI.OnClickEvolutionUIButton\nwait 1\n" + Tap(7, new[] { 3, 4, 7 })
                + "set BraveLobbyEvolutionUI.m_ProtectionUICheckbox on\nclick BraveLobbyEvolutionUI.OnClickEvolutionYesUIButton\nwait 1\n"
                + "show EvolutionMsgUI\nclick EvolutionMsgUI.OnClickYesUIButton\nwait 4\nshow EvolutionGetSkillMsgUI\n");
            Assert.Contains("m_SuccessUILabel: 100%", output);
            RecordedCall evolution = run.CallsOf("CardEvolution").Single();
            Assert.Equal("1", evolution.Fields["protectFlag"][0]);
            Assert.Contains("\"evoiution_res\":1", evolution.Reply);
            Assert.Equal(2, run.StoredShop.FindCard(1).LvType);
            Assert.Null(run.StoredShop.FindCard(7));
            Assert.Equal(480, run.StoredShop.Gold);
            // Grade C opens the first skill slot's announcement.
            Assert.Contains("m_SkillNameUILabel: Power Strike", output);
        }
    }

    // Job 77: the grade-C Mage learns Swift Blade from the Monk into its first slot (no tries left: sure).
    [Fact]
    public void TransferSkill()
    {
        using (GameRun run = Lobby(p => p.Cards[5].SkillGiveCount = 3))
        {
            string output = Visit(run, Tap(6) + "click BraveLobbyUI.OnClickSkillLearningUIButton\nwait 1\n"
                + Tap(8, new[] { 5, 7, 8 })
                + "show BraveLobbySkillLearningUI\nclick BraveLobbySkillLearningUI.OnClickYesUIButton\nwait 1\n"
                + "click SkillLearningMsgUI.OnClickYesUIButton\nwait 5\n");
            Assert.Contains("m_NewSkillNameUILabel: Swift Blade", output);
            Assert.Contains("m_SuccessUILabel: 100%", output);
            RecordedCall transfer = run.CallsOf("CardSkillTransfer").Single();
            Assert.Contains("\"transfer_res\":1", transfer.Reply);
            Assert.Equal("1005,1,0", run.StoredShop.FindCard(6).Skill1);
            Assert.Null(run.StoredShop.FindCard(8));
        }
    }

    // Job 77: protection ticked before the target is picked is hidden with no tries left, and is neither sent nor paid.
    [Fact]
    public void TransferSkillNoTriesLeftChargesNoProtection()
    {
        using (GameRun run = Lobby(p => p.Cards[5].SkillGiveCount = 3))
        {
            Visit(run, Tap(6) + "click BraveLobbyUI.OnClickSkillLearningUIButton\nwait 1\nset BraveLobbySkillLearningUI.m_ProtectionUICheckbox on\n"
                + Tap(8, new[] { 5, 7, 8 }) + "click BraveLobbySkillLearningUI.OnClickYesUIButton\nwait 1\nclick SkillLearningMsgUI.OnClickYesUIButton\nwait 5\n");
            Assert.Equal("0", run.CallsOf("CardSkillTransfer").Single().Fields["protectFlag"][0]);
            Assert.Equal(500, run.StoredShop.Gold);
        }
    }

    // Job 78 (and 105): the Lv5 Knight's equipment view goes to the weapon collection in pick mode; a shop holding only
    // one-star swords (Sturdy Fine Swords, ArmStar 2: the collection's first star tab) switches to the swords and picks one;
    // it comes back to the lobby, and confirming equips it on both sides (one sword fewer in the collection).
    [Fact]
    public void EquipWeapon()
    {
        using (GameRun run = Lobby(p => p.ArmCollect.Set(102020102, 2)))
        {
            string output = Visit(run, Tap(4) + "click BraveLobbyUI.OnClickEquipmentUIButton\nwait 1\n"
                + "click BraveLobbyEquipmentUI.OnClickSelectWeaponUIButton\nwait 3\nset WeaponCollectionUI.m_SwordUIToggle on\nclick WeaponSwitchBtn[1].OnClick\nwait 1\n"
                + "show WeaponCollectionContent\nclick WeaponCollectionItemTemplate[0].OnClickTitleStarUIButton m_TitleStarBG01UISprite\nshow WeaponInfoUI\n"
                + "click WeaponInfoUI.OnClickYesUIButton\nwait 3\nclick BraveLobbyEquipmentUI.OnClickYesUIButton\nshow EquipmentMsgUI\n"
                + "click EquipmentMsgUI.OnClickYesUIButton\nwait 2\n");
            Assert.Contains("m_WeaponCollectionUIGrid/0/m_TitleStar01UILabel: 2/8", output);
            Assert.Contains("m_WeaponNameUILabel: Sturdy Fine Sword", output.Substring(output.IndexOf("> show WeaponInfoUI", StringComparison.Ordinal)));
            Assert.Contains("m_WeaponNameUILabel: Sturdy Fine Sword", output.Substring(output.IndexOf("> show EquipmentMsgUI", StringComparison.Ordinal)));
            RecordedCall equip = run.CallsOf("CardEquipArm").Single();
            Assert.Equal(1, equip.Result);
            Assert.Equal("4", equip.Fields["target_card"][0]);
            Assert.Equal("102020102", equip.Fields["weapon"][0]);
            Assert.StartsWith("102020102,", run.StoredShop.FindCard(4).Weapon);
            Assert.Equal(1, run.StoredShop.ArmCollect.Get(102020102));
        }
    }

    // Job 79: the newest card, locked from its details (the last team cell drawn is CardInfoUI's), can't be picked for dismissal.
    [Fact]
    public void LockCard()
    {
        using (GameRun run = Lobby())
        {
            string output = Visit(run, "click BraveLobbyUI.OnCardInfoTipByTrain\nwait 1\n"
                + "click TeamItemTemplate[15].OnClickLockUIButton m_LockUISprite\nwait 1\nclick CardInfoUI.OnClickCloseWindowUIButton\n"
                + "click BraveLobbyUI.OnClickFireUIButton\nwait 1\nshow BraveLobbyFireUI\n");
            RecordedCall protect = run.CallsOf("CardProtect").Single();
            Assert.Equal("8", protect.Fields["target_card"][0]);
            Assert.Equal("1", protect.Fields["protectFlag"][0]);
            Assert.Equal(1, run.StoredShop.FindCard(8).ProtectFlag);
            // Seven of the eight cards can be dismissed.
            Assert.Contains("m_FireUISelectCountUILabel: 0/7", output);
        }
    }

    // Job 80: two grade-D one-star cards dismissed: 2 x (10 + 10 x 1 x 110) = 2220 coins.
    [Fact]
    public void DismissCards()
    {
        using (GameRun run = Lobby())
        {
            string output = Visit(run, "click BraveLobbyUI.OnClickFireUIButton\nwait 1\n" + Tap(1) + Tap(3)
                + "click BraveLobbyFireUI.OnClickFireYesUIButton\nwait 1\nshow FireMsgUI\nclick FireMsgUI.OnClickYesUIButton\nwait 2\nshow BraveLobbyUI\n");
            Assert.Contains("m_PayCountUILabel: 2220", output);
            Assert.Contains("m_FireCountUILabel: 2", output);
            RecordedCall sell = run.CallsOf("CardSell").Single();
            Assert.Equal(new[] { "1", "3" }, sell.Fields["sell_cards[]"]);
            Assert.Equal(102220, run.StoredShop.Coin);
            Assert.Equal(6, run.StoredShop.Cards.Count);
            Assert.Contains("m_LoungeLimitUILabel: 6/50", output);
        }
    }

    // Job 81: the daily free draw, then a ten-card draw paid with ten silver orbs; each card is shown.
    [Fact]
    public void DrawCards()
    {
        using (GameRun run = Lobby())
        {
            string output = Visit(run, "set LobbyUI.m_TabRecruit on\nwait 1\nclick BraveRecruitUI.OnClickDrawCardBaseFreeBtn\nwait 1\nshow GetCardUI\n"
                + "click GetCardUI.OnClickCloseWindowUIButton\nwait 1\nclick BraveRecruitUI.OnClickDrawCardUIButton m_Base02UIButton\nwait 1\n"
                + string.Concat(Enumerable.Repeat("click GetCardUI.OnClickCloseWindowUIButton\n", 10)) + "wait 1\nshow BraveRecruitUI\n");
            Assert.Equal(1, run.Server.Calls.First(c => c.Function == "DrawInfo").Result);
            RecordedCall[] draws = run.Server.Calls.Where(c => c.Function == "DrawCard").ToArray();
            Assert.Equal(new[] { "6", "2" }, draws.Select(d => d.Fields["draw_id"][0]).ToArray());
            Assert.All(draws, d => Assert.Equal(1, d.Result));
            Assert.Equal(8 + 1 + 10, run.StoredShop.Cards.Count);
            Assert.Equal(10, run.StoredShop.GeneralItems.Get(11));
            Assert.Contains("m_TeamItemTemplate/m_BraveNameUILabel:", output);
            Assert.Contains("m_SilverSummonedUILabel: 10", output);
        }
    }

    // Job 82: the recruit page's close goes back to town.
    [Fact]
    public void LeaveLobby()
    {
        using (GameRun run = Lobby())
        {
            string output = Visit(run, "set LobbyUI.m_TabRecruit on\nwait 1\nclick BraveRecruitUI.OnClickCloseWindowUIButton\nwait 2\nshow\n");
            Assert.Contains("stage: TownStage", output.Substring(output.LastIndexOf("> show", StringComparison.Ordinal)));
        }
    }

}
