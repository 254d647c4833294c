/*
 * Keeps one lazily created manager that owns eight AssetBundleLoader components attached to a
 * single persistent GameObject. Init configures each loader with a main asset name, whether to
 * preload and, for some, a load type. Init must run after GetInstance, because
 * CreateAssetBundleLoader adds components to the GameObject that GetInstance creates. Every loader
 * is also recorded in a shared list, which IsAsyncLoading, IsDone and GetProgress poll and
 * ClearAllUnusedObject forwards to. ClearAllUnusedObjectNextFrame only raises a flag that the next
 * Update call consumes.
 */
using UnityEngine;

using System.Collections.Generic;

public class AssetBundleManager
{
	/// <summary>
	/// Created once by GetInstance and never reset here, so every caller shares the same loaders.
	/// </summary>
	private static AssetBundleManager m_Instance = null;
	
	private const string GAME_OBJECT_NAME = "_AssetBundleManager";
	
	private List<AssetBundleLoader> m_AssetBundleLoaderList = new List<AssetBundleLoader>();
	
	private bool m_Init = false;
	public GameObject m_GameObject = null;

	AssetBundleLoader m_SpriteBraveAssetBundleLoader;   	// for (+) button
	AssetBundleLoader m_ImgBraveAssetBundleLoader;
	AssetBundleLoader m_UIAssetBundleLoader;				// for UI
	AssetBundleLoader m_TableAssetBundleLoader;	    // 資料庫
	AssetBundleLoader m_SoundAssetBundleLoader;				// sound
	AssetBundleLoader m_BGMAssetBundleLoader;		// music
	AssetBundleLoader m_SpriteAssetBundleLoader;        	// 角色相關的圖檔，這是最大的 assetbundle
	AssetBundleLoader m_AtlasAssetBundleLoader;			// 背景atlas的圖檔, UITexture用
	
	bool m_ClearAllUnusedObject = false;
	
	public static AssetBundleManager GetInstance()
	{
		if( m_Instance == null )
		{
			m_Instance = new AssetBundleManager();
			// This GameObject hosts every loader component, and DontDestroyOnLoad keeps it and the
			// loaders alive across scene loads.
			m_Instance.m_GameObject = new GameObject( GAME_OBJECT_NAME );
			GameObject.DontDestroyOnLoad( m_Instance.m_GameObject );
		}
		return m_Instance;
	}
	
	public void Init()
	{
		// Guards against a second call, which would attach another full set of loader components
		// and list entries.
		if(m_Init == true)
			return;
			
		m_Init = true;
		
		m_SpriteBraveAssetBundleLoader = CreateAssetBundleLoader();
		m_SpriteBraveAssetBundleLoader.MainAssetName = AssetBundleConfig.SPRITE_BRAVE_ASSETBUNDLE_FILENAME;
		m_SpriteBraveAssetBundleLoader.PreloadObject = false;

		m_ImgBraveAssetBundleLoader = CreateAssetBundleLoader();
		m_ImgBraveAssetBundleLoader.MainAssetName = AssetBundleConfig.IMG_BRAVE_ASSETBUNDLE_FILENAME;
		m_ImgBraveAssetBundleLoader.PreloadObject = false;
		
		m_UIAssetBundleLoader = CreateAssetBundleLoader();
		m_UIAssetBundleLoader.MainAssetName = AssetBundleConfig.UI_ASSETBUNDLE_FILENAME ;
		m_UIAssetBundleLoader.PreloadObject = true;		// 直接讀取
		
		m_TableAssetBundleLoader = CreateAssetBundleLoader();
		m_TableAssetBundleLoader.MainAssetName = AssetBundleConfig.TABLE_ASSETBUNDLE_FILENAME ;
		m_TableAssetBundleLoader.LoadType = AssetBundleLoader.ELoadType.ELT_OBJECT;
		m_TableAssetBundleLoader.PreloadObject = true;		// 直接讀取
		
		m_SoundAssetBundleLoader = CreateAssetBundleLoader();
		m_SoundAssetBundleLoader.LoadType = AssetBundleLoader.ELoadType.ELT_OBJECT;
		m_SoundAssetBundleLoader.MainAssetName = "Audio";
		m_SoundAssetBundleLoader.PreloadObject = true;		// 直接讀取
		
		m_BGMAssetBundleLoader = CreateAssetBundleLoader();
		m_BGMAssetBundleLoader.LoadType = AssetBundleLoader.ELoadType.ELT_OBJECT;
		m_BGMAssetBundleLoader.MainAssetName = "BGM";
		m_BGMAssetBundleLoader.PreloadObject = false;

        // 角色相關的圖檔，這是最大的 assetbundle
		m_SpriteAssetBundleLoader = CreateAssetBundleLoader();
		m_SpriteAssetBundleLoader.LoadType = AssetBundleLoader.ELoadType.ELT_OBJECT;
		m_SpriteAssetBundleLoader.MainAssetName = AssetBundleConfig.SPRITE_ASSETBUNDLE_FILENAME ;
		m_SpriteAssetBundleLoader.PreloadObject = false;		// 不直接讀取

		// 背景的圖檔, 
		m_AtlasAssetBundleLoader = CreateAssetBundleLoader();
		m_AtlasAssetBundleLoader.LoadType = AssetBundleLoader.ELoadType.ELT_GAMEOBJECT;
		m_AtlasAssetBundleLoader.MainAssetName = AssetBundleConfig.ATLAS_ASSETBUNDLE_FILENAME ;
		m_AtlasAssetBundleLoader.PreloadObject = false;		// 不直接讀取, 不用預讀
	}
	
