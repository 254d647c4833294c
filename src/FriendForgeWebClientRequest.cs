/*
 * Forges at a friend's NPC and credits the coin and experience that the server returns. The
 * constructor adds only the base parameters, so callers must set m_nNpcID, m_sFriendUID and
 * m_sForgeAttr and then call InitData before the request is sent.
 */
using UnityEngine;

public class FriendForgeWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "FriendForge";

    public int m_nNpcID;
    public string m_sFriendUID;
    public string m_sForgeAttr;

	/// <summary>
	/// InitData does not put m_ForgeGrade or m_BraveMorale into Parameters.
	/// </summary>
	public EForgeGrade m_ForgeGrade;
	public int m_BraveMorale;

	public APIResult.FriendForge m_Result;

    public FriendForgeWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_FriendForge;
    }

    /// <summary>
    /// 初始化資料
    /// </summary>
    public void InitData()
    {
        Parameters["npc_id"] = m_nNpcID.ToString();
        Parameters["friend_uid"] = m_sFriendUID;
        Parameters["forge_attr[]"] = m_sForgeAttr;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.FriendForge>(Text);

        if(m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "FriendForge, Text:" + Text);
            }

            // Both reward amounts come straight from the reply, and coin and experience are each
            // credited as an item through AddItemByItemID.
            GameClient.GetGameClient().AddItemByItemID((uint)ESpecailItemID.ESIT_COIN, m_Result.Coin);
            GameClient.GetGameClient().AddItemByItemID((uint)ESpecailItemID.ESIT_EXP, m_Result.Exp);
        }
        else
        {
            Debug.LogError("FriendForge, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
