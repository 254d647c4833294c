/*
 * Buys a facility (anvil, building, hammer or weapon rack) and, on result 1, mirrors the purchase
 * locally in two steps. First the price is read from the facility's template table and deducted
 * from inventory; then the facility's state is set to owned. The facility type given by the caller
 * selects both the table and the state setter, and unknown types only log errors.
 */
using UnityEngine;
using UnityEngine.UI;
using EntityLibrary;

public class FacilityBuyWebClientRequest : WebClientRequest
{
    //共用
    public const string FUNCTION_NAME = "FacilityBuy";

    /// <summary>
    /// The facility id doubles as the template id for the price lookup and as the key for the state
    /// update. The type is cast to EFacility in both switches.
    /// </summary>
    private int m_FacilityID = 0;
    private int m_FacilityType = 0;
    
    public APIResult.FacilityBuy m_Result;

    public FacilityBuyWebClientRequest(int FacilityID, int FacilityType)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_FacilityBuy;
        
        m_FacilityID = FacilityID;
        m_FacilityType = FacilityType;
        Parameters["item_id"] = FacilityID.ToString();
        Parameters["item_type"] = FacilityType.ToString();
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.FacilityBuy>(Text);
        if (m_Result.Result == 1)
        {
            if(m_IsShowLog) Debug.Log(StringFunction.Time + "FacilityBuy, Text:" + Text);

            //=================
            //更新狀態
            //=================
            uint UseGoldtype = 0;
            // The price item and amount start at zero, so an unknown type leaves both at zero
            // after the error log.
            uint UseGoldnum = 0;
            // Each case reads CostIdx (which item pays) and CostNum (how many) from the matching
            // template. For example, a hammer whose CostNum is 500 makes the next step remove 500
            // of item CostIdx.
            switch ((EFacility)m_FacilityType)
            {
                case EFacility.EF_ANVIL:
                    //金額
                    IronTemplate iron = EntityLibrary.TableManager.GetIronTemplate((uint)m_FacilityID);
                    UseGoldtype = iron.CostIdx;
                    UseGoldnum = iron.CostNum;
                    break;
                case EFacility.EF_BUILDING:
                    //金額
                    BuildingTemplate build = EntityLibrary.TableManager.GetBuildingTemplate((uint)m_FacilityID);
                    UseGoldtype = build.CostIdx;
                    UseGoldnum = build.CostNum;
                    break;
                case EFacility.EF_HAMMER:
                    //金額
                    HammerTemplate hammer = EntityLibrary.TableManager.GetHammerTemplate((uint)m_FacilityID);
                    UseGoldtype = hammer.CostIdx;
                    UseGoldnum = hammer.CostNum;
                    break;
                case EFacility.EF_WEAPONRACK:
                    //金額
                    WeaponRackTemplate weaponrank = EntityLibrary.TableManager.GetWeaponRackTemplate((uint)m_FacilityID);
                    UseGoldtype = weaponrank.CostIdx;
                    UseGoldnum = weaponrank.CostNum;
                    break;
                default:
                    UnityEngine.Debug.LogError("out of range");
                    break;
            }
            // Costs paid in EIID_CASH are not deducted from the local inventory.
            if(UseGoldtype != (uint)EItemID.EIID_CASH)GameClient.GetGameClient().ReduceItemByItemID(UseGoldtype, (int)UseGoldnum);

            // Marks the facility as owned (ECG_HAVE) in the matching state store. This switch must
            // list the same types as the price switch, so that each paid type also gets its state
            // recorded.
            switch ((EFacility)m_FacilityType)
            {
                case EFacility.EF_ANVIL:
                    GameClient.GetGameClient().SetIronStrState((uint)m_FacilityID, (int)EFacilityAPIState.ECG_HAVE, true);
                    break;
                case EFacility.EF_BUILDING:
                    GameClient.GetGameClient().SetBuildingStrState((uint)m_FacilityID, (int)EFacilityAPIState.ECG_HAVE, true);
                    break;
                case EFacility.EF_HAMMER:
                    GameClient.GetGameClient().SetHammerStrState((uint)m_FacilityID, (int)EFacilityAPIState.ECG_HAVE, true);
                    break;
                case EFacility.EF_WEAPONRACK:
                    GameClient.GetGameClient().SetWeaponRankStrState((uint)m_FacilityID, (int)EFacilityAPIState.ECG_HAVE, true);
                    break;
                default:
                    UnityEngine.Debug.LogError("out of range");
                    break;
            }     

        }
        else
        {
            Debug.LogError("FacilityBuy, Text:" + Text);
        }
        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
