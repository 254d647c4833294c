/*
 * Displays one login-reward item as an icon and a count label. The owner fills it with RefreshIcon
 * and RefreshCount, and OnShow toggles the whole slot. Start only checks that both serialized
 * references are assigned.
 */
using UnityEngine;
using EntityLibrary;

public class LoginRewardSlot : MonoBehaviour 
{	
	#region [LOG data members]

	#endregion

	#region [Private data members]

	public UISprite m_ItemIcon;
	public UILabel m_CountLabel;
	#endregion

	#region [Log function]
	private const string LOG_SCOPE = "LoginRewardSlot:";
	#endregion

	#region [Delegate functions]
	
	void Start () 
	{	
		// Check Game Object
		if (!CheckGameObject())
		{
			return;
		}
	}
	#endregion
	#region [Post Message Function]
	
	public bool CheckGameObject()
	{
		string sScope = LOG_SCOPE + "CheckGameObject:";
		
		// Unity objects compare equal to false when they are unassigned or destroyed, so this
		// check catches both cases.
		if (m_ItemIcon == false || 
		    m_CountLabel == false)
		{
			Debug.LogError(sScope + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		
		return true;
	}
	
	public void OnShow(bool bShow)
	{
		gameObject.SetActive(bShow);
	}
	
	public void RefreshIcon(uint unItemID)
	{
		string sScope = LOG_SCOPE + "RefreshIcon:";

		// The icon is hidden first, so an item ID that is missing from the table leaves the slot
		// with no icon rather than the previous one.
		m_ItemIcon.gameObject.SetActive(false);

		ItemTemplate oItem = TableManager.GetItemTemplate(unItemID);
		if (oItem == null)
		{
			Debug.LogError(sScope + "!_Item, unItemID=" + unItemID);
			return;
		}

		m_ItemIcon.gameObject.SetActive(true);
		UIHelper.ChangePicAndMakePixelPerfect(m_ItemIcon, oItem.Pic, true);
	}
	
	public void RefreshCount(uint unCount)
	{
		m_CountLabel.text = unCount.ToString();
	}
	#endregion

}
