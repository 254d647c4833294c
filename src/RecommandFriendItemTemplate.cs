/*
 * Shows one recommended stranger as a list row and lets the player invite them.
 * OnShowFriendSlotTemplateUI stores the stranger's UID and fills the row from placeholder local
 * data or from the client's stranger map. When filling from the map, it shows either the default
 * head sprite or a downloaded picture. Inviting sends a social mail request whose outcome comes
 * back to this gameObject through methods named by string. On success the stranger is removed from
 * the list and the search friend UI is shown again. The delete button opens a yes/no box whose yes
 * callback only logs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EntityLibrary;
public class RecommandFriendItemTemplate : QuamezoItemUI 
{
	public const string LOG_SCOPE = "RecommandFriendItemTemplate:";
	static bool m_IsShowLog = false;
	/// <summary>
	/// These callbacks are found by name at run time, so renaming the matching methods breaks them
	/// without a compile error.
	/// </summary>
	private const string DeleteFriendFunctionName = "OnDeleteFriend";
	private const string SocialMailSendWebAPIFunctionName = "OnSocialMailSendWebAPI";
	private const string SocialMailSendWebAPISuccessFunctionName = "OnSocialMailSendWebAPISuccess";
	private const string SocialMailSendWebAPIFailFunctionName = "OnSocialMailSendWebAPIFail";
	/// <summary>
	/// The slot number appears in the delete prompt, in the debug name text and in the local
	/// placeholder labels.
	/// </summary>
	[HideInInspector] public int m_nSlot;

	/// <summary>
	/// The key into SocialStrangerListMap, and the UID sent with the invite.
	/// </summary>
	uint m_unFriendUID;

	public UISprite m_DefaultHeadIcon;
	public DownoadFBHeadIcon m_FBHeadPic;
	public UILabel m_FriendLvLabel;
	public UILabel m_FriendNameLabel;

	
	void Start() 
	{
	}
	
	#region Override IGUIParameter

	public override void InitByAwake()
	{
	}

	public override bool CheckGameObject()
	{
		string sLogScope = LOG_SCOPE;
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		if (!m_DefaultHeadIcon ||
		    !m_FBHeadPic ||
		    !m_FriendLvLabel ||
		    !m_FriendNameLabel
				) {
			Debug.LogError(sLogScope + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		
		return true;
	}
	
	public override bool CheckData()
	{
		string sLogScope = LOG_SCOPE;
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		return true;
	}
	
	/// <summary>
	/// Hides both head images and blanks the labels, so a reused row shows nothing stale before it
	/// is refreshed.
	/// </summary>
	public override void DefaultUI()
	{
		string sLogScope = LOG_SCOPE;
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		if (!CheckGameObject())
			return;
		m_DefaultHeadIcon.gameObject.SetActive(false);
		m_FBHeadPic.gameObject.SetActive(false);
		m_FriendLvLabel.text = string.Empty;
		m_FriendNameLabel.text = string.Empty;
	}
	
	public override void DefaultParameter()
	{
	}
	
	/// <summary>
	/// Returns without storing the UID or redrawing when IsCheckSuccess(true) fails.
	/// </summary>
	public void OnShowFriendSlotTemplateUI(uint unFriendUID)
	{
		if (!IsCheckSuccess(true))
			return;

		m_unFriendUID = unFriendUID;

		if (SocialUI.LocalData) {
			ReflashUIByLocal();
		}
		else {
			ReflashUI();
		}
	}

	#endregion

	public void OnClickDeleteBtn()
	{
		string sLogScope = "RecommandFriendItemTemplate:OnClickDeleteBtn:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		
		if (!IsCheckSuccess(true))
			return;
		MessageBoxYesNoUIRequest _Request = new MessageBoxYesNoUIRequest();
		_Request.YesCallBackGameObject = gameObject;
		_Request.YesCallbackFunctionName = DeleteFriendFunctionName;
		// The prompt text comes from the "SHOP_HP_ADD" key, with the slot number as its argument.
		_Request.Content = StringTranslator.GetText("SHOP_HP_ADD", m_nSlot.ToString());
		Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(_Request);
	}
	
	public void OnDeleteFriend()
	{
		if (m_IsShowLog) {
			Debug.Log("RecommandFriendItemTemplate:OnDeleteFriend: idx=" + m_nSlot);
		}
	}

	public void OnClickInviteFriendBtn()
	{
		string sLogScope = "RecommandFriendItemTemplate:OnClickInviteFriendBtn:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope + " idx=" + m_nSlot);
		}
		
		if (!IsCheckSuccess(true))
			return;

		OnSocialMailSendWebAPI();
	}

	public void OnSocialMailSendWebAPI()
	{
		if (m_IsShowLog) {
			Debug.Log("RecommandFriendItemTemplate:OnSocialMailSendWebAPI");
		}
		// The UID is zero-padded to nine digits, so 1234 becomes "000001234". Longer values keep
		// all their digits.
		string _sUID = m_unFriendUID.ToString("000000000");
		if (m_IsShowLog) {
			Debug.Log("RecommandFriendItemTemplate:OnSocialMailSendWebAPI: _sUID=" + _sUID);
		}

		// If the player's own social list is full, a message is shown and no request is sent.
		if (GameClient.GetGameClient().IsSocialListFull())
		{
			Main.GetInstance().ShowMessageBox(StringTranslator.GetText("SOCIAL_INVITE_FRIEND_MY_FULL"));
			return;
		}
		
		SocialMailSendWebClientRequest Req = new SocialMailSendWebClientRequest(_sUID);
		Req.TargetGameObject = gameObject;
		Req.SuccessCallback = SocialMailSendWebAPISuccessFunctionName;
		Req.FailCallback = SocialMailSendWebAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(Req);

	}
	
	public void OnSocialMailSendWebAPISuccess(WebClientRequest Req)
	{
		if (m_IsShowLog) {
			Debug.Log("RecommandFriendItemTemplate:OnSocialMailSendWebAPISuccess");
		}
		
		SocialMailSendWebClientRequest wReq = (SocialMailSendWebClientRequest)Req;
		// The success callback only means the call completed. The server's result code still
		// decides between removing the stranger and showing an error.
		if (wReq.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
		{
			// The stranger is removed before OnShowFriendUI is called, so that call runs against
			// the list without them.
			GameClient.GetGameClient().DelSocialStranger(wReq.m_sInviteUID);
			SocialStage.GetInstance().m_SearchFriendUI.OnShowFriendUI();
		}
		else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, wReq.m_Result.Result);
		}

	}
	
	public void OnSocialMailSendWebAPIFail(WebClientRequest Req)
	{
		Debug.LogError("RecommandFriendItemTemplate:OnSocialMailSendWebAPIFail");
		// Reached when the request itself fails, so a generic link error is shown instead of a
		// server result.
		Main.GetInstance().ShowLinkErrorMessageBox();
	}


	private void ReflashUIByLocal()
	{
		string sLogScope = LOG_SCOPE;
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}

		// Placeholder mode leaves the downloaded picture untouched. Slot 3 shows "testlv3" and
		// "testname3".
		m_DefaultHeadIcon.gameObject.SetActive(true);
		m_FriendLvLabel.text = "testlv" + m_nSlot;
		m_FriendNameLabel.text = "testname" + m_nSlot;
	}

	/// <summary>
	/// Coroutine that waits for the picture download to finish, then puts the texture on the
	/// renderer's material.
	/// </summary>
	IEnumerator GetFBHeadIcon(string sUserUID, Renderer RenderObj)
	{
		WWW www = new WWW("https://graph.facebook.com/" + sUserUID + "/picture?type=large");
		yield return www;

		RenderObj.material.mainTexture = www.texture;
	}

	private void ReflashUI()
	{
		string sLogScope = LOG_SCOPE;
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		
		APIResult.SocialStranger value;
		// An unknown UID logs an error and leaves the row as DefaultUI or an earlier refresh left
		// it.
		if (!GameClient.GetGameClient().SocialStrangerListMap.TryGetValue(m_unFriendUID, out value))
		{
			Debug.LogError(sLogScope + "not found, m_unFriendUID=" + m_unFriendUID);
			return;
		}

		// The dummy-picture switch takes priority over the stranger's own ConnectId.
		if (SocialUI.IsFriendFBUseDummyPic)
		{
			m_DefaultHeadIcon.gameObject.SetActive(false);
			m_FBHeadPic.gameObject.SetActive(true);
			m_FBHeadPic.StartDownload("100000000000001");
		}
		else if (value.ConnectId == "-1")
		{
			// A ConnectId of "-1" shows the default sprite instead of starting a download.
			m_FBHeadPic.gameObject.SetActive(false);
			m_DefaultHeadIcon.gameObject.SetActive(true);
		}
		else
		{
			m_DefaultHeadIcon.gameObject.SetActive(false);
			m_FBHeadPic.gameObject.SetActive(true);
			m_FBHeadPic.StartDownload(value.ConnectId);
		}
		m_FriendLvLabel.text = StringTranslator.GetText("SOCIAL_RECOMMAND_FRIEND_LV", value.Lv.ToString());
		// Debug mode prefixes slot and UID, so slot 2, UID 57 and shop name "Shop" give
		// "2_57_Shop".
		if (SocialUI.DebugInfo)
		{
			m_FriendNameLabel.text = m_nSlot + "_" + m_unFriendUID + "_" + value.ShopName;
		}
		else
		{
			m_FriendNameLabel.text = value.ShopName;
		}
	}
}
