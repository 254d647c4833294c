/*
 * Loads one prefab by name through the image asset bundle loader and places the instance under
 * this object. LoadPrefab stores the name in m_PrefabeNameTemp and starts the async load. The
 * loader reports back by method name, and LoadPrefabSuccess creates the instance from the stored
 * name, copying it to m_PrefabeName once creation succeeds. When this object is destroyed,
 * DestroyUnit removes the first child and releases the loader's reference under m_PrefabeName.
 */
using System;
using UnityEngine;

public class BraveEye : MonoBehaviour
{
    private const string LOG_SCOPE = "BraveEye ";

    //=================================================================================

    private const string m_BundleLoaderSuccessCallBackFunctionName = "LoadPrefabSuccess";
    /// <summary>
    /// These strings name LoadPrefabSuccess and LoadPrefabFail, so renaming either method means
    /// changing them.
    /// </summary>
    private const string m_BundleLoaderFailCallBackFunctionName = "LoadPrefabFail";
    private bool m_IsShowLog;
    /// <summary>
    /// Name of the load in flight. The success callback takes no argument, so it reads the name
    /// from here.
    /// </summary>
    private string m_PrefabeNameTemp = string.Empty;
    /// <summary>
    /// Set only after an instance is created, and used as the name to release in DestroyUnit.
    /// </summary>
    private string m_PrefabeName = string.Empty;

    private void Start()
    {
        if (m_IsShowLog)
            Debug.Log(LOG_SCOPE + "Start");
    }

    private void OnDestroy()
    {
        Destroy();
    }

    /// <summary>
    /// Unity calls no method named Destroy on its own, so OnDestroy, the engine's hook, calls it.
    /// </summary>
    private void Destroy()
    {
        if (m_IsShowLog)
            Debug.Log(LOG_SCOPE + "Destroy");
        DestroyUnit();
    }

    //=================================================================================
    public void DestroyUnit()
    {
        if (m_IsShowLog)
            Debug.Log(LOG_SCOPE + "DestroyUnit");

        // Only child 0 is destroyed and one release is made, matching one created instance.
        if (gameObject.transform.childCount > 0)
        {
            GameObject _Child = gameObject.transform.GetChild(0).gameObject;
            if (m_IsShowLog)
                Debug.Log(LOG_SCOPE + "DestroyUnit , _Child:" + _Child.name);


            UnityEngine.Object.Destroy(_Child);

            // Returns the reference taken by CreateGameObjectWithRefCount when the instance was
            // made.
            AssetBundleManager.GetInstance().GetImgBraveAssetBundleLoader().ReleaseObject(m_PrefabeName);
        }
    }

    public void LoadPrefab(string PrefabeName)
    {
        DoAsyncLoadGameObject(PrefabeName);
    }

    public void LoadPrefabFail()
    {
        if (m_IsShowLog)
            Debug.LogError(LOG_SCOPE + "LoadPrefabFail");
    }

    public void LoadPrefabSuccess()
    {
        CreateUnit(m_PrefabeNameTemp);
    }

    private void CreateUnit(string PrefabeName)
    {
        if (m_IsShowLog)
            Debug.Log(LOG_SCOPE + "CreateUnit , PrefabeName:" + PrefabeName);


        // Passes false, so the instance always comes from the bundle loader, not Resources.
        GameObject _BigNpc = CreateGameObject(PrefabeName, gameObject, false);
        if (!_BigNpc)
        {
            Debug.LogError(LOG_SCOPE + "CreateUnit , !_BigNpc , _BigNpcName:" + PrefabeName);
            return;
        }
        
    }

    private GameObject CreateGameObject(string PrefabName , GameObject Parent , bool IsResourcesLoad = false)
    {
        
        string _LogText = LOG_SCOPE + "CreatePrefab , ";
        if (m_IsShowLog)
            Debug.Log(_LogText + ", PrefabName:" + PrefabName);
        //----------------------------check----------------------------

        if (!Parent)
        {
            Debug.LogError(_LogText + "!Parent");
            return null;
        }
        //-------------------------------------------------------------
        GameObject _PrefabObj = null;
        if (IsResourcesLoad)
        {
            UnityEngine.Object _Object = Resources.Load(PrefabName);
            if (!_Object)
            {
                Debug.LogError(_LogText + "_Object == null , PrefabName:" + PrefabName);
                return null;
            }
            _PrefabObj = UnityEngine.Object.Instantiate(_Object) as GameObject;
        }
        else
        {
            _PrefabObj = AssetBundleManager.GetInstance().GetImgBraveAssetBundleLoader().CreateGameObjectWithRefCount(PrefabName);
        }
        //-------------------------------------------------------------
        if (_PrefabObj == null)
        {
            Debug.LogError(_LogText + "_UIPrefab == null");
            return null;
        }
        m_PrefabeName = m_PrefabeNameTemp;
        // Instantiate appends "(Clone)" to the name; removing it restores the prefab's own name.
        _PrefabObj.name = _PrefabObj.name.Replace("(Clone)", string.Empty);

        // The prefab's position before parenting becomes its local position, so a prefab at (0, 1,
        // 0) ends up one unit above this object.
        Vector3 _LocalPos = _PrefabObj.transform.position;
        _PrefabObj.transform.parent = Parent.transform;
        _PrefabObj.transform.localPosition = _LocalPos;
        _PrefabObj.transform.localScale = Vector3.one;
        return _PrefabObj;
    }

    //=================================================================================
    private void DoAsyncLoadGameObject(string PrefabeName)
    {
        if (m_IsShowLog)
            Debug.Log(LOG_SCOPE + "DoAsyncLoadGameObject , *UnitPrefabeName:" + PrefabeName + ", gameObject:" + gameObject.name);


        m_PrefabeNameTemp = PrefabeName;
        AssetBundleManager.GetInstance().GetImgBraveAssetBundleLoader().DoAsyncLoadGameObject(m_PrefabeNameTemp, gameObject,
            m_BundleLoaderSuccessCallBackFunctionName, m_BundleLoaderFailCallBackFunctionName, false);
    }
}
