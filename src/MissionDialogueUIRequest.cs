using UnityEngine;

/// <summary>
/// Mission dialogue UI request ; 顯示劇情對程視窗的相關資料 。
/// </summary>
public class MissionDialogueUIRequest{

	/// <summary>
	/// The mission path I.
	/// </summary>
	public uint MissionPathID;

	/// <summary>
	/// The content 
	/// </summary>
	public string Content = string.Empty;

	/// <summary>
	/// The call back game object.
	/// </summary>
	public GameObject CallBackGameObject;

	/// <summary>
	/// 當呼叫 OnFullScreenButtonClick 時，中間的 CallbackGameObject 會用這個 string 呼叫指定的 function 。
	/// </summary>
	public string CallbackFunctionName = string.Empty;

	/// <summary>
	/// The message; message，會原封不動用 CallbackGameObject，CallbackFunctionName 傳回去。
	/// </summary>
	public object Msg;

	/// <summary>
	/// Content replaces the empty-string default, and the callback fields are left for the caller
	/// to set.
	/// </summary>
	public MissionDialogueUIRequest(uint F_MissionPathID, string F_Content)
	{
		this.MissionPathID = F_MissionPathID;
		this.Content = F_Content;
	}
}
