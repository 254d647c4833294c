// The battle rules the arena jobs rest on, called on the game's classes directly: how BattleDataBridge
// (the live CBattleDataInterface) reads the server's battle into rounds, sides, skill states and rewards,
// and how BattleStage and ArenaUISystem decide the match and mirror the server's slot order.
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class ArenaRuleTests
{
    private static APIResult.Round Round(string winner)
    {
        return new APIResult.Round { Winner = winner, SkillLunch = new APIResult.SkillLunch[0] };
    }

    // A round counts as won only when its winner is exactly "atk"; a skill is the player's only when
    // launched by "atk".
    [Fact]
    public void RoundAndLauncherBelongToThePlayerOnlyAsAtk()
    {
        BattleStage.GetInstance().DebugBattle = false;
        BattleDataBridge.Environment.Round = new[] { Round("atk"), Round("def"), Round("ATK"), Round(""), Round(null) };
        Assert.True(BattleDataBridge.IsWinBattle(0));
        for (int i = 1; i < 5; i++)
            Assert.False(BattleDataBridge.IsWinBattle(i));
        Assert.True(BattleDataBridge.IsMyBrive("atk"));
        Assert.False(BattleDataBridge.IsMyBrive("def"));
        Assert.False(BattleDataBridge.IsMyBrive("atk1"));
    }

    // The match is won with more than two of the five rounds.
    [Fact]
    public void MatchNeedsThreeRoundWins()
    {
        BattleStage stage = BattleStage.GetInstance();
        foreach (int wins in new[] { 0, 2, 3, 5 })
        {
            stage.BattleResultList.Clear();
            for (int i = 0; i < 5; i++)
                stage.BattleResultList.Add(new BattleResult { Win = i < wins });
            Assert.Equal(wins > 2, stage.IsWinBattle());
            Assert.Equal(wins > 0, stage.IsWinRound(0));
        }
    }

    // The server's skill states 1-4 pick the marks 1, 0, 2, 3 (AthleticsTxt031, 030, 032, 033); any other
    // value shows mark 3.
    [Fact]
    public void SkillStatePicksItsMark()
    {
        BattleStage.GetInstance().DebugBattle = false;
        BattleDataBridge.Environment.SkillState = new[] { 1, 2, 3, 4, 0 };
        int[] marks = { 1, 0, 2, 3, 3 };
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(marks[i], BattleDataBridge.GetSkillState(i));
            Assert.Equal("AthleticsTxt0" + (30 + marks[i]), BattleDataBridge.GetSkillStateSpriteName(i));
        }
    }

    // The server's slot i is shown in slot 4 - i; rewards exist only at indexes the server sent.
    [Fact]
    public void SlotsAreMirroredAndRewardsBounded()
    {
        Assert.Equal(new[] { 4, 3, 2, 1, 0 }, new[] { 0, 1, 2, 3, 4 }.Select(ArenaUISystem.InverseIndex));
        BattleStage.GetInstance().DebugBattle = false;
        BattleDataBridge.Environment.BattleGet = new[] { new APIResult.BattleGet { ItemID = 1, ItemNum = 300 } };
        Assert.Equal(300, BattleDataBridge.GetBattleReward(0).Count);
        Assert.Null(BattleDataBridge.GetBattleReward(1));
        Assert.Null(BattleDataBridge.GetBattleReward(-1));
    }

    // Empty team slots become card 0 with no weapon, so the stage builds all five pairings.
    [Fact]
    public void EmptySlotsBecomeNoCard()
    {
        BattleStage stage = BattleStage.GetInstance();
        stage.DebugBattle = false;
        BattleDataBridge.Environment.AtkRaceTeam = new APIResult.AtkRaceTeam[5];
        BattleDataBridge.Environment.DefRaceTeam = new APIResult.DefRaceTeam[5];
        BattleDataBridge.Environment.Round = new[] { Round("atk"), Round("atk"), Round("def"), Round("atk"), Round("def") };
        BattleDataBridge.Environment.TeamSkillLunch = new APIResult.TeamSkillLunch[0];
        stage.InitBattleResult();
        Assert.Equal(5, stage.BattleResultList.Count);
        Assert.All(stage.BattleResultList, r => Assert.Equal(0u, r.MyUnit.CardID));
        Assert.All(stage.BattleResultList, r => Assert.Equal(0u, r.EnemyUnit.WeaponID));
        Assert.True(stage.IsWinBattle());
    }

    // A skill the enemy side launches works from its own side: a member percent reads each member's own
    // stat, ExchangeTarget 1 swaps the launcher's own Att and Def, and computing it again gives the same.
    [Fact]
    public void EnemySkillWorksFromItsOwnSide()
    {
        List<BattleResult> rows = new List<BattleResult>();
        for (int i = 0; i < 5; i++)
            rows.Add(new BattleResult { MyUnit = new BattleUnit { Att = 100, Def = 100 }, EnemyUnit = new BattleUnit { Att = 50, Def = 200 } });
        SkillFormula.GetInstance().SetBattleResultList(rows);
        SkillEffect effect = new SkillEffect { MyBrave = false, SkillTemp = new EntityLibrary.CardSkillTemplate { MemberAtk = 10, ExchangeTarget = 1 } };
        SkillFormula.GetInstance().ApplySkillEffect(effect, false);
        SkillFormula.GetInstance().ApplySkillEffect(effect, false);
        Assert.Equal(5, effect.GetMemberValue(true)[1].Att);
        Assert.Equal(150, effect.MyEffectValue.Att);
        Assert.Equal(-150, effect.MyEffectValue.Def);
    }
}
