// The rules the adventure, mission and collection jobs rest on, called on the game's classes directly: an
// adventure's time left after a speed-up (GameClient.AddSpeedBraveAdv, then the adventure book row's
// BraveAdventureItemTemplate), a sub-mission's completion (GameClient.IsMissionFinish) and a collection buff's
// effect on a material's price (WeaponSystem.CalcMaterialBuyPriceByMinus); and the content's adventure rewards and
// weapon stars and collection rows against what the game credits and shows.
using System;
using System.Collections.Generic;
using System.Reflection;
using EntityLibrary;
using Peldevio;
using UnityEngine;
using Xunit;

public class AdventureRuleTests : IDisposable
{
    const uint MISSION = 9501, SUB_GATHER = 9511, SUB_HANDIN = 9512;
    const uint BOW_BUFF = 9521, MATERIAL = 9531;

    // Rows and statics put in place for one test and taken out again after it.
    readonly Restore m_Restore = new Restore();

    void SetStatic(Type Owner, string Field, object Value)
    {
        FieldInfo f = Owner.GetField(Field, BindingFlags.Static | BindingFlags.NonPublic);
        object old = f.GetValue(null);
        f.SetValue(null, Value);
        m_Restore.Add(() => f.SetValue(null, old));
    }

    /// <summary>A game client of its own (never started), as GameClient.GetGameClient() answers.</summary>
    GameClient NewGameClient()
    {
        GameClient client = new GameObject("GameClient").AddComponent<GameClient>();
        SetStatic(typeof(GameClient), "s_Instance", client);
        m_Restore.Add(() => UnityEngine.Object.DestroyImmediate(client.gameObject));
        return client;
    }

    public void Dispose()
    {
        m_Restore.Undo();
    }

