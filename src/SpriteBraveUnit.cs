/*
 * Puts one walking brave on this GameObject and swaps it for another on request. Awake adds a
 * SpriteBraveWanderUnit and takes the town's BraveWalkUI, and InitParameter works only if that
 * setup succeeded. ChangeUnit releases the current brave id from BraveSystem's walking list, takes
 * a new id and attaches the matching BraveUnit from BraveWalkUI. A previous unit is moved back
 * under BraveWalkUI.m_Temp and hidden. The wander component gets this GameObject and the name
 * "ChangeUnit" as its callback; OnDestroy releases the id.
 */
using UnityEngine;

public class SpriteBraveUnit : MonoBehaviour 
{
	public const string LOG_SCOPE					= "SpriteBraveUnit:";

	//--------------------------------------------------------------7777777777--
	// Normal Variable
	private SpriteBraveWanderUnit	m_UnitWander;
	
	private BraveWalkUI				m_BraveWalkUI;
	
	private BraveUnit				m_BraveUnit;
	
	/// <summary>
	/// Must equal the public method name ChangeUnit, because it is handed to the wander unit as its
	/// callback name.
	/// </summary>
	private const string			m_WanderUnitCallBackFunctionName = "ChangeUnit";

	/// <summary>
	/// 0 means no brave is held, and DestroyUnit skips releasing in that case.
	/// </summary>
	private uint					m_SpriteBraveID = 0;
	
	private int						m_SortingOrder;
	
	private EBraveWalkPosition		m_EPos;

    private static bool m_IsShowLog = false;
	
	// method判斷，防止還沒初始化被使用
	private bool					m_IsCheckGameObjectSuccess = false;
	
	//--------------------------------------------------------------7777777777--
	// MonoBehaviour functions

	void Awake()
	{
		// 依附此乎叫用
		m_UnitWander = gameObject.AddComponent<SpriteBraveWanderUnit>();
		
		// Reads the BraveWalkUI from the TownStage singleton, so TownStage must exist before this
		// component wakes.
		m_BraveWalkUI = TownStage.GetInstance().m_BraveWalkUI;
		
		if(!CheckGameObject())
			return;
		
		// check success
		m_IsCheckGameObjectSuccess = true;
	}
	
	private bool CheckGameObject()
	{
		string strLog = LOG_SCOPE + System.Reflection.MethodBase.GetCurrentMethod().Name;
		
		if (m_IsShowLog)
			Debug.Log(strLog);
		
		if( m_UnitWander == null )
		{						
			Debug.LogError(strLog + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		
		return true;
	}
	
	void OnDestroy()
	{
		if (m_IsShowLog)
			Debug.Log("SpriteBraveUnit:OnDestroy");
		
		DestroyUnit();
	}
	
	//--------------------------------------------------------------7777777777--
	// function
	public void InitParameter(int SortingOrder, EBraveWalkPosition EPos)
	{
		string strLog = "SpriteBraveUnit:InitParameter:";
								
		if (m_IsShowLog)
			Debug.Log(strLog + "SortingOrder:" + SortingOrder + ", EPos:" + EPos);
	
		// Refuses to run when Awake's check failed, so nothing is attached without a wander
		// component.
		if(m_IsCheckGameObjectSuccess == false)
		{
			Debug.LogError(strLog + "!m_IsCheckGameObjectSuccess");
			return;
		}
	
		m_SortingOrder = SortingOrder;
		m_EPos = EPos;
		
		// The stored sorting order and position must be set before ChangeUnit, because AttachBrave
		// passes them on.
		ChangeUnit();
		
		OnShowHideBrave(true);
	}
	
	public void OnShowHideBrave(bool IsShow)
	{
		// Toggles every direct child, including the attached BraveUnit.
		for(int i = 0 ; i < transform.childCount ; ++i)
		{
			Transform _child = transform.GetChild(i);			
			_child.gameObject.SetActive(IsShow);
		}
	}

	public void HideBraveAndWorking(bool IsShow)
	{
		// Requires a brave to be attached already; m_BraveUnit is only set in AttachBrave.
		m_BraveUnit.HideBraveAndWorking( IsShow);
	}
	
	public void ChangeUnit()
	{
		string strLog = "SpriteBraveUnit:ChangeUnit:";
								
		if (m_IsShowLog)
			Debug.Log(strLog);

		// The old id is released before a new one is requested from BraveSystem.
		DestroyUnit();

		m_SpriteBraveID = BraveSystem.GetInstance().GetNewWalkingBrave();
		
		AttachBrave(m_SpriteBraveID);
	}

	public uint GetBraveID()
	{
		return m_SpriteBraveID;
	}

	private void AttachBrave(uint BraveID)
	{
		string strLog = "SpriteBraveUnit:AttachBrave:";
								
		if (m_IsShowLog)
			Debug.Log(strLog );
		
		if(m_BraveUnit != null)
		{
			// The unit being replaced goes back under BraveWalkUI's m_Temp object, at the origin
			// and hidden.
			m_BraveUnit.transform.parent = m_BraveWalkUI.m_Temp.transform;
			
			m_BraveUnit.transform.position = Vector3.zero;
			
			m_BraveUnit.OnShowHideBrave(false);
		}
		
		m_SpriteBraveID = BraveID;

		// The new unit is reparented under this transform, placed at world origin and shown.
		m_BraveUnit = m_BraveWalkUI.GetBraveUnit(m_SpriteBraveID);
		m_BraveUnit.transform.parent = transform;

		m_BraveUnit.transform.position = Vector3.zero;

		m_BraveUnit.OnShowHideBrave(true);

		m_UnitWander.InitParameter(
			m_EPos,
			1.0f,
			0.3f,
			gameObject,
			m_WanderUnitCallBackFunctionName,
		    m_BraveUnit.m_PositionGameObject,
		    m_BraveUnit.m_ScaleGameObject);

		// 依據方向換人物
		m_BraveUnit.ChangePostion(m_SortingOrder, m_EPos);
	}
	
	
	private void DestroyUnit()
	{
		string strLog = "SpriteBraveUnit:DestroyUnit:";
								
		if (m_IsShowLog)
			Debug.Log(strLog);
		
		// Only removes the id from BraveSystem's walking list; the BraveUnit object itself is left
		// in place.
		if(m_SpriteBraveID != 0)
		{
			BraveSystem.GetInstance().RemoveBraveFromWalkingBraveIDList(m_SpriteBraveID);
		}
	}
}
