// The town jobs (reference jobs.md §R 14, 18-25, 27-35, 113, 114), each run by the built player against
// the server stand-in in this process, on a level 5 account past the tutorials (a level 1 login starts
// the first tutorial story instead).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using GameServer;
using Xunit;

public class TownJobTests
{
    /// <summary>A run whose stored account (in the player's prefs) is a level 5 shop past the tutorials.</summary>
    /// <param name="prefs">more stored prefs, as JSON members of the prefs file (e.g. "\"KEY\":[\"i\",\"1\"]")</param>
    private static GameRun Town(Action<Server, Player> edit = null, string prefs = null)
    {
        return GameRun.WithStoredShop("Anvil & Ember", 5, edit, prefs);
    }

    /// <summary>A value the game keeps in PlayerPrefs (the engine stand-in's file: key -> [kind, value]), or null.</summary>
    private static string Pref(GameRun run, string key)
    {
        string file = Path.Combine(run.PrefsDir, "PlayerPrefs.json");
        Dictionary<string, string[]> prefs = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file));
        string[] v;
        return prefs.TryGetValue(key, out v) ? v[1] : null;
    }

    private static string Visit(GameRun run, string commands)
    {
        return run.Play(GameRun.LoginWithStoredAccount + commands + "\nquit\n");
    }

    // Job 14: a paid rename: the name goes to the server, the gems fall by SetNameCost (10) on both sides.
    [Fact]
    public void SetShopName()
    {
        using (GameRun run = Town())
        {
            string output = Visit(run, "click TownUI.OnClickShopNameUIButton\nset ShopNameInputUI.m_InputUIInput Iron Lotus\n"
                + "click ShopNameInputUI.OnClickAcceptUIButton\nshow MessageBoxYesNoUI\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\nshow TownUI");
            RecordedCall call = run.CallsOf("SetName").Single();
            Assert.Equal("Iron Lotus", call.Fields["name"][0]);
            Assert.Equal(1, call.Result);
            Assert.Equal("Iron Lotus", run.StoredShop.ShopName);
            Assert.Equal(40, run.StoredShop.Gold);
            Assert.Contains("m_ShopNameUILabel: Iron Lotus", output);
            Assert.Contains("m_GemUILabel: 40", output);
        }
    }

    // Job 14: a name that is only a filtered word is emptied by the filter on submit and refused by the
    // input box's own check; nothing is sent.
    [Fact]
    public void FilteredShopNameIsRefused()
    {
        using (GameRun run = Town())
        {
            string output = Visit(run, "click TownUI.OnClickShopNameUIButton\nset ShopNameInputUI.m_InputUIInput badword\n"
                + "click ShopNameInputUI.OnSubmitUIInput\nclick ShopNameInputUI.OnClickAcceptUIButton\nshow MessageBoxUI");
            Assert.Contains("Enter a name for your shop.", output);
            Assert.Empty(run.CallsOf("SetName"));
            Assert.Equal("Anvil & Ember", run.StoredShop.ShopName);
        }
    }

    // Job 18: the rack sold a fine axe (sell price 100) three times over three sale periods; collecting
    // brings the 300 coins the rack earned.
    [Fact]
    public void CollectRackSales()
    {
        using (GameRun run = Town((s, p) =>
        {
            p.HangSellArm.Set(101020000, 5);
            p.HangSellTime = s.Now - 3 * 600 - 10;
        }))
        {
            string output = Visit(run, "show WeaponRackUI\nclick WeaponRackUI.OnClick\nwait 1\nshow TownUI");
            RecordedCall call = run.CallsOf("GatherArms").Single();
            Assert.Contains("\"coin\":300", call.Reply);
            Assert.Equal(1300, run.StoredShop.Coin);
            Assert.Equal(2, run.StoredShop.HangSellArm.Get(101020000));
            Assert.Contains("CollectMoneyLable: X 300/500", output);
            Assert.Contains("CollectMoneyLable: X 0/500", output);
            Assert.Contains("m_CoinUILabel: 1,300", output);
        }
    }

    // Job 18 in town: the axe's sale comes due while the shop is open (the rack sells every 600 s by the device
    // clock); the customer walks to the rack and its money label shows the 100 coins; the slot (its art loaded, so
    // its count shows and it can be tapped) is tapped and the 100 are collected with the coin spray.
    [Fact]
    public void SaleInTownShowsOnRackAndIsCollectedFromSlot()
    {
        using (GameRun run = Town((s, p) =>
        {
            p.HangSellArm.Set(101020000, 5);
            p.HangSellTime = s.Now - 600 + 6;
        }))
        {
            string output = Visit(run, "show WeaponRackUI\n@sleep 7\nwait 5\nshow WeaponRackUI\nclick WeaponRackUI.OnClick Template(Clone)\nwait 7\nshow TownUI");
            string[] shows = output.Split("> show WeaponRackUI");
            Assert.Contains("CollectMoneyLable: X 0/500", shows[1]);
            Assert.Contains("CountUILabel: x5", shows[1]);
            Assert.Contains("CollectMoneyLable: X 100/500", shows[2]);
            Assert.Contains("CountUILabel: x4", shows[2]);
            Assert.Contains("\"coin\":100", run.CallsOf("GatherArms").Single().Reply);
            Assert.Contains("m_CoinUILabel: 1,100", output);
            Assert.DoesNotContain("[Exception]", output);   // the coin spray's pop-ups run their 5 s out
        }
    }

    // Job 19: a sold-out slot is unloaded from the rack by the rack button; the next press opens the storehouse.
    [Fact]
    public void UnloadSoldOutSlot()
    {
        using (GameRun run = Town((s, p) =>
        {
            p.HangSellArm.Set(101020000, 0);
            p.HangSellTime = s.Now;
        }))
        {
            string output = Visit(run, "click TownUI.OnClickWeaponRackUIButton\nwait 1\nclick TownUI.OnClickWeaponRackUIButton\nwait 2\nshow WeaponCollectionUI");
            RecordedCall call = run.CallsOf("UnloadSell").Single();
            Assert.Equal("101020000", call.Fields["idx"][0]);
            Assert.Equal(1, call.Result);
            Assert.Equal(0, run.StoredShop.HangSellArm.Count);
            Assert.Contains("stage: WeaponCollectionStage", output);
        }
    }

    // Jobs 20-22 (and the leaving of 70, 89, 92, 100): from the town to brave search, adventures (after AdvBookGet),
    // the lobby, the market, the social screen and the mail, each time back to the town by that screen's own close button.
    [Fact]
    public void GoToEachStageAndBack()
    {
        using (GameRun run = Town())
        {
            string output = Visit(run,
                "click TownUI.OnClickBraveSearchUIButton\nwait 2\nshow BraveSearchUI\nclick BraveSearchUI.OnClickCloseWindowUIButton\nwait 2\nshow TownUI\n"
                + "click TownUI.OnClickBraveAdventureUIButton\nwait 2\nshow BraveAdventureUI\nclick BraveAdventureUI.OnClickCloseWindowUIButton\nwait 2\nshow TownUI\n"
                + "click TownUI.OnClickLobbyUIButton\nwait 2\nshow LobbyUI\nclick LobbyUI.OnClickCloseWindowUIButton\nwait 2\nshow TownUI\n"
                + "click TownUI.OnClickMarketPlaceUIButton\nwait 2\nshow MarketUI\nclick MarketUI.OnClickCloseUIButton\nwait 2\nshow TownUI\n"
                + "click TownUI.OnClickCompanionUIButton\nwait 2\nshow SocialUI\nclick SocialUI.OnClickCloseUIButton\nwait 2\nshow TownUI\n"
                + "click TownUI.OnClickMailUIButton\nwait 2\nshow MailUI\nclick MailUI.OnClickCloseWindowUIButton\nwait 2\nshow TownUI");
            string[] stages = output.Split('\n').Where(l => l.StartsWith("stage: ")).Select(l => l.Substring(7)).ToArray();
            Assert.Equal(new string[] { "BraveSearchStage", "TownStage", "BraveAdventureStage", "TownStage", "LobbyStage", "TownStage",
                "MarketStage", "TownStage", "SocialStage", "TownStage", "MailStage", "TownStage" }, stages);
            Assert.Equal(1, run.CallsOf("AdvBookGet").Single().Result);
        }
    }

    // Jobs 21 and 22 below their level: brave search (level 5) and the lobby (level 3) refuse a level 2 shop with the code's message.
    [Fact]
    public void SearchAndLobbyNeedLevel()
    {
        using (GameRun run = Town((s, p) => p.Lv = 2))
        {
            string output = Visit(run, "click TownUI.OnClickBraveSearchUIButton\nshow MessageBoxUI\nclick MessageBoxUI.OnClickUIButton\n"
                + "click TownUI.OnClickLobbyUIButton\nshow MessageBoxUI");
            Assert.Contains("Brave search opens at level 5.", output);
            Assert.Contains("The lobby opens at level 3.", output);
            Assert.DoesNotContain("stage: BraveSearchStage", output);
            Assert.DoesNotContain("stage: LobbyStage", output);
        }
    }

    // Job 23: the adventure map button only says it is coming soon.
    [Fact]
    public void AdventureMapComingSoon()
    {
        using (GameRun run = Town())
        {
            string output = Visit(run, "click TownUI.OnClickAdventureMapUIButton\nshow MessageBoxUI");
            Assert.Contains("Coming soon.", output);
            Assert.Contains("stage: TownStage", output);
        }
    }

    // Job 24: the buff view opens on the axe buff; picking the sword shows its level (two sword buffs on) and effect.
    [Fact]
    public void ViewCollectionBuffs()
    {
        using (GameRun run = Town((s, p) =>
        {
            p.ArmsBuff.Set(2, 1);
            p.ArmsBuff.Set(12, 1);
        }))
        {
            string output = Visit(run, "click TownUI.OnClickBuffUIButton\nshow BuffUI\nclick BuffUI.OnClickBuffUIButton EWT_SWORD\nshow BuffUI");
            Assert.Contains("m_SubjectDescriptionUILabel: Lv0 Explorer", output);
            Assert.Contains("m_BuffLevelSwordUILabel: Lv2", output);
            Assert.Contains("m_SubjectDescriptionUILabel: Lv2 Hidden Edge", output);
            Assert.Contains("m_DescriptionUILabel: Hidden qualities 2% more often", output);
        }
    }

    // Job 25: with the level's experience (500 at level 5) the level-up popup comes up with its reward slots;
    // confirming levels up on both sides and pays level 6's rewards (600 coins, 5 gems).
    [Fact]
    public void LevelUp()
    {
        using (GameRun run = Town((s, p) => p.Exp = 520))
        {
            string output = Visit(run, "show LevelUpUI\nclick LevelUpUI.OnClickConfirmBtn\nwait 1\nshow TownUI");
            Assert.Equal(1, run.CallsOf("Lvup").Single().Result);
            Assert.Contains("Popup/Reward1/Name: Coin\n  Popup/Reward1/Count: ╳ 500", output);   // the popup lists level 5's row
            Assert.Equal(6, run.StoredShop.Lv);
            Assert.Equal(20, run.StoredShop.Exp);
            Assert.Equal(1600, run.StoredShop.Coin);
            Assert.Equal(55, run.StoredShop.Gold);
            Assert.Contains("m_PlayerLevelUILabel: 6", output);
            Assert.Contains("m_ExperienceUILabel: 20/720", output);
            Assert.Contains("m_HPUILabel: 40/40", output);
            Assert.Contains("m_CoinUILabel: 1,600", output);
        }
    }

    // Job 26: sharing the level-up needs a Facebook-bound account; this one is not, so the code's own message shows.
    [Fact]
    public void ShareLevelUpNeedsFacebook()
    {
        using (GameRun run = Town((s, p) => p.Exp = 520))
        {
            string output = Visit(run, "click LevelUpUI.OnClickFBPostBtn\nshow MessageBoxUI");
            Assert.Contains("Link your account to Facebook first.", output);
            Assert.Empty(run.CallsOf("FBPostReward"));
            Assert.Empty(run.CallsOf("Lvup"));
        }
    }

    // Job 27: the daily reward panel opens by itself (the official page was seen before); claiming pays
    // day 1 (100 coins) once: the next start the same day shows no panel and claims nothing.
    [Fact]
    public void ClaimDailyLoginReward()
    {
        using (GameRun run = Town(null, "\"SHOWN_FB_PAGE_BY_LOGIN_REWARD\":[\"i\",\"1\"]"))
        {
            string output = Visit(run, "show LoginRewardUI\nclick LoginRewardUI.OnClickGetRewardBtn\nwait 1\nshow GetInviteRewardMessageBoxUI");
            Assert.Contains("m_DayCountLabel: 1", output);
            Assert.Equal(1, run.CallsOf("LoginReward").Single().Result);
            Assert.Equal(1100, run.StoredShop.Coin);
            Assert.Equal(1, run.StoredShop.LoginReward);
            string again = Visit(run, "show LoginRewardUI");
            Assert.DoesNotContain("m_DayCountLabel", again);
            Assert.Single(run.CallsOf("LoginReward"));
        }
    }

    // Job 28: the prompt before the first daily reward opens the official page (a URL the engine stand-in
    // only logs); then the reward panel comes up.
    [Fact]
    public void OpenOfficialPageFromLoginRewardPrompt()
    {
        using (GameRun run = Town())
        {
            string output = Visit(run, "click LoginRewardBeginUI.OnClickShowFBBtn\nwait 1\nshow LoginRewardUI");
            Assert.Contains("Application.OpenURL: https://www.facebook.com/forgeshop", output);
            Assert.Contains("m_DayCountLabel: 1", output);
            Assert.Equal("1", Pref(run, "SHOWN_FB_PAGE_BY_LOGIN_REWARD"));
        }
    }

    // Job 29: the announcements open by themselves on the newest one; reading the other and closing keeps
    // both read marks in PlayerPrefs.
    [Fact]
    public void ReadAnnouncements()
    {
        using (GameRun run = Town())
        {
            string output = Visit(run, "show AnnouncementContentUI\nclick AnnouncementContentUI.OnClickCloseWindowUIButton\n"
                + "click AnnouncementItemTemplate[1].OnClick\nshow AnnouncementContentUI\nclick AnnouncementContentUI.OnClickCloseWindowUIButton\n"
                + "click AnnouncementUI.OnClickCloseWindowUIButton");
            Assert.Contains("m_TitleUILabel: Forge Festival", output);
            Assert.Contains("m_ContentUILabel: Welcome to the weapon shop. Forge well!", output);
            Assert.Equal("2|1", Pref(run, "ANNOUNCEMENT_READ_LIST"));
        }
    }

    // Job 30: entering the town syncs cards, missions and invites by itself; one invite claims the first invite reward,
    // and the second start finds it claimed (no second claim, no error box).
    [Fact]
    public void TownSyncsOnEntry()
    {
        using (GameRun run = Town((s, p) => p.InviteNum = 1))
        {
            string output = Visit(run, "show GetInviteRewardMessageBoxUI");
            string again = Visit(run, "show MessageBoxUI");
            Assert.Equal(2, run.CallsOf("InviteCountInfo").Length);
            Assert.DoesNotContain("ERROR_INVITECOUNTREWARD", again);
            Assert.Equal(1, run.CallsOf("CardsInfo").First().Result);
            Assert.Equal(1, run.CallsOf("MissionInfo").First().Result);
            RecordedCall reward = run.CallsOf("InviteCountReward").Single();
            Assert.Equal("1", reward.Fields["reward_id"][0]);
            Assert.Equal(1, reward.Result);
            Assert.Equal(60, run.StoredShop.Gold);
        }
    }

    // Job 31: pressing the HP bar shows the time to the next HP point (HpRecover 300 s).
    [Fact]
    public void HpRegenerationTip()
    {
        using (GameRun run = Town((s, p) =>
        {
            p.Hp = 10;
            p.HpUpdate = s.Now - 60;
        }))
        {
            string output = Visit(run, "click HPRegenTipBtn.OnPress true\nshow HPRegenTipUI\nclick HPRegenTipBtn.OnClick");
            Assert.Matches("m_RemainTimeLbl: Next HP in [34] min [0-9]+ s", output);
        }
    }

    // Jobs 32, 33 and 35: the options menu opens the terms and the settings; the settings changed there are
    // kept in PlayerPrefs on closing and the next start reads them back. (The game forces traditional
    // Chinese, Main.FROCE_TW_LANG: the English choice is hidden, so the language stays and no restart is asked.)
    [Fact]
    public void OptionsSettingsAndTerms()
    {
        using (GameRun run = Town())
        {
            string output = Visit(run, "click TownUI.OnClickOptionUIButton\nclick OptionUI.OnClickTreatyUIButton\nshow TreatyUI\n"
                + "click TreatyUI.OnClickCloseWindowUIButton\nclick OptionUI.OnClickSystemSettingsUIButton\n"
                + "set SystemSettingsUI.m_SoundUIScrollBar 0.25\nclick SystemSettingsUI.OnSoundValueChange\n"
                + "set SystemSettingsUI.m_MusicUIScrollBar 0.5\nclick SystemSettingsUI.OnMusicValueChange\n"
                + "set SystemSettingsUI.m_MessageNoUIButton on\nset SystemSettingsUI.m_DialogueNoUIButton on\n"
                + "set SystemSettingsUI.m_VibrateNoUIButton on\nset SystemSettingsUI.m_LanguageTwUIButton on\n"
                + "click SystemSettingsUI.OnClickCloseWindowUIButton\nshow MessageBoxUI\nclick OptionUI.OnClickCloseWindowUIButton");
            Assert.Contains("m_TitleUILabel: Terms of Service", output);
            Assert.Contains("m_ContentUILabel: By playing you agree to play fair and have fun.", output);
            Assert.DoesNotContain("The language changes after a restart.", output);
            Assert.DoesNotContain("player: the game quit", output);
            Assert.Equal("0.25", Pref(run, "SOUND_VOLUME"));
            Assert.Equal("0.5", Pref(run, "MUSIC_VOLUME"));
            Assert.Equal("0", Pref(run, "MESSAGE_SHOW_HIDE"));
            Assert.Equal("0", Pref(run, "DIALOGUE_SHOW_HIDE"));
            Assert.Equal("0", Pref(run, "MOBILE_VIBRATION_ENABLE"));
            Assert.Equal("0", Pref(run, "SETTING_LANGUAGE"));
            string again = Visit(run, "click TownUI.OnClickOptionUIButton\nclick OptionUI.OnClickSystemSettingsUIButton\nclick SystemSettingsUI.OnClickCloseWindowUIButton");
            Assert.Contains("LoadPlayerPref:LangType:ELT_CHINESE_TRADITIONAL", again);
            Assert.Equal("0.25", Pref(run, "SOUND_VOLUME"));
            Assert.Equal("0", Pref(run, "MESSAGE_SHOW_HIDE"));
        }
    }

    // Job 34: binding the account to Facebook: the Facebook stand-in reports not logged in, the code sends
    // the empty id anyway, the server refuses and the code shows its own error message.
    [Fact]
    public void BindFacebookFails()
    {
        using (GameRun run = Town())
        {
            string output = Visit(run, "click TownUI.OnClickOptionUIButton\nclick OptionUI.OnClickSystemSettingsUIButton\n"
                + "click SystemSettingsUI.OnClickFBLinkUIButton\nwait 1\nshow MessageBoxUI");
            RecordedCall bind = run.CallsOf("BindingAccount").Single();
            Assert.Equal("", bind.Fields["fbid"][0]);
            Assert.NotEqual(1, bind.Result);
            Assert.Contains("m_ContentUILabel: Binding to Facebook failed.", output);
            Assert.Equal("-1", run.StoredShop.ConnectId);
        }
    }

    // Job 113: the walking braves: four braves of the town's team, each once.
    [Fact]
    public void WalkingBraves()
    {
        using (GameRun run = Town())
        {
            string output = Visit(run, "show BraveWalkUI");
            string[] names = output.Split('\n').Where(l => l.Contains("BraveWalkUnitMarkUIPrefab/m_BraveNameUILabel: ")).ToArray();
            Assert.Equal(4, names.Length);
            Assert.Equal(4, names.Distinct().Count());
        }
    }

    // Job 114: the broadcast the server puts up reaches the broadcast bar on entering the town.
    [Fact]
    public void BroadcastBar()
    {
        using (GameRun run = Town((s, p) => s.SetBroadcast("BROADCAST_S_FORGE", "Brina Arms")))
        {
            string output = Visit(run, "show BroadcastUI");
            Assert.Single(run.CallsOf("GetBroadcast"));
            Assert.Contains("m_ContentLbl: Brina Arms just forged an S-grade weapon!", output);
        }
    }
}
