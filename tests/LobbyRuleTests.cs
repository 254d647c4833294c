// The card rules the lobby jobs rest on, read through the game's own helpers from the content's rows
// (data/tables/*.txt, added to the game's static tables with the content's values, so a table already
// loaded by another test holds the same rows).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using EntityLibrary;
using UnityEngine;
using Xunit;

public class LobbyRuleTests
{
    /// <summary>Adds the rows of data/tables/Table.txt to the game's table of that row type.</summary>
    private static void Load<T>(Func<Peldevio.GenericTable<T>> table) where T : Peldevio.TableEntry, new()
    {
        foreach (System.Collections.Generic.KeyValuePair<Peldevio.TableKey, T> row in GameRun.ContentTable<T>().m_Container)
            table().AddData(row.Key.Key, row.Value);
    }

    private static void LoadCardTables()
    {
        Load(TableManager.GetCardLVExpTemplateTable);
        Load(TableManager.GetLVTypeTemplateTable);
        Load(TableManager.GetCardNPCTemplateTable);
    }

    // Exp runs on through the levels of a grade: 30, 60, 90, ... to the next level.
    [Fact]
    public void LevelFromExp()
    {
        LoadCardTables();
        // Lv5 with 100 exp: 30 + 60 + 90 + 120 before it.
        Assert.Equal(400, QuamezoHelper.GetCardTotalExp(1, 5, 100));
        int left;
        int lvType, lv;
        QuamezoHelper.GetLvTypeAndCardLv(QuamezoHelper.GetCardLVExpTemplateByExp(490, out left), out lvType, out lv);
        Assert.Equal(new[] { 1, 6, 40 }, new[] { lvType, lv, left });
        // Past the grade's last level the exp reaches the next grade's rows (training then stops at MaxLv).
        QuamezoHelper.GetLvTypeAndCardLv(QuamezoHelper.GetCardLVExpTemplateByExp(QuamezoHelper.GetCardTotalExp(1, 10, 0) + 300), out lvType, out lv);
        Assert.Equal(new[] { 2, 1 }, new[] { lvType, lv });
        Assert.Equal(10, (int)TableManager.GetLVTypeTemplate(1).MaxLv);
    }

    // A card's team cost is its star plus its grade's ExtraCost; the team's limit is TeamBaseCost + bought + Lv / LvToExtraCost.
    [Fact]
    public void TeamCostLimit()
    {
        LoadCardTables();
        Load(() => (Peldevio.GenericTable<Parameter>)typeof(TableManager).GetField("m_ParameterTable", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(typeof(TableManager).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)));
        Assert.Equal(2u, QuamezoHelper.GetCardStar(3, 2));
        Assert.Equal(3u, QuamezoHelper.GetCardStar(3, 3));

        GameClient client = new GameObject("GameClient").AddComponent<GameClient>();
        client.PlayerInfoData = new APIResult.PlayerInfo { Lv = 12, CardCostExtraBuy = 2 };
        FieldInfo instance = typeof(GameClient).GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static);
        instance.SetValue(null, client);
        try
        {
            Assert.Equal(20 + 2 + 12 / 5, client.CalcStarLimit());
            // One buy for every LvBuyTeamCost (1) levels: 2 of 12 bought leaves room, 12 of 12 does not.
            Assert.False(QuamezoHelper.IsStarLimit());
            client.PlayerInfoData.CardCostExtraBuy = 12;
            Assert.True(QuamezoHelper.IsStarLimit());
        }
        finally
        {
            instance.SetValue(null, null);
        }
    }

    // Skill slot n opens at the lowest grade whose SkillUse is above n: C, A, S, the grades the
    // evolution announces a new skill at (a grade D card is refused a skill).
    [Fact]
    public void SkillSlotsOpenByGrade()
    {
        LoadCardTables();
        Assert.Equal(ECardGrade.ECG_C, QuamezoHelper.GetUnlockGrade(0));
        Assert.Equal(ECardGrade.ECG_A, QuamezoHelper.GetUnlockGrade(1));
        Assert.Equal(ECardGrade.ECG_S, QuamezoHelper.GetUnlockGrade(2));
    }
}
