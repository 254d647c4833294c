/*
 * Tells the server which owned facility to use. On result 1 it stores that id in the player's
 * current-facility field for the given type: anvil, building, hammer or weapon rack. An unknown
 * type only logs an error, and the result code always goes to the common handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacilityEquipWebClientRequest : WebClientRequest
{
    //共用
    public const string FUNCTION_NAME = "FacilityEquip";

    private int m_FacilityID = 0;
    private int m_FacilityType = 0;
    
    public APIResult.FacilityEquip m_Result;

    public FacilityEquipWebClientRequest(int FacilityID, int FacilityType)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_FacilityEquip;

        m_FacilityID = FacilityID;
        m_FacilityType = FacilityType;
        Parameters["item_id"] = FacilityID.ToString();
        Parameters["item_type"] = FacilityType.ToString();
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.FacilityEquip>(Text);
        if (m_Result.Result == 1)
        {
            if(m_IsShowLog) Debug.Log(StringFunction.Time + "FacilityEquip, Text:" + Text);

            // Only the field for the given type changes. Equipping a hammer with id 7 sets
            // NowHammer to 7 and leaves NowIron, NowBuliding and NowWeaponRank as they were; no
            // item is deducted here.
            switch ((EFacility)m_FacilityType)
            {
                case EFacility.EF_ANVIL:
					GameClient.GetGameClient().PlayerInfoData.NowIron = m_FacilityID;
                    break;
                case EFacility.EF_BUILDING:
                    GameClient.GetGameClient().PlayerInfoData.NowBuliding = m_FacilityID;
                    break;
                case EFacility.EF_HAMMER:
					GameClient.GetGameClient().PlayerInfoData.NowHammer = m_FacilityID;
                    break;
                case EFacility.EF_WEAPONRACK:
					GameClient.GetGameClient().PlayerInfoData.NowWeaponRank = m_FacilityID;
                    break;
                default:
                    UnityEngine.Debug.LogError("out of range");
                    break;
            }
        }
        else
        {
            Debug.LogError("FacilityEquip, Text:" + Text);
        }
        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
