/*
 * Shows a texture bundle as a Sprite on the required SpriteRenderer. Assigning a new SpriteName
 * tears down the current sprite, stores the name and starts an async load. The success callback
 * builds a sprite from the texture and applies the sort order and shader. OnDestroy does that
 * teardown and also runs when the object is destroyed, freeing the built sprite and releasing its
 * bundle.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class ABSpriteRenderer : MonoBehaviour
{
    private const string LOG_SCOPE = "ABSpriteRenderer ";
    private bool m_IsShowLog = false;

    #region  property
    public string DefaultSprite = string.Empty;
    private string m_SpriteName=string.Empty;
    public string SpriteName
    {
        get {
            return m_SpriteName;
        }
        set {
            // OnDestroy runs before the new name is stored, so it releases the bundle under the
            // old name.
            if (m_SpriteName == value) return;
            OnDestroy();
            m_SpriteName = value;
            LoadSprite();
        }
    }
    private Sprite m_Sprite;
    private SpriteRenderer m_UISprite;
    public int Order;
    public bool m_LoadOnCreate=false;
    public bool m_SnapSize = false;
    public Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
    public int PixelUnit = 1;
    #endregion
    #region public function
    #endregion
    #region private function
    void OnEnable()
    {
        m_UISprite = GetComponent<SpriteRenderer>();
        if (m_UISprite == null)
        {
            Debug.LogError("ABSpriteRenderer Start , m_UISprite == null, GameObjec:" + name);
            return;
        }
        else if (m_LoadOnCreate)
        {
            // Each enable sets the default name, but the setter ignores it when unchanged, so
            // re-enabling does not reload.
            SpriteName = DefaultSprite;
        }
    }

    public void LoadSprite()
    {
        if (m_UISprite == null || SpriteName == string.Empty)
        {
            if (m_UISprite == null)
                Debug.LogError("ABSpriteRenderer LoadSprite , GameObjec:" + name);
            if (SpriteName == string.Empty)
                Debug.LogError("ABSpriteRenderer SpriteName == empty, GameObjec:" + name);
            return;
        }
        m_UISprite.sprite = null;
        // The callback name strings must match the methods below exactly as they are spelled.
        AssetBundleManager.GetInstance().GetSpriteAssetBundleLoader().DoAsyncLoadGameObject(SpriteName, gameObject, "OnTextrueLoadSuccess", "OnTextureLoadFail", false);
    }
    private void OnTextrueLoadSuccess()
    {
        if (m_IsShowLog) { Debug.Log("ABSpriteRenderer OnTextrueLoadSuccess"); }
        //已經換texture2d且同個SpriteName則不用換,因為 OnTextrueLoadSuccess會是非同步回呼
        if (m_UISprite != null && m_UISprite.sprite != null && m_UISprite.sprite.name == SpriteName)
        {
            return;
        }

        Texture2D tex = AssetBundleManager.GetInstance().GetSpriteAssetBundleLoader().GetObject(SpriteName, true) as Texture2D;
        Rect SpriteRect = new Rect(0, 0, tex.width, tex.height);
        // Odd sizes drop one pixel to become even; a 257 by 128 texture gives a 256 by 128 rect.
        if (tex.width % 2 == 1)
            SpriteRect.width--;
        if (tex.height % 2 == 1)
            SpriteRect.height--;
        // With the default PixelUnit of 1, one texture pixel spans one world unit.
        m_Sprite = Sprite.Create(tex, SpriteRect, m_Pivot, PixelUnit);
        if (m_UISprite == null) {
        	m_UISprite = gameObject.AddComponent<SpriteRenderer>();
        }
		m_UISprite.sprite = m_Sprite;
        // The name is set so the check at the top of this callback recognises the sprite on a
        // later call.
        m_UISprite.sprite.name = SpriteName;
        m_UISprite.material.mainTexture = tex;
        m_UISprite.material.shader = Shader.Find("Sprites/Default");
        m_UISprite.sortingOrder = Order;
    }
    private void OnTextureLoadFail()
    {
        Debug.LogError("ABSpriteRenderer OnTextureLoadFail");
    }
    #endregion
    #region common function
    void OnDestroy()
    {
        if (m_IsShowLog) { Debug.Log("ABSpriteRenderer OnDestroy"); }
        if (m_Sprite != null)
        {
            // Only the sprite built by this component is destroyed. The texture is handed back
            // through ReleaseObject under the current SpriteName.
            Sprite _PrevSprite = m_Sprite;
            m_UISprite.sprite = null;
            m_Sprite = null;
            Object.Destroy(_PrevSprite);
            if (SpriteName == string.Empty)
            {
                Debug.LogError("ABSpriteRenderer OnDestroy , SpriteName == empty");
                return;
            }            
            AssetBundleManager.GetInstance().GetSpriteAssetBundleLoader().ReleaseObject(SpriteName);
        }
    }
    #endregion
}