    /// <summary>The adventure book's row for one of my adventures: a blank object for each UI reference, as its prefab makes it.</summary>
    BraveAdventureItemTemplate BookRow(APIResult.MyBraveAdv Adventure, NPCTemplate Npc)
    {
        BraveAdventureItemTemplate row = new GameObject("BraveAdventureItemTemplate").AddComponent<BraveAdventureItemTemplate>();
        m_Restore.Add(() => UnityEngine.Object.DestroyImmediate(row.gameObject));
        foreach (FieldInfo f in typeof(BraveAdventureItemTemplate).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            GameObject child = new GameObject(f.Name);
            child.transform.parent = row.transform;
            f.SetValue(row, f.FieldType == typeof(GameObject) ? child : (object)child.AddComponent(f.FieldType));
        }
        typeof(BraveAdventureItemTemplate).GetField("m_BraveReq", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(row, new BraveAdventureItemTemplateRequest(EAdvType.EAT_MY_BRAVE_ADV, Adventure, null));
        typeof(BraveAdventureItemTemplate).GetField("m_NPCTemplate", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(row, Npc);
        return row;
    }

    /// <summary>The time left the row shows once it has read the adventure's nodes and the time under way.</summary>
    static string TimeLeft(BraveAdventureItemTemplate Row)
    {
        typeof(BraveAdventureItemTemplate).GetMethod("_UpdateAllNode", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Row, new object[] { 0 });
        typeof(BraveAdventureItemTemplate).GetMethod("UpdateBraveTraveledUI", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Row, null);
        return Row.m_RemainingTimeUILabel.text;
    }

    // Two won nodes of 1 h and 2 h (NodeTimeTemplate 1, 2), 100 s under way: the first node's 58 min are left.
    // Sped up, the first node is marked passed, and the time left runs to the end of the second: 1 h 58 min.
    [Fact]
    public void AdventureTimeLeftAfterSpeedUp()
    {
        m_Restore.SetRow(TableManager.GetNodeTimeTemplateTable(), 1, new NodeTimeTemplate { ID = 1, NeedHour = 1 });
        m_Restore.SetRow(TableManager.GetNodeTimeTemplateTable(), 2, new NodeTimeTemplate { ID = 2, NeedHour = 2 });
        GameClient client = NewGameClient();
        APIResult.MyBraveAdv adventure = new APIResult.MyBraveAdv { Idx = 1, NpcId = 1, NpcNeed = "3,2,0,0,0,0,0,0", ForgeAttr = "3,2,0,0,0,0,0,0",
            Node = "3,3,0,0,0,0,0,0", StartTime = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 100).ToString() };
        client.MyBraveMap.Add(adventure.Idx, adventure);
        NPCTemplate npc = new NPCTemplate { ID = 1, Name = "", TargetBoss = "" };

        Assert.StartsWith("00:58:", TimeLeft(BookRow(adventure, npc)));
        client.AddSpeedBraveAdv(EAdvType.EAT_MY_BRAVE_ADV, adventure.Idx, 1, (int)BraveAdventureItemTemplate.UINodeData.EState.ES_PASS, true);
        Assert.Equal("11,3,0,0,0,0,0,0,", adventure.Node);
        Assert.StartsWith("01:58:", TimeLeft(BookRow(adventure, npc)));
    }

    // A sub-mission is done once its count reaches RequireNum or it is paid for; the mission once all are.
    [Fact]
    public void SubMissionCompletion()
    {
        m_Restore.SetRow(TableManager.GetMissionPathTemplateTable(), MISSION, new MissionPathTemplate { ID = MISSION, Type = 1, MissionIdx1 = SUB_GATHER, MissionIdx2 = SUB_HANDIN, Name = "", Pic = "", LittlePic = "", BeginTalk = "", AcessTalk = "", FinishTalk = "" });
        m_Restore.SetRow(TableManager.GetSubMissionTemplateTable(), SUB_GATHER, new SubMissionTemplate { ID = SUB_GATHER, Type = 1, RequireItem = 1001, RequireNum = 5, Name = "" });
        m_Restore.SetRow(TableManager.GetSubMissionTemplateTable(), SUB_HANDIN, new SubMissionTemplate { ID = SUB_HANDIN, Type = 2, RequireItem = 1002, RequireNum = 3, Name = "" });
        GameClient client = NewGameClient();
        APIResult.SubMission[] subs = new APIResult.SubMission[4];
        for (int i = 0; i < 4; i++)
            subs[i] = new APIResult.SubMission();
        client.MissionDataList = new List<APIResult.MissionData> { new APIResult.MissionData { MissionId = (int)MISSION, SubMission = subs } };

        subs[0].Num = 4;
        subs[1].Num = 3;
        Assert.False(client.IsMissionFinish((int)MISSION));
        subs[0].Num = 5;
        Assert.True(client.IsMissionFinish((int)MISSION));
        subs[1].Num = 0;
        Assert.False(client.IsMissionFinish((int)MISSION));
        subs[1].Pay = 1;
        Assert.True(client.IsMissionFinish((int)MISSION));
    }

    // The bow buff, owned and on, takes Multi2BuffPara1 percent per level off a material's price, rounded up;
    // switched off, or not owned, the price stays.
    [Fact]
    public void BowBuffLowersMaterialPrice()
    {
        SetStatic(typeof(TableManager), "s_Parameter", new Parameter { Multi2BuffPara1 = 10 });
        m_Restore.SetRow(TableManager.GetMaterialTemplateTable(), MATERIAL, new MaterialTemplate { ID = MATERIAL, Name = "Test Ore", Pic = "", CostNum = 55 });
        foreach (KeyValuePair<TableKey, WeaponBuffTemplate> row in new List<KeyValuePair<TableKey, WeaponBuffTemplate>>(TableManager.GetWeaponBuffTemplateTable().m_Container))
        {
            if (row.Value.Type == 2 && row.Value.ArmAttr == 2)
                m_Restore.SetRow(TableManager.GetWeaponBuffTemplateTable(), row.Value.ID, new WeaponBuffTemplate { ID = row.Value.ID, Type = 1, ArmAttr = 99, BuffInco = "" });
        }
        m_Restore.SetRow(TableManager.GetWeaponBuffTemplateTable(), BOW_BUFF, new WeaponBuffTemplate { ID = BOW_BUFF, Type = 2, ArmAttr = 2, ArmStar = 1, BuffInco = "" });
        WeaponSystem system = WeaponSystem.GetInstance();
        system.m_WeaponBuffMap.Clear();
        m_Restore.Add(() => system.m_WeaponBuffMap.Clear());
        system.Init();
        GameClient client = NewGameClient();

        client.ArmsBuffList = new List<APIResult.ArmsBuff>();
        Assert.Equal(55, WeaponSystem.CalcMaterialBuyPriceByMinus(MATERIAL));
        client.ArmsBuffList.Add(new APIResult.ArmsBuff { Id = (int)BOW_BUFF, Flag = 1 });
        Assert.Equal(50, WeaponSystem.CalcMaterialBuyPriceByMinus(MATERIAL));   // 55 * 0.9 = 49.5 -> 50
        client.ArmsBuffList[0].Flag = 0;
        Assert.Equal(55, WeaponSystem.CalcMaterialBuyPriceByMinus(MATERIAL));
    }

    // A finished adventure credits only material rewards (AdvBookFinishWebClientRequest), so every node's and every
    // brave's boss reward in the content is a material: anything else would show on the reward screen and never arrive.
    [Fact]
    public void AdventureRewardsAreMaterials()
    {
        GenericTable<ItemTemplate> items = GameRun.ContentTable<ItemTemplate>();
        Func<uint, bool> material = id => items.GetData(id) != null && items.GetData(id).Type == (int)EItemType.EIT_MATERIAL_ITEM;
        foreach (NodeRewardTemplate node in GameRun.ContentTable<NodeRewardTemplate>().m_Container.Values)
            Assert.True(material(node.NornRewardIdx) && material(node.LegRewardIdx), "NodeRewardTemplate " + node.ID);
        foreach (NPCTemplate npc in GameRun.ContentTable<NPCTemplate>().m_Container.Values)
            Assert.True(material(npc.RewardIdx), "NPCTemplate " + npc.ID);
    }

    // The collection shows stars 2 to 11 on its tabs 1 to 10 (WeaponCollectionTab.ArmStarTranslateTabIndex): a weapon
    // of a collected kind with any other star never shows there, so it can't be picked for a card. A titled weapon
    // shows only in its set's row (WeaponCollectionContent.ReflashGridUI): WeaponCollectRewardTemplate holds one row
    // for each titled set and no other (an untitled row counts the page's own weapon twice).
    [Fact]
    public void WeaponStarsFitTheCollectionTabs()
    {
        HashSet<string> sets = new HashSet<string>(), rows = new HashSet<string>();
        foreach (WeaponTemplate weapon in GameRun.ContentTable<WeaponTemplate>().m_Container.Values)
        {
            if (weapon.Type == 1 && weapon.ArmAttr == (uint)EWeaponType.EWT_OTHER)
                continue;
            Assert.InRange(WeaponCollectionTab.ArmStarTranslateTabIndex((int)weapon.ArmStar), 1, 10);
            if (weapon.TitleAttr != 0)
                sets.Add(weapon.Type + "," + weapon.ArmAttr + "," + weapon.ArmStar + "," + weapon.TitleAttr);
        }
        foreach (WeaponCollectRewardTemplate row in GameRun.ContentTable<WeaponCollectRewardTemplate>().m_Container.Values)
            Assert.True(rows.Add(row.Type + "," + row.ArmAttr + "," + row.ArmStar + "," + row.TitleAttr), "WeaponCollectRewardTemplate " + row.ID);
        Assert.Equal(new SortedSet<string>(sets), new SortedSet<string>(rows));
    }
}
