/*
 * Sends the attack, defense and adventure team lists to the server. On result 1 it stores them in
 * the player data with commas replaced by pipes, then rebuilds the derived lists.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardTeamChangeWebClientRequest : WebClientRequest
{
    //共用
    public const string FUNCTION_NAME = "CardTeamChange";
    private string m_AtkTeam = string.Empty;
    private string m_DefTeam = string.Empty;
    private string m_AdvTeam = string.Empty;
    public APIResult.CardTeamChange m_Result;

    public CardTeamChangeWebClientRequest(string AtkTeam, string DefTeam, string AdvTeam)
    {
        Function = FUNCTION_NAME;
        
        m_eFunction = EClientRequestType.ECRT_CardTeamChange;

        m_AtkTeam = AtkTeam;
        m_DefTeam = DefTeam;
        m_AdvTeam = AdvTeam;

        // The comma-separated strings go out as given under array-style keys; only the local copy
        // switches to pipes.
        Parameters["atk_team[]"] = AtkTeam;
        Parameters["def_team[]"] = DefTeam;
        Parameters["adv_team[]"] = AdvTeam;
    }


    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.CardTeamChange>(Text);
        if (m_Result.Result == 1)
        {
            if(m_IsShowLog) Debug.Log(StringFunction.Time + "CardTeamChange, Text:" + Text);

            // For example, an attack team sent as 12,34,56 is stored locally as 12|34|56.
            string AtkTeam = m_AtkTeam.Replace(',', '|');
            string DefTeam = m_DefTeam.Replace(',', '|');
            string AdvTeam = m_AdvTeam.Replace(',', '|');

            GameClient.GetGameClient().PlayerInfoData.AtkTeam = AtkTeam;
            GameClient.GetGameClient().PlayerInfoData.DefTeam = DefTeam;
            GameClient.GetGameClient().PlayerInfoData.AdvTeam = AdvTeam;

            // This runs after all three team strings are written, so the rebuild sees the new
            // values.
            GameClient.GetGameClient().InitConvertArrayToList();
        }
        else
        {
            Debug.LogError("CardTeamChange, Text:" + Text);
        }
        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
