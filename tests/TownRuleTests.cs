// The rule the shop-name job rests on, called on the game's class directly: how FilteringSystem cleans a
// shop name (the input box refuses what the filter leaves empty).
using System;
using System.Collections.Generic;
using EntityLibrary;
using Peldevio;
using Xunit;

public class TownRuleTests : IDisposable
{
    const uint SHOP_WORD = 9601, CHAT_WORD = 9602;

    // Rows put in the shared table for one test and taken out again after it.
    readonly List<TableKey> m_Added = new List<TableKey>();

    void AddFilter(uint Key, string Word, bool ShopName)
    {
        TableManager.GetFilteringTable().m_Container[new TableKey(Key)] = new Filtering { Index = Key, String = Word, ShopName = ShopName };
        m_Added.Add(new TableKey(Key));
    }

    public void Dispose()
    {
        foreach (TableKey k in m_Added)
            TableManager.GetFilteringTable().m_Container.Remove(k);
    }

    // A shop name loses every copy of a word flagged for shop names, and keeps words flagged only for the rest.
    [Fact]
    public void ShopNameFilterRemovesFlaggedWordsOnly()
    {
        AddFilter(SHOP_WORD, "qzorbl", true);
        AddFilter(CHAT_WORD, "vexmor", false);
        Assert.Equal("Iron  Lotus", FilteringSystem.ReplaceFilteringString("Iron qzorbl Lotusqzorbl", FilteringSystem.Type.ET_SHOP_NAME));
        Assert.Equal("vexmor Forge", FilteringSystem.ReplaceFilteringString("vexmor Forge", FilteringSystem.Type.ET_SHOP_NAME));
        Assert.Equal(" Forge", FilteringSystem.ReplaceFilteringString("vexmor Forge", FilteringSystem.Type.ET_ALL));
        Assert.Equal(string.Empty, FilteringSystem.ReplaceFilteringString("qzorbl", FilteringSystem.Type.ET_SHOP_NAME));
    }
}
