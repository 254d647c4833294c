// The market jobs (reference jobs.md §R 36, 62-69; leaving, 70, is run by TownJobTests.GoToEachStageAndBack),
// each run by the built player against the server stand-in in this process, on an account past the tutorials (a level 1 login starts the first tutorial
// story instead). Real-money rows go to the billing stand-in, which answers unpaid.
using System;
using System.Linq;
using GameServer;
using Xunit;

public class MarketJobTests
{
    private const string Market = "click TownUI.OnClickMarketPlaceUIButton\nwait 2\n";

    /// <summary>A run whose stored account (in the player's prefs) is a level 5 shop past the tutorials.</summary>
    private static GameRun Shop(Action<Server, Player> edit = null)
    {
        return GameRun.WithStoredShop("Copper Kettle", 5, (s, p) =>
        {
            p.Coin = 10000;
            p.Gold = 100;
            if (edit != null)
                edit(s, p);
        });
    }

    private static string Field(RecordedCall call, string name)
    {
        return call.Fields[name][0];
    }

    private static string Visit(GameRun run, string commands)
    {
        return run.Play(GameRun.LoginWithStoredAccount + commands + "\nquit\n");
    }

    // Job 66: three Copper Ore bought at 20 coin each, one sold back for 5; 999 Gold Ore are more than
    // the coin pays for, so the count screen refuses them itself and nothing is sent.
    [Fact]
    public void BuyAndSellMaterials()
    {
        using (GameRun run = Shop())
        {
            // rows: [0] the row template, [1..8] the buy list, then the sell list (Copper Ore first)
            string output = Visit(run, Market + "click MarketUI.OnClickMaterialUIButton\nclick MarketMaterialItemTemplate[0].OnClickUIButton\n"
                + "click SetCountUI.OnClickAddUIButton\nclick SetCountUI.OnClickAddUIButton\nshow SetCountUI\n"
                + "click SetCountUI.OnClickYesUIButton\nshow MessageBoxYesNoUI\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\n"
                + "click MarketMaterialItemTemplate[8].OnClickUIButton\nclick SetCountUI.OnClickYesUIButton\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\n"
                + "show MarketMaterialUI\n"
                + "click MarketMaterialItemTemplate[7].OnClickUIButton\nclick SetCountUI.OnClickSubtractionUIButton\nshow SetCountUI\n"
                + "click SetCountUI.OnClickYesUIButton\nwait 1\nshow MessageBoxUI");
            Assert.Contains("m_PriceUILabel: 60", output);
            Assert.Contains("m_ContentUILabel: Buy for 60 Coin?", output);
            RecordedCall buy = run.CallsOf("MaterialBuy").Single();
            Assert.Equal(("1", "3", 1), (Field(buy, "item_id"), Field(buy, "num"), buy.Result));
            RecordedCall sell = run.CallsOf("MaterialSell").Single();
            Assert.Equal(("1", "1", 1), (Field(sell, "item_id"), Field(sell, "num"), sell.Result));
            // 10 to start, +3, -1, on both sides
            Assert.Contains("m_BuyUIGrid/0001/m_Unlock/m_CountUILabel: x12", output);
            Assert.Equal(12, run.StoredShop.Materials.Get(1));
            Assert.Equal(10000 - 60 + 5, run.StoredShop.Coin);
            // the refused 999 x 160
            Assert.Contains("m_PriceUILabel: 159,840", output);
            Assert.Contains("m_ContentUILabel: Not enough Coin.", output.Substring(output.LastIndexOf("> show MessageBoxUI", StringComparison.Ordinal)));
        }
    }

    // Job 67: at level 3 the Oak Rack must be unlocked (5 gems) before it is bought (3000 coin) and
    // equipped; the town's rack then holds the Oak Rack's 1000 coin instead of the Wooden Rack's 500.
    [Fact]
    public void UnlockBuyAndEquipFacility()
    {
        using (GameRun run = Shop((s, p) => { p.Lv = 3; p.Hp = s.MaxHp(p); }))
        {
            // rows: [0] the row template, then anvils, buildings, hammers, racks; [8] the Oak Rack
            string output = Visit(run, "show TownUI\n" + Market + "click MarketUI.OnClickFacilityUIButton\n"
                + "click MarketFacilityItemTemplate[7].OnClickUIButton\nwait 1\n"
                + "click MarketFacilityItemTemplate[7].OnClickUIButton\nshow MessageBoxYesNoUI\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\n"
                + "click MarketFacilityItemTemplate[7].OnClickUIButton\nwait 1");
            Assert.Equal(new[] { "FacilityUnlock", "FacilityBuy", "FacilityEquip" },
                run.Server.Calls.Where(c => c.Function.StartsWith("Facility", StringComparison.Ordinal)).Select(c => c.Function).ToArray());
            Assert.All(run.Server.Calls.Where(c => c.Function.StartsWith("Facility", StringComparison.Ordinal)),
                c => Assert.Equal(("2", "4", 1), (Field(c, "item_id"), Field(c, "item_type"), c.Result)));
            Assert.Contains("m_ContentUILabel: Buy for 3000 Coin?", output);
            Assert.Equal(2, run.StoredShop.NowWeaponRank);
            Assert.Equal((10000 - 3000, 100 - 5), (run.StoredShop.Coin, run.StoredShop.Gold));
            Assert.Contains("m_WeaponRackUI/CollectMoneyLable: X 0/500", output);
            // the rack's label keeps its cap until its next sale; the next start shows the Oak Rack's
            Assert.Contains("m_WeaponRackUI/CollectMoneyLable: X 0/1000", Visit(run, "show TownUI"));
        }
    }

