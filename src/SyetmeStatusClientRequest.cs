/*
 * Calls SyetmeStatus with the processing UI hidden. The class derives from ClientRequest rather
 * than WebClientRequest. Its uid therefore comes from the PLAYER_ID key in PlayerPrefs instead of
 * GameClient, and no timestamp or sign is added here.
 */
using UnityEngine;

public class SyetmeStatusClientRequest : ClientRequest
{
    public const string FUNCTION_NAME = "SyetmeStatus";
    
    public APIResult.SyetmeStatus m_Result;

    private string m_sPlayerIDTemp = string.Empty;

	public SyetmeStatusClientRequest()
	{
		Function = FUNCTION_NAME;
		m_eFunction = EClientRequestType.ECRT_SyetmeStatus;
		
		HideProcessingUI = true;

        LoadPlayerPref();

        // If PLAYER_ID has never been saved, uid is sent as an empty string.
        Parameters["uid"] = m_sPlayerIDTemp;
	}

    /// <summary>
    /// <para>讀取玩家ID資料(在SyetmeStatusType.Check進入遊戲才會使用到)</para>
    /// </summary>
    private void LoadPlayerPref()
    {
        if (PlayerPrefs.HasKey("PLAYER_ID"))
        {
            m_sPlayerIDTemp = PlayerPrefs.GetString("PLAYER_ID");
        }
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.SyetmeStatus>(Text);

        if(m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "SyetmeStatus, Text:" + Text);
            }
        }
        else
        {
            Debug.LogError("SyetmeStatus, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
