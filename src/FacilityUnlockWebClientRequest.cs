/*
 * Unlocks a facility on the server and, on result 1, repeats locally the two steps the buy request
 * uses, but with unlock prices and the unlock state. The template table for the facility type
 * supplies UnlockCostIdx and UnlockCostNum. That amount is taken from inventory under the same
 * cash check, and the facility is then marked ECG_UNLOCK. Any other result is only logged as an
 * error.
 */
using UnityEngine;
using UnityEngine.UI;
using EntityLibrary;

public class FacilityUnlockWebClientRequest : WebClientRequest
{
    //共用
    public const string FUNCTION_NAME = "FacilityUnlock";

    /// <summary>
    /// The facility id serves both as the template id for the unlock price and as the key for the
    /// state update.
    /// </summary>
    private int m_FacilityID = 0;
    private int m_FacilityType = 0;
    
    public APIResult.FacilityUnlock m_Result;

    public FacilityUnlockWebClientRequest(int FacilityID, int FacilityType)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_FacilityUnlock;
        
        m_FacilityID = FacilityID;
        m_FacilityType = FacilityType;
        // These are the same item_id and item_type keys the buy and equip requests send.
        Parameters["item_id"] = FacilityID.ToString();
        Parameters["item_type"] = FacilityType.ToString();
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.FacilityUnlock>(Text);
        if (m_Result.Result == 1)
        {
            if(m_IsShowLog) Debug.Log(StringFunction.Time + "FacilityUnlock, Text:" + Text);

            //=================
            //更新狀態
            //=================
            uint UseGoldtype = 0;
            uint UseGoldnum = 0;
            // Each case reads the unlock price fields, not CostIdx and CostNum. For example, a
            // weapon rack whose UnlockCostNum is 300 leads to 300 of item UnlockCostIdx being
            // removed.
            switch ((EFacility)m_FacilityType)
            {
                case EFacility.EF_ANVIL:
                    //金額
                    IronTemplate iron = EntityLibrary.TableManager.GetIronTemplate((uint)m_FacilityID);
                    UseGoldtype = iron.UnlockCostIdx;
                    UseGoldnum = iron.UnlockCostNum;
                    break;
                case EFacility.EF_BUILDING:
                    //金額
                    BuildingTemplate build = EntityLibrary.TableManager.GetBuildingTemplate((uint)m_FacilityID);
                    UseGoldtype = build.UnlockCostIdx;
                    UseGoldnum = build.UnlockCostNum;
                    break;
                case EFacility.EF_HAMMER:
                    //金額
                    HammerTemplate hammer = EntityLibrary.TableManager.GetHammerTemplate((uint)m_FacilityID);
                    UseGoldtype = hammer.UnlockCostIdx;
                    UseGoldnum = hammer.UnlockCostNum;
                    break;
                case EFacility.EF_WEAPONRACK:
                    //金額
                    WeaponRackTemplate weaponrank = EntityLibrary.TableManager.GetWeaponRackTemplate((uint)m_FacilityID);
                    UseGoldtype = weaponrank.UnlockCostIdx;
                    UseGoldnum = weaponrank.UnlockCostNum;
                    break;
                // An unknown type logs an error and leaves the type and amount at zero before the
                // deduction check.
                default:
                    UnityEngine.Debug.LogError("out of range");
                    break;
            }
            // Costs paid in EIID_CASH are not deducted locally.
            if (UseGoldtype != (uint)EItemID.EIID_CASH) GameClient.GetGameClient().ReduceItemByItemID(UseGoldtype, (int)UseGoldnum);

            // Sets ECG_UNLOCK instead of ECG_HAVE; this switch must list the same types as the cost
            // switch above.
            switch ((EFacility)m_FacilityType)
            {
                case EFacility.EF_ANVIL:
                    GameClient.GetGameClient().SetIronStrState((uint)m_FacilityID, (int)EFacilityAPIState.ECG_UNLOCK, true);
                    break;
                case EFacility.EF_BUILDING:
                    GameClient.GetGameClient().SetBuildingStrState((uint)m_FacilityID, (int)EFacilityAPIState.ECG_UNLOCK, true);
                    break;
                case EFacility.EF_HAMMER:
                    GameClient.GetGameClient().SetHammerStrState((uint)m_FacilityID, (int)EFacilityAPIState.ECG_UNLOCK, true);
                    break;
                case EFacility.EF_WEAPONRACK:
                    GameClient.GetGameClient().SetWeaponRankStrState((uint)m_FacilityID, (int)EFacilityAPIState.ECG_UNLOCK, true);
                    break;
                default:
                    UnityEngine.Debug.LogError("out of range");
                    break;
            }

        }
        else
        {
            Debug.LogError("FacilityUnlock, Text:" + Text);
        }
        // This runs for success and failure alike, after any local changes have been applied.
        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
