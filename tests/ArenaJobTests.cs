// The arena jobs (reference jobs.md §R 42-53) and the card battle watched in BattleStage (58-60), each run
// by the built player against the server stand-in in this process, on a level 5 account past the
// tutorials whose attack team holds five cards; the server's seeded shops hold the defence teams.
using System;
using System.Globalization;
using System.Linq;
using GameServer;
using Xunit;

public class ArenaJobTests
{
    private const long RaceSeconds = 3 * 86400;

    // The login that opens the town with the stored account, then the arena.
    private const string Open = GameRun.LoginWithStoredAccount + "click TownUI.OnClickRoyalArenaUIButton\nwait 2\n";

    /// <summary>A run whose stored account is a level 5 shop past the tutorials, five cards in its attack team,
    /// a card-race group chosen (unless edit clears it).</summary>
    private static GameRun Arena(Action<Server, Player> edit = null)
    {
        return GameRun.WithStoredShop("Anvil & Ember", 5, (s, p) =>
        {
            p.CardRaceCount = 3;
            p.CardRaceGroupType = 1;
            for (int i = 0; i < 5; i++)
            {
                Card c = new Card { Id = p.NextCardId++, CardId = 1 + i % 4, CardLv = 20 };
                p.Cards.Add(c);
                p.AtkTeam[i] = c.Id;
            }
            if (edit != null)
                edit(s, p);
        });
    }

    private static Player Rival(Server s)
    {
        return s.Players.First(p => p.Npc);
    }

    /// <summary>The start of the running three-day race period (the server's clock).</summary>
    private static long PeriodStart(Server s)
    {
        return s.Now / RaceSeconds * RaceSeconds;
    }

    /// <summary>A lost defence against the first seeded shop, as the record list and revenge read it.</summary>
    private static void AddDefeat(Server s, Player p)
    {
        Player rival = Rival(s);
        p.Records.Add(new FightRecord { Id = 900, RivalUid = rival.Uid, RivalName = rival.ShopName, RivalRank = 1, Win = false, Attacker = false });
    }

    // Job 42: the first opening asks for a group; the master group is chosen and its group screen opens.
    [Fact]
    public void FirstOpeningChoosesGroup()
    {
        using (GameRun run = Arena((s, p) => p.CardRaceGroupType = 0))
        {
            string output = run.Play(Open + "show CardRaceSelectGroupUI\nclick CardRaceSelectGroupUI.OnMasterSelected\nwait 2\nshow ArenaCardGroupUI\nquit\n");
            Assert.Contains("panel CardRaceSelectGroupUI (CardRaceSelectGroupUI)", output);
            Assert.Contains("panel ArenaCardGroupUI (ArenaCardGroupUI)", output);
            Assert.Equal("2", run.Server.Calls.Single(c => c.Function == "CardRaceSelectGroup").Fields["group_type"][0]);
            Assert.Equal(2, run.StoredShop.CardRaceGroupType);
        }
    }

    // Job 43: the arena signs in to the four races and shows their leaders.
    [Fact]
    public void OpeningShowsRankings()
    {
        using (GameRun run = Arena())
        {
            string output = run.Play(Open + "show ArenaUI\nquit\n");
            Assert.Empty(run.CallsOf("CardRaceSelectGroup"));
            foreach (string f in new[] { "CardRaceLogin", "ForgeRaceLogin", "IncomeRaceLogin", "AssetRaceLogin" })
                Assert.Equal(1, run.Server.Calls.Count(c => c.Function == f && c.Result == 1));
            string leader = run.Server.Players.Where(p => p.Npc).OrderByDescending(p => p.Lv).First().ShopName;
            Assert.Contains("CardFrame/TopRank/ShopNameLabel: " + leader, output);
            Assert.Contains("ForgeFrame/IncomeTopRank/ShopName: " + leader, output);
            Assert.Contains("ForgeFrame/AssetTopRank/ShopName: Anvil & Ember", output);   // the asset race's own leader
            Assert.Contains("CardFrame/Count/m_CountLabel: 3", output);
        }
    }

