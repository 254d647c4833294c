/*
 * Builds the asset bundle paths, URLs and file names from settings on Main and the current
 * language. Remote downloads go to a local server or a CDN, chosen by m_DownloadAssetByLocal,
 * under a path prefix that ends in a language folder. Without downloads, the bundles come from
 * StreamingAssets through a URL that depends on the platform. The platform tag and folder are
 * fixed to Android, and the editor-side folder names use the host's directory separator.
 */
using UnityEngine;

public class AssetBundleConfig
{
    private const string LOG_SCOPE = "AssetBundleConfig:";
	public static bool SupportHttpDownload()
	{
		// The paths here read flags from the Main instance. The log asks for the game to be run
		// once before assets are built.
		if(Main.GetInstance() == null )
		{
			Debug.Log("build asset之前, 請先執行一次遊戲");
		}
		return Main.GetInstance().m_DownloadAsset;
	}

	public static ELanguageType GetLanguage(){
		// A build language assigned on Main wins over the runtime language.
		if (Main.GetInstance ().m_IsAssignBuildLang) {
			return Main.GetInstance().m_BuildAssetLang;
		}
		return LanguageFunction.LangType;
	}
	public static string GetLanguagePath(){
		
		ELanguageType eType = GetLanguage();
		
		return GetLanguagePath(eType);
	}
	public static string GetLanguagePath( ELanguageType eType )
	{
		switch(eType)
		{
		case ELanguageType.ELT_CHINESE_TRADITIONAL:
			return "Taiwan";
		case ELanguageType.ELT_ENGLISH:
			return "English";
		// Any other language logs an error and gives an empty folder, so GetUrlPrefix ends in its
		// trailing slash with no language folder.
		default:
			Debug.LogError("AssetBundleConfig:GetLanguagePath:out of range, eType="+eType);
			return string.Empty;
		}
	}

	public static string GetUrlPrefix(){
		return "/1.013.4/"+GetLanguagePath();
	}
	
	public static string GetAssetServerUrl()
	{
        // The local server is chosen only by m_DownloadAssetByLocal; both hosts share the same
        // prefix.
        if (Main.GetInstance().m_DownloadAssetByLocal)
        {
            return "http://192.168.168.233/Quamezo08/Download" + GetUrlPrefix();
        }
        return "http://assetcdn.example/mws_phone" + GetUrlPrefix();
	}
	
	public static string GetAssetVersion()
	{
		// The query suffix is added only for remote CDN downloads. Local-server and no-download
		// modes get an empty string.
		if(SupportHttpDownload() && !Main.GetInstance().m_DownloadAssetByLocal)
		{
			return "?ver="+Main.AssetBundleVersion;
		}
		return string.Empty;
	}
	
	public static string GetPlatformTag()
	{
        // Returns Android whatever platform is running, as does the folder below, so every path
        // uses the Android folder.
        return "Android";
	}
	
	public static string GetAssetServerPlatformFolder()
	{
        return "/Android/";
	}

    public static string GetAssetBundleUrl(string AssetName)
    {
        return GetAssetbundleBaseURL() + AssetName + EXT;
    }

	public static string GetAssetbundleBaseURL()
	{
        if (SupportHttpDownload())
        {
            return GetAssetServerUrl() + GetAssetServerPlatformFolder();
        }
        else
        {
            if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
            {
                return Application.dataPath + "/StreamingAssets" + GetAssetServerPlatformFolder();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return "file://" + Application.streamingAssetsPath + GetAssetServerPlatformFolder();
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                // On Android the bundles sit inside the package, so the URL opens it with the jar
                // scheme at its assets folder.
                return "jar:file://" + Application.dataPath + "!/assets" + GetAssetServerPlatformFolder();
            }
            else
            {
                return "file://" + Application.dataPath + "/StreamingAssets" + GetAssetServerPlatformFolder();
            }
        }        
	}
    public static string PATH
    {
        get
        {
            // With downloads on, this is a relative folder: AssetBundles plus the prefix plus
            // /Android/. Otherwise it is the absolute StreamingAssets folder.
            if (SupportHttpDownload())
            {
                return "AssetBundles" + GetUrlPrefix() + GetAssetServerPlatformFolder();
            }
            else
            {
                return Application.dataPath + "/StreamingAssets" + GetAssetServerPlatformFolder();
            }
        }
    }
	
    public static string EXT
    {
        get
        {
            return ".AssetBundle";
        }
    }

    public static string UNITY3D_EXT
    {
        get
        {
            return ".unity3d";
        }
    }

    public static string UNITY_EXT
    {
        get
        {
            return ".unity";
        }
    }
    /// <summary>
    /// Gives AndroidCRCHolder. The bundle name is the same string, and the asset file adds the data
    /// folder and .asset.
    /// </summary>
    public static string CRC_HOLDER_FILENAME
    {
        get
        {
            return GetPlatformTag() + "CRCHolder";
        }
    }
    public static string CRC_HOLDER_ASSETBUNDLE_FILENAME
    {
        get
        {
            return CRC_HOLDER_FILENAME;
        }
    }

