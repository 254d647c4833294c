// The jobs of the start (reference jobs.md §R 1, 2, 5-10, 117), each run by the built player against the
// server stand-in in this process.
using System.Linq;
using Xunit;

public class StartJobTests
{
    // Job 1: a server answering another version shows the version dialog; OK opens the store page, at the address
    // StaticStringByLoading holds (GooglePlayStoreLink).
    [Fact]
    public void OtherServerVersionShowsVersionDialog()
    {
        using (GameRun run = new GameRun(s => s.Version = "1.014.0"))
        {
            string output = run.Play("wait 1\nshow SystemMsgBox\nclick SystemMsgBox.OnClickYesBtn\nquit\n");
            Assert.Contains("Content: Version 1.013.4 is out of date (server 1.014.0).", output);
            Assert.DoesNotContain("AssetBundleLoader load", output);
            Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=", output);
            Assert.Single(run.CallsOf("SyetmeStatus"));
        }
    }

    // Job 1: a server under maintenance (999) shows the maintenance dialog.
    [Fact]
    public void MaintenanceShowsMaintenanceDialog()
    {
        using (GameRun run = new GameRun(s => s.Maintenance = true))
        {
            string output = run.Play("wait 1\nshow SystemMsgBox\nquit\n");
            Assert.Contains("Content: The server is under maintenance.", output);
            Assert.DoesNotContain("AssetBundleLoader load", output);
            Assert.Equal(999, run.Server.Calls.Single().Result);
        }
    }

    // Jobs 1, 2 and 5: server up, right version: the status check passes; tables and bundles load, the shared
    // overlays are made, the login screen opens.
    [Fact]
    public void LoadingReachesLoginScreen()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.Play("wait 3\nshow\nquit\n");
            Assert.Single(run.CallsOf("SyetmeStatus"));
            Assert.Equal(1, run.Server.Calls.First().Result);
            Assert.Contains("SetAPIAddress: IP = " + run.Url, output);
            Assert.Contains("AssetBundleLoader load Table begin.", output);
            Assert.Contains("LoadTableManager:OnLoadTableAssetbundleSuccess:", output);
            Assert.Contains("stage: LoginStage", output);
            Assert.Contains("panel MessageBoxUIPrefab (MessageBoxUI)", output);
            Assert.Contains("panel RewardUIPrefab (RewardUI)", output);
            Assert.Contains("panel LoginUIPrefab (LoginUIEvent)", output);
            Assert.DoesNotContain("OnLoadTableAssetbundleError", output);
        }
    }

    // Job 6: a guest account is made (CreatePlayer, then Login), the town opens and the tutorial begins.
    [Fact]
    public void GuestAccountReachesTownAndTutorial()
    {
        using (GameRun run = new GameRun())
        {
            string output = run.Play("wait 3\nclick LoginUIEvent.OnClickAccountCreateBtn\nwait 3\nshow TownUI\nquit\n");
            Assert.Single(run.CallsOf("CreatePlayer"));
            Assert.Single(run.CallsOf("Login"));
            string uid = run.Server.Calls.First(c => c.Function == "Login").Fields["uid"][0];
            Assert.Contains("Result = 1, UID = " + uid, output);
            Assert.Contains("stage: TownStage", output);
            // A new account is level 1, which starts the tutorial's first story.
            Assert.Matches("\"lv\":\\s*1\\b", run.Server.Calls.First(c => c.Function == "Login").Reply);
        }
    }

    // Job 7: a second start logs in with the stored account, making none.
    [Fact]
    public void SecondStartLogsInWithStoredAccount()
    {
        using (GameRun run = new GameRun())
        {
            run.Play("wait 3\nclick LoginUIEvent.OnClickAccountCreateBtn\nwait 2\nquit\n");
            string created = run.Server.Calls.First(c => c.Function == "Login").Fields["uid"][0];
            string output = run.Play(GameRun.LoginWithStoredAccount + "show LoginUIEvent\nquit\n");
            Assert.Single(run.CallsOf("CreatePlayer"));
            Assert.Equal(2, run.CallsOf("Login").Length);
            Assert.Equal(created, run.Server.Calls.Last(c => c.Function == "Login").Fields["uid"][0]);
            Assert.Equal(1, run.Server.Calls.Last(c => c.Function == "Login").Result);
            Assert.Contains("stage: TownStage", output);
        }
    }

    // Job 10: clearing the stored account leaves a third start with none to log in with.
    [Fact]
    public void ClearStoredAccount()
    {
        using (GameRun run = new GameRun())
        {
            run.Play("wait 3\nclick LoginUIEvent.OnClickAccountCreateBtn\nwait 2\nquit\n");
            run.Play("wait 3\nclick LoginUIEvent.OnClickAccountClearBtn\nquit\n");
            string prefs = System.IO.File.ReadAllText(System.IO.Path.Combine(run.PrefsDir, "PlayerPrefs.json"));
            string uid = run.Server.Calls.First(c => c.Function == "Login").Fields["uid"][0];
            Assert.DoesNotContain(uid, prefs);
        }
    }

    // Jobs 8 and 9: through Facebook, which reports not logged in: the game's own failure message, whose OK
    // leaves the game (the Android task sent back without an error). Creating through Facebook marks the account
    // as a Facebook one, so the second start's login goes through Facebook too.
    [Fact]
    public void FacebookCreateAndLoginFail()
    {
        using (GameRun run = new GameRun())
        {
            string create = run.Play("wait 3\nclick LoginUIEvent.OnClickFacebookCreateBtn\nwait 1\nshow SystemMsgBox\n"
                + "click SystemMsgBox.OnClickYesBtn\nwait 1\n");
            Assert.Contains("eResult=EFLR_PLAYER_CANCEL", create);
            Assert.Contains("Content: Facebook login failed.", create);
            Assert.Contains("player: the game quit", create);
            Assert.DoesNotContain("Exception", create);

            string login = run.Play("wait 3\nclick LoginUIEvent.OnClickLoginBtn\nwait 1\nshow SystemMsgBox\nquit\n");
            Assert.Contains("eResult=EFLR_PLAYER_CANCEL", login);
            Assert.Contains("Content: Facebook login failed.", login);
            Assert.DoesNotContain("stage: TownStage", login);

            Assert.Empty(run.CallsOf("InheritAccount"));
            Assert.Empty(run.CallsOf("CreatePlayer"));
            Assert.Empty(run.CallsOf("Login"));
        }
    }

    // Job 117: with the server down the request shows the retry dialog; once the server is up, retry goes through.
    [Fact]
    public void RetryAfterServerStarts()
    {
        using (GameRun run = new GameRun(startServer: false))
        {
            string output = run.Play("wait 1\nshow SystemMsgBox\n@start-server\nclick SystemMsgBox.OnClickYesBtn\nwait 3\nshow\nquit\n");
            Assert.Contains("Content: Network error. Try again?", output);
            Assert.Single(run.CallsOf("SyetmeStatus"));
            Assert.Contains("stage: LoginStage", output);
        }
    }

    // Job 117: declining the retry reaches the request's fail callback (the link-error box).
    [Fact]
    public void DecliningRetryReachesFailCallback()
    {
        using (GameRun run = new GameRun(startServer: false))
        {
            string output = run.Play("wait 1\nclick WebRequestRetryUI.OnClickRetryMsgboxNoBtn\nquit\n");
            Assert.Contains("Main:OnSyetmeStatusWebAPIFail:", output);
            Assert.Empty(run.Server.Calls);
        }
    }
}
