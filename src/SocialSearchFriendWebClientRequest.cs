/*
 * Searches for a player by uid. The reply stays in m_Result for callers to read, logging goes
 * through _ShowCommonLog, and no local state changes.
 */
using UnityEngine;

public class SocialSearchFriendWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "SocialSearchFriend";

	/// <summary>
	/// Starts as null and is set only when OnSuccess runs.
	/// </summary>
	public APIResult.SocialSearchFriend m_Result = null;
	public string m_sSearchUID = string.Empty;
	
	public SocialSearchFriendWebClientRequest(string sSearchUID)
	{
		Function = FUNCTION_NAME;
		m_eFunction = EClientRequestType.ECRT_SocialSearchFriend;
		
		m_sSearchUID = sSearchUID;
		
		Parameters["search_uid"] = sSearchUID;
	}
	
	public override void OnSuccess(string Text)
	{
        m_Result = JsonHelper.DeserializeObject<APIResult.SocialSearchFriend>(Text);
		
		_ShowCommonLog(FUNCTION_NAME, m_Result.Result, Text);
		
		if(m_Result.Result == 1)
		{

		}
		
        Main.GetInstance().HandleCommonResult(m_Result.Result);
	}
}
