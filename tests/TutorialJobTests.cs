// The tutorial and the debug jobs (reference jobs.md §R 11, 109, 112), each run by the built player
// against the server stand-in in this process (109 by a direct call: nothing registers the command).
using System.Linq;
using System.Text;
using GameServer;
using UnityEngine;
using Xunit;

public class TutorialJobTests
{
    private const string NewAccount = "wait 3\nclick LoginUIEvent.OnClickAccountCreateBtn\nwait 3\n";
    private const string Tap = "click TrainEffectUI.OnClickScreenEventBoard\nwait 1\n";
    private const string Show = "show TrainEffectUI\n";

    private static string Repeat(string command, int times)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < times; i++)
            sb.Append(command).Append('\n');
        return sb.ToString();
    }

    // Job 112: a new account's first story runs over the town; after its taps the shop is named (free), the
    // naming's flag (DB flag 1, the lowest bit: flags are numbered from 1) follows the name's success, and the
    // next story takes the first order to the forge. The order is forged (a brave asks for three or four
    // materials; a drop past the last slot is refused) and, back in town, the next story (5) plays; the
    // training forge's result is not sent.
    [Fact]
    public void FirstStoryNamesTheShopAndTakesTheFirstOrder()
    {
        using (GameRun run = new GameRun())
        {
            string drop = "drop ForgeDragDropItem[0] ForgeDragDropSurface\n";
            string output = run.Play(NewAccount + Show + Tap + Show + Tap + Show + Tap
                + "set ShopNameInputUI.m_InputUIInput Anvil Hall\nclick ShopNameInputUI.OnClickAcceptUIButton\nwait 2\n"
                + Show + Tap + Show + "click TrainEffectUI.OnClickMessageNextBtn\nwait 3\n" + Show + Tap + "wait 3\n" + drop + drop + drop + drop
                + "wait 6\nclick ForgeFinish.OnClickConfirmBtn\nwait 4\n" + Show + Tap + Show + Tap + "quit\n");
            Assert.Contains("Label: Welcome, young smith! This town needs weapons.", output);
            Assert.Contains("Label: Braves will come to your shop. Forge what they ask for!", output);
            Assert.Contains("Label: First, give your shop a name.", output);
            Assert.Contains("Label: What a fine name! Your shop is open.", output);
            RecordedCall setName = run.CallsOf("SetName").Single();
            Assert.Equal("Anvil Hall", setName.Fields["name"][0]);
            Assert.Equal(1, setName.Result);
            RecordedCall teaching = run.CallsOf("Teaching").Single();
            Assert.Equal("1", teaching.Fields["teach_id"][0]);
            Assert.True(run.Server.Calls.IndexOf(setName) < run.Server.Calls.IndexOf(teaching));
            Player me = run.Server.FindPlayer(run.CallsOf("Login").Single().Fields["uid"][0]);
            Assert.Equal("Anvil Hall", me.ShopName);
            Assert.Equal(1 << (1 - 1), me.TeachFlag);
            // The tutorial's order goes to the forge without BeginForgeNpc.
            Assert.Empty(run.CallsOf("BeginForgeNpc"));
            Assert.Contains("stage: ForgeStage", output);
            Assert.Contains("Label: Drag the materials onto the anvil to forge.", output);
            Assert.Contains("Label: Well forged! Braves pay well for good weapons.", output);
            Assert.Contains("Label: Your airship takes braves on adventures. Open it from the town when you are ready.", output);
            int town = output.IndexOf("panel TrainEffectUIPrefab", output.IndexOf("OnClickConfirmBtn"));
            Assert.EndsWith("stage: TownStage", output.Substring(0, town).TrimEnd());
            Assert.Empty(run.CallsOf("VerifyOrder"));
        }
    }

    // Job 112: the skip button jumps to the story it carries (3, the naming), past the rest of the greeting.
    [Fact]
    public void SkipJumpsToTheNaming()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.Play(NewAccount + "click TrainEffectUI.OnClickSkipBtn SkipBtn\nwait 1\n" + Show + Tap + "show ShopNameInputUI\nquit\n");
            Assert.Contains("Label: First, give your shop a name.", output);
            Assert.DoesNotContain("Braves will come to your shop", output);
            Assert.Contains("panel ShopNameInputUIPrefab (ShopNameInputUI)", output);
        }
    }

    // Job 112: a story another screen starts (191, the weapon collection) plays there and sets its flag (DB flag 4).
    [Fact]
    public void CollectionStoryPlaysThereAndSetsItsFlag()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.Play(NewAccount + "click TownUI.OnClickWeaponRackUIButton\nwait 2\n" + Show + Tap + Show + Tap + "quit\n");
            Assert.Contains("stage: WeaponCollectionStage", output);
            Assert.Contains("Label: Every weapon you forge is kept in your collection.", output);
            Assert.Contains("Label: Put weapons on the rack and braves will buy them.", output);
            RecordedCall teaching = run.CallsOf("Teaching").Single();
            Assert.Equal("4", teaching.Fields["teach_id"][0]);
            Assert.Equal(1 << (4 - 1), run.Server.FindPlayer(run.CallsOf("Login").Single().Fields["uid"][0]).TeachFlag);
        }
    }

    // Job 112: the arena's forge-race tab starts the forge arena's story (201), which sets its flag (DB flag 6).
    [Fact]
    public void ForgeRaceTabStartsTheArenaStory()
    {
        using (GameRun run = GameRun.WithStoredShop("Anvil & Ember", 5, (s, p) =>
        {
            p.TeachFlag = int.MaxValue & ~(1 << (6 - 1));
            p.CardRaceGroupType = 1;
        }))
        {
            string output = run.Play(GameRun.LoginWithStoredAccount + "click TownUI.OnClickRoyalArenaUIButton\nwait 2\n"
                + "click TrainForgeSwitchBtn.OnClick\nwait 1\n" + Show + Tap + "quit\n");
            Assert.Contains("Label: In the forge arena, smiths race to forge the best weapons of the day.", output);
            Assert.Equal("6", run.CallsOf("Teaching").Single().Fields["teach_id"][0]);
            Assert.Equal(int.MaxValue, run.StoredShop.TeachFlag);
        }
    }

    // Job 11: 8 taps on the login screen's first hidden button, 2 on the second and 8 on the third turn the
    // debug console on; one tap short leaves it off.
    [Fact]
    public void LoginTapsUnlockTheDebugConsole()
    {
        using (GameRun run = new GameRun())
        {
            string taps = Repeat("click LoginUIEvent.OnClickShowLogBtn0", 8) + Repeat("click LoginUIEvent.OnClickShowLogBtn1", 2)
                + Repeat("click LoginUIEvent.OnClickShowLogBtn2", 7);
            string output = run.Play("wait 3\n" + taps + "show DebugConsole\nclick LoginUIEvent.OnClickShowLogBtn2\nshow DebugConsole\nquit\n");
            int shortOf = output.IndexOf("> show DebugConsole");
            int unlocked = output.LastIndexOf("> show DebugConsole");
            Assert.DoesNotContain("panel DebugConsole", output.Substring(shortOf, unlocked - shortOf));
            Assert.Contains("panel DebugConsole (DebugConsole)", output.Substring(unlocked));
        }
    }

    // Job 109: the console's SetIDPW command stores the account the next login uses; a wrong count of
    // arguments stores nothing.
    [Fact]
    public void SetIDPWStoresTheAccount()
    {
        string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "setidpw_" + System.Guid.NewGuid().ToString("N"));
        FrameLoop.Configure(dir, dir, dir, dir);
        DebugConsoleCommand.OnDebugCommandSetIDPW("100000042", "secret");
        DebugConsoleCommand.OnDebugCommandSetIDPW("100000043");
        Assert.Equal("100000042", PlayerPrefs.GetString("PLAYER_ID"));
        Assert.Equal("secret", PlayerPrefs.GetString("PLAYER_PASSWORD"));
        System.IO.Directory.Delete(dir, true);
    }
}