    // Jobs 44 and 58: a fight is sent, and its five rounds play out in the battle stage to the victory.
    [Fact]
    public void FightIsWatchedInBattleStage()
    {
        using (GameRun run = Arena())
        {
            string output = run.Play(Open + "click ArenaStartButton.OnClickBtn\nwait 5\nshow BattleUI\nwait 90\nquit\n");
            Assert.Equal(1, run.Server.Calls.Count(c => c.Function == "CardRaceFight" && c.Result == 1));
            Assert.Contains("stage: BattleStage", output);
            Assert.Contains("MyBattleInfoFrame/NameLabel: Anvil & Ember", output);
            Assert.DoesNotContain(output.Split('\n'), l => l.Trim() == "EnemyBattleInfoFrame/AttackLabel: 0");
            Assert.Equal(5, output.Split('\n').Count(l => l.Contains("BattleFightState OnEnter")));
            Assert.Contains("BattleShowVictory OnEnter", output);
            Assert.Equal(2, run.StoredShop.CardRaceCount);
            Assert.Single(run.StoredShop.Records);
        }
    }

    // Jobs 59, 61 and 60: the battle is skipped to its result; sharing it is refused (no Facebook); then it is
    // left: the town and the arena come back.
    [Fact]
    public void BattleIsSkippedSharedAndLeft()
    {
        using (GameRun run = Arena())
        {
            string output = run.Play(Open + "click ArenaStartButton.OnClickBtn\nwait 5\nclick BattleUI.OnClickFastFinishBtn\nwait 3\n"
                + "click BattleUI.OnClickFBPostBtn\nwait 1\nshow MessageBoxUI\nclick MessageBoxUI.OnClickUIButton\nwait 1\n"
                + "click BattleUI.OnClickCancelBtn\nwait 3\nshow ArenaUI\nquit\n");
            Assert.Contains("Link your account to Facebook first.", output);
            Assert.Empty(run.CallsOf("FBPostReward"));
            Assert.Contains("BattleFinish OnEnter", output);
            Assert.DoesNotContain("BattleFightState OnEnter", output);
            Assert.Contains("BattleStage OnLeave", output);
            Assert.Contains("stage: TownStage", output);
            Assert.Contains("CardFrame/Count/m_CountLabel: 2", output);
        }
    }

    // Job 45: with no fights left, one is bought (gold) on confirming, and the fight starts.
    [Fact]
    public void ExtraFightIsBought()
    {
        using (GameRun run = Arena((s, p) => p.CardRaceCount = 0))
        {
            int gold = run.StoredShop.Gold;
            string output = run.Play(Open + "set ArenaUI.FastBattleToggle on\nclick ArenaStartButton.OnClickBtn\nshow MessageBoxYesNoUI\n"
                + "click MessageBoxYesNoUI.OnClickYesUIButton\nwait 2\nquit\n");
            Assert.Contains("No fights left today. Buy one more for 5?", output);
            Assert.Equal(1, run.Server.Calls.Count(c => c.Function == "BuyCardRaceCount" && c.Result == 1));
            Assert.Equal(1, run.Server.Calls.Count(c => c.Function == "CardRaceFight" && c.Result == 1));
            Assert.Equal(gold - 5, run.StoredShop.Gold);
            Assert.Equal(1, run.StoredShop.BuyCardRace);
        }
    }

    // Jobs 48 and 46: the battle log lists a lost defence with its revenge button and a won attack, and
    // filters wins and losses locally; the defeat is avenged.
    [Fact]
    public void DefeatIsListedFilteredAndAvenged()
    {
        using (GameRun run = Arena((s, p) =>
        {
            AddDefeat(s, p);
            p.Records.Add(new FightRecord { Id = 901, RivalUid = Rival(s).Uid, RivalName = "Bellows & Co", RivalRank = 3, Win = true, Attacker = true, Score = 10 });
        }))
        {
            string rival = Rival(run.Server).ShopName;
            string output = run.Play(Open + "click ArenaUI.UpdateCardRaceRecordList m_Toggle2Click\nwait 1\nshow ArenaUI\n"
                + "click ArenaBattleReportGrid.ShowWin\nshow ArenaUI\nclick ArenaBattleReportGrid.ShowLose\nshow ArenaUI\n"
                + "click ArenaAvenge.OnClick\nwait 5\nshow BattleUI\nquit\n");
            Assert.Single(run.CallsOf("CardRaceRecordList"));
            string[] shows = output.Split(new[] { "> show ArenaUI" }, StringSplitOptions.None);
            Assert.Contains("ReportLable: " + rival + " (rank 1) defeated your defence team", shows[1]);
            Assert.Contains("You beat Bellows & Co (rank 3): +10 points", shows[2]);
            Assert.DoesNotContain("defeated your defence team", shows[2]);
            Assert.Contains("defeated your defence team", shows[3]);
            Assert.DoesNotContain("You beat", shows[3]);
            RecordedCall revenge = run.Server.Calls.Single(c => c.Function == "CardRaceRevenge");
            Assert.Equal(1, revenge.Result);
            Assert.Equal("900", revenge.Fields["revenge_id"][0]);
            Assert.Contains("stage: BattleStage", output);
            Assert.True(run.StoredShop.Records.Single(r => r.Id == 900).Avenged);
        }
    }

