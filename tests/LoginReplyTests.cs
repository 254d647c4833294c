/*
 * Two tests feed the offline sample Login reply to LoginClientRequest.OnSuccess and then read what
 * GameClient holds. LoginSample gets the reply text by calling the handler's private method
 * through reflection. NewGameClient builds Main and GameClient objects and writes them into their
 * private static instance fields, because OnSuccess finds the client through that static. Each
 * test needs a fresh client, so each calls NewGameClient first, which replaces any instances an
 * earlier test left there.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The Login reply, as the game's own sample in OfflineWebRequestHandler gives it, handed to
/// LoginClientRequest.OnSuccess: a reply with result 1 fills GameClient's player data, any other
/// result leaves it as it was.
/// </summary>
public class LoginReplyTests
{
    private static string LoginSample()
    {
        // The sample reply the game answers Login with in offline mode.
        MethodInfo _Method = typeof(OfflineWebRequestHandler).GetMethod("GetReesultString", BindingFlags.Instance | BindingFlags.NonPublic);
        // The handler's private method takes the request as its one argument, and a new handler is
        // built per call, so no handler state carries from one call to the next.
        LoginClientRequest _Req = new LoginClientRequest("100007632", "pwd");
        return (string)_Method.Invoke(new OfflineWebRequestHandler(), new object[] { _Req });
    }

    private static GameClient NewGameClient()
    {
        // What Main.Start and GameClient.Start would register, without the rest of their start-up.
        GameObject _MainObject = new GameObject("Main");
        Main _Main = _MainObject.AddComponent<Main>();
        typeof(Main).GetField("m_Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, _Main);

        GameObject _ClientObject = new GameObject("GameClient");
        GameClient _Client = _ClientObject.AddComponent<GameClient>();
        // OnSuccess can only store player data on a client registered here; without this line the
        // reply would have nowhere to go.
        typeof(GameClient).GetField("s_Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, _Client);
        return _Client;
    }

    [Fact]
    public void LoginSampleFillsPlayerData()
    {
        GameClient _Client = NewGameClient();
        string _Text = LoginSample();
        // This check keeps the test on the success path, so the assertions below test copying and
        // not refusal.
        Assert.Contains("\"result\":1", _Text);

        LoginClientRequest _Req = new LoginClientRequest("100007632", "pwd");
        _Req.OnSuccess(_Text);

        Assert.Equal(1, _Req.m_Result.Result);
        // Same, not Equal: the client holds the parsed PlayerInfo object itself.
        Assert.Same(_Req.m_Result.PlayerInfo, _Client.PlayerInfoData);
        Assert.Equal(41, _Client.PlayerInfoData.Lv);
        Assert.Equal(664766, _Client.PlayerInfoData.Coin);
        Assert.Equal(9991170, _Client.PlayerInfoData.Gold);
        Assert.Equal("n1n7632", _Client.PlayerInfoData.ShopName);
        Assert.Equal("6666", _Client.Key);

        // "material_str":"1,-1|2,182|3,154|...|60,200|"
        Assert.Equal(60, _Client.MaterialStrList.Count);
        // Entries are "id,num" pairs split on "|". The trailing "|" adds no 61st entry, and "1,-1"
        // shows a negative count passes through unchanged.
        Assert.Equal(1, _Client.MaterialStrList[0].Id);
        Assert.Equal(-1, _Client.MaterialStrList[0].Num);
        Assert.Equal(2, _Client.MaterialStrList[1].Id);
        Assert.Equal(182, _Client.MaterialStrList[1].Num);
        Assert.Equal(60, _Client.MaterialStrList[59].Id);
        Assert.Equal(200, _Client.MaterialStrList[59].Num);

        // "building_str":"1,2|10,2|9,2|"
        Assert.Equal(3, _Client.BuildingStrList.Count);
        // The list keeps the reply's order (1, 10, 9) and is not sorted by id.
        Assert.Equal(new[] { 1, 10, 9 }, _Client.BuildingStrList.ConvertAll(b => b.Id).ToArray());
        Assert.Equal(new[] { 2, 2, 2 }, _Client.BuildingStrList.ConvertAll(b => b.State).ToArray());

        // "general_item_str":"11,9999994|12,9999986|5,654|4,128|", "hang_sell_arm" has 4 weapons,
        // "arms_buff" is null.
        Assert.Equal(4, _Client.GeneralItemStrList.Count);
        Assert.Equal(654, _Client.GeneralItemStrList[2].Num);
        Assert.Equal(4, _Client.HangSellArmList.Count);
        // A null "arms_buff" leaves an empty list rather than null.
        Assert.Empty(_Client.ArmsBuffList);

        // Eight posts in "FBPostInfo", ids 1..8.
        Assert.True(_Client.FBPostInfoMap.ContainsKey(8));
    }

    [Fact]
    public void LoginReplyNotSucceededChangesNothing()
    {
        GameClient _Client = NewGameClient();

        APIResult.PlayerInfo _Before = new APIResult.PlayerInfo { Lv = 3, Coin = 100, MaterialStr = "7,5|" };
        List<APIResult.MaterialStr> _Materials = new List<APIResult.MaterialStr> { new APIResult.MaterialStr { Id = 7, Num = 5 } };
        List<APIResult.BuildingStr> _Buildings = new List<APIResult.BuildingStr>();
        _Client.PlayerInfoData = _Before;
        _Client.MaterialStrList = _Materials;
        _Client.BuildingStrList = _Buildings;
        _Client.Key = "old";

        // The same full reply, but with a result other than 1.
        string _Text = LoginSample().Replace("{\"result\":1,", "{\"result\":2,");
        LoginClientRequest _Req = new LoginClientRequest("100007632", "pwd");
        _Req.OnSuccess(_Text);

        Assert.Equal(2, _Req.m_Result.Result);
        // Identity checks show the old objects were neither replaced nor refilled in place.
        Assert.Same(_Before, _Client.PlayerInfoData);
        Assert.Equal(3, _Client.PlayerInfoData.Lv);
        Assert.Equal(100, _Client.PlayerInfoData.Coin);
        Assert.Same(_Materials, _Client.MaterialStrList);
        Assert.Single(_Client.MaterialStrList);
        Assert.Equal(5, _Client.MaterialStrList[0].Num);
        Assert.Same(_Buildings, _Client.BuildingStrList);
        Assert.Empty(_Client.BuildingStrList);
        Assert.Equal("old", _Client.Key);
    }
}
