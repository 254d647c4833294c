/*
 * Shows one material's summary: icon, name, stars, level text, level slider and a grid of eight
 * attribute rows. OnShowUI stores the function type, ID, star and level, activates the object and
 * rebuilds it. Each AttribSlotTemplate row reads MatID and FuncType back from this object, so
 * those fields must be set before the rows are created. _CheckGameObject runs only in Start; the
 * refresh methods assume the widgets are assigned.
 */
using UnityEngine;

using EntityLibrary;

/// <summary>
/// The type's overview is at the top of this file.
/// </summary>
public class MaterialInfoSlot : MonoBehaviour
{
	public const string LOG_SCOPE = "MaterialInfoSlot:";

	private EMaterialFunctionType m_eType;
	private uint m_unID;
	private int m_nStar = 0;
	private int m_nLv = 0;

	//target material
	public UISprite m_TargetIcon = null;
	public UILabel m_TargetNameLabel = null;
	public UILabel m_TargetLvLabel = null;
	public UISlider m_LvSlider = null;
	public MaterialStar m_TargetStar = null;
	public UIGrid m_AttribGrid = null;
	public AttribSlotTemplate m_SlotTemplate = null;

	// [MaterialInfoSlot, bool]
	private static bool m_IsShowLog = false;
	
	
	// Use this for initialization
	void Start()
	{
		if (!_CheckGameObject())
		{
			return ;
		}

		m_TargetLvLabel.gameObject.SetActive(false);
	}
	
	public bool _CheckGameObject()
	{
		string sScopeName = "MaterialInfoSlot:_CheckGameObject:";

		if (!(m_TargetIcon && m_TargetNameLabel && m_TargetLvLabel && m_LvSlider && m_TargetStar && m_AttribGrid && m_SlotTemplate))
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

	public EMaterialFunctionType FuncType
	{
		get
		{
			return m_eType;
		}
	}

	public uint MatID
	{
		get
		{
			return m_unID;
		}
	}

	public void OnShowUI(EMaterialFunctionType eType, uint unID, int nStar, int nLv)
	{
		string sScopeName = "MaterialInfoSlot:OnShowUI:";
		
		if (m_IsShowLog)
		{
			Debug.Log(sScopeName);
		}
		
		m_eType = eType;
		m_unID = unID;
		m_nStar = nStar;
		m_nLv = nLv;
		// The object is activated before the refresh, so the widgets are live while they are
		// filled.
		this.gameObject.SetActive(true);
		
		ReflashUI();
	}

	public void OnHideUI()
	{
		string sScopeName = "MaterialInfoSlot:OnHideUI:";
		
		if (m_IsShowLog)
		{
			Debug.Log(sScopeName);
		}
		
		this.gameObject.SetActive(false);
	}

	private void ReflashUI()
	{
		string sScopeName = LOG_SCOPE;

		if (m_IsShowLog)
		{
			Debug.Log(sScopeName);
		}
		
		_UpdateTargetMaterial();
		
		_ReflashAttribGrid();
	}
	
	private void _UpdateTargetMaterial()
	{
		string sScopeName = "MaterialInfoSlot:_UpdateTargetMaterial:";
		
		EntityLibrary.MaterialTemplate materialTemplate = EntityLibrary.TableManager.GetMaterialTemplate(m_unID);
		// A missing template skips the icon, stars and level, but ReflashUI still rebuilds the
		// attribute grid afterwards.
		if (materialTemplate == null)
		{
			Debug.LogError(sScopeName + "object is null, id=" + m_unID);
			return ;
		}
		
		m_TargetIcon.spriteName = ForgeStage.GetInstance().GetMaterialIconName((int)m_unID);
		m_TargetIcon.MakePixelPerfect();
		m_TargetNameLabel.text = materialTemplate.Name;
		m_TargetStar.SetStar(m_nStar);
		
		int nCurrentLv = m_nLv;
		
		string sLvString = nCurrentLv.ToString();
		// The level text is the current level followed by the string MaterialManager returns for
		// the max level.
		sLvString += MaterialManager.GetMaterialMaxLvString(m_unID);
		m_TargetLvLabel.text = sLvString;
		
		int nMaxLv = MaterialManager.GetMaterialMaxLv(m_unID);
		// When max level is zero, the slider is skipped and keeps its earlier value. Otherwise,
		// for example, level 3 of 10 sets it to 0.3.
		if (NumberFunction.IsDivZero(nMaxLv))
		{
			return;
		}
		
		float fValue = (float)m_nLv / (float)nMaxLv;
		m_LvSlider.value = fValue;
	}
	
	private void _ReflashAttribGrid()
	{
		string sScopeName = "MaterialInfoSlot:_ReflashAttribGrid:";
		
		if (m_IsShowLog)
		{
			Debug.Log(sScopeName);
		}
		
		// Old rows are destroyed first so the grid holds only the eight rows created below.
		UIHelper.DestoryChilds(m_AttribGrid.gameObject);
		
		{
			// Creates eight rows with slot IDs 0–7; each ID becomes an attribute type in
			// AttribSlotTemplate.
			int nMax = 8;
			for (int i = 0; i < nMax; ++i)
			{
				GameObject obj = NGUITools.AddChild(m_AttribGrid.gameObject, m_SlotTemplate.gameObject);
				obj.name = i.ToString();
				
				AttribSlotTemplate attrib = obj.GetComponent<AttribSlotTemplate>();
				// The parent and slot ID are assigned before OnShowUI because the row's refresh
				// reads both.
				attrib.ParnetUI = this;
				attrib.SlotID = i;
				attrib.OnShowUI();
			}
		}
		// Repositions the grid after all rows exist so they are laid out together.
		UIHelper.UIGridRePosition(m_AttribGrid);
	}
}