    // Jobs 44 and 47: with the quick toggle on, the fight ends in the quick result dialog without the battle
    // stage; the recorded battle is then replayed in the battle stage.
    [Fact]
    public void QuickFightShowsResultDialogAndIsReplayed()
    {
        using (GameRun run = Arena())
        {
            string output = run.Play(Open + "set ArenaUI.FastBattleToggle on\nclick ArenaUI.OnClickFightOrRewardBtn\nwait 2\nshow FastBattleFinishDialog\n"
                + "click FastBattleFinishDialog.OnClickCloseBtn\nwait 1\n"
                + "click ArenaUI.UpdateCardRaceRecordList m_Toggle2Click\nwait 1\nclick ArenaReviewBattle.OnClick\nwait 5\nshow BattleUI\nquit\n");
            Assert.Single(run.CallsOf("CardRaceFight"));
            string quick = output.Substring(0, output.IndexOf("> click FastBattleFinishDialog.OnClickCloseBtn", StringComparison.Ordinal));
            Assert.DoesNotContain("stage: BattleStage", quick);
            Assert.Contains("panel FastBattleFinishUIPrefab (FastBattleFinishDialog)", quick);
            Assert.Contains("CompetitorName: " + run.StoredShop.Records.Single().RivalName, quick);
            RecordedCall replay = run.Server.Calls.Single(c => c.Function == "CardRaceRecord");
            Assert.Equal(1, replay.Result);
            Assert.Equal(run.StoredShop.Records.Single().Id.ToString(), replay.Fields["record_id"][0]);
            Assert.Contains("stage: BattleStage", output);
            Assert.Contains("EnemyBattleInfoFrame/NameLabel: " + run.StoredShop.Records.Single().RivalName, output);
        }
    }

    // Job 49: once the card race is over the button claims its reward; the Facebook share is refused.
    [Fact]
    public void FinishedCardRaceRewardIsClaimed()
    {
        using (GameRun run = Arena((s, p) => p.CardRace = new RaceState { StartTime = PeriodStart(s) - RaceSeconds, GroupId = 1 }))
        {
            int coin = run.StoredShop.Coin;
            string output = run.Play(Open + "click ArenaUI.OnClickFightOrRewardBtn\nwait 2\nshow ArenaCardRewardUI\n"
                + "click ArenaCardRewardUI.OnClickFBPostBtn\nshow MessageBoxUI\nclick MessageBoxUI.OnClickUIButton\nclick ArenaCardRewardUI.OnClickConfirmBtn\nwait 2\nshow ArenaUI\nquit\n");
            Assert.Empty(run.CallsOf("CardRaceFight"));
            Assert.Equal(1, run.Server.Calls.Count(c => c.Function == "CardRaceReward" && c.Result == 1));
            Assert.Contains("panel ArenaCardRewardUI (ArenaCardRewardUI)", output);
            Assert.Contains("RewardLabelList: 2000", output);   // ranks 2-10 (the seeded shops lead)
            Assert.Contains("Link your account to Facebook first.", output);
            Assert.Empty(run.CallsOf("FBPostReward"));
            Assert.Equal(coin + 2000, run.StoredShop.Coin);
            Assert.Contains("panel ArenaUI (ArenaUI)", output);
        }
    }

    // Job 50: the forge race starts (ForgeRaceStart) and the forge opens for the race; leaving it sends
    // the race result (ForgeRaceVerify) on the way back.
    [Fact]
    public void ForgeRaceStartsAndIsVerified()
    {
        using (GameRun run = Arena())
        {
            string output = run.Play(Open + "click ForgeButton.OnClickBtn\nwait 1\nshow ArenaForgeBeginUI\nclick ArenaForgeBeginUI.OnOK\nwait 5\nshow ForgePause\n"
                + "click ForgePause.OnClick\nclick ForgePauseUI.Exit\nwait 5\nquit\n");
            Assert.Contains("panel ArenaForgeBeginUI (ArenaForgeBeginUI)", output);
            Assert.Equal(1, run.Server.Calls.Count(c => c.Function == "ForgeRaceStart" && c.Result == 1));
            Assert.Contains("stage: ForgeStage", output);
            Assert.Equal(1, run.Server.Calls.Count(c => c.Function == "ForgeRaceVerify" && c.Result == 1));
            Assert.NotEqual(0, run.StoredShop.ForgeRace.DailyForge);
        }
    }

