/*
 * Answers client requests locally with JSON text and reports every reply as a success.
 * HandleRequest picks the text by m_UseTextResult: either a fixed string looked up by the
 * request's enum type in GetReesultString, or a switch on the function name that calls an On*
 * builder, which marks an APIResult object successful and serializes it with Json.NET. Both paths
 * end in SuccessCallback, which hands the text to the request and then, when it can, to the
 * request's target GameObject. On the text path a login also runs _HandleManualAdjust before that
 * callback.
 */
using UnityEngine;
using System.Security.Cryptography;

/// <summary>
/// Overrides HandleRequest from ClientRequestHandler; its only instance field is the path switch
/// below, so nothing carries over from one request to the next.
/// </summary>
public class OfflineWebRequestHandler : ClientRequestHandler
{
    private const string LOG_SCOPE = "OfflineWebRequestHandler ";

    /// <summary>
    /// Selects the reply source in HandleRequest: true takes the canned text from GetReesultString
    /// and returns early, while false goes through the GameClient timestamp step and the
    /// function-name switch. It starts true.
    /// </summary>
    private bool m_UseTextResult = true;

    public OfflineWebRequestHandler()
    {

    }

    /// <summary>
    /// Builds the reply synchronously and has no failure outcome: apart from a null request, each
    /// call ends in exactly one SuccessCallback, even when no reply text was found.
    /// </summary>
    public override void HandleRequest(ClientRequest Req)
    {
        // A null request is dropped with no reply, no callback and no log.
        if (Req == null) return;

        // Stays empty when neither lookup knows the request, and that empty text is still passed
        // to SuccessCallback.
        string szResult = string.Empty;

        if (m_UseTextResult)
        {
            // Keyed by Req.m_eFunction, while the switch below uses the Req.Function string, so
            // the two paths identify the same request by different fields.
            szResult = GetReesultString(Req);
            // Runs before SuccessCallback, so for a login the waiting UI is already hidden and
            // ChangeStage has already been called by the time Req.OnSuccess and any SendMessage
            // receiver see the reply.
            _HandleManualAdjust(Req);
            SuccessCallback(Req, szResult);
            // Returning here keeps the text path from also running the timestamp step and the
            // switch, which would call SuccessCallback a second time for the same request.
            return;
        }

        // The timestamp is refreshed only when the shared GameClient has a non-null Key; with no
        // key this step and its log are skipped but the switch below still runs.
        if (GameClient.GetGameClient().Key != null)
        {           
            GameClient.GetGameClient().UpdateTimeStamp();

            // Reads the account_uid and timestamp entries from Req.Parameters for the log only;
            // none of the builders below look at them.
            Debug.Log("AccountUID = " + Req.Parameters["account_uid"] + " timestamp = " + Req.Parameters["timestamp"]);
        }

        // Matches the function name exactly and case-sensitively; a name not listed here leaves
        // szResult empty and falls through to the callback.
        switch (Req.Function)
        {
            // Each case calls one builder that ignores the request's contents, so a given function
            // name always yields the same reply.
            case "CreatePlayer":                
                szResult = OnCreatePlayer(Req);
                break;
            case "Login":
                szResult = OnLogin(Req);                
                break;
            case "Lvup":
                szResult = OnLvup(Req);
                break;
            case "FacilityBuy":
                szResult = OnFacilityBuy(Req);
                break;
            case "FacilityUnlock":
                szResult = OnFacilityUnlock(Req);
                break;
            case "FacilityEquip":
                szResult = OnFacilityEquip(Req);
                break;
            case "MaterialBuy":
                szResult = OnMaterialBuy(Req);
                break;
            case "MaterialSell":
                szResult = OnMaterialSell(Req);
                break;
            case "AddSearch":
                szResult = OnAddSearch(Req);
                break;
            // The order is reported as verified whatever Req holds, since OnVerifyOrder reads
            // nothing from it.
            case "VerifyOrder":
                szResult = OnVerifyOrder(Req);
                break;
            // The only case whose builder returns data beyond the success flag.
            case "AdvBookGet":
                szResult = OnAdvBookGet(Req);
                break;
            case "AdvBookDel":
                szResult = OnAdvBookDel(Req);
                break;
            case "AdvBookFinish":
                szResult = OnAdvBookFinish(Req);
                break;
            case "AdvBookSpeedUp":
                szResult = OnAdvBookSpeedUp(Req);
                break;
        }        
        // Reached after every case and after no match alike, so an unknown function name still
        // counts as a success with an empty reply.
        SuccessCallback(Req, szResult);
    }