    // Job 62: the gold tab opens on the token tab, its rows alone, with the token balance, which a token bought for
    // 30 gems refreshes; its coin tab shows the coin balance, and 1000 coin are bought there for 10 gems (the
    // screen then reopens on the token tab, as after any purchase that isn't real money).
    [Fact]
    public void BuyTokenAndCoinOnGoldTab()
    {
        using (GameRun run = Shop())
        {
            // [0]: the shown tab's first row (the token; 1000 coin)
            const string Buy = "click MarketGoldItemTemplate[0].OnClickUIButton\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\n";
            string output = Visit(run, Market + "click MarketUI.OnClickGoldUIButton\nwait 1\nshow MarketGoldUI\n" + Buy + "show MarketGoldUI\n"
                + "set MarketGoldUI.m_CoinUIToggle on\nshow MarketGoldUI\n" + Buy + "click MarketUI.OnClickCloseUIButton\nwait 2\nshow TownUI");
            string[] shown = output.Split("> show MarketGoldUI");
            Assert.Contains("m_InfoCountUILabel: x0", shown[1]);
            Assert.Contains("m_TokenUIGrid/001/m_CountUILabel: x1", shown[1]);
            Assert.DoesNotContain("m_CoinUIGrid", shown[1]);
            Assert.Contains("m_InfoCountUILabel: x1", shown[2]);
            Assert.Contains("m_InfoCountUILabel: x10000", shown[3]);
            Assert.Contains("m_CoinUIGrid/002/m_CountUILabel: x1000", shown[3]);
            Assert.DoesNotContain("m_TokenUIGrid", shown[3]);
            RecordedCall[] buys = run.CallsOf("ShopBuy");
            Assert.Equal(new[] { ("1", 1), ("2", 1) }, buys.Select(c => (Field(c, "item_id"), c.Result)).ToArray());
            Assert.Equal((11000, 60, 1), (run.StoredShop.Coin, run.StoredShop.Gold, run.StoredShop.GeneralItems.Get(12)));
            Assert.Contains("m_CoinUILabel: 11,000", output);
            Assert.Contains("m_GemUILabel: 60", output);
        }
    }

    // Job 63: a gem pack sold for real money goes to the store; billing answers unpaid, so the code's
    // failure path logs it, nothing is verified and nothing is granted.
    [Fact]
    public void GemPackForRealMoneyIsNotPaid()
    {
        using (GameRun run = Shop())
        {
            // the gem tab's [0], the first gem pack, priced in money
            string output = Visit(run, Market + "click MarketUI.OnClickGoldUIButton\nwait 1\nset MarketGoldUI.m_GoldUIToggle on\nshow MarketGoldUI\n"
                + "click MarketGoldItemTemplate[0].OnClickUIButton\nwait 1");
            Assert.Contains("m_GoldUIGrid/005/m_PriceUILabel: $30", output);
            Assert.Contains("purchaseFailedEvent: Billing service unavailable on device", output);
            Assert.Empty(run.CallsOf("PurchasesVerify"));
            Assert.Empty(run.CallsOf("ShopBuy"));
            Assert.Equal((10000, 100), (run.StoredShop.Coin, run.StoredShop.Gold));
        }
    }