    public static string CRC_HOLDER_ASSET_FILENAME
    {
        get
        {
            return CRC_HOLDER_ASSET_FOLDER  + CRC_HOLDER_FILENAME + ".asset";
        }
    }

    public static string CRC_HOLDER_ASSET_FOLDER
    {
        get
        {
            // Ends with a separator, so CRC_HOLDER_ASSET_FILENAME can append the file name
            // directly. On Windows the separator is a backslash.
            return "Assets" + System.IO.Path.DirectorySeparatorChar + "Data" + System.IO.Path.DirectorySeparatorChar;
        }
    }

    public static string SPRITE_BRAVE_PREFAB_FOLDER
    {
        get
        {
            // The project folders here end without a separator. The matching DATA_PATH values
            // append the bundle name to PATH with no extension.
            return "Assets" + System.IO.Path.DirectorySeparatorChar + "Data" + System.IO.Path.DirectorySeparatorChar + "Brave" + System.IO.Path.DirectorySeparatorChar + "SpriteBrave" + System.IO.Path.DirectorySeparatorChar + "Prefabs";
        }
    }
    public static string SPRITE_BRAVE_ASSETBUNDLE_FILENAME
    {
        get
        {
            return "SpriteBrave";
        }
    }
    public static string SPRITE_BRAVE_ASSETBUNDLE_DATA_PATH
    {
        get
        {
            return PATH + SPRITE_BRAVE_ASSETBUNDLE_FILENAME;
        }
    }
    public static string IMG_BRAVE_PREFAB_FOLDER
    {
        get
        {
            return "Assets" + System.IO.Path.DirectorySeparatorChar + "Data" + System.IO.Path.DirectorySeparatorChar + "Brave" + System.IO.Path.DirectorySeparatorChar + "ImgBrave" + System.IO.Path.DirectorySeparatorChar + "Prefabs";
        }
    }
    public static string IMG_BRAVE_ASSETBUNDLE_FILENAME
    {
        get
        {
            return "ImgBrave";
        }
    }
    public static string IMG_BRAVE_ASSETBUNDLE_DATA_PATH
    {
        get
        {
            return PATH + IMG_BRAVE_ASSETBUNDLE_FILENAME;
        }
    }    	
	public static string UI_PREFAB_FOLDER
	{
		get
		{
			return "Assets" + System.IO.Path.DirectorySeparatorChar + "Data" + System.IO.Path.DirectorySeparatorChar + "UI" + System.IO.Path.DirectorySeparatorChar+"Prefabs";
		}
	}
    public static string UI_ASSETBUNDLE_FILENAME
	{
		get
		{
			return "UI";
		}
	}
    public static string UI_ASSETBUNDLE_DATA_PATH
	{
		get
		{
			return PATH+UI_ASSETBUNDLE_FILENAME;
		}
	}

    public static string TABLE_FOLDER
    {
        get
        {
            return "Assets" + System.IO.Path.DirectorySeparatorChar + "Data" + System.IO.Path.DirectorySeparatorChar + TABLE_ASSETBUNDLE_FILENAME;
        }
    }
	public static string TABLE_ASSETBUNDLE_FILENAME 
	{
		get
		{
			return "Table";
		}
	}
    public static string TABLE_ASSETBUNDLE_DATA_PATH
    {
        get
        {
            return PATH + TABLE_ASSETBUNDLE_FILENAME;
        }
    }

    public static string SCENE_FOLDER
    {
        get
        {
            return "Assets" + System.IO.Path.DirectorySeparatorChar + "Testbed";
        }
    }
    public static string SCENE_ASSETBUNDLE_DATA_PATH
    {
        get
        {
            // Scenes use the bundle folder itself, with no file name appended.
            return PATH;
        }
    }

    public static string SPRITE_FOLDER
    {
        get
        {
            return "Assets" + System.IO.Path.DirectorySeparatorChar + "Data" + System.IO.Path.DirectorySeparatorChar + "Sprite";
        }
    }
    public static string SPRITE_ASSETBUNDLE_FILENAME
    {
        get
        {
            return "Sprite";
        }
    }
    public static string SPRITE_ASSETBUNDLE_DATA_PATH
    {
        get
        {
            return PATH + SPRITE_ASSETBUNDLE_FILENAME;
        }
    }

    public static string ATLAS_FOLDER
    {
        get
        {
            return "Assets" + System.IO.Path.DirectorySeparatorChar + "Data" + System.IO.Path.DirectorySeparatorChar + "Atlas";
        }
    }
    public static string ATLAS_ASSETBUNDLE_FILENAME
    {
        get
        {
            return "Atlas";
        }
    }
    public static string ATLAS_ASSETBUNDLE_DATA_PATH
    {
        get
        {
            // Example: with downloads off, this gives dataPath plus
            // /StreamingAssets/Android/Atlas.
            return PATH + ATLAS_ASSETBUNDLE_FILENAME;
        }
    }
}