    // Job 51: today's forge race done, the button offers a paid refresh; confirming pays and reopens the start.
    [Fact]
    public void TodaysForgeRaceIsRefreshed()
    {
        using (GameRun run = Arena((s, p) =>
        {
            long start = PeriodStart(s);
            int day = (int)((s.Now - start) / 86400);
            p.ForgeRace = new RaceState { StartTime = start, GroupId = 1, Topic = 1, DailyForge = 1 << day };
            p.ForgeRace.Score[day] = 40;
            p.ForgeRace.Total = 40;
        }))
        {
            int gold = run.StoredShop.Gold;
            string output = run.Play(Open + "click ForgeButton.OnClickBtn\nshow MessageBoxYesNoUI\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 2\nshow ArenaForgeBeginUI\nquit\n");
            Assert.Contains("Forge today's race again for 5 Gold?", output);
            Assert.Equal(1, run.Server.Calls.Count(c => c.Function == "ForgeRaceRefresh" && c.Result == 1));
            Assert.Equal(gold - 5, run.StoredShop.Gold);
            Assert.Equal(0, run.StoredShop.ForgeRace.DailyForge);
            Assert.Contains("panel ArenaForgeBeginUI (ArenaForgeBeginUI)", output);
        }
    }

    // Job 52: the forge, income and asset races over, their rewards are claimed in turn, each paid by the rank the game
    // showed (the town's coin is the server's); the reward screen shows each race's rank and rewards (gems and coins;
    // the unused third slot hidden); the share is refused.
    [Fact]
    public void FinishedRaceRewardsAreClaimed()
    {
        using (GameRun run = Arena((s, p) =>
        {
            long old = PeriodStart(s) - RaceSeconds;
            p.ForgeRace = new RaceState { StartTime = old, GroupId = 1, Topic = 1 };
            p.IncomeRace = new RaceState { StartTime = old, GroupId = 1 };
            p.AssetRace = new RaceState { StartTime = old, GroupId = 1 };
        }))
        {
            string output = run.Play(Open + "click ForgeButton.OnClickBtn\nwait 2\nshow ArenaForgeRewardUI\nclick ArenaForgeRewardUI.OnClickShareToFacebookUIButton\n"
                + "show MessageBoxUI\nclick MessageBoxUI.OnClickUIButton\nclick ArenaForgeRewardUI.OnClickAcceptUIButton\nwait 2\n"
                + "click ArenaUI.OnClickCloseBtn\nwait 1\nshow TownUI\nquit\n");
            string[] order = run.Server.Calls.Where(c => c.Function.EndsWith("RaceReward")).Select(c => c.Function + c.Result).ToArray();
            Assert.Equal(new[] { "ForgeRaceReward1", "IncomeRaceReward1", "AssetRaceReward1" }, order);
            Assert.Contains("panel ArenaForgeRewardUI (ArenaForgeRewardUI)", output);
            string frame = "\n  RewardFrameList/Slot1/RewardCountLabel1: {0}\n  RewardFrameList/Slot2/RewardCountLabel2: {1}\n  RewardFrameList/RankLabel: {2}";
            Assert.Contains(string.Format(frame, 20, 2000, 5) + string.Format(frame, 20, 2000, 5) + string.Format(frame, 20, 2000, 5) + "\n>", output);
            Assert.Contains("Link your account to Facebook first.", output);
            Assert.Empty(run.CallsOf("FBPostReward"));
            Assert.Equal(PeriodStart(run.Server), run.StoredShop.ForgeRace.StartTime);
            Assert.Contains("m_CoinUILabel: " + run.StoredShop.Coin.ToString("N0", CultureInfo.InvariantCulture) + "\n",
                output.Substring(output.LastIndexOf("> show TownUI", StringComparison.Ordinal)));
        }
    }

    // Job 53: the arena closes back to the town.
    [Fact]
    public void ArenaCloses()
    {
        using (GameRun run = Arena())
        {
            string output = run.Play(Open + "click ArenaUI.OnClickCloseBtn\nwait 1\nshow\nquit\n");
            string after = output.Substring(output.LastIndexOf("> show", StringComparison.Ordinal));
            Assert.DoesNotContain("panel ArenaUI", after);
            Assert.Contains("panel TownUIPrefab (TownUI)", after);
        }
    }
}
