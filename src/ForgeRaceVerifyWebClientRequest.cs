/*
 * Submits a finished forge race attempt for scoring. The caller sets the public fields, then calls
 * InitData to copy them into the request parameters. On result 1 the server score is stored, and
 * when m_MinusItemByRestart is set the materials listed in m_sMaterialArr are also deducted
 * locally.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ForgeRaceVerifyWebClientRequest : WebClientRequest
{
    //共用
    public const string FUNCTION_NAME = "ForgeRaceVerify";
    public uint m_unWeaponID = 0;
    public bool m_IsNewWeapon = false;
    public bool m_MinusItemByRestart = false;//重煉到一半的道具扣除
    public bool m_SkipShowPKUI = false;//不播pk回合動畫
    public string m_sMaterialArr = string.Empty;
    public string m_sForgeAttr = string.Empty;
    public string m_PerfectArray = string.Empty;
    public APIResult.ForgeRaceVerify m_Result;

    public ForgeRaceVerifyWebClientRequest()
    {
        Function = FUNCTION_NAME;

        m_eFunction = EClientRequestType.ECRT_ForgeRaceVerify;
    }

    /// <summary>
    /// This must run after the fields are filled, because it reads them once; any later change to
    /// them is not sent.
    /// </summary>
    public void InitData()
    {
        Parameters["weapon"] = m_unWeaponID.ToString();
        Parameters["material_arr[]"] = m_sMaterialArr;
        Parameters["forge_attr[]"] = m_sForgeAttr;
        Parameters["hit_arr[]"] = m_PerfectArray;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.ForgeRaceVerify>(Text);
        if (m_Result.Result == 1)
        {
            if(m_IsShowLog) Debug.Log(StringFunction.Time + "ForgeRaceVerify, Text:" + Text);

            GameClient.GetGameClient().SetForgeRaceScore(m_Result.Score);

            if (m_MinusItemByRestart)
            {
                // The material string is split on commas into ints, so 101,101,205 becomes [101,
                // 101, 205], and that list is passed to MinusItemByItemIDList.
                List<int> tArray = QuamezoHelper.GetTempList<int>(m_sMaterialArr, ',');

                GameClient.GetGameClient().MinusItemByItemIDList(tArray);
            }
        }
        else
        {
            Debug.LogError("ForgeRaceVerify, Text:" + Text);
        }
        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
