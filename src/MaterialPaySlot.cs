/*
 * Shows one cost entry: the pay item's icon, the required count and how many the player owns, in
 * red when there are too few. The owner sets MaterialID and SlotID and then calls one of the
 * UpdatePayInfoBy methods. Each asks MaterialManager for this slot's cost in its mode and passes
 * the result to _UpdatePayInfo. A failed lookup leaves the slot as it was; an item ID of 0 hides
 * it.
 */
using UnityEngine;

using EntityLibrary;

public class MaterialPaySlot : MonoBehaviour
{
	public const string LOG_SCOPE = "MaterialPaySlot:";

	private uint m_unMaterialID;
	
	/// <summary>
	/// Passed to the cost lookups as the slot index; EnhanceFunction, for example, asks for index 1
	/// for the first slot's layout.
	/// </summary>
	private int m_nSlotID = 0;
	
	public UISprite m_PayTypeIcon = null;
	public UILabel m_PayCountLabel = null;

	public UILabel m_CurrentCountLabel = null;
	
	// [MaterialPaySlot, bool]
	private static bool m_IsShowLog = false;

	// 	254 233 193, Same Label Color
	public static Color m_ColorPay1 = new Color32(254, 233, 193, 255);
	public static Color m_ColorPay2 = new Color32(255, 219, 76, 255);
	public static Color m_ColorPay3 = new Color32(249, 218, 180, 255);
	
	// 255 172 79
	public static Color m_ColorCurrent = new Color32(255, 172, 79, 255);

	// Use this for initialization
	void Start()
	{
		if (!_CheckGameObject())
		{
			return ;
		}
	}
	
	public bool _CheckGameObject()
	{
		string sScopeName = "MaterialPaySlot:_CheckGameObject:";
		
		if (!(m_PayTypeIcon && m_PayCountLabel && m_CurrentCountLabel))
		{
			Debug.LogError(sScopeName + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		
		return true;
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	public uint MaterialID
	{
		set
		{
			m_unMaterialID = value;
		}
	}
	
	public int SlotID
	{
		set
		{
			m_nSlotID = value;
		}
	}
	
	public void OnShowUI()
	{
		this.gameObject.SetActive(true);
	}
	
	public void OnHideUI()
	{
		this.gameObject.SetActive(false);
	}
	
	public void UpdatePayInfoByEnhance()
	{
		string sScopeName = "MaterialPaySlot:UpdatePayInfoByEnhance:";
		
		uint unPayItemID = 0;
		uint unPayCount = 0;
		// A false return means no cost could be read, and the display stays unchanged.
		if (!MaterialManager.GetMaterialEnhanceCost(m_unMaterialID, m_nSlotID, out unPayItemID, out unPayCount))
		{
			return ;
		}
		
		if (m_IsShowLog)
		{
			Debug.Log(sScopeName + "pay ID=" + unPayItemID + ", count=" + unPayCount);
		}

		_UpdatePayInfo(unPayItemID, unPayCount);
	}
	
	public void UpdatePayInfoByReverse()
	{
		string sScopeName = "MaterialPaySlot:UpdatePayInfoByReverse:";
		
		uint unPayItemID = 0;
		uint unPayCount = 0;
		
		if (!MaterialManager.GetMaterialReverseCost(m_unMaterialID, m_nSlotID, out unPayItemID, out unPayCount))
		{
			return ;
		}
		
		if (m_IsShowLog)
		{
			Debug.Log(sScopeName + "pay ID=" + unPayItemID + ", count=" + unPayCount);
		}
		
		_UpdatePayInfo(unPayItemID, unPayCount);
	}
	
	public void UpdatePayInfoByInitial()
	{
		string sScopeName = "MaterialPaySlot:UpdatePayInfoByInitial:";
		
		uint unPayItemID = 0;
		uint unPayCount = 0;
		
		if (!MaterialManager.GetMaterialInitialCost(m_unMaterialID, m_nSlotID, out unPayItemID, out unPayCount))
		{
			return ;
		}
		
		if (m_IsShowLog)
		{
			Debug.Log(sScopeName + "pay ID=" + unPayItemID + ", count=" + unPayCount);
		}
		
		_UpdatePayInfo(unPayItemID, unPayCount);
	}
	
	private void _UpdatePayInfo(uint _unPayItemID, uint _unPayCount)
	{
		string sScopeName = "MaterialPaySlot:_UpdatePayInfo:";		
		
		if (m_IsShowLog)
		{
			Debug.Log(sScopeName + "pay ID=" + _unPayItemID + ", count=" + _unPayCount);
		}
		
		// Item ID 0 means this slot has no cost, so the slot is hidden.
		if (_unPayItemID == 0)
		{
			OnHideUI();
			return ;
		}
		
		OnShowUI();
		
		EntityLibrary.ItemTemplate Item = EntityLibrary.TableManager.GetItemTemplate(_unPayItemID);
		// The slot is already shown here, so a missing item template leaves the old icon and
		// counts visible.
		if (Item == null)
		{
			Debug.LogError(sScopeName + "!_PayItem, unItemID=" + _unPayItemID);
			return;
		}

		SetTypeIcon(Item.Pic);
		// The "0,0" format groups thousands, so 1234 shows "1,234", and pads small values to two
		// digits, so 5 shows "05".
		m_PayCountLabel.text = _unPayCount.ToString("0,0");
		
		// have count
		int nHaveCount = GameClient.GetGameClient().FindItemCountByItemID(_unPayItemID);
		m_CurrentCountLabel.text = nHaveCount.ToString("0,0");
		
		long lCount = GameClient.GetGameClient().FindItemCountByItemID(_unPayItemID);
		// Colors the owned count red when it is below the required count; for example, owning 80
		// of 100 needed shows red, and owning 100 shows m_ColorCurrent.
		if (lCount < _unPayCount)
		{
			UIHelper.ChangeColor(m_CurrentCountLabel, UIHelper.m_ColorRad);
		}
		else
		{
			UIHelper.ChangeColor(m_CurrentCountLabel, m_ColorCurrent);
		}	
	}
	
	private void SetTypeIcon(string sPic)
	{
		UIHelper.ChangePicAndMakePixelPerfect(m_PayTypeIcon, sPic, true);
	}
}