    // Job 64: the Starter Pack (50 gems, once a day) is bought and leaves the list; the Weekly Pack is
    // sold for real money and, like the gem packs, ends unpaid.
    [Fact]
    public void BrowseAndBuyLimitedPacks()
    {
        using (GameRun run = Shop())
        {
            // rows: [0] the row template, then the packs the server lists in table order
            string output = Visit(run, Market + "click MarketUI.OnClickActiveUIButton\nwait 1\nshow MarketActiveUI\n"
                + "click MarketActiveItemTemplate[0].OnClickUIButton\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\nshow MessageBoxUI\nshow MarketActiveUI\n"
                + "click MarketActiveItemTemplate[0].OnClickUIButton\nwait 1");
            Assert.Contains("m_MarketActiveUIGrid/001/m_TitleUILabel: Starter Pack", output);
            Assert.Contains("m_ContentUILabel: SP_BUYPACKET", output);
            Assert.Equal(2, run.CallsOf("PacketBuyInfo").Length);
            RecordedCall buy = run.CallsOf("PacketBuy").Single();
            Assert.Equal(("1", 1), (Field(buy, "item_id"), buy.Result));
            string after = output.Substring(output.LastIndexOf("> show MarketActiveUI", StringComparison.Ordinal));
            Assert.DoesNotContain("Starter Pack", after);
            Assert.Contains("m_MarketActiveUIGrid/002/m_TitleUILabel: Weekly Pack", after);
            Assert.Contains("purchaseFailedEvent: Billing service unavailable on device", after);
            Assert.Empty(run.CallsOf("PurchasesVerify"));
            Assert.Equal((10000 + 5000, 100 - 50), (run.StoredShop.Coin, run.StoredShop.Gold));
            Assert.Equal(1, run.StoredShop.GeneralItems.Get(12));
        }
    }

    // Job 65: a Guild Permit bought for 5 gems from the other-items tab.
    [Fact]
    public void BuyOtherItems()
    {
        using (GameRun run = Shop())
        {
            // the Guild Permit tab, on at the start: [0] the Guild Permit
            string output = Visit(run, Market + "click MarketUI.OnClickOtherUIButton\nwait 1\nshow MarketOtherUI\nclick MarketOtherItemTemplate[0].OnClickUIButton\n"
                + "click MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\nshow MarketOtherUI");
            Assert.Contains("m_GuildPermitUIGrid/004/m_PriceUILabel: 5", output);
            Assert.DoesNotContain("m_TimeHourglassUIGrid", output);
            Assert.Contains("m_InfoCountUILabel: x0", output);
            Assert.Contains("m_InfoCountUILabel: x1", output.Substring(output.LastIndexOf("> show MarketOtherUI", StringComparison.Ordinal)));
            RecordedCall buy = run.CallsOf("ShopBuy").Single();
            Assert.Equal(("4", 1), (Field(buy, "item_id"), buy.Result));
            Assert.Equal(1, run.StoredShop.GeneralItems.Get(4));
            Assert.Equal(95, run.StoredShop.Gold);
        }
    }

    // Job 68: five more friend slots (500 coin), five more card slots (10 gems) and one more arena fight
    // (5 gems); the rows then show the next step's price.
    [Fact]
    public void BuyCapacity()
    {
        using (GameRun run = Shop())
        {
            // rows: [0] the row template, [1] friends, [2] cards, [3] arena fights
            string output = Visit(run, Market + "click MarketUI.OnClickExpansionUIButton\nshow MarketExpansionUI\n"
                + "click MarketExpansionItemTemplate[0].OnClickUIButton\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\n"
                + "click MarketExpansionItemTemplate[1].OnClickUIButton\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\n"
                + "click MarketExpansionItemTemplate[2].OnClickUIButton\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\nshow MarketExpansionUI");
            Assert.Equal(new[] { "BuyFriendNum", "BuyCardNum", "BuyCardRaceCount" },
                run.Server.Calls.Where(c => c.Function.StartsWith("Buy", StringComparison.Ordinal)).Select(c => c.Function).ToArray());
            Assert.All(run.Server.Calls.Where(c => c.Function.StartsWith("Buy", StringComparison.Ordinal)), c => Assert.Equal(1, c.Result));
            Player me = run.StoredShop;
            Assert.Equal((10, 10, 1), (me.FriendNum, me.CardNum, me.BuyCardRace));
            Assert.Equal((10000 - 500, 100 - 10 - 5), (me.Coin, me.Gold));
            string after = output.Substring(output.LastIndexOf("> show MarketExpansionUI", StringComparison.Ordinal));
            Assert.Contains("m_Expansion01UIGrid/003/m_PriceUILabel: 1000", after);
            Assert.Contains("m_Expansion01UIGrid/002/m_PriceUILabel: 20", after);
            Assert.Contains("m_Expansion01UIGrid/001/m_PriceUILabel: 10", after);
        }
    }

