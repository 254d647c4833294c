/*
 * Fills one attribute row of a material info panel with an icon, a name and a value for a single
 * attribute type. The owning MaterialInfoSlot sets ParnetUI and SlotID and then calls OnShowUI.
 * OnShowUI stops unless the base class's IsCheckSuccess(true) passes, clears the row with
 * DefaultUI and rebuilds it with ReflashUI. The value text depends on the parent's FuncType: table
 * and dynamic attribute values are combined, sometimes with an enhance range or a reverse change.
 */
using UnityEngine;

using EntityLibrary;

public class AttribSlotTemplate : QuamezoItemUI
{
	public const string LOG_SCOPE = "AttribSlotTemplate:";

	private MaterialInfoSlot m_ParnetUI = null;
	
	/// <summary>
	/// Cast to EForgeQualityType in ReflashUI to choose which attribute this row shows;
	/// MaterialInfoSlot assigns 0 through 7.
	/// </summary>
	private int m_nSlotID;
	public UISprite m_AttribIcon = null;
	public UILabel m_NameLabel = null;
	public UILabel m_ValueLabel = null;

	// [AttribSlotTemplate, bool]
	private static bool m_IsShowLog = false;

	// Use this for initialization
	void Start()
	{
	}
	
	public MaterialInfoSlot ParnetUI
	{
		set
		{
			m_ParnetUI = value;
		}
	}

	public int SlotID
	{
		set
		{
			m_nSlotID = value;
		}
	}
	
	public override void InitByAwake()
	{
		
	}
	
	public override bool CheckGameObject()
	{
		string sScopeName = LOG_SCOPE;

		if (m_IsShowLog)
		{
			Debug.Log(sScopeName);
		}
		
		// A Unity object converts to false when null or destroyed, so a single missing widget
		// fails the check and makes DefaultUI return early.
		if (!(m_AttribIcon && m_NameLabel && m_ValueLabel))
		{
			Debug.LogError(sScopeName + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		
		return true;
	}
	
	public override bool CheckData() 
	{
		string sScopeName = LOG_SCOPE;
		
		if (m_IsShowLog)
		{
			Debug.Log(sScopeName);
		}

		return true;
	}
	
	public override void DefaultUI()
	{
		string sScopeName = LOG_SCOPE;
		
		if (m_IsShowLog)
		{
			Debug.Log(sScopeName);
		}
		
		if (!CheckGameObject())
		{
			return ;
		}
		m_AttribIcon.gameObject.SetActive(true);
		m_NameLabel.text = string.Empty;
		m_ValueLabel.text = string.Empty;
	}
	
	public override void DefaultParameter()
	{
    }
	
	public void OnShowUI()
	{
		if ( !IsCheckSuccess( true ) ) 
		{
			return ;
		}
		
		DefaultUI();
		
		ReflashUI();
	}
	
    private void ReflashUI()
	{
		string sScopeName = LOG_SCOPE;
		
		if (m_IsShowLog)
		{
			Debug.Log(sScopeName);
		}
		
		if (m_ParnetUI == null)
		{
			Debug.LogError(sScopeName + "m_ParnetUI is null");
			return ;
		}
		
		// The slot index is read directly as an attribute type, so row order must follow the enum
		// order: row 0 shows enum value 0, and so on.
		EForgeQualityType type = ( EForgeQualityType )( m_nSlotID );
		m_AttribIcon.gameObject.SetActive(true);
		m_AttribIcon.spriteName = MaterialManager.GetMaterialAttribIconName( type );
		m_NameLabel.text = MaterialManager.GetMaterialAttribName( type );
		
		uint unID = 0;
		// The material ID is read back from the parent, which stores it in OnShowUI before it
		// creates these rows.
		unID = m_ParnetUI.MatID;
		
		EntityLibrary.MaterialTemplate materialTemplate = EntityLibrary.TableManager.GetMaterialTemplate(unID);
		if (materialTemplate == null)
		{
			Debug.LogError(sScopeName + "object is null, id=" + unID);
			return ;
		}
		
		// The text is cleared here because the branches below append with +=; without this,
		// repeated refreshes would pile up values.
		m_ValueLabel.text = string.Empty;
		
		int nAttrib = MaterialManager.GetMaterialAttribForTable(unID, type);
		int nDynamic = MaterialManager.Instance.GetMaterialAttribForDynamic(unID, type);

		EMaterialFunctionType funcType = m_ParnetUI.FuncType;
		switch (funcType)
		{
			case EMaterialFunctionType.EMFT_Info:
			{
				// Shows the current total, for example table 10 plus dynamic 5 shows 15.
				m_ValueLabel.text += (nAttrib + nDynamic);
				break;
			}
			case EMaterialFunctionType.EMFT_Enhance:
			{
				int nMin = MaterialManager.GetMaterialAttribForEnhance(unID, type, true);				
				int nMax = MaterialManager.GetMaterialAttribForEnhance(unID, type, false);
				// When the enhance range is 0 at both ends, only the current total is shown.
				if (nMin == 0 && nMax == 0)
				{
					m_ValueLabel.text += (nAttrib + nDynamic);
				}
				else
				{
					// Otherwise shows "high~low", with the max first; for example, total 15, min 2
					// and max 4 give "19~17". Each part is colored by GetColorString according to
					// nMin.
					int nLeft = nAttrib + nDynamic + nMax;
					m_ValueLabel.text += QuamezoHelper.GetColorString(nLeft, nMin);
					m_ValueLabel.text += QuamezoHelper.GetColorString("~", nMin);
					nLeft = nAttrib + nDynamic + nMin;
					m_ValueLabel.text += QuamezoHelper.GetColorString(nLeft, nMin);
				}
				
				break;
			}
			case EMaterialFunctionType.EMFT_Reverse:
			{
				// Reverse adds its change (minus the last enhance's gain) to the current total, e.g.
				// 10 + 5 - 2 shows 13.
				int nExtra = MaterialManager.Instance.GetMaterialAttribForReverse(unID, type);
				int nTotal = nAttrib + nDynamic + nExtra;
				m_ValueLabel.text += QuamezoHelper.GetColorString(nTotal, nExtra);
				break;
			}
			case EMaterialFunctionType.EMFT_Initial:
			{
				// Shows only the table value and leaves out the dynamic part. A FuncType not
				// listed in this switch leaves the label empty.
				m_ValueLabel.text += nAttrib.ToString();
				break;
			}
		}

		
	}
	
}
