/*
 * Shows a texture bundle as a sprite on the required UI2DSprite, with an optional flipped copy. A
 * callback target is told of the result by SendMessage. Setting SpriteName tears down the current
 * sprite and calls LoadSprite, which saves the scale, clears the old sprite and mirror, and starts
 * an async load. The success callback builds the sprite, applies it here and to any mirror,
 * restores the scale and notifies. m_IsLoading lets the setter skip a repeated name while its load
 * is pending.
 */
using UnityEngine;

[RequireComponent(typeof(UI2DSprite))]
public class ABUI2DSpriteRenderer : MonoBehaviour
{
	public bool MirrorToRight = false;
	public bool MirrorToUp = false;

	private const string LOG_SCOPE = "ABUI2DSpriteRenderer ";
	private bool m_IsShowLog = false;
	/// <summary>
	/// Set only when Awake found a UI2DSprite; LoadSprite uses it to decide whether to log an error
	/// for a missing renderer.
	/// </summary>
	private bool m_IsAwake=false;
	private bool m_IsLoading=false;

	#region  property
	#region object / callback
	//object
	private Sprite m_Sprite;
	private GameObject m_MirrorObject;
	private UI2DSprite m_UISprite;

	/// <summary>
	/// Receives OnABLoadSuccess or OnABLoadFail. With SendMessage's default options, a target
	/// lacking that method gets an error logged.
	/// </summary>
	public GameObject CallbackTarget { get; set; }
	#endregion
	
	#region setting value
	public int Depth = 0;
	public bool m_SnapSize     = false;
	public string DefaultSprite = string.Empty;
	public bool m_LoadOnCreate = true;

	private  string m_SpriteName = string.Empty;
	public string SpriteName
	{
		set{
			if(m_IsShowLog)
				Debug.Log("m_SpriteName:"+m_SpriteName+", value:"+value);
			
			// The nested if means a same name returns early while its load is pending or when the
			// built sprite is still shown; otherwise it reloads.
			if( m_SpriteName == value)
			if(m_IsLoading || ((bool)m_UISprite &&(bool)m_Sprite&& m_UISprite.sprite2D == m_Sprite)){
				return;
			}
			
			// Runs before the new name is stored, so the old bundle is released under its own
			// name.
			OnDestroy();
			
			m_SpriteName = value;
			
			LoadSprite();
		}
		get{
			return m_SpriteName;
		}
	}
	#endregion
	#endregion

	#region public function
	#endregion
	
	#region private function
	private Vector3 m_Scale = new Vector3();
	private void Awake()
	{
		string _Scope = "ABUI2DSpriteRenderer Awake:";
		if (m_IsShowLog)
		{
			Debug.Log(_Scope + "Name:" + gameObject.name);
		}
		m_UISprite = GetComponent<UI2DSprite>();
		if(m_UISprite==null)
		{
			Debug.LogError(_Scope+"m_UISprite == null, name:"+name +", SpriteName:"+SpriteName);
			return;
		}
		else if (m_LoadOnCreate)
		{
			SpriteName = DefaultSprite;
		}
		m_IsAwake = true;
	}

	/// <summary>
	/// Loads again with the current name, so a name set before Start is shown; a repeat of one
	/// already shown or loading is skipped by the setter.
	/// </summary>
	void Start() {
		SpriteName = m_SpriteName;
	}

	void OnDisable()
	{
		// A load still pending when the object is disabled counts as dropped, so setting the same
		// name again reloads it.
		m_IsLoading = false;
	}

	void OnDestroy()
	{
		string _Scope = "ABUI2DSpriteRenderer OnDestroy:";
		if (m_IsShowLog)
		{
			Debug.Log(_Scope + "name:" + name + ", SpriteName:" + SpriteName);
		}
		if( m_Sprite!=null)
		{
			Sprite Spr = m_Sprite;
			m_UISprite.sprite2D = null;
			m_Sprite = null;
			Object.Destroy(Spr);
			if (SpriteName == string.Empty)
			{
				Debug.LogError("ABUI2DSpriteRenderer OnDestroy , SpriteName == empty");
				return;
			}
			
			AssetBundleManager.GetInstance().GetSpriteAssetBundleLoader().ReleaseObject(SpriteName);
		}		
	}
	