    /// <summary>
    /// Folds each UTF-16 char of TargetString into a 64-bit value: start from a fixed seed, add the
    /// char's code, then multiply by a fixed factor. The result depends on char order, an empty
    /// string returns the seed unchanged, and a null string throws at the Length read.
    /// </summary>
    static ulong Hash(string TargetString)
    {
        ulong ret = 3074457345618258791;
        for (int i = 0; i < TargetString.Length; i++)
        {
            // The char converts to its numeric code, so for 'A' this adds 65 before the multiply.
            ret += TargetString[i];
            // Overflow wraps modulo 2^64 in C#'s default unchecked context rather than throwing.
            ret *= 3074457345618258799;
        }
        return ret;
    }

    /// <summary>
    /// Only ECRT_Login has a follow-up here: it hides Main's waiting UI and then calls ChangeStage
    /// with the TownStage instance and true; every other request type passes through with no
    /// effect.
    /// </summary>
    void _HandleManualAdjust(ClientRequest Req)
    {
        EClientRequestType eReq = Req.m_eFunction;
        if (eReq == EClientRequestType.ECRT_Login)
        {
            Main.GetInstance().m_WaitingUI.ShowUI(false);
            Main.GetInstance().ChangeStage(TownStage.GetInstance(), true);
        }
    }

    #region 回傳資料
    /// <summary>
    /// Like every builder in this region except OnAdvBookGet, ignores Req, sets only Result to
    /// WebClientRequest.RESULT_SUCCESS and leaves the other APIResult members at their defaults,
    /// which Json.NET writes out as nulls or zeros unless the type's own attributes say otherwise.
    /// </summary>
    string OnCreatePlayer(ClientRequest Req)
    {

        APIResult.CreatePlayer Result = new APIResult.CreatePlayer
        {
            Result = WebClientRequest.RESULT_SUCCESS,
        };        

        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }

