/*
 * Shows one character prefab, loaded asynchronously from an asset bundle, as a child of this
 * object, and switches which of its face sprites is active. LoadUnit chooses one of three paths:
 * only swap the face, load anew, or destroy the current instance and then load. The loader then
 * calls back LoadPrefabSuccess or LoadPrefabFail. m_PrefabeNameTemp holds the requested name,
 * m_PrefabeName the name actually instantiated, and m_Unit the instance that DestroyUnit
 * deactivates, renames, destroys and releases back to the loader.
 */
using UnityEngine;

public class ImgBraveUnit : QuamezoItemUI
{
	public const string LOG_SCOPE = "ImgBraveUnit:";
	/// <summary>
	/// The loader is handed these names together with this game object, so they must match the two
	/// callback methods below.
	/// </summary>
	private const string m_BundleLoaderSuccessCallBackFunctionName = "LoadPrefabSuccess";
	private const string m_BundleLoaderFailCallBackFunctionName = "LoadPrefabFail";
	/// <summary>
	/// ChangeHead fills {0} with the prefab name and {2} with the two-digit face index; for a
	/// prefab named P and index 2 this gives P/SpriteHead/ImgBrave_Head_02, a path below this
	/// object.
	/// </summary>
	private const string IMG_BRAVE_HEAD_FORMAT = "{0}/SpriteHead/ImgBrave_Head_{2}";
	/// <summary>
	/// The instance parented under this object; null when nothing is shown or after DestroyUnit.
	/// </summary>
	private GameObject m_Unit;
	/// <summary>
	/// Most recently requested name; the success callback instantiates it and ChangeHead builds
	/// face paths from it.
	/// </summary>
	private string m_PrefabeNameTemp = string.Empty;
	/// <summary>
	/// Name of the instance actually created; set only in CreateGameObject on success and cleared
	/// in DestroyUnit. LoadUnit compares it with the request to decide whether a reload is needed.
	/// </summary>
	private string m_PrefabeName = string.Empty;
	private EHead m_EHead = EHead.EH_SMILE;
	//私有變數
	[HideInInspector]
	public bool m_IsLoadPrefabSuccess = true;			//是否成功下載Prefab


/////////////////////////////////////////////////////////////////////////////////
// Tool
/////////////////////////////////////////////////////////////////////////////////

// Member running fun on the first frame.
static bool m_IsShowLog = false;

void Start () 
{	
}

/// <summary>
/// Destroying this component also destroys and releases the loaded unit.
/// </summary>
void OnDestroy()
{
	Destroy();
}

void Destroy() 
{
	if (m_IsShowLog)
	{
		Debug.Log("ImgBraveUnit:Destroy");
	}
	DestroyUnit();
}

/////////////////////////////////////////////////////////////////////////////////
// Virtual Implements
/////////////////////////////////////////////////////////////////////////////////

public override void InitByAwake() 
{
}

public override bool CheckGameObject()
{
	string LOG_SCOPE = "ImgBraveUnit:";
	if (true == m_IsShowLog) Debug.Log(LOG_SCOPE);
	
	return true;
}

public override bool CheckData()
{
	string LOG_SCOPE = "ImgBraveUnit:";
	if (true == m_IsShowLog) Debug.Log(LOG_SCOPE);
	
	return true;
}

/// <summary>
/// The base IsCheckSuccess calls this when CheckData fails; here it removes the shown unit.
/// </summary>
public override void DefaultUI()
{
	string LOG_SCOPE = "ImgBraveUnit:";
	if (true == m_IsShowLog) Debug.Log(LOG_SCOPE);
	
	if (false == CheckGameObject())
	{
		return;
	}
	
	DestroyUnit();	
}

public override void DefaultParameter()
{
}

/////////////////////////////////////////////////////////////////////////////////

/////////////////////////////////////////////////////////////////////////////////
// Public
/////////////////////////////////////////////////////////////////////////////////

public void LoadUnit(string PrefabeName, EHead Head)
{
	string   LOG_SCOPE = "ImgBraveUnit:" + "LoadUnit:";
	if (true == m_IsShowLog) Debug.Log(LOG_SCOPE + "PrefabeName:" + PrefabeName + ", m_PrefabeNameTemp:" + m_PrefabeNameTemp);
	
	// Stored before the check, so a later success callback shows the face of the newest request.
	m_EHead = Head;
	m_PrefabeNameTemp = PrefabeName;
	// CheckData always returns true here, so this fails only if the base class cached a false
	// CheckGameObject result.
	if (false == IsCheckSuccess(true))
	{
		return;
	}
	if (m_PrefabeNameTemp == m_PrefabeName && m_PrefabeName != string.Empty)
	{//就是同一顆
		// The name matches but the instance is gone, so it is loaded again.
		if (m_Unit == null)
		{	
			Debug.LogError(LOG_SCOPE + "m_Unit == null");
			DoAsyncLoadGameObject(m_PrefabeNameTemp);
		}
		else
		{//沒事情就換個表情
			if (m_PrefabeName != m_Unit.name)
			{
				Debug.LogError(LOG_SCOPE + "m_Unit == null");
			}
			ChangeHead(Head);
		}
	}
	else
	{
		// A different prefab was asked for. With a unit present, this call destroys it and then
		// starts loading the new one.
		if (m_Unit == null)
		{
	        DoAsyncLoadGameObject(m_PrefabeNameTemp);
		}
		else
		{
			Debug.LogError(LOG_SCOPE + "m_Unit != null");
			DestroyUnit();	//尼喜歡 銷毀它嗎							
			DoAsyncLoadGameObject(m_PrefabeNameTemp);
		}
	} 
}

/// <summary>
/// Has no effect when no unit exists.
/// </summary>
public void DestroyUnit()
{
	string   LOG_SCOPE = "ImgBraveUnit:" + "DestroyUnit:";
	if (true == m_IsShowLog) Debug.LogError(LOG_SCOPE + "m_PrefabeName:" + m_PrefabeName);
	if (m_Unit != null)
	{
		if (true == m_IsShowLog) Debug.Log(LOG_SCOPE + "Destroy:" + m_Unit.name);
		string _PrefabeName = m_Unit.gameObject.name;
		// Deactivated and renamed before Destroy because destruction takes effect later. Until
		// then, ChangeHead's path lookup could still match the old child under the prefab name.
		m_Unit.gameObject.SetActive(false);
		m_Unit.gameObject.name = "WaitDelete";                        //Delete執行有Delay，這段是防止createImgBrave後destory造成表情跑掉
		Destroy(m_Unit);
		// Balances the reference taken by CreateGameObjectWithRefCount in CreateGameObject, using
		// the name captured before the rename.
		AssetBundleManager.GetInstance().GetImgBraveAssetBundleLoader().ReleaseObject(_PrefabeName);
		m_Unit = null;
		// Cleared so that the next LoadUnit with the same name loads again instead of only
		// swapping the face.
		m_PrefabeName = string.Empty;
	}
}

public void LoadPrefabFail()
{
	string   LOG_SCOPE = "ImgBraveUnit:" + "LoadPrefabFail:";
	if (true == m_IsShowLog) Debug.Log(LOG_SCOPE);
	
	// On failure, loads the prefab for id 1 as a fallback. m_PrefabeNameTemp is set to the
	// fallback name, so the success callback creates the fallback.
	m_IsLoadPrefabSuccess = true;
	string _FallbackName = QuamezoHelper.GetImgBraveName(1u);
	// Stops when the fallback itself failed, so a missing fallback is not retried endlessly.
	if (m_PrefabeNameTemp == _FallbackName)
	{
		return;
	}
	m_PrefabeNameTemp = _FallbackName;
	DoAsyncLoadGameObject(m_PrefabeNameTemp);
}
		
public void LoadPrefabSuccess()
{
	string LOG_SCOPE = "ImgBraveUnit:";
	if (true == m_IsShowLog) Debug.Log(LOG_SCOPE);
	
	m_IsLoadPrefabSuccess = true;
	// The callback takes no arguments, so the stored request supplies the name and face.
	CreateUnit(m_PrefabeNameTemp, m_EHead);
}

public void ChangeHead(EHead Head)
{
	string LOG_SCOPE = "ImgBraveUnit:";
	if (true == m_IsShowLog) Debug.Log(LOG_SCOPE + "Count:" + gameObject.transform.childCount);
	
	if (m_Unit == null)
	{
		return;
	}
	
	// Walks faces 01 to 03 and activates only the one whose index equals (int)Head; for a value of
	// 2, face 02 is shown and faces 01 and 03 are hidden. The loop returns at the first missing
	// face, leaving later faces untouched.
	for (int i = 1; i < 4; ++i)
	{
		string FaceName = string.Format(IMG_BRAVE_HEAD_FORMAT, m_PrefabeNameTemp, m_PrefabeNameTemp, i.ToString("D2"));
		Transform _Face = gameObject.transform.FindChild(FaceName);		
		if (!_Face)
		{
			return;
		}
		
		if((int)Head == i)
		{
			_Face.gameObject.SetActive(true);
		}
		else
		{
			_Face.gameObject.SetActive(false);
		}
		
		if (true == m_IsShowLog) Debug.Log(LOG_SCOPE + "_Face:" + _Face.gameObject.name + ", Active:" + _Face.gameObject.activeInHierarchy);
	}
}
/////////////////////////////////////////////////////////////////////////////////

/////////////////////////////////////////////////////////////////////////////////
// Private
/////////////////////////////////////////////////////////////////////////////////
private void CreateUnit(string PrefabeName, EHead Head)
{
	string   LOG_SCOPE = "ImgBraveUnit:";
	if (true == m_IsShowLog) Debug.Log(LOG_SCOPE + "PrefabeName:" + PrefabeName + ", Head:" + Head);
	
	if (m_Unit != null)
	{
		Debug.LogError(LOG_SCOPE + "m_Unit != null");	
		DestroyUnit();
	}
	// Passing false selects the asset-bundle path instead of Resources.
	m_Unit = CreateGameObject(PrefabeName, gameObject, false);
	
    if (!m_Unit)
	{
		Debug.LogError(LOG_SCOPE + "!_BigNpc , _BigNpcName:" + PrefabeName);
		return;
	}
	ChangeHead(Head);
}

/// <summary>
/// Returns the instance parented at the local origin with unit scale, or null when the parent or
/// the prefab is missing.
/// </summary>
private GameObject CreateGameObject(string PrefabName, GameObject Parent, bool IsResourcesLoad = false)
{
	string   LOG_SCOPE = "ImgBraveUnit:";
	if (true == m_IsShowLog) Debug.Log(LOG_SCOPE + "PrefabName:" + PrefabName);
	
    if (!Parent)
	{
		Debug.LogError(LOG_SCOPE + "!Parent");
		return null;
	}
	GameObject _UIPrefab = null;
	if (IsResourcesLoad)
		{//從Resource裡load出來
		     Object UIPrefabRef = Resources.Load(PrefabName);
		     
	         if (!UIPrefabRef)
	         {
		         Debug.LogError(LOG_SCOPE + "_Object == null , PrefabName:" + PrefabName);
		         return null;
	         }
		    _UIPrefab = Object.Instantiate(UIPrefabRef) as GameObject;
		}
	 else
	 {
		     _UIPrefab = AssetBundleManager.GetInstance().GetImgBraveAssetBundleLoader().CreateGameObjectWithRefCount(PrefabName);
		 }
     if (_UIPrefab == null)
     {
		  Debug.LogError(LOG_SCOPE + "_UIPrefab == null");
	      return null;
     }

	    // Records the loaded name only once an instance exists, so a failed creation leaves
	    // m_PrefabeName unchanged.
	    m_PrefabeName = m_PrefabeNameTemp;
		// Stripping the clone suffix lets ChangeHead's paths, which start with the prefab name,
		// find this child; P(Clone) becomes P.
		_UIPrefab.name = _UIPrefab.name.Replace("(Clone)", string.Empty);

		_UIPrefab.transform.parent = Parent.transform;
		_UIPrefab.transform.localPosition = Vector3.zero;
		_UIPrefab.transform.localScale = Vector3.one;

		return _UIPrefab;
}

private void DoAsyncLoadGameObject(string PrefabeName)
{	
	string LOG_SCOPE = "ImgBraveUnit:";
	if (true == m_IsShowLog) Debug.Log(LOG_SCOPE + "UnitPrefabeName:" + PrefabeName + ", gameObject:" + gameObject.name);   
	// Stays false while a load is pending; either callback sets it back to true.
	m_IsLoadPrefabSuccess = false;
 
    // Completion is reported by calling LoadPrefabSuccess or LoadPrefabFail on this game object.
    AssetBundleManager.GetInstance().GetImgBraveAssetBundleLoader().DoAsyncLoadGameObject(PrefabeName, gameObject, m_BundleLoaderSuccessCallBackFunctionName, m_BundleLoaderFailCallBackFunctionName, false);
}
/////////////////////////////////////////////////////////////////////////////////
}
