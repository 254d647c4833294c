/*
 * Shows one sprite from an atlas bundle on a UISprite, loading the atlas asynchronously by name.
 * Setting SpriteName calls LoadSprite, as does Awake when a UISprite is present and m_LoadOnCreate
 * is set. LoadSprite saves the scale and requests the atlas. The success callback assigns the
 * atlas, sprite name and depth, then restores the scale. Each successful load keeps its atlas
 * until a later success or OnDestroy releases it, tracked by m_IsLoadSuccess and
 * m_LoadedAtlasName.
 */
using UnityEngine;
using System.Collections.Generic;

public class ABAtlasRenderer : MonoBehaviour
{
    private const string LOG_SCOPE = "ABAtlasRenderer ";
    private bool m_IsShowLog = false;

    public static Dictionary<string, int> m_UseAtlasMap = new Dictionary<string, int>();

    #region  property
    public string AtlasName =string.Empty;
    private string m_SpriteName = string.Empty;
    /// <summary>
    /// The setter reloads on every assignment, even of the same name. AtlasName must already be
    /// set; changing that field alone starts no load.
    /// </summary>
    public string SpriteName
    {
        get 
        { 
            return m_SpriteName; 
        }
        set 
        {
            m_SpriteName = value;
            LoadSprite();
        }
    }
    public int m_Depth;
    public UISprite m_UISprite;
    public bool m_SnapSize;
    private bool m_IsLoadSuccess = false;
    private string m_LoadedAtlasName = string.Empty;

    private Vector3 m_Scale = new Vector3();
    public bool m_LoadOnCreate = true;
    #endregion
    #region public function
    #endregion
    #region private function
    private void Awake()
    {
        if (m_IsShowLog) { Debug.Log("ABAtlasRenderer Awake"); }
        m_UISprite = GetComponent<UISprite>();
        // A UISprite added here starts with no atlas or sprite, and no load is made.
        // m_LoadOnCreate applies only when a UISprite already exists.
        if (m_UISprite == null)
        {
            m_UISprite = gameObject.AddComponent<UISprite>();
        }
        else if (m_LoadOnCreate)
        {
            LoadSprite();
        }
    }

    public void LoadSprite()
    {
        if (m_IsShowLog) { Debug.Log("ABAtlasRenderer LoadSprite,SpriteName:" + SpriteName); }
        if (m_UISprite == null || SpriteName == string.Empty || AtlasName == string.Empty)
        {
            if (m_UISprite == null)
                Debug.LogError("ABAtlasRenderer LoadSprite , m_UISprite == null, parent.parent.name:" + transform.parent.parent.name + ", parent.name" + transform.parent.name);
            if (SpriteName == string.Empty)
                Debug.LogError("ABAtlasRenderer LoadSprite , SpriteName == empty, GameObjec:" + name);
            if (AtlasName == string.Empty)
                Debug.LogError("ABAtlasRenderer LoadSprite , AtlasName == empty, GameObjec:" + name + ", SpriteName:" + SpriteName);
            return;
        }
        // The scale is captured at request time; the success callback writes it back after
        // applying the sprite settings.
        m_Scale.Set(transform.localScale.x, transform.localScale.y, transform.localScale.z);
        // The callback names are passed as strings and must match the private methods below
        // exactly.
        AssetBundleManager.GetInstance().GetAtlasAssetBundleLoader().DoAsyncLoadGameObject(AtlasName, gameObject, "OnAtlasLoadSuccess", "OnAtlasLoadFail", false);
    }
    private void OnAtlasLoadSuccess()
    {
        if (m_IsShowLog) { Debug.Log("ABAtlasRenderer OnAtlasLoadSuccess"); }
        // Set before the early return, so OnDestroy still releases the atlas that this load took;
        // the atlas an earlier load took is released here.
        if (m_IsLoadSuccess)
            AssetBundleManager.GetInstance().GetAtlasAssetBundleLoader().ReleaseObject(m_LoadedAtlasName);
        m_IsLoadSuccess = true;
        m_LoadedAtlasName = AtlasName;
        GameObject obj = AssetBundleManager.GetInstance().GetAtlasAssetBundleLoader().GetObject(AtlasName, true) as GameObject;
        UIAtlas _Atlas = obj.GetComponent<UIAtlas>();

        //已經換atlas且同個SpriteName則不用換,因為 OnAtlasLoadSuccess會是非同步回呼
        if (m_UISprite != null && m_UISprite.atlas == _Atlas && m_UISprite.spriteName == SpriteName)
        {
            return;
        }

        if (m_UISprite == null) {
        	m_UISprite = gameObject.AddComponent<UISprite>();
        }
		m_UISprite.atlas = _Atlas;
        m_UISprite.spriteName = SpriteName;
        m_UISprite.depth = m_Depth;
        if (m_SnapSize)
            m_UISprite.MakePixelPerfect();
		
        //因為上面的設定值也會影響到scale, 所以恢復設定scale
        transform.localScale = m_Scale;
    }
    private void OnAtlasLoadFail()
    {
        Debug.LogError("ABAtlasRenderer OnTextureLoadFail");
    }
    #endregion
    #region common function
    void OnDestroy()
    {
        if (m_IsShowLog) { Debug.Log("ABAtlasRenderer OnDestroy , Name:"+gameObject.name); }
        // Releases only past the same guard LoadSprite uses, and only when a load took an atlas.
        // m_IsLoadSuccess is cleared, so a second call releases nothing.
        if (m_UISprite == null || SpriteName == string.Empty || AtlasName == string.Empty)
        {
            return;
        }
        if (m_IsLoadSuccess)
        {
            AssetBundleManager.GetInstance().GetAtlasAssetBundleLoader().ReleaseObject(m_LoadedAtlasName);
            m_IsLoadSuccess = false;
        }
    }
    #endregion

}
