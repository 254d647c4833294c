/*
 * Finishes one adventure entry once the server confirms it. It reads the entry's NPC, removes the
 * entry from the chosen local list, grants the NPC's bonus item when the response flags a bonus,
 * and adds the material rewards the caller passed in. The reward list comes from the caller rather
 * than the response, so it must already hold RewardItemData entries when the request is built.
 * After the local updates it calls TownUI.NeedMissionAPI, and HandleCommonResult runs on both
 * branches.
 */
using UnityEngine;
using EntityLibrary;
using System.Collections;

public class AdvBookFinishWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string FUNCTION_NAME = "AdvBookFinish";







    //================================================================================
    //  欄位
    //================================================================================

    int                     m_Idx;
    int                     m_Type;
    /// <summary>
    /// Held untyped; OnSuccess casts each element to RewardItemData in its foreach, so an element
    /// of any other type would throw there.
    /// </summary>
    ArrayList               m_ItemList;


    public APIResult.AdvBookFinish m_Result;   //解析結果





    //================================================================================
    //  建構 解構
    //================================================================================

    public AdvBookFinishWebClientRequest(int idx, int type, ArrayList ItemList)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_AdvBookFinish;

        m_Idx = idx;
        m_Type = type;
        m_ItemList = ItemList;

        Parameters["idx"] = (idx).ToString();
        Parameters["type"] = (type).ToString();
    }








    //================================================================================
    //  操作
    //================================================================================

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.AdvBookFinish>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog) Debug.Log(StringFunction.Time + "AdvBookFinish, Text:" + Text);

            int _NpcID = 0;

            //移除勇者冒險
            {
                if (m_Type == (int)EAdvType.EAT_MY_BRAVE_ADV)
                {
                    // The NPC ID is read first because the next line removes the entry that holds
                    // it.
                    _NpcID = GameClient.GetGameClient().FindMyBraveAdv(m_Idx).NpcId;
                    GameClient.GetGameClient().RemoveMyBraveAdv(m_Idx);
                }
                else if (m_Type == (int)EAdvType.EAT_FIR_BRAVE_ADV)
                {
                    _NpcID = GameClient.GetGameClient().FindFriBraveAdv(m_Idx).NpcId;
                    GameClient.GetGameClient().RemoveFriBraveAdv(m_Idx);
                }
            }

            //處理額外獎勵
            if (m_Result.Bonus == 1)
            {
                // Only a Bonus value of exactly 1 grants the bonus; the item and amount come from
                // the NPC table row for the ID found above. If the type matched neither list, the
                // ID is still 0 here.
                NPCTemplate _npcTable = TableManager.GetNPCTemplate((uint)_NpcID);
                GameClient.GetGameClient().AddItemByItemID(_npcTable.BonusItemID, (int)_npcTable.BonusItemNum);
            }

            foreach (RewardItemData _item in m_ItemList)
            {
                // Rewards with a zero count are skipped. Of the rest, only material-type items are
                // added, so other item types in the list change nothing here.
                if (_item.Count == 0) continue;

                if (_item.ItemTemp.Type == (int)EItemType.EIT_MATERIAL_ITEM)
                {
                    GameClient.GetGameClient().AddMaterialCount(System.Convert.ToInt32(_item.ItemTemp.Idx), (int)_item.Count);
                }
            }

            //刷新任務
            {
                TownUI.NeedMissionAPI();
            }
        }
        else
        {
            Debug.LogError("AdvBookFinish, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
