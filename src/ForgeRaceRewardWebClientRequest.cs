/*
 * Claims the forge race reward. On result 1 it only logs the reply and makes no local change here;
 * any other result is logged as an error. The code then goes to the common handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForgeRaceRewardWebClientRequest : WebClientRequest
{
    //共用
    public const string FUNCTION_NAME = "ForgeRaceReward";
    public APIResult.ForgeRaceReward m_Result;

    public ForgeRaceRewardWebClientRequest()
    {
        Function = FUNCTION_NAME;

        m_eFunction = EClientRequestType.ECRT_ForgeRaceReward;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.ForgeRaceReward>(Text);
        if (m_Result.Result == 1)
        {
            if(m_IsShowLog) Debug.Log(StringFunction.Time + "ForgeRaceReward, Text:" + Text);
        }
        else
        {
            Debug.LogError("ForgeRaceReward, Text:" + Text);
        }
        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