    // Job 69: stamina refilled for HPFullPayNum (10) gems.
    [Fact]
    public void RefillStamina()
    {
        using (GameRun run = Shop((s, p) => p.Hp = 4))
        {
            string output = Visit(run, Market + "click MarketUI.OnClickHPUIButton\nshow MessageBoxYesNoUI\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\n"
                + "click MarketUI.OnClickCloseUIButton\nwait 2\nshow TownUI");
            Assert.Contains("m_ContentUILabel: Fill your HP for 10 Gold?", output);
            Assert.Equal(1, run.CallsOf("BuyHPfull").Single().Result);
            Assert.Equal((38, 90), (run.StoredShop.Hp, run.StoredShop.Gold));
            Assert.Contains("m_HPUILabel: 38/38", output);
        }
    }

    // Job 36: Iron Ore picked from the town's material list, enhanced twice (the second time with the
    // gem, which guarantees step 2's best grade), the last step reversed, then reset to none.
    [Fact]
    public void EnhanceReverseAndResetMaterial()
    {
        using (GameRun run = Shop())
        {
            string output = Visit(run, "click TownUI.OnClickMaterialUpgradeUIButton\nclick MaterialListUI.OnClickSlotBtn Material02\nshow MaterialInfoUI\n"
                + "click MaterialInfoUI.OnClickEnhanceBtn\nshow MaterialEnhanceUI\nclick MaterialEnhanceUI.OnClickOKBtn\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\n"
                + "set MaterialEnhanceUI.m_UseGemCheckbox true\nclick MaterialEnhanceUI.OnClickOKBtn\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\n"
                + "click MaterialEnhanceUI.OnClickCloseBtn\nshow MaterialInfoUI\n"
                + "click MaterialInfoUI.OnClickReverseBtn\nclick MaterialEnhanceUI.OnClickOKBtn\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\n"
                + "click MaterialEnhanceUI.OnClickCloseBtn\nclick MaterialInfoUI.OnClickInitialBtn\nclick MaterialEnhanceUI.OnClickOKBtn\nclick MessageBoxYesNoUI.OnClickYesUIButton\nwait 1\n"
                + "click MaterialEnhanceUI.OnClickCloseBtn\nshow MaterialInfoUI");
            // Iron Ore: Hardness 2, Keen 1; step 1 may give Hardness +1 or Keen +1, at 100 coin
            Assert.Contains("m_TargetMaterial/m_TargetNameLabel: Iron Ore", output);
            Assert.Contains("m_AfterMaterial/m_AttribGrid/0/m_ValueLabel: 3~2", output);
            Assert.Contains("m_PaySlot1/m_PayCountLabel: 100", output);
            RecordedCall[] strengthen = run.CallsOf("MaterialStrengthen");
            Assert.Equal(new[] { "0", "1" }, strengthen.Select(c => Field(c, "ensure_max")).ToArray());
            Assert.All(strengthen, c => Assert.Equal(("2", 1), (Field(c, "item_id"), c.Result)));
            // step 1 gave buff 1 (Hardness +1) or 2 (Keen +1); the gem gives step 2's best grade, buff 3
            // (Hardness +1, Keen +1); the list shows the sums
            bool hardness = strengthen[0].Reply.Contains("\"grade_id\":1");
            Assert.True(hardness || strengthen[0].Reply.Contains("\"grade_id\":2"));
            Assert.Contains("\"grade_id\":3", strengthen[1].Reply);
            string info = output.Substring(output.IndexOf("> show MaterialInfoUI", output.IndexOf("m_UseGemCheckbox", StringComparison.Ordinal), StringComparison.Ordinal));
            Assert.Contains("m_TargetMaterial/m_AttribGrid/0/m_ValueLabel: " + (hardness ? 4 : 3), info);
            Assert.Contains("m_TargetMaterial/m_AttribGrid/1/m_ValueLabel: " + (hardness ? 2 : 3), info);
            Assert.Equal(1, run.CallsOf("MaterialReverse").Single().Result);
            Assert.Equal(1, run.CallsOf("MaterialInitial").Single().Result);
            Assert.Empty(run.StoredShop.MaterialUpgrades[2]);
            // 100 + 200 (the steps) + 100 (step 2 reversed) + 50 (step 1 reset) coin, 5 gems for the gem
            Assert.Equal((10000 - 450, 95), (run.StoredShop.Coin, run.StoredShop.Gold));
            string last = output.Substring(output.LastIndexOf("> show MaterialInfoUI", StringComparison.Ordinal));
            Assert.Contains("m_TargetMaterial/m_AttribGrid/0/m_ValueLabel: 2", last);
            Assert.Contains("m_TargetMaterial/m_AttribGrid/1/m_ValueLabel: 1", last);
        }
    }
}
