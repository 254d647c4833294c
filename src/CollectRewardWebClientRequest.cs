/*
 * Claims a weapon collection reward by index and, on success, applies its effects locally. The
 * reward template's item is added to the player's items. Then the collect count of every weapon
 * that matches the template's type, arm attribute, star and title attribute is reduced. The index
 * is stored as a uint because the template lookup after the reply needs it in that form.
 */
using UnityEngine;
using System.Collections.Generic;
using EntityLibrary;

public class CollectRewardWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "CollectReward";

    // Request Data
    public uint m_WeaponCollectRewardID;

    // Result
    public APIResult.CollectReward m_Result = null;

    // Constructor 
    public CollectRewardWebClientRequest(int idx)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_CollectReward;

        m_WeaponCollectRewardID = (uint)idx;

        Parameters["idx"] = idx.ToString();
    }

    // Web 成功,回應
    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.CollectReward>(Text);

        if (m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "CollectReward, Text:" + Text);
            }

            // 更新獎勵道具數量
            WeaponCollectRewardTemplate RewardWeaponCollectReward = TableManager.GetWeaponCollectRewardTemplate(m_WeaponCollectRewardID);

            if (m_IsShowLog)
            {
                Debug.Log("更新道具");
            }

            GameClient.GetGameClient().AddItemByItemID(RewardWeaponCollectReward.RewardIdx, (int)RewardWeaponCollectReward.RewardNum);

            if (m_IsShowLog)
            {
                Debug.Log("更新武器數量");
            }

            // 取得 屬性相同的 武器
            Dictionary<uint, WeaponTemplate> WeaponTitleAttrMap = WeaponSystem.GetInstance().GetWeaponTitleAttrMap(RewardWeaponCollectReward.Type, RewardWeaponCollectReward.ArmAttr, RewardWeaponCollectReward.ArmStar, RewardWeaponCollectReward.TitleAttr);
            foreach (KeyValuePair<uint, WeaponTemplate> Weapon in WeaponTitleAttrMap)
            {
                // Each matching weapon's collect count drops by its own need count from
                // GetWeaponNeedCount, cast to int, not by one shared amount.
                GameClient.GetGameClient().RecudeArmCollectCount(Weapon.Value.ID, (int)WeaponSystem.GetInstance().GetWeaponNeedCount(Weapon.Value));
            }
        }
        else
        {
            Debug.LogError("CollectReward, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
