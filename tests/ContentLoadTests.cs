// The content in data/ as the game's own loaders read it: the bundles through AssetBundleManager, the
// tables through LoadTableManager (Main's table callback), the loading strings from Resources, and the
// brave atlases through ABAtlasData. The content is built the way the player build does it (data/ copied
// without data/tables, then TableWriter writes the binary tables) into a temporary folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class ContentLoadTests
{
    // The repository holding this source file (the build output may lie elsewhere).
    static string RepoRoot([CallerFilePath] string sourceFile = "")
    {
        DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(sourceFile));
        while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Game.slnx")))
            dir = dir.Parent;
        Assert.NotNull(dir);
        return dir.FullName;
    }

    static string BuildContent()
    {
        string source = Path.Combine(RepoRoot(), "data");
        string target = Path.Combine(Path.GetTempPath(), "content_" + Guid.NewGuid().ToString("N"));
        foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
        {
            string rel = Path.GetRelativePath(source, file);
            if (rel.StartsWith("tables" + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                continue;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(target, rel)));
            File.Copy(file, Path.Combine(target, rel));
        }
        TableWriter.Write(Path.Combine(source, "tables"), target);
        return target;
    }

    static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
    }

    // One game runs per process: the scene objects and singletons other tests left behind are
    // dropped, and the tables start empty, as in a fresh start.
    static void ResetGame()
    {
        foreach (GameObject go in FrameLoop.Roots())
            UnityEngine.Object.DestroyImmediate(go);
        SetStatic(typeof(Main), "m_Instance", null);
        SetStatic(typeof(AssetBundleManager), "m_Instance", null);
        SetStatic(typeof(CRCHolderLoader), "s_Instance", null);
        SetStatic(typeof(EntityLibrary.TableManager), "Instance", Activator.CreateInstance(typeof(EntityLibrary.TableManager), true));
        SetStatic(typeof(EntityLibrary.TableManager), "s_Parameter", null);
    }

    static void RunFrames(Func<bool> done, int maxFrames)
    {
        for (int i = 0; i < maxFrames && !done(); i++)
            FrameLoop.Step(0.02f);
    }

    [Fact]
    public void GameLoadersLoadTheBuiltContent()
    {
        string root = BuildContent();
        ResetGame();
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            FrameLoop.Configure(root, Path.Combine(root, "StreamingAssets"), Path.Combine(root, "persistent"), Path.Combine(root, "Resources"));

            // The scene's "Main" object. Its Start (server link) is not part of this test, so the
            // component stays disabled and only serves as the instance and the table callback receiver.
            GameObject mainObject = new GameObject("Main");
            Main main = mainObject.AddComponent<Main>();
            main.enabled = false;
            SetStatic(typeof(Main), "m_Instance", main);
            // The scene's wait indicator, shown by every per-file bundle load.
            main.m_WaitAnimatUI = new GameObject("WaitAnimatUI").AddComponent<WaitAnimatUI>();
            main.m_WaitAnimatUI.m_WaitGroup = new GameObject("WaitGroup");
            main.m_WaitAnimatUI.m_AbSpriteGroup = new GameObject("AbSpriteGroup");

            // What Main.StartLoading does for the bundles and the table callback.
            AssetBundleManager.GetInstance().Init();
            AssetBundleManager.GetInstance().GetTableAssetBundleLoader().CallbackObject = mainObject;
            AssetBundleManager.GetInstance().GetTableAssetBundleLoader().SuccessCallbackFunction = "OnLoadTableAssetbundleSuccess";
            AssetBundleManager.GetInstance().GetTableAssetBundleLoader().ErrorCallbackFunction = "OnLoadTableAssetbundleError";

            RunFrames(() => AssetBundleManager.GetInstance().IsDone(), 2000);
            Assert.True(AssetBundleManager.GetInstance().IsDone(), "bundles not done");
            Assert.True(CRCHolderLoader.GetInstance().IsReady() && !CRCHolderLoader.GetInstance().IsError(), "CRC holder");
            AssetBundleManager m = AssetBundleManager.GetInstance();
            foreach (AssetBundleLoader loader in new[] { m.GetSpriteBraveAssetBundleLoader(), m.GetImgBraveAssetBundleLoader(),
                m.GetUIAssetBundleLoader(), m.GetTableAssetBundleLoader(), m.GetSoundAssetBundleLoader(),
                m.GetBGMAssetBundleLoader(), m.GetSpriteAssetBundleLoader(), m.GetAtlasAssetBundleLoader() })
                Assert.True(loader.GetDatabase() != null, loader.MainAssetName + " has no TableHolder main asset");

            // LoadTableManager ran from the table callback and reported loading done.
            Assert.True(main.IsLoadTableFinish, "tables not loaded:\n" + log);
            EntityLibrary.Parameter parameter = EntityLibrary.TableManager.GetParameterData();
            Assert.NotNull(parameter);
            Assert.True(parameter.BaseHP + parameter.BaseLvToHP > 0);
            Assert.NotNull(EntityLibrary.TableManager.GetBuildingTemplate((uint)parameter.PlayerDefaultBuilding));
            Assert.NotNull(EntityLibrary.TableManager.GetIronTemplate((uint)parameter.PlayerDefaultIron));
            Assert.NotNull(EntityLibrary.TableManager.GetHammerTemplate((uint)parameter.PlayerDefaultHammer));
            Assert.NotNull(EntityLibrary.TableManager.GetWeaponRackTemplate((uint)parameter.PlayerDefaultWeaponRank));
            for (uint lv = 1; lv <= 10; lv++)
                Assert.NotNull(EntityLibrary.TableManager.GetLevelTemplate(lv));
            for (uint grade = 1; grade <= 5; grade++)
                Assert.NotNull(EntityLibrary.TableManager.GetForgeScoreTemplate(grade));

            // Every prefab the UI bundle lists is there.
            foreach (string name in m.GetUIAssetBundleLoader().GetDatabase().m_Content)
                Assert.True(m.GetUIAssetBundleLoader().GetObject(name) != null, "UI prefab " + name);

            // The loading strings come from Resources (GameClient.Start's call).
            Assert.True(EntityLibrary.TableManager.LoadStaticStringByLoadingTable(
                TableLoader.GetTableMemoryStreamByResourcesLoad("StaticStringByLoading")));
            int tips = 0;
            foreach (KeyValuePair<Peldevio.TableKey, EntityLibrary.StaticStringByLoading> row in EntityLibrary.TableManager.GetStaticStringByLoadingTable().m_Container)
            {
                if (row.Value.Key.Contains("LOADING_"))
                    tips++;
            }
            Assert.True(tips >= 2, "loading tips");

            // LoadingStage's step: ABAtlasData finds the brave atlases named in the CRC holder.
            ABAtlasData atlasData = mainObject.AddComponent<ABAtlasData>();
            RunFrames(() => atlasData.IsDone(), 500);
            Assert.True(atlasData.IsDone(), "atlases not loaded:\n" + log);

            List<string> errors = new List<string>();
            foreach (string line in log.ToString().Split('\n'))
            {
                if (line.StartsWith("[Error]", StringComparison.Ordinal) || line.StartsWith("[Exception]", StringComparison.Ordinal))
                    errors.Add(line.TrimEnd('\r'));
            }
            Assert.True(errors.Count == 0, "errors while loading:\n" + string.Join("\n", errors));
        }
        finally
        {
            ResetGame();
            Console.SetOut(console);
            Directory.Delete(root, true);
        }
    }
}