    /// <summary>
    /// Unlike the canned login text in GetReesultString, this reply carries only the success flag,
    /// and the switch path never calls _HandleManualAdjust, so no stage change follows a login
    /// handled here.
    /// </summary>
    string OnLogin(ClientRequest Req)
    {        
        APIResult.Login Result = new APIResult.Login
        {
            Result = WebClientRequest.RESULT_SUCCESS,
        };
        
        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }
    string OnLvup(ClientRequest Req)
    {
        APIResult.Lvup Result = new APIResult.Lvup
        {
            Result = WebClientRequest.RESULT_SUCCESS,           
        };

        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }
    string OnFacilityBuy(ClientRequest Req)
    {
        APIResult.FacilityBuy Result = new APIResult.FacilityBuy
        {
            Result = WebClientRequest.RESULT_SUCCESS,
        };

        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }
    string OnFacilityUnlock(ClientRequest Req)
    {
        APIResult.FacilityUnlock Result = new APIResult.FacilityUnlock
        {
            Result = WebClientRequest.RESULT_SUCCESS,
        };

        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }
    string OnFacilityEquip(ClientRequest Req)
    {
        APIResult.FacilityEquip Result = new APIResult.FacilityEquip
        {
            Result = WebClientRequest.RESULT_SUCCESS,
        };

        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }
    string OnMaterialBuy(ClientRequest Req)
    {
        APIResult.MaterialBuy Result = new APIResult.MaterialBuy
        {
            Result = WebClientRequest.RESULT_SUCCESS,            
        };

        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }
    /// <summary>
    /// Reports the sale as accepted without checking any amount or item in Req.
    /// </summary>
    string OnMaterialSell(ClientRequest Req)
    {
        APIResult.MaterialSell Result = new APIResult.MaterialSell
        {
            Result = WebClientRequest.RESULT_SUCCESS,
        };

        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }
    string OnAddSearch(ClientRequest Req)
    {
        APIResult.AddSearch Result = new APIResult.AddSearch
        {
            Result = WebClientRequest.RESULT_SUCCESS,
        };

        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }
    string OnClearSearch(ClientRequest Req)
    {
        APIResult.ClearSearch Result = new APIResult.ClearSearch
        {
            Result = WebClientRequest.RESULT_SUCCESS,
        };

        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }
    /// <summary>
    /// Every order passes, since nothing in Req is read.
    /// </summary>
    string OnVerifyOrder(ClientRequest Req)
    {
        APIResult.VerifyOrder Result = new APIResult.VerifyOrder
        {
            Result = WebClientRequest.RESULT_SUCCESS,
        };

        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }
    /// <summary>
    /// Builds exactly three entries with Idx 0, 1 and 2 and AddMinutes of i * 3, that is 0, 3 and
    /// 6; the array length and the loop bound are both 3 and must change together.
    /// </summary>
    string OnAdvBookGet(ClientRequest Req)
    {
        APIResult.AdvBookGet Result = new APIResult.AdvBookGet();
        Result.Result = WebClientRequest.RESULT_SUCCESS;
        Result.MyBraveAdv = new APIResult.MyBraveAdv[3];
        for(int i = 0; i < 3; i++)
        {            
            Result.MyBraveAdv[i] = DebugAdventureBooktData(i, i * 3);
        }
        
        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }
    /// <summary>
    /// Fills one entry whose NpcId, NpcNeed, ForgeAttr and Node are the same for every call; only
    /// Idx and StartTime vary. Each comma-separated string holds eight fields.
    /// </summary>
    APIResult.MyBraveAdv DebugAdventureBooktData(int ID, int AddMinutes = 0)
    {
        APIResult.MyBraveAdv Data = new APIResult.MyBraveAdv();
        Data.Idx = ID;
        Data.NpcId = 1;
        Data.NpcNeed = "5,10,0,0,0,0,0,0";
        Data.ForgeAttr = "5,10,10,10,10,10,10,0";
        Data.Node = "3,7,0,0,0,0,0,0";
        Data.StartTime = "1138614504";

        // StartTime ends up as whatever QuamezoHelper.GetNowTimeString returns for AddMinutes, and
        // that is the value serialized into the reply.
        Data.StartTime = QuamezoHelper.GetNowTimeString(AddMinutes);
        return Data;
    }
    /// <summary>
    /// Reports the entry as deleted while OnAdvBookGet keeps returning the same three entries.
    /// </summary>
    string OnAdvBookDel(ClientRequest Req)
    {
        APIResult.AdvBookDel Result = new APIResult.AdvBookDel
        {
            Result = WebClientRequest.RESULT_SUCCESS,
        };

        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }
    string OnAdvBookFinish(ClientRequest Req)
    {
        APIResult.AdvBookFinish Result = new APIResult.AdvBookFinish
        {
            Result = WebClientRequest.RESULT_SUCCESS,
        };

        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }
    string OnAdvBookSpeedUp(ClientRequest Req)
    {
        APIResult.AdvBookSpeedUp Result = new APIResult.AdvBookSpeedUp
        {
            Result = WebClientRequest.RESULT_SUCCESS,
        };

        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }
    /// <summary>
    /// Same shape as the other single-flag builders: only Result is set before serializing.
    /// </summary>
    string OnAddSell(ClientRequest Req)
    {
        APIResult.AddSell Result = new APIResult.AddSell
        {
            Result = WebClientRequest.RESULT_SUCCESS,
        };

        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }
    string OnGatherArms(ClientRequest Req)
    {
        APIResult.GatherArms Result = new APIResult.GatherArms
        {
            Result = WebClientRequest.RESULT_SUCCESS,
        };

        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }
    string OnUnloadSell(ClientRequest Req)
    {
        APIResult.UnloadSell Result = new APIResult.UnloadSell
        {
            Result = WebClientRequest.RESULT_SUCCESS,
        };

        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }
    string OnCollectReward(ClientRequest Req)
    {
        APIResult.CollectReward Result = new APIResult.CollectReward
        {
            Result = WebClientRequest.RESULT_SUCCESS,
        };

        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }
    string OnCollectBuff(ClientRequest Req)
    {
        APIResult.CollectBuff Result = new APIResult.CollectBuff
        {
            Result = WebClientRequest.RESULT_SUCCESS,
        };

        return Newtonsoft.Json.JsonConvert.SerializeObject(Result);
    }
    #endregion