	private AssetBundleLoader CreateAssetBundleLoader()
	{
		// The component needs m_GameObject to exist already, and the list entry makes this loader
		// part of the aggregate queries and clearing.
		AssetBundleLoader _AssetBundleLoader = m_GameObject.AddComponent<AssetBundleLoader>();
		m_AssetBundleLoaderList.Add( _AssetBundleLoader ) ;
		return _AssetBundleLoader;
	}
	
	public void ClearAllUnusedObjectNextFrame()
	{
		// Nothing is cleared until Update next sees the flag, so several requests before then lead
		// to a single clear.
		m_ClearAllUnusedObject = true;
	}
	
	/// <summary>
	/// The class is not a MonoBehaviour, so this runs only when some caller invokes it.
	/// </summary>
	public void Update()
	{
		if( m_ClearAllUnusedObject )
		{
			// The flag is reset before clearing, so a request raised during the clear survives for
			// the next Update.
			m_ClearAllUnusedObject = false;
			ClearAllUnusedObject();
		}
	}
	
	public void ClearAllUnusedObject()
	{
		for(int i=0; i<m_AssetBundleLoaderList.Count; ++i)
		{
			m_AssetBundleLoaderList[i].ClearAllUnusedObject();
		}
	}
	
	public AssetBundleLoader GetImgBraveAssetBundleLoader()
	{
		return m_ImgBraveAssetBundleLoader;
	}
	
	public AssetBundleLoader GetSpriteBraveAssetBundleLoader()
	{
		return m_SpriteBraveAssetBundleLoader;
	}
	
	public AssetBundleLoader GetUIAssetBundleLoader()
	{
		return m_UIAssetBundleLoader;
	}
	
	public AssetBundleLoader GetTableAssetBundleLoader()
	{
		return m_TableAssetBundleLoader;
	}
	
	public AssetBundleLoader GetSoundAssetBundleLoader()
	{
		return m_SoundAssetBundleLoader;
	}
	
	public AssetBundleLoader GetBGMAssetBundleLoader()
	{
		return m_BGMAssetBundleLoader;
	}
	
	public AssetBundleLoader GetSpriteAssetBundleLoader()
	{
		return m_SpriteAssetBundleLoader;
	}
		
	public AssetBundleLoader GetAtlasAssetBundleLoader()
	{
		return m_AtlasAssetBundleLoader;
	}
	
	public bool IsAsyncLoading()
	{
		// Returns true as soon as any loader reports a positive async count, and false for an
		// empty list.
		for(int i=0; i<m_AssetBundleLoaderList.Count; ++i)
		{
			if( m_AssetBundleLoaderList[i].GetAsyncLoadingCount() > 0 )
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Once set it stays true, so later IsDone calls skip polling and GetProgress returns 1.
	/// </summary>
	bool m_IsDone = false;
	public bool IsDone()
	{
		if( m_IsDone )
			return m_IsDone;
		
		// With an empty list the loop is skipped and the result is true.
		for(int i=0; i<m_AssetBundleLoaderList.Count; ++i)
		{
			if( !m_AssetBundleLoaderList[i].IsDone() )
				return false;
		}
		
		m_IsDone = true;
		return m_IsDone;
	}
	
	float m_Progress = 0f;
	public float GetProgress()
	{
		if( m_IsDone )
			return 1f;
		
		// Sums every loader's progress and averages it; for example, eight loaders summing to 6.0
		// give 0.75.
		m_Progress = 0f;
		for(int i=0; i<m_AssetBundleLoaderList.Count; ++i)
		{
			m_Progress += m_AssetBundleLoaderList[i].GetProgress();
		}
		
		// Avoids dividing by zero before Init has created any loader.
		if( m_AssetBundleLoaderList.Count != 0 )
		{
			return m_Progress/m_AssetBundleLoaderList.Count;
		}
		
		return 0f; 
	}
}