	public void LoadSprite()
	{
		string _Scope = "ABUI2DSpriteRenderer LoadSprite:";

		if (m_IsShowLog)
		{
			Debug.Log(_Scope+"name:"+name + ", SpriteName:" + SpriteName);
		}
		
		// Cleared so the success callback cannot take the next result for a repeat and skip the
		// rebuild.
		m_Sprite = null;
		
		if ( m_UISprite == null || SpriteName == string.Empty )
		{
			// Until Awake has found a UI2DSprite, this returns without logging an error.
			if(m_UISprite == null && m_IsAwake )
				Debug.LogError("ABUI2DSpriteRenderer GameObjec:" + name);
			return;
		}
		m_Scale.Set(transform.localScale.x,transform.localScale.y, transform.localScale.z);
		
		m_UISprite.sprite2D = null;
		
		// The mirror child from the previous load is removed; the success callback builds a new
		// one.
		if(m_MirrorObject!=null)
		{
			UIHelper.DestroyObject(m_MirrorObject);
		}
		
		if (m_IsShowLog)
		{
			Debug.Log("DoAsyncLoadGameObject");
		}
		// An inactive object gets no callback, so only a load asked for while active is pending.
		m_IsLoading = gameObject.activeInHierarchy;
		AssetBundleManager.GetInstance().GetSpriteAssetBundleLoader().DoAsyncLoadGameObject(SpriteName, gameObject, "OnTextrueLoadSuccess", "OnTextureLoadFail" , false);
	}

	/// <summary>
	/// Applies the built sprite and Depth to the given object, adding a UI2DSprite when it is
	/// missing. It serves both this object and the mirror.
	/// </summary>
	void UpdateUI2DSprite(GameObject TargetObject)
	{
		UI2DSprite _UISpriteRenderer = TargetObject.GetComponent<UI2DSprite>();
		if (_UISpriteRenderer == null) {
			_UISpriteRenderer = TargetObject.AddComponent<UI2DSprite>();
		}
		_UISpriteRenderer.sprite2D = m_Sprite;
		_UISpriteRenderer.depth = Depth;
		if(m_SnapSize)
		{
			// Snapping takes the sprite rect, already trimmed to even sizes, as the widget size.
			_UISpriteRenderer.width = (int)m_Sprite.textureRect.width;
			_UISpriteRenderer.height = (int)m_Sprite.textureRect.height;
		}
	}

	private void OnTextrueLoadSuccess()
	{
		string _Scope = "ABUI2DSpriteRenderer OnTextrueLoadSuccess:";
		m_IsLoading = false;
		if (m_IsShowLog)
		{
			Debug.Log(_Scope + "name:" + name + ", SpriteName:" + SpriteName);
		}
		UI2DSprite _UISpriteRenderer = GetComponent<UI2DSprite>();
		// Same built sprite as before means a repeat callback; it notifies and skips the rebuild.
		if (_UISpriteRenderer != null && m_Sprite != null && _UISpriteRenderer.sprite2D == m_Sprite )
		{
			if (CallbackTarget != null)
			{
				CallbackTarget.SendMessage("OnABLoadSuccess");
			}
			return;
		}
			
		Texture2D tex = AssetBundleManager.GetInstance().GetSpriteAssetBundleLoader().GetObject(SpriteName , true ) as Texture2D;
		Rect SpriteRect = new Rect(0, 0, tex.width, tex.height);
		// Odd sizes lose one pixel, so a 301 by 200 texture gives a 300 by 200 rect.
		if((tex.width%2)==1)
			SpriteRect.width --;
		if((tex.height%2)==1)
			SpriteRect.height--;
		// Vector2.zero puts the sprite pivot at its bottom-left corner.
		m_Sprite = Sprite.Create( tex, SpriteRect, Vector2.zero);
		
		
		UpdateUI2DSprite(gameObject);
		
		//因為上面的設定值也會影響到scale, 所以恢復設定scale
		transform.localScale = m_Scale;
		
		if (CallbackTarget != null)
		{
			CallbackTarget.SendMessage("OnABLoadSuccess");
		}
		
		if(MirrorToUp || MirrorToRight)
		{
			m_MirrorObject = new GameObject ("MirrorClone");
			m_MirrorObject.transform.parent = gameObject.transform;
			m_MirrorObject.layer = gameObject.layer;
			
			UpdateUI2DSprite(m_MirrorObject);
			Vector3 scale = Vector3.one;
			
			// Mirror to right flips x and sits one sprite width to the right; mirror to up flips y
			// and sits one sprite height above.
			if(MirrorToRight)
				scale.x *= -1f;
			else if(MirrorToUp)
				scale.y *= -1f;
			
			m_MirrorObject.transform.localScale = scale;
			// When both flags are set, only the right mirror is built, because MirrorToRight wins
			// in both scale and position. The offset is the widget's width or height after any
			// snap.
			m_MirrorObject.transform.localPosition = MirrorToRight ? new Vector3( m_UISprite.width,0,0) : new Vector3( 0,m_UISprite.height,0);
			m_MirrorObject.transform.localRotation = Quaternion.identity;
		}
	}
	private void OnTextureLoadFail()
	{
		string _Scope = "ABUI2DSpriteRenderer OnTextureLoadFail:";
		// Clears the pending flag so the same name can be requested again after a failure.
		m_IsLoading = false;
		Debug.LogError(_Scope+"name:"+name + ", SpriteName:" + SpriteName);
		
		if (CallbackTarget != null)
		{
			CallbackTarget.SendMessage("OnABLoadFail");
		}		
	}
	#endregion
}