    /// <summary>
    /// Delivers Text in two steps: Req.OnSuccess always runs first, then the reply goes to the
    /// target GameObject only if it exists, is active in the hierarchy and has a non-empty callback
    /// name; an inactive object quietly misses the message.
    /// </summary>
    public void SuccessCallback(ClientRequest Req, string Text)
    {
        if (Req == null) return;
        Debug.Log("OfflineWebRequestHandler SuccessCallback, SuccessCallback:" + Req.SuccessCallback + ", Text:" + Text);
        // Runs even when Text is empty, so the request's own success handler has to cope with an
        // empty reply.
        Req.OnSuccess(Text);

        if (Req.TargetGameObject != null && Req.TargetGameObject.activeInHierarchy && Req.SuccessCallback != string.Empty)
        {            
            // Passes the whole Req rather than Text, and Unity calls the named method on every
            // MonoBehaviour of that GameObject; DontRequireReceiver means a missing method is
            // ignored rather than reported as an error.
            Req.TargetGameObject.SendMessage(Req.SuccessCallback, Req, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Maps a request type to a fixed JSON reply; six types have one and any other type returns an
    /// empty string. The texts are constants, so repeated calls return identical data, including
    /// identical sys_time values.
    /// </summary>
    private string GetReesultString(ClientRequest Req)
    {
        string result = string.Empty;
        switch (Req.m_eFunction)
        {
            case EClientRequestType.ECRT_InviteCountInfo:
                result = "{\"result\":1,\"reward_flag\":\"0\",\"invite_num\":\"0\",\"sys_time\":1445225609}";
                break;

            case EClientRequestType.ECRT_CardsInfo:
                result = "{\"result\":1,\"cards_data\":[{\"id\":\"3\",\"card_id\":\"2\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"5801,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"101050604\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"4\",\"card_id\":\"1\",\"lv_type\":\"1\",\"card_lv\":\"50\",\"card_exp\":\"2939\",\"skill1\":\"1001,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"10\",\"card_id\":\"911\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"0,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"15\",\"card_id\":\"20\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"10032,1,0\",\"skill2\":\"5421,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"16\",\"card_id\":\"16\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"5102,1,0\",\"skill2\":\"1001,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"20\",\"card_id\":\"32\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"5231,1,0\",\"skill2\":\"1032,1,0\",\"skill3\":\"10101,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"22\",\"card_id\":\"6\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"5001,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"25\",\"card_id\":\"70\",\"lv_type\":\"1\",\"card_lv\":\"50\",\"card_exp\":\"2450\",\"skill1\":\"1713,1,0\",\"skill2\":\"10322,1,0\",\"skill3\":\"5073,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"27\",\"card_id\":\"46\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"1041,1,0\",\"skill2\":\"5821,1,0\",\"skill3\":\"10981,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"28\",\"card_id\":\"69\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"10062,1,0\",\"skill2\":\"1022,1,0\",\"skill3\":\"5732,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"29\",\"card_id\":\"37\",\"lv_type\":\"1\",\"card_lv\":\"50\",\"card_exp\":\"4403\",\"skill1\":\"1531,1,0\",\"skill2\":\"5051,1,0\",\"skill3\":\"10162,1,0\",\"weapon\":\"103020102\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"31\",\"card_id\":\"54\",\"lv_type\":\"1\",\"card_lv\":\"50\",\"card_exp\":\"2179\",\"skill1\":\"5821,1,0\",\"skill2\":\"10341,1,0\",\"skill3\":\"1561,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"32\",\"card_id\":\"59\",\"lv_type\":\"1\",\"card_lv\":\"50\",\"card_exp\":\"5205\",\"skill1\":\"10051,1,0\",\"skill2\":\"1331,1,0\",\"skill3\":\"5571,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"35\",\"card_id\":\"24\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"1801,1,0\",\"skill2\":\"10031,1,0\",\"skill3\":\"5181,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"36\",\"card_id\":\"914\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"0,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"37\",\"card_id\":\"914\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"0,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"46\",\"card_id\":\"3\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"1112,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"53\",\"card_id\":\"10\",\"lv_type\":\"1\",\"card_lv\":\"29\",\"card_exp\":\"43\",\"skill1\":\"1021,1,0\",\"skill2\":\"15051,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"54\",\"card_id\":\"7\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"1102,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"55\",\"card_id\":\"18\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"1101,1,0\",\"skill2\":\"10111,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"56\",\"card_id\":\"16\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"5001,1,0\",\"skill2\":\"1031,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"57\",\"card_id\":\"1\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"1001,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"58\",\"card_id\":\"13\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"1121,1,0\",\"skill2\":\"5111,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"59\",\"card_id\":\"51\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"10161,1,0\",\"skill2\":\"1321,1,0\",\"skill3\":\"5221,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"60\",\"card_id\":\"36\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"5302,1,0\",\"skill2\":\"1101,1,0\",\"skill3\":\"10171,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"61\",\"card_id\":\"5\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"1111,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"62\",\"card_id\":\"5\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"1121,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"63\",\"card_id\":\"17\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"5831,1,0\",\"skill2\":\"1212,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"64\",\"card_id\":\"2\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"5801,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"65\",\"card_id\":\"5\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"1101,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"66\",\"card_id\":\"13\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"1121,1,0\",\"skill2\":\"5812,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"67\",\"card_id\":\"912\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"0,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_gi";
                // Appends the rest of the text begun on the line above; the split falls inside a
                // key name, so neither half is valid JSON on its own and both must be edited
                // together.
                result = result + "ve_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"68\",\"card_id\":\"913\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"0,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"69\",\"card_id\":\"913\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"0,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"70\",\"card_id\":\"911\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"0,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"71\",\"card_id\":\"911\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"0,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"72\",\"card_id\":\"911\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"0,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"73\",\"card_id\":\"911\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"0,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"74\",\"card_id\":\"913\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"0,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"75\",\"card_id\":\"911\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"0,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"76\",\"card_id\":\"912\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"0,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"},{\"id\":\"77\",\"card_id\":\"7\",\"lv_type\":\"1\",\"card_lv\":\"1\",\"card_exp\":\"0\",\"skill1\":\"1112,1,0\",\"skill2\":\"0,1,0\",\"skill3\":\"0,1,0\",\"weapon\":\"0\",\"skill_give_count\":\"1\",\"protect_flag\":\"0\"}],\"sys_time\":1445225610}";
                break;
            case EClientRequestType.ECRT_MissionInfo:
                result = "{\"result\":1,\"MissionData\":[{\"mission_id\":1005,\"time\":1444235699,\"pass_mission\":1004,\"sub_mission\":[{\"num\":0,\"pay\":0},{\"num\":0,\"pay\":0},{\"num\":0,\"pay\":0},{\"num\":0,\"pay\":0}]},{\"mission_id\":2037,\"time\":1443798996,\"pass_mission\":2037,\"sub_mission\":[{\"num\":5,\"pay\":0},{\"num\":0,\"pay\":0},{\"num\":0,\"pay\":0},{\"num\":0,\"pay\":0}]},{\"mission_id\":3002,\"time\":1443200793,\"pass_mission\":3001,\"sub_mission\":[{\"num\":6,\"pay\":0},{\"num\":0,\"pay\":0},{\"num\":0,\"pay\":0},{\"num\":0,\"pay\":0}]},{\"mission_id\":4005,\"time\":1445002749,\"pass_mission\":4004,\"sub_mission\":[{\"num\":0,\"pay\":0},{\"num\":0,\"pay\":0},{\"num\":0,\"pay\":0},{\"num\":0,\"pay\":0}]}],\"sys_time\":1445225610}";
                break;
            case EClientRequestType.ECRT_Login:
                // HandleRequest follows this reply with _HandleManualAdjust, which acts on the
                // same ECRT_Login type.
                result = "{\"result\":1,\"PlayerInfo\":{\"id\":\"7632\",\"uid\":\"100007632\",\"pwd\":\"PASSWORD_HASH_PLACEHOLDER\",\"shop_name\":\"n1n7632\",\"lv\":\"41\",\"exp\":\"12202\",\"hp\":\"60\",\"hp_update\":1445225608,\"coin\":\"664766\",\"gold\":\"9991170\",\"general_item_str\":\"11,9999994|12,9999986|5,654|4,128|\",\"now_buliding\":\"9\",\"building_str\":\"1,2|10,2|9,2|\",\"now_iron\":\"12\",\"iron_str\":\"1,2|12,3|\",\"now_hammer\":\"15\",\"hammer_str\":\"1,2|9,2|15,3|\",\"now_weapon_rank\":\"14\",\"weapon_rank_str\":\"1,2|14,3|\",\"material_str\":\"1,-1|2,182|3,154|4,190|5,125|6,183|7,185|8,190|9,196|10,193|11,192|12,215|13,183|14,191|15,195|16,190|17,186|18,174|19,190|20,131|21,250|22,199|23,321|24,198|25,199|26,196|27,188|28,188|29,199|30,196|31,199|32,191|33,199|34,195|35,200|36,199|37,198|38,188|39,196|40,193|41,200|42,201|43,200|44,200|45,200|46,200|47,200|48,200|49,200|50,200|51,200|52,200|53,200|54,200|55,200|56,200|57,200|58,200|59,200|60,200|\",\"search_npc\":\"3\",\"hang_sell_arm\":\"101110210,427|108110410,427|104050604,427|107110108,427|\",\"hang_sell_time\":1445066918,\"hang_sell_coin\":\"0\",\"arms_buff\":null,\"arm_collect\":\"100000000,41|103020102,0|101020000,9|100010000,6|101030000,6|103020000,3|101060302,2|103040102,1|102080106,1|101060206,1|102030102,7|107060106,1|101060704,1|102030000,9|101040704,3|103040202,1|101050704,2|102060104,3|101040000,1|103050000,1|103030102,6|102020000,9|107070104,1|102040302,1|103040204,2|107050104,3|107030202,0|103020202,1|102040704,1|102030402,1|102040000,2|104030000,1|102020402,1|107040202,1|102040102,1|104050604,0|103030202,2|101050604,0|104060804,1|101060304,2|104060202,0|102030702,1|103060404,1|103080106,2|102050102,1|102060704,1|102050104,1|102090106,1|102040702,1|107040102,1|101030302,0|101050702,1|102050704,1|107050204,1|101040702,1|107040104,3|103060000,1|106080408,0|102050000,1|107080106,0|103100104,1|101110708,1|107110110,1|101110710,1|101110408,1|101110410,1|101100706,1|108110410,0|101110610,2|101110406,1|104110310,0|102080000,1|102080108,1|102070000,1|101070206,1|103050104,3|103040104,1|103060102,1|101070304,1|107060104,1|101060000,6|101070000,2|101050000,2|101030202,0|102070102,1|101040202,1|103050202,1|101090302,1|107090108,1|107110106,1|107110108,0|102060000,1|101110210,1|107110208,1|101110304,1|101110602,1|102110000,1|104110108,1|101110606,1|202050104,1|202030102,1|103040000,1|104110110,1|103050402,1|101040602,1|\",\"npc_morale\":\"1,1101|13,514|6,1138|39,491|40,907|5,524|3,1101|42,493|41,548|38,512|35,609|30,605|32,500|21,482|19,502|28,517|17,520|2,733|4,500|22,535|14,492|31,523|34,575|23,610|33,537|36,535|26,504|37,500|7,550|20,500|8,524|\",\"my_brave\":\"11\",\"fri_brave\":\"7\",\"friend_num\":\"23\",\"card_num\":\"55\",\"atk_team\":\"29|32|31|53|28|\",\"def_team\":\"0|0|0|0|0|\",\"adv_team\":\"0|0|0|0|0|\",\"card_race_count\":\"15\",\"buy_card_race\":\"0\",\"pk_count_refresh\":1445222422,\"card_cost_extra_buy\":\"0\",\"teach_flag\":\"255\",\"visit_num\":\"0\",\"visit_update\":\"2015-10-16 17:25:27\",\"login_time\":\"2015-10-19 11:33:28\",\"login_reward\":\"1\",\"login_reward_count\":\"13\",\"now_myBrave\":10,\"now_friBrave\":0,\"now_cards\":\"42\",\"connect_id\":\"1000000000000001\"},\"FBPostInfo\":[{\"post_id\":1,\"post_count\":0},{\"post_id\":2,\"post_count\":0},{\"post_id\":3,\"post_count\":0},{\"post_id\":4,\"post_count\":0},{\"post_id\":5,\"post_count\":0},{\"post_id\":6,\"post_count\":0},{\"post_id\":7,\"post_count\":0},{\"post_id\":8,\"post_count\":0}],\"key\":\"6666\",\"sys_time\":1445225608}";
                break;
            case EClientRequestType.ECRT_SyetmeStatus:
                result = "{\"result\":1,\"ver\":\"1.012.8\",\"assetVer\":\"5\",\"sys_time\":1445222409}";
                break;
            case EClientRequestType.ECRT_GetBroadcast:
                result = "{\"result\":1,\"send_broadcast\":\"0\",\"broadcast_key\":\"BROADCAST_MAINTAIN\",\"broadcast_argu1\":\"16:00\",\"sys_time\":1445222423}";
                break;
        }

        // Empty for any type without a case, which HandleRequest still passes on to
        // SuccessCallback.
        return result;
    }


}
