/*
 * Holds the account and player requests. These cover creating a player, logging in, inheriting an
 * account, levelling up, renaming, tutorial progress, the login reward and user info. They also
 * cover shop purchases and buying extra friend slots, card slots and card race entries.
 * CreatePlayer, Login and InheritAccount derive from ClientRequest, and the rest derive from
 * WebClientRequest. Each constructor fills Parameters; each OnSuccess parses the JSON reply,
 * treats Result 1 as success and hands the code to Main's HandleCommonResult. Login stores the
 * server's PlayerInfo as GameClient.PlayerInfoData, the object that the level, name, tutorial and
 * purchase handlers later adjust in place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

public class CreatePlayerClientRequest : ClientRequest
{
    public const string FUNCTION_NAME = "CreatePlayer";

    public APIResult.CreatePlayer m_Result = null;

    /// <summary>
    /// Set whenever fbid is anything other than the string -1; the constructor treats -1 as
    /// creating a player without an fbid.
    /// </summary>
    public bool m_bBindFB = false;

    public CreatePlayerClientRequest(string fbid, string name)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_CreatePlayer;

        if (fbid != "-1")
        {
            m_bBindFB = true;
        }
        
        // Unlike the other requests, this one also repeats the function name in an API parameter.
        Parameters["API"] = FUNCTION_NAME;
        Parameters["fbid"] = fbid;
        Parameters["name"] = name;
    }

    public override void OnSuccess(string Text)
    {
        // Success only logs. The parsed reply stays in m_Result, and the bind choice stays in
        // m_bBindFB.
        m_Result = JsonHelper.DeserializeObject<APIResult.CreatePlayer>(Text);
        if (m_Result.Result == 1)
        {
            if (ClientRequest.m_IsShowLog) Debug.Log("Text:" + Text);
        }
        else
        {
            Debug.LogError("CreatePlayer, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }

    public enum EBindResult
    {
        EBR_SUCCESS   = 1,      // 1=登入並綁定成功
        EBR_DUPLICATE = 2,      // 2=登入並綁定，帳號重複需選擇
        EBR_NO_DATA   = 3,      // 3=登入成功
        EBR_FAIL      = 4,      // 4=登入並綁定，失敗通常是發生錯誤或是綁定無效
    }

    public enum EBindRewardResult
    {
        EBRR_GET = 1,           // 可以領取獎勵
        EBRR_RECEIVED = 2,      // 已領取
        EBRR_CANT_GET = 3,      // 不可領取
    }

    public enum EResult
    {
        ER_FBID_EXIST   = 0,    // fbid已經存在，且切換角色成功，返回PlayerInfo及Login之欄位，以及fb_bind_code
        ER_SUCCESS      = 1,    // 登入成功
        ER_MISS_ARGUMENT= 2,    // 參數遺失
    }
}

public class LoginClientRequest : ClientRequest
{
    public const string FUNCTION_NAME = "Login";

    public APIResult.Login m_Result = null;

    /// <summary>
    /// The credentials are kept so they can be written to PlayerPrefs only after the server accepts
    /// them.
    /// </summary>
    string m_UID = string.Empty;
    string m_PWD = string.Empty;

    public LoginClientRequest(string uid, string pwd)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_Login;

        m_UID = uid;
        m_PWD = pwd;

        Parameters["uid"] = uid;
        Parameters["pwd"] = pwd;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.Login>(Text);
        
        // This log runs before the result check. With logging on, a failed reply is therefore
        // printed twice: once here and once as an error.
        if (ClientRequest.m_IsShowLog) UnityEngine.Debug.Log(StringFunction.Time + "Login, Text:" + Text);

        if (m_Result.Result == 1)
        {
            // HpUpdate arrives as a Unix timestamp and is converted to a DateTime before being
            // stored as HpUpdateTime.
            GameClient.GetGameClient().HpUpdateTime = QuamezoHelper.UnixTimeStampToDateTime(m_Result.PlayerInfo.HpUpdate);

            // HangSellTime further down is read back from this stored object, so this assignment
            // has to come first.
            GameClient.GetGameClient().PlayerInfoData = m_Result.PlayerInfo;

            // For FB好友邀請
            GameClient.GetGameClient().GetFBPostInfoList(m_Result);

            // For 道具(素材)的Dictionary To List
            GameClient.GetGameClient().InitConvertArrayToList();

            // 儲存Key
            GameClient.GetGameClient().Key = m_Result.Key;

            // 紀錄本機跟Server的時間差
            GameClient.GetGameClient().ServerDeltaTime = (int)(QuamezoHelper.UnixTimeStampToDateTime(m_Result.SysTime) - DateTime.Now).TotalSeconds;

            // The delta computed just above is server time minus local time, truncated to whole
            // seconds. A server time of 12:00:30 against a local 12:00:00 gives 30, and a server
            // behind local time gives a negative value.
            GameClient.GetGameClient().HangSellTime = QuamezoHelper.UnixTimeStampToDateTime(GameClient.GetGameClient().PlayerInfoData.HangSellTime);

            if (ClientRequest.m_IsShowLog) UnityEngine.Debug.Log("ConnectId = " + m_Result.PlayerInfo.ConnectId);    // 新增cid參數(connectid) for uniquid

            // 做Local暱存
            PlayerPrefs.SetString("PLAYER_ID", m_UID);
            PlayerPrefs.SetString("PLAYER_PASSWORD", m_PWD);
            // Runs only on success. PlayerPrefs.Save writes both stored values to disk immediately
            // instead of waiting for the application to quit.
            PlayerPrefs.Save();
        }
        else
        {
            Debug.LogError("Login, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }

}

public class InheritAccountClientRequest : ClientRequest
{
    public const string FUNCTION_NAME = "InheritAccount";

    public enum EInheritResult
    {
        EIR_SUCCESS = 1,
        EIR_NOT_FOUND = 2,  // 未找到FB UID, 繼承帳號失敗
    }

    public string m_sFBUID;
    public APIResult.InheritAccount m_Result = null;

	public InheritAccountClientRequest( string sFBUID )
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_InheritAccount;

        m_sFBUID = sFBUID;
        Parameters["fbid"] = sFBUID;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.InheritAccount>(Text);
        // A successful inherit changes no local state here. The outcome is only available through
        // m_Result.
        if (m_Result.Result == 1)
        {

        }
        else
        {
            Debug.LogError("InheritAccount, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }

}

public class LvupWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "Lvup";

    public APIResult.Lvup m_Result = null;

    public LvupWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_Lvup;
    }

    public override void OnSuccess(string Text)
    {
        // As in Login, the reply is logged before the result check.
        m_Result = JsonHelper.DeserializeObject<APIResult.Lvup>(Text);

        if (ClientRequest.m_IsShowLog) Debug.Log(StringFunction.Time + "Lvup, Text:" + Text);

        if (m_Result.Result == 1)
        {
            // Order matters here. The EXP cost is taken from the current level's row before Lv is
            // raised, and the rewards come from the new level's row. With Lv 5, Exp 1200 and a
            // level-5 NeedEXP of 1000, Exp becomes 200, Lv becomes 6, and the level-6 rewards are
            // added.
            GameClient.GetGameClient().PlayerInfoData.Exp -= (int)EntityLibrary.TableManager.GetLevelTemplate((uint)GameClient.GetGameClient().PlayerInfoData.Lv).NeedEXP;
            GameClient.GetGameClient().PlayerInfoData.Lv++;

            EntityLibrary.LevelTemplate LevelTable = EntityLibrary.TableManager.GetLevelTemplate((uint)GameClient.GetGameClient().PlayerInfoData.Lv);

            // Levelling up also refills HP locally.
            GameClient.GetGameClient().SetFullHp();

            GameClient.GetGameClient().AddItemByItemID(LevelTable.RewardIdx1, (int)LevelTable.RewardNum1);
            GameClient.GetGameClient().AddItemByItemID(LevelTable.RewardIdx2, (int)LevelTable.RewardNum2);
            GameClient.GetGameClient().AddItemByItemID(LevelTable.RewardIdx3, (int)LevelTable.RewardNum3);
        }
        else
        {
            Debug.LogError("Lvup, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }

}

public class SetNameWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "SetName";

    /// <summary>
    /// The name is kept so the local ShopName changes only after the server accepts it. bNeedCost
    /// is never sent; it only decides whether gold is deducted locally.
    /// </summary>
    private string m_ShopName = null;
    private bool m_bNeedCost = false;

    public APIResult.SetName m_Result = null;

    public SetNameWebClientRequest(string ShopName, bool bNeedCost)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_SetName;

        m_ShopName = ShopName;
        m_bNeedCost = bNeedCost;

        Parameters["name"] = ShopName;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.SetName>(Text);

        if (ClientRequest.m_IsShowLog) Debug.Log(StringFunction.Time + "SetName, Text:" + Text);

        if (m_Result.Result == 1)
        {
            // 修改Client資料
            GameClient.GetGameClient().PlayerInfoData.ShopName = m_ShopName;

            if (m_bNeedCost)
            {
                // Gold is clamped at zero. With 30 gold and a SetNameCost of 50, the result would
                // be -20, so Gold is set to 0 and an error is logged.
                GameClient.GetGameClient().PlayerInfoData.Gold -= EntityLibrary.TableManager.GetParameterData().SetNameCost;
                if (GameClient.GetGameClient().PlayerInfoData.Gold < 0)
                {
                    GameClient.GetGameClient().PlayerInfoData.Gold = 0;
                    Debug.LogError("GameClient.GetGameClient().PlayerInfoData.Gold < 0");
                }
            }
        }
        else
        {
            Debug.LogError("SetName, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}

public class TeachingWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "Teaching";

    public int m_nBitIndex = 0;

    public APIResult.Teaching m_Result = null;

    public TeachingWebClientRequest(int nBitIndex)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_Teaching;

        m_nBitIndex = nBitIndex;

        // The bit index itself is what is sent as teach_id.
        Parameters["teach_id"] = nBitIndex.ToString();
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.Teaching>(Text);

        if (ClientRequest.m_IsShowLog) Debug.Log(StringFunction.Time + "Teaching, Text:" + Text);

        if (m_Result.Result == 1)
        {
            // TeachFlag is copied into a local because SetBitValue takes its value by ref. The
            // result is then written back with this tutorial's bit set.
            int nValue = GameClient.GetGameClient().PlayerInfoData.TeachFlag;
            Flags.SetBitValue(ref nValue, (int)m_nBitIndex, true);
            GameClient.GetGameClient().PlayerInfoData.TeachFlag = nValue;
        }
        else
        {
            Debug.LogError("Teaching, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}

public class LoginRewardWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "LoginReward";
    public enum EGetRewardType
    {
        EGRT_CanGetReward = 0,
        EGRT_NoReward = 1,
    }

    public APIResult.LoginReward m_Result = null;

    public LoginRewardWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_LoginReward;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.LoginReward>(Text);

        if (ClientRequest.m_IsShowLog) Debug.Log(StringFunction.Time + "LoginReward, Text:" + Text);

        if (m_Result.Result == 1)
        {
            // The reward flag is set before any items are granted. Each index from ELRI_1 to
            // ELRI_3 inclusive is then looked up in LoginRewardUI using the player's
            // LoginRewardCount.
            GameClient.GetGameClient().SetLoginRewardFlag();

            // 給獎勵
            for (int index = (int)ELoginRewardIndex.ELRI_1; index <= (int)ELoginRewardIndex.ELRI_3; index++)
            {
                int num = GameClient.GetGameClient().PlayerInfoData.LoginRewardCount;
                uint ItemID = LoginRewardUI.GetRewardItemID(num, index);
                uint ItemCount = LoginRewardUI.GetRewardItemCount(num, index);

                // An item ID of 0 means this slot has no reward, so it is skipped.
                if (ItemID != 0)
                {
                    GameClient.GetGameClient().AddItemByItemID(ItemID, (int)ItemCount);
                }
            }
        }
        else
        {
            Debug.LogError("LoginReward, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }

}

public class UserInfoWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "UserInfo";

    public APIResult.UserInfo m_Result = null;

    public UserInfoWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_UserInfo;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.UserInfo>(Text);

        if (ClientRequest.m_IsShowLog) Debug.Log(StringFunction.Time + "UserInfo, Text:" + Text);

        // Success changes nothing locally; the reply is kept in m_Result.
        if (m_Result.Result == 1)
        {
        }
        else
        {
            Debug.LogError("UserInfo, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }

}

// 購買商店商品
public class ShopBuyWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "ShopBuy";

    private uint m_ShopTemplateID = 0;

    public APIResult.ShopBuy m_Result = null;

    public ShopBuyWebClientRequest(uint ShopTemplateID)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_ShopBuy;

        m_ShopTemplateID = ShopTemplateID;

        Parameters["item_id"] = ShopTemplateID.ToString();
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.ShopBuy>(Text);
        if (m_Result.Result == 1)
        {
            if (ClientRequest.m_IsShowLog) Debug.Log(StringFunction.Time + "ShopBuy, Text:" + Text);

            // SimBuyShopResult applies the purchase of this shop template to local data once the
            // server has accepted it.
            GameClient.GetGameClient().SimBuyShopResult(m_ShopTemplateID);
        }
        else
        {
            Debug.LogError("ShopBuy, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }

}

public class BuyFriendNumWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "BuyFriendNum";

    private uint m_FriendNumAddTemplateID = 0;

    public APIResult.BuyFriendNum m_Result = null;

    public BuyFriendNumWebClientRequest(uint FriendNumAddTemplateID)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_BuyFriendNum;

        // The template ID is kept only for local use; this constructor adds no parameters for the
        // server.
        m_FriendNumAddTemplateID = FriendNumAddTemplateID;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.BuyFriendNum>(Text);
        if (m_Result.Result == 1)
        {
            if (ClientRequest.m_IsShowLog) Debug.Log(StringFunction.Time + "BuyFriendNum, Text:" + Text);            

            EntityLibrary.FriendNumAddTemplate _FriendNumAddTemplate;

            _FriendNumAddTemplate = EntityLibrary.TableManager.GetFriendNumAddTemplate(m_FriendNumAddTemplateID);
            if (_FriendNumAddTemplate == null)
            {
                Debug.LogError("_FriendNumAddTemplate == null, m_FriendNumAddTemplateID:" + m_FriendNumAddTemplateID);
                // Returning here skips the local deduction and HandleCommonResult.
                return;                
            }
            if (ClientRequest.m_IsShowLog) Debug.Log("扣道具 ID:" + ((EItemID)_FriendNumAddTemplate.PayID).ToString());
            GameClient.GetGameClient().ReduceItemByItemID(_FriendNumAddTemplate.PayID, (int)_FriendNumAddTemplate.PayNum);

            if (ClientRequest.m_IsShowLog) Debug.Log("增加朋友數量");
            // FriendNum is assigned the template ID value itself rather than being increased by an
            // amount.
            GameClient.GetGameClient().PlayerInfoData.FriendNum = (int)m_FriendNumAddTemplateID;
        }
        else
        {
            Debug.LogError("BuyFriendNum, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }

}

public class BuyCardNumWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "BuyCardNum";

    private uint m_CardNumAddTemplateID = 0;

    public APIResult.BuyCardNum m_Result = null;

    public BuyCardNumWebClientRequest(uint CardNumAddTemplateID)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_BuyCardNum;

        // As with the friend purchase, no parameters are sent, and the ID is used only after a
        // successful reply.
        m_CardNumAddTemplateID = CardNumAddTemplateID;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.BuyCardNum>(Text);
        if (m_Result.Result == 1)
        {
            if (ClientRequest.m_IsShowLog) Debug.Log(StringFunction.Time + "BuyCardNum, Text:" + Text);

            EntityLibrary.CardNumAddTemplate _CardNumAddTemplate = EntityLibrary.TableManager.GetCardNumAddTemplate(m_CardNumAddTemplateID);
            if (_CardNumAddTemplate == null)
            {
                Debug.LogError("_CardNumAddTemplate == null, m_CardNumAddTemplateID:" + m_CardNumAddTemplateID);
                // Returning here also skips HandleCommonResult.
                return;
            }
            if (ClientRequest.m_IsShowLog) Debug.Log("扣道具 ID:" + ((EItemID)_CardNumAddTemplate.PayID).ToString());
            GameClient.GetGameClient().ReduceItemByItemID(_CardNumAddTemplate.PayID, (int)_CardNumAddTemplate.PayNum);

            if (ClientRequest.m_IsShowLog) Debug.Log("增加卡片數量");
            // CardNum takes the template ID value directly, the same way FriendNum is set.
            GameClient.GetGameClient().PlayerInfoData.CardNum = (int)m_CardNumAddTemplateID;
        }
        else
        {
            Debug.LogError("BuyCardNum, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }

}

public class BuyCardRaceCountWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "BuyCardRaceCount";

    private uint m_CardRaceAddTimesTemplateID = 0;

    public APIResult.BuyCardRaceCount m_Result = null;

    public BuyCardRaceCountWebClientRequest( uint CardRaceAddTimesTemplateID)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_BuyCardRaceCount;

        // The ID is used only locally after success, and no parameters are added.
        m_CardRaceAddTimesTemplateID = CardRaceAddTimesTemplateID;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.BuyCardRaceCount>(Text);
        if (m_Result.Result == 1)
        {
            if (ClientRequest.m_IsShowLog) Debug.Log(StringFunction.Time + "BuyCardRaceCount, Text:" + Text);

            EntityLibrary.CardRaceAddTimesTemplate _CardRaceAddTimesTemplate = EntityLibrary.TableManager.GetCardRaceAddTimesTemplate(m_CardRaceAddTimesTemplateID);
            if (_CardRaceAddTimesTemplate == null)
            {
                Debug.LogError("_CardRaceAddTimesTemplate == null, m_CardRaceAddTimesTemplateID:" + m_CardRaceAddTimesTemplateID);
                // A missing template returns before any deduction and before HandleCommonResult.
                return;
            }

            // PayNum of item PayID is removed first, and only then are the race count and the
            // purchase counter raised.
            GameClient.GetGameClient().ReduceItemByItemID(_CardRaceAddTimesTemplate.PayID, (int)_CardRaceAddTimesTemplate.PayNum);            
            GameClient.GetGameClient().PlusCardRaceCount();     // 卡片比賽次數量+1
            GameClient.GetGameClient().PlayerInfoData.BuyCardRace += 1;     // 購買次數+1
        }
        else
        {
            Debug.LogError("BuyCardRaceCount, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }

}
