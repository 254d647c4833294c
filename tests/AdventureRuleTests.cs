// The rules the adventure, mission and collection jobs rest on: an adventure's time left after a speed-up
// (the server stand-in, answered in this process without HTTP), a sub-mission's completion (the client's
// GameClient.IsMissionFinish and the server's MissionReward) and a collection buff's effect on a material's
// price (WeaponSystem.CalcMaterialBuyPriceByMinus).
using System;
using System.Collections.Generic;
using System.Reflection;
using EntityLibrary;
using GameServer;
using Peldevio;
using UnityEngine;
using Xunit;

public class AdventureRuleTests : IDisposable
{
    const uint MISSION = 9501, SUB_GATHER = 9511, SUB_HANDIN = 9512;
    const uint BOW_BUFF = 9521, MATERIAL = 9531;

    // Rows and statics put in place for one test and taken out again after it.
    readonly List<Action> m_Restore = new List<Action>();

    void SetRow<T>(GenericTable<T> Table, uint Key, T Row) where T : TableEntry
    {
        T _Old;
        bool _HadOld = Table.m_Container.TryGetValue(new TableKey(Key), out _Old);
        Table.m_Container[new TableKey(Key)] = Row;
        m_Restore.Add(() => { if (_HadOld) Table.m_Container[new TableKey(Key)] = _Old; else Table.m_Container.Remove(new TableKey(Key)); });
    }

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
        for (int i = m_Restore.Count - 1; i >= 0; i--)
            m_Restore[i]();
    }

    static string Ask(Server s, Player p, string function, params string[] fields)
    {
        Request r = new Request();
        r.Function = function;
        r.Add("uid", p.Uid);
        for (int i = 0; i + 1 < fields.Length; i += 2)
            r.Add(fields[i], fields[i + 1]);
        return s.Handle(r);
    }

    // Two nodes of 1 h and 2 h (NodeTimeTemplate 1, 2), 2 h 100 s under way: 3500 s are left, so it can't be
    // finished; with the first node sped up only the second's 2 h count, which have passed.
    [Fact]
    public void AdventureTimeLeftAfterSpeedUp()
    {
        using (GameRun run = new GameRun(startServer: false))
        {
            Server s = run.Server;
            Player me = s.CreatePlayer("Runner");
            me.Hp = 30;
            me.MyAdv.Add(new Adventure { Idx = 1, NpcId = 1, NpcNeed = "3,2,0,0,0,0,0,0", ForgeAttr = "3,2,0,0,0,0,0,0", Node = new[] { 7, 7, 0, 0, 0, 0, 0, 0 }, StartTime = s.Now - 7300 });
            Assert.Contains("\"result\":2", Ask(s, me, "AdvBookFinish", "idx", "1", "type", "1"));
            Assert.Contains("\"result\":1", Ask(s, me, "AdvBookSpeedUp", "idx", "1", "type", "1", "node_idx", "1", "hp_use", "1"));
            Assert.Equal(15, me.MyAdv[0].Node[0]);
            Assert.Equal(29, me.Hp);   // node 1 costs SpendHP 1
            Assert.Contains("\"result\":1", Ask(s, me, "AdvBookFinish", "idx", "1", "type", "1"));
            Assert.Empty(me.MyAdv);
        }
    }

    // A sub-mission is done once its count reaches RequireNum or it is paid for; the mission once all are.
    // The server's MissionReward keeps to the same rule.
    [Fact]
    public void SubMissionCompletion()
    {
        SetRow(TableManager.GetMissionPathTemplateTable(), MISSION, new MissionPathTemplate { ID = MISSION, Type = 1, MissionIdx1 = SUB_GATHER, MissionIdx2 = SUB_HANDIN, Name = "", Pic = "", LittlePic = "", BeginTalk = "", AcessTalk = "", FinishTalk = "" });
        SetRow(TableManager.GetSubMissionTemplateTable(), SUB_GATHER, new SubMissionTemplate { ID = SUB_GATHER, Type = 1, RequireItem = 1001, RequireNum = 5, Name = "" });
        SetRow(TableManager.GetSubMissionTemplateTable(), SUB_HANDIN, new SubMissionTemplate { ID = SUB_HANDIN, Type = 2, RequireItem = 1002, RequireNum = 3, Name = "" });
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

        using (GameRun run = new GameRun(startServer: false))
        {
            Server s = run.Server;
            Player me = s.CreatePlayer("Guild");
            me.Missions[0].MissionId = 1001;    // one sub-mission: 5 copper ore gathered
            me.Missions[0].Num[0] = 4;
            Assert.Contains("\"result\":2", Ask(s, me, "MissionReward", "mission_id", "1001"));
            me.Missions[0].Num[0] = 5;
            Assert.Contains("\"result\":1", Ask(s, me, "MissionReward", "mission_id", "1001"));
            Assert.Equal(1001, me.Missions[0].PassMission);
        }
    }

    // The bow buff, owned and on, takes Multi2BuffPara1 percent per level off a material's price, rounded up;
    // switched off, or not owned, the price stays.
    [Fact]
    public void BowBuffLowersMaterialPrice()
    {
        SetStatic(typeof(TableManager), "s_Parameter", new Parameter { Multi2BuffPara1 = 10 });
        SetRow(TableManager.GetMaterialTemplateTable(), MATERIAL, new MaterialTemplate { ID = MATERIAL, Name = "Test Ore", Pic = "", CostNum = 55 });
        foreach (KeyValuePair<TableKey, WeaponBuffTemplate> row in new List<KeyValuePair<TableKey, WeaponBuffTemplate>>(TableManager.GetWeaponBuffTemplateTable().m_Container))
        {
            if (row.Value.Type == 2 && row.Value.ArmAttr == 2)
                SetRow(TableManager.GetWeaponBuffTemplateTable(), row.Value.ID, new WeaponBuffTemplate { ID = row.Value.ID, Type = 1, ArmAttr = 99, BuffInco = "" });
        }
        SetRow(TableManager.GetWeaponBuffTemplateTable(), BOW_BUFF, new WeaponBuffTemplate { ID = BOW_BUFF, Type = 2, ArmAttr = 2, ArmStar = 1, BuffInco = "" });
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
}
