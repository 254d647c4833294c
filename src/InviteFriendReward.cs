/*
 * Shows one invite-milestone reward: its item icon, its count, the number of invites it needs, and
 * whether it can be claimed. RefreshUI looks up the table row keyed by the reward type and fills
 * the icon, count and condition text. It then picks one of three looks: not enough invites
 * (opaque, no check), enough but unclaimed (opaque, check shown), or claimed (half-transparent,
 * check shown). The reward type is both the table key and the bit index into the client's reward
 * flags. IsCanGetInviteReward gives other code the same claimability test without an instance.
 */
using UnityEngine;
using EntityLibrary;
public class InviteFriendReward : MonoBehaviour 
{
	bool m_IsShowLog;
	static string LOG_SCOPE = "InviteFriendReward:";
	public UIWidget m_RewardGroup;
	public UISprite m_CheckIcon;
	public UISprite m_ItemIcon;
	public UILabel m_ItemCountLabel;
	public UILabel m_ConditionLabel;
		
	void Start() 
	{
	}
	
	/// <summary>
	/// Uses Unity's bool conversion on each reference, so an unassigned or destroyed widget logs an
	/// error and returns false.
	/// </summary>
	public bool CheckGameObject() 
	{
		string sLogScope = LOG_SCOPE + "CheckGameObject:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		if (!m_RewardGroup ||
		    !m_CheckIcon ||
		    !m_ItemIcon ||
		    !m_ItemCountLabel ||
		    !m_ConditionLabel
		    ) {
			Debug.LogError(sLogScope + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Resets to the unchecked, fully opaque look, and changes nothing when any reference is
	/// missing.
	/// </summary>
	public void DefaultUI() 
	{
		string sLogScope = LOG_SCOPE + "DefaultUI:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		if (!CheckGameObject())
			return;
		m_RewardGroup.alpha = 1.0f;
		m_CheckIcon.gameObject.SetActive(false);
	}

	public void SetConditionNotEnough()
	{
		string sLogScope = LOG_SCOPE + "SetConditionNotEnough:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		m_RewardGroup.alpha = 1.0f;
		m_CheckIcon.gameObject.SetActive(false);
	}

	public void SetConditionEnough()
	{
		string sLogScope = LOG_SCOPE + "SetConditionEnough:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		m_RewardGroup.alpha = 1.0f;
		m_CheckIcon.gameObject.SetActive(true);
	}

	public void SetReceived()
	{
		string sLogScope = LOG_SCOPE + "SetReceived:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		// Half alpha dims the whole reward group to mark a claimed reward, while the check stays
		// visible as in SetConditionEnough.
		m_RewardGroup.alpha = 0.5f;
		m_CheckIcon.gameObject.SetActive(true);
	}

	public void RefreshUI(InviteFriendUI.ERewardType eType)
	{
		string sLogScope = LOG_SCOPE + "RefreshUI:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}

		// Without a table row nothing is refreshed, so the widgets keep whatever an earlier call
		// left. Each helper below fetches the same row again by itself.
		EntityLibrary.InviteAccumulation stInviteAccumulation = TableManager.GetInviteAccumulation((uint)eType);
		if (stInviteAccumulation == null) {
			Debug.LogError(sLogScope + "!_Info");
			return;
		}

		RefreshItemIcon(stInviteAccumulation.GetItem1);
		RefreshItemCount(stInviteAccumulation.GetNum1);
		_RefreshCondition(eType);
		_RefreshState(eType);
	}

	private void RefreshItemIcon(uint unItemID)
	{
		string sLogScope = LOG_SCOPE + "RefreshItemIcon:";
		// The icon is hidden first so that an unknown item ID leaves no stale picture from a
		// previous refresh.
		m_ItemIcon.gameObject.SetActive(false);
		EntityLibrary.ItemTemplate stItemTemplate = TableManager.GetItemTemplate(unItemID);
		if (stItemTemplate == null) {
			Debug.LogError(sLogScope + "!_Item, unItemID=" + unItemID);
			return;
		}
		m_ItemIcon.gameObject.SetActive(true);
		UIHelper.ChangePicAndMakePixelPerfect(m_ItemIcon, stItemTemplate.Pic, true);
	}

	private void RefreshItemCount(uint unCount)
	{
		// A count of 5 shows as "x5".
		m_ItemCountLabel.text = "x" + unCount;
	}

	private void _RefreshCondition(InviteFriendUI.ERewardType eType)
	{
		string sLogScope = LOG_SCOPE + "_RefreshCondition:";
		EntityLibrary.InviteAccumulation stInviteAccumulation = TableManager.GetInviteAccumulation((uint)eType);
		if (stInviteAccumulation == null) {
			Debug.LogError(sLogScope + "!_Info");
			return;
		}
		// RequireInvite is passed as text into the localized condition template.
		m_ConditionLabel.text = StringTranslator.GetText("SOCIAL_INVITE_REWARD_CONDITION", stInviteAccumulation.RequireInvite.ToString());
	}

	private void _RefreshState(InviteFriendUI.ERewardType eType)
	{
		string sLogScope = LOG_SCOPE + "_RefreshState:";
		EntityLibrary.InviteAccumulation stInviteAccumulation = TableManager.GetInviteAccumulation((uint)eType);
		if (stInviteAccumulation == null) {
			Debug.LogError(sLogScope + "!_Info");
			return;
		}
		// Invites are checked before the claimed flag, so a reward whose flag is set but whose
		// invite count is too low still shows as not enough.
		if (!_IsInvitedEnough (eType))
		{
			SetConditionNotEnough();
			return;
		}
		bool bReceived = _IsReceived(eType);
		if (bReceived)
		{
			SetReceived();
			return;
		}
		SetConditionEnough ();
	}

	private static bool _IsReceived(InviteFriendUI.ERewardType eType)
	{
		// The enum's integer value is used as the bit position in RewardFlag, so a reward type of
		// 2 reads bit 2 through Flags.GetBitValue.
		int _Flag = GameClient.GetGameClient().RewardFlag;
		int nVal = (int)eType;
		return Flags.GetBitValue (_Flag, nVal);
	}

	private static bool _IsInvitedEnough(InviteFriendUI.ERewardType eType)
	{
		string sLogScope = LOG_SCOPE + "_IsInvitedEnough:";
		EntityLibrary.InviteAccumulation stInviteAccumulation = TableManager.GetInviteAccumulation((uint)eType);
		if (stInviteAccumulation == null) {
			Debug.LogError(sLogScope + "!_Info");
			return false;
		}
		int _nInviteCount = GameClient.GetGameClient().InviteCount;
		// The test is inclusive: with RequireInvite 5, an InviteCount of 5 qualifies and 4 does
		// not. A missing row returns false, so that reward is never claimable.
		if (_nInviteCount >= stInviteAccumulation.RequireInvite) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// True only in the same case that makes _RefreshState call SetConditionEnough: enough invites
	/// and not yet received.
	/// </summary>
	public static bool IsCanGetInviteReward(InviteFriendUI.ERewardType eType)
	{
		if (_IsInvitedEnough (eType) &&
			!_IsReceived(eType)) {
			return true;
		}
		return false;
	}
}
