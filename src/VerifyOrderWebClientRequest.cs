/*
 * Confirms a finished forge order. The caller fills the public fields, then calls InitData to copy
 * them into the request parameters; nothing else does that copy, so fields changed after InitData
 * are not sent. On success it sets the NPC's morale from the server value, adds coins and
 * experience, and takes the NPC's stamina cost. It then deducts materials again when the order was
 * restarted and updates the weapon collection, setting m_IsNewWeapon for the caller. Two failed
 * lookups end the handler early.
 */
using EntityLibrary;
using UnityEngine;
using System.Collections.Generic;

public class VerifyOrderWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string FUNCTION_NAME = "VerifyOrder";










    //================================================================================
    //  欄位
    //================================================================================

    public int                   m_NpcID;           //NPC_ID
    public string                m_MaterialArr;     //素材 ID 陣列，以逗號分開
    public uint                  m_WeaponID;        //Weapon
    public int                   m_AddMorale;       //加的士氣
    public int                   m_BraveMorale;     //委託士氣
    public string                m_ForgeAttr;       //鍛造屬性
    public bool                  m_IsNewWeapon;     //是否是新的武器
    public EForgeGrade           m_ForgeGrade;      //鍛造等級
	/// <summary>
	/// When true, OnSuccess deducts the materials in m_MaterialArr once more on top of the normal
	/// handling.
	/// </summary>
	public bool				 	 m_MinusItemByRestart;

    public string                m_PerfectArray;     //PerfectArray
    

    public APIResult.VerifyOrder m_Result;          //解析結果

    //================================================================================
    //  建構 解構
    //================================================================================

    public VerifyOrderWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_VerifyOrder;

        m_MaterialArr = string.Empty;
        m_ForgeAttr = string.Empty;
        m_PerfectArray = string.Empty;
    }
    







    //================================================================================
    //  操作
    //================================================================================

    public void InitData()
    {
        // Must be called after the fields are set and before the request is sent; the constructor
        // adds no parameters itself.
        Parameters["npc_id"] = m_NpcID.ToString();
        Parameters["material_arr[]"] = m_MaterialArr;
        Parameters["weapon"] = m_WeaponID.ToString();
        Parameters["morale"] = m_AddMorale.ToString();
        Parameters["forge_attr[]"] = m_ForgeAttr;
        Parameters["hit_arr[]"] = m_PerfectArray;
    }

    public override void OnSuccess(string Text)
    {   
        m_Result = JsonHelper.DeserializeObject<APIResult.VerifyOrder>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {   
            if (m_IsShowLog) Debug.Log(StringFunction.Time + "VerifyOrder, Text:" + Text);


            //設置士氣
            {
                APIResult.NpcMorale _npcMorale = GameClient.GetGameClient().FindNpcMoraleByList((uint)m_NpcID);
                // Returning here skips the coin, experience, stamina, material and collection
                // updates as well as HandleCommonResult.
                if (_npcMorale == null) { Debug.Log("VerifyOrder_Morale null, id=" + m_NpcID); return; }

                // m_AddMorale is overwritten with the actual change. With a stored morale of 40
                // and a server value of 55 it becomes 15, and the stored morale is then set to 55.
                m_AddMorale = m_Result.Morale - _npcMorale.Num;
                GameClient.GetGameClient().UpdateNpcMoraleCount((uint)m_NpcID, m_Result.Morale);
            }


            //增加金幣
            {
                GameClient.GetGameClient().AddItemByItemID(1, m_Result.Coin);
            }


            //增加經驗
            {
                GameClient.GetGameClient().AddItemByItemID(3, m_Result.Exp);
            }


            //扣體力
            {
                NPCTemplate _NpcTable = TableManager.GetNPCTemplate((uint)m_NpcID);
                // A missing NPC row ends the handler here, after coins and experience have already
                // been added.
                if (_NpcTable == null) { Debug.Log("VerifyOrder_NpcTable null, id=" + m_NpcID); return; }

                GameClient.GetGameClient().ReduceHp((int)_NpcTable.NeedHP);
            }

			/*
			 * 在武器鍛造中按下重鍛, 又選擇回到倉庫鍛造後會再重新鍛造武器
			 * 需再扣除一次材料, 否則會少扣
			 */
			if( m_MinusItemByRestart )
			{
				// The material string is split on commas into integer IDs, and
				// MinusItemByItemIDList deducts that list.
				List<int> _MaterialArray = QuamezoHelper.GetTempList<int>(m_MaterialArr, ',');
				GameClient.GetGameClient().MinusItemByItemIDList(_MaterialArray);
			}


            //更新武器圖鑑數量
            {
                APIResult.ArmCollect _ArmCollect = GameClient.GetGameClient().FindArmCollectByList(m_WeaponID);
                if (_ArmCollect == null)
                {
                    GameClient.GetGameClient().NewArmCollectByList(m_WeaponID, 1);

                    WeaponTemplate _weaponTemplate = TableManager.GetWeaponTemplate(m_WeaponID);
                    // A weapon seen for the first time gets a collection entry with count 1, but
                    // m_IsNewWeapon is true only if its ArmAttr is non-zero. A repeat weapon just
                    // has its count raised by 1 and is never marked new.
                    if (_weaponTemplate.ArmAttr != 0) m_IsNewWeapon = true;
                    else m_IsNewWeapon = false;
                }
                else
                {
                    GameClient.GetGameClient().AddArmCollectCount(m_WeaponID, 1);
                    m_IsNewWeapon = false;
                }
            }
        }
        else
        {   
            Debug.LogError("VerifyOrder, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
