/*
 * Loads a Unity asset bundle whose main asset is a TableHolder listing asset names, then loads
 * every listed object into a name-keyed map, either from that one bundle or by fetching one bundle
 * per name. When HTTP download is supported, a bundle is fetched with WWW only if its cached file
 * under persistentDataPath is missing or its saved CRC differs from the CRC table, and it is
 * written to disk and read back with CreateFromMemory; otherwise WWW loads it directly. A static
 * counter makes the Start coroutines of all instances run one after another. Without preloading,
 * objects are loaded on demand, reference counted, and evicted by Update after they stay
 * unreferenced past an expiry time. Results reach a callback GameObject through SendMessage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetBundleLoader : MonoBehaviour
{
    public const string LOG_SCOPE = "AssetBundleLoader:";
    public string MainAssetName = string.Empty; 	// 主 asset 的名稱
    /// <summary>
    /// When true, each bundle is unloaded with Unload(false) once its objects are in the map, so
    /// the loaded objects stay valid while the bundle data is released.
    /// </summary>
    public bool UnloadCompressDataAfterDownloadFinish = true;
    /// <summary>
    /// When true, Start loads every listed object up front. When false, Start only refreshes the
    /// disk cache, objects come from DoAsyncLoadGameObject, and the cache-clearing methods are
    /// allowed.
    /// </summary>
    public bool PreloadObject = true;
    public enum ELoadType
    {
    	ELT_GAMEOBJECT,
    	ELT_OBJECT
    }
    /// <summary>
    /// Chooses the type passed to Load and LoadAsync when objects are pulled out of a bundle.
    /// </summary>
    public ELoadType LoadType = ELoadType.ELT_GAMEOBJECT;
    public static bool ForceDownload = false;
    /// <summary>
    /// Static, so this switch controls debug logging for every loader instance and for WWWProxy.
    /// </summary>
    public static bool m_IsShowLog = false;
    
    private static uint GetCRC( string AssetName )
    {
    	// Looks the CRC up in the shared CRC table singleton; Start waits until that table reports
    	// ready before anything here runs.
    	return CRCHolderLoader.GetInstance().GetCRC( AssetName );
    }
    
    private static int GetVersion( string AssetName )
    {
    	return 0;
    }
    
    private static WWW CreateWWWObject( string AssetName )
    {
    	// The asset version string is appended straight after the bundle URL, with no separator
    	// added between them.
    	string _URL = AssetBundleConfig.GetAssetBundleUrl( AssetName ) + AssetBundleConfig.GetAssetVersion();
    	if( m_IsShowLog )
    		Debug.Log( "_URL=" + _URL );
    	return new WWW( _URL );
    }
    
    private static uint GetPrefsCRC( string Filename )
    {
    	// The CRC is kept in PlayerPrefs under the file name plus "CRC", stored as an int and cast
    	// back to uint. A result of 0 means no record, and NeedDownload treats it as needing a
    	// download.
    	if( PlayerPrefs.HasKey( Filename + "CRC" ) )
    		return (uint)PlayerPrefs.GetInt( Filename + "CRC" );
    	return 0;
    }
    
    private static void SetPrefCRC( string Filename )
    {
    	// Records the CRC the table expects, not one computed from the written bytes. A uint above
    	// int.MaxValue is stored as a negative int, and GetPrefsCRC's cast restores the original
    	// value.
    	PlayerPrefs.SetInt( Filename + "CRC", (int)GetCRC( Filename ) );
    }
    
    private static void SavePrefs()
    {
    	PlayerPrefs.Save();
    }
    
    /// <summary>
    /// Checks run in order: false when HTTP download is off; true when the cached file is missing,
    /// when no CRC is stored, or when the stored CRC differs from the table. For example, with
    /// table CRC 1234, stored CRC 1234 and the file present, the result is false.
    /// </summary>
    private static bool NeedDownload( string Filename )
    {
    	if( !AssetBundleConfig.SupportHttpDownload() )
    		return false;
    	
    	if( m_IsShowLog )
    		Debug.Log( "persistentDataPath=" + Application.persistentDataPath );
    	
    	if( !System.IO.File.Exists( Application.persistentDataPath + "/" + Filename + ".assetbundle" ) )
    		return true;
    	
    	if( GetPrefsCRC( Filename ) == 0 )
    		return true;
    	
    	if( GetCRC( Filename ) != GetPrefsCRC( Filename ) )
    		return true;
    	
    	return false;
    }
    
    private static void WriteWWWAssetBundle( WWW wwwSource, string Filename )
    {
    	if( wwwSource == null )
    		return;
    	
    	string _Path = Application.persistentDataPath + "/" + Filename + ".assetbundle";
    	// FileMode.Create truncates any older cached copy. The CRC is recorded only after the
    	// bytes are written.
    	System.IO.FileStream _Stream = new System.IO.FileStream( _Path, System.IO.FileMode.Create );
    	_Stream.Write( wwwSource.bytes, 0, wwwSource.bytes.Length );
    	_Stream.Close();
    	SetPrefCRC( Filename );
    }
    
    private static AssetBundleCreateRequest LoadAssetFromeDisk( string Filename )
    {
    	// Reads the whole cached file into memory. CreateFromMemory builds the bundle
    	// asynchronously, so callers poll isDone before they use the bundle.
    	byte[] _Bytes = System.IO.File.ReadAllBytes( Application.persistentDataPath + "/" + Filename + ".assetbundle" );
    	return AssetBundle.CreateFromMemory( _Bytes );
    }
    
    public int GetDownloadBytes()
    {
    	return m_DownloadBytes + m_SinglefileDownBytes ;
    }

    private static int s_InitCounter = 0;
    private const int s_MAXInitCounter = 0;
    /// <summary>
    /// The on-demand loading list is per instance, so with a limit of 1 each loader runs its
    /// AsyncLoadGameObject downloads one at a time.
    /// </summary>
    private const int MAX_ASYNC_COUNT = 1;
    IEnumerator Start()
    {
    	// check whether crc file ready!
    	while( !CRCHolderLoader.GetInstance().IsReady() )
    	{
    		yield return null;
    	}
    	
    	// wait for previous instance of this class finish
    	while( s_InitCounter > 0 )
    	{
    		yield return null;
    	}
    	// The zero check and the increment happen in the same frame with no yield between them, so
    	// only one instance gets past the wait. Every exit path below must decrement the counter,
    	// or later instances wait forever.
    	s_InitCounter ++;
    	
    	// On a CRC table error the loader exits without setting m_Done or sending a callback, so
    	// IsDone stays false.
    	if( CRCHolderLoader.GetInstance().IsError() )
    	{
    		// error occur!
    		s_InitCounter --;
    		yield break;
    	}
    	
        if( MainAssetName != string.Empty )
        {
        	float _BeginTime = Time.time;
        	Debug.Log("AssetBundleLoader load " + MainAssetName + " begin." );      	
        	
        	// Resets the shared loading UI counters for this main asset; the proxy constructor
        	// below may raise the finish counter.
        	LoadingUI.DownloadFileMainType = MainAssetName;
        	LoadingUI.m_nTotalDownloadFile = 0;
        	LoadingUI.m_nFinishDownloadFile = 0;
        	              
            // The proxy creates a WWW only when a fetch is needed. Otherwise GetWWW returns null
            // and the yield just waits one frame.
            m_WWW = new WWWProxy( MainAssetName );          
            
            yield return m_WWW.GetWWW();
            
            // After a successful write the proxy disposes its WWW and clears it, so its error and
            // assetBundle now come from the disk request created next.
            m_WWW.WriteAssetBundleToDisk();	// 寫檔
            m_WWW.CreateAssetBundleCreateRequest();
            if( m_WWW.GetCreateRequest() != null)
            {
            	while ( !m_WWW.GetCreateRequest().isDone )
            	{
            		yield return null ;
            	}
            }
            
            // GetError returns null once the WWW has been disposed, so both a fresh download and
            // an up-to-date cached file reach this branch.
            if ( string.IsNullOrEmpty ( m_WWW.GetError() ) )
            {
            	AssetBundle _MainAssetBundle = m_WWW.assetBundle ;
            	if( _MainAssetBundle == null )
            	{
            		Debug.LogError("_MainAssetBundle is null");
            		m_Done = true;
            		if( CallbackObject != null )
            			CallbackObject.SendMessage (ErrorCallbackFunction);
            		s_InitCounter --;
            		yield break;
            	}
            		            	
        		// The main asset must be a TableHolder or this cast throws. Its content count
        		// becomes the total used by GetAssetbundleLoadProgress.
        		m_Database = (TableHolder)m_WWW.assetBundle.mainAsset;
            	m_TotalDownloadCount = m_Database.m_Content.Count;
            	m_FinishDownloadCount = 0 ;
            	
            	LoadingUI.m_nTotalDownloadFile = m_TotalDownloadCount;
            	
            	// Two layouts are handled: a database bundle holds every listed object itself,
            	// while otherwise each listed name is a separate bundle of the same name.
            	if( m_Database.m_IsAssetBundleDB )
            	{
            		foreach ( string ObjName in m_Database.m_Content )
            		{ 
            			if( PreloadObject )
            			{
	            			if( LoadType == ELoadType.ELT_GAMEOBJECT )
	            			{
		            			m_ObjectMap[ObjName] = m_WWW.assetBundle.Load(ObjName, typeof(GameObject));	// preload object
	            			}
	            			else if( LoadType == ELoadType.ELT_OBJECT )
	            			{
	            				m_ObjectMap[ObjName] = m_WWW.assetBundle.Load(ObjName, typeof(Object));	// preload object
	            			}
	            			else
	            			{
	            				Debug.LogWarning("LoadType:" + LoadType + " is not exist.");	
	            			}
	            		}
            			else
            			{
	            			// In this case nothing is loaded, but the entry still counts as
	            			// finished, so progress still reaches 1.
	            			Debug.LogError("Asset Bundle DB is only support preload object mode");
            			}

        				m_FinishDownloadCount ++;
            		} 
            		
            		if( UnloadCompressDataAfterDownloadFinish )
            		{
            			m_WWW.assetBundle.Unload( false ) ;	// unload compressed asset bundle
            			// Clearing the main proxy makes GetProgress fall back to m_Done instead of
            			// averaging progress.
            			m_WWW = null;
            		}
            	}else{	// not database
            		foreach ( string ObjName in m_Database.m_Content )
            		{ 
            			// Without preloading, an entry is fetched only to bring its disk cache up
            			// to date; its object is loaded later on demand.
            			if( PreloadObject || NeedDownload(ObjName) )
            			{
		            		WWWProxy _SingleFileWWW = new WWWProxy(ObjName);
		            		yield return _SingleFileWWW.GetWWW();
		            		
		            		_SingleFileWWW.WriteAssetBundleToDisk();	// 寫檔
		            		m_DownloadBytes += m_SinglefileDownBytes;
		            		m_SinglefileDownBytes = 0;
			            	// A failed fetch makes WriteAssetBundleToDisk do nothing, so the WWW
			            	// and its error text are still there to check.
			            	if ( !string.IsNullOrEmpty ( _SingleFileWWW.error ) )
			                {
			                	// If there is some problem,  send the error message to parent and return
			                	if( CallbackObject != null )
			        		        CallbackObject.SendMessage (ErrorCallbackFunction);
			        		     
			        		    Debug.LogError("Load file fail! error = " + _SingleFileWWW.error);
						       	m_Done = true;
						       	s_InitCounter --;
						       	yield break;
			                }
			                
			                if( PreloadObject )
			                {
			                	
			                	_SingleFileWWW.CreateAssetBundleCreateRequest();
			                	if( _SingleFileWWW.GetCreateRequest() != null)
			                	{
			                		while ( !_SingleFileWWW.GetCreateRequest().isDone )
			                		{
			                			yield return null ;
			                		}
			                	}
			                	
		                		if( PreloadObject )
		                		{
			                		if( LoadType == ELoadType.ELT_GAMEOBJECT )
			            			{
				                		m_ObjectMap[ObjName] = _SingleFileWWW.assetBundle.Load(ObjName, typeof(GameObject));	// preload object
			            			}
			            			else
			            			{
				                		m_ObjectMap[ObjName] = _SingleFileWWW.assetBundle.Load(ObjName, typeof(Object));	// preload object
			            			}
			                	}
			                	
			                	if( UnloadCompressDataAfterDownloadFinish )
			                	{
			                		_SingleFileWWW.assetBundle.Unload( false ) ;
			                	}
			                }
		                
			                _SingleFileWWW = null;
		                }else{
		                	// A skipped entry still waits one frame, so the loop spreads across
		                	// frames and progress can be drawn between entries.
		                	yield return null;
		                }
		                
		                // Counted after each entry, whether it was loaded, only cached, or
		                // skipped.
		                m_FinishDownloadCount ++;
            		}
            		
            		// The main bundle is kept until all entries are done and only then released.
            		if( UnloadCompressDataAfterDownloadFinish )
            		{
            			m_WWW.assetBundle.Unload( false ) ;	// unload compressed asset bundle
            			m_WWW = null;
            		}
            	}

            	Debug.Log("AssetBundleLoader load " + MainAssetName + " finish, PreloadObject = " + PreloadObject + " time = " + (Time.time - _BeginTime)) ;
            	m_Done = true ;
            	if( CallbackObject != null )
		        	CallbackObject.SendMessage (SuccessCallbackFunction);
            }else{
            	
            	m_Done = true;
            	// Reached when the main bundle fetch reported an error; the static counter is
            	// released after this branch.
            	Debug.LogError("AssetBundleLoader load " + MainAssetName + " fail, error = " + m_WWW.error );
                
                if( CallbackObject != null )
        	        CallbackObject.SendMessage (ErrorCallbackFunction);
            }
        }
        else
        {
        	Debug.LogError( "AssetBundleLoader begin load fail, you must set AssetBundleLoader.MainAssetName !" ) ;
        }
        
        // this instance has done!
        s_InitCounter --;
    }
    
    void Update()
    {
    	// Ages each unreferenced entry by the frame time and evicts those whose expiry runs out.
    	_UpdateRefCounter( Time.deltaTime );
    }
    
    /// <summary>
    /// Method names sent through SendMessage to CallbackObject when Start finishes.
    /// </summary>
    public string ErrorCallbackFunction = "OnMainAssetLoadFail";
    public string SuccessCallbackFunction = "OnMainAssetLoadSuccess";
	
	// 這個 callback 物件會收到 OnMainAssetLoadFail 或 OnMainAssetLoadSuccess 的 callback
	public GameObject CallbackObject = null;	
    
    private bool m_Done = false;    
    private WWWProxy m_WWW = null;
    private TableHolder m_Database = null;
    
    /// <summary>
    /// Wraps one bundle load: a WWW fetch, a disk-backed creation request, or both in turn, with
    /// one progress, error and bundle view over them.
    /// </summary>
    public class WWWProxy
    {
    	private WWW m_WWW = null;
    	private AssetBundleCreateRequest m_CreateRequest = null;
    	private string m_AssetName;
    	
    	public WWWProxy( string AssetName )
    	{
    		m_AssetName = AssetName;
    		
    		if( AssetBundleConfig.SupportHttpDownload() )
    		{
    			if( AssetBundleLoader.NeedDownload( AssetName ) )
    			{
    				if( m_IsShowLog )
    					Debug.Log( "HttpDownload " + AssetName +", download!" );
    				// Counts a download as started when the proxy is built, not when it completes.
    				LoadingUI.NeedDownload = true;
    				LoadingUI.m_nFinishDownloadFile++;
    				m_WWW = AssetBundleLoader.CreateWWWObject( AssetName ) ;
    			}
    			else
    			{
    				if( m_IsShowLog )
    					Debug.Log( "HttpDownload " + AssetName +", already download skip!" );
    				LoadingUI.NeedDownload = false;
    			}
    		}
    		else
    		{
				if( m_IsShowLog )
					Debug.Log( "StreammingAsset " + AssetName ) ;
    			// Without HTTP support there is no disk cache, and each bundle is loaded through
    			// WWW every time.
    			m_WWW = AssetBundleLoader.CreateWWWObject( AssetName ) ;
    		}
    	}

		public WWW GetWWW()
		{
			return m_WWW ;
		}
		
		public AssetBundleCreateRequest GetCreateRequest()
		{
			return m_CreateRequest;
		}
		
    	public void WriteAssetBundleToDisk()
    	{
    		// 全部都寫進 SD 卡，下次改從 SD 卡讀入
    		if( AssetBundleConfig.SupportHttpDownload() && (m_WWW != null) && string.IsNullOrEmpty( m_WWW.error ))
    		{
    			AssetBundleLoader.WriteWWWAssetBundle( m_WWW, m_AssetName );
    			// Unload(true) frees the bundle WWW opened, including any objects from it, because
    			// the bundle is reopened from the disk copy just written.
    			m_WWW.assetBundle.Unload( true );
    			WWW _WWW = m_WWW;
    			m_WWW = null;
    			_WWW.Dispose();
    			Resources.UnloadUnusedAssets();	// 強迫釋放舊資源
    		}
    	}
    	
    	public void CreateAssetBundleCreateRequest()
    	{
	       	// On a download error no request is created and GetCreateRequest stays null, so
	       	// callers skip their wait loop.
	       	if( AssetBundleConfig.SupportHttpDownload() && string.IsNullOrEmpty( GetError() ) )
    		{
				m_CreateRequest = AssetBundleLoader.LoadAssetFromeDisk( m_AssetName ) ;	// http 不能用 WWW 讀取, 不支援同步
				
				if( m_IsShowLog )
					Debug.Log( "LoadAssetFromDisk " + m_AssetName );
            }
    	}
    	
    	public AssetBundle GetAssetBundle()
    	{
    		if( AssetBundleConfig.SupportHttpDownload() )
    			return m_CreateRequest.assetBundle;
    		return m_WWW.assetBundle;
    	}
    	
    	public bool HasError()
    	{
    		if( m_WWW != null )
    			return string.IsNullOrEmpty ( m_WWW.error ) ;
    		return false;
    	}
    	
    	public string GetError()
    	{
    		if( m_WWW != null )
    			return m_WWW.error;
    		return null;
    	}
    
    	public AssetBundle assetBundle
    	{
    		get {return GetAssetBundle();}
    	}
    	
    	public string error
    	{
    		get{ return GetError() ;}
    	}
    	
    	/// <summary>
    	/// In HTTP mode with a WWW present, the download counts for half and disk creation for the
    	/// other half: WWW at 0.6 with no request yields 0.3. After the WWW is cleared, only the
    	/// request progress is reported.
    	/// </summary>
    	public float progress
    	{
    		get
    		{
    			if( AssetBundleConfig.SupportHttpDownload() )
    			{
    				float _Progress = 0f;
    				
    				if( m_WWW == null )
    				{
    					if( m_CreateRequest != null)
    					{
    						_Progress = m_CreateRequest.progress;
    					}
    				}else{
    					_Progress = 0.5f * m_WWW.progress;
    				    if(m_CreateRequest != null)
    				    {
    						_Progress = _Progress + m_CreateRequest.progress * 0.5f;
    				    }
    				}
    				
    				return _Progress;
    			}else{
    				return m_WWW.progress;
    			}
    		}
    	}
    }
    
    /// <summary>
    /// Fraction of listed entries finished, with an empty list counted as complete.
    /// </summary>
    float GetAssetbundleLoadProgress()
    {
    	if( m_TotalDownloadCount == 0 )
    		return 1f;
    		
    	return (float)m_FinishDownloadCount / (float)m_TotalDownloadCount ;
    }
    
    // 載入進度
    public float GetProgress()
    {
    	// While the main proxy is alive, its progress and the entry fraction are averaged: proxy
    	// 1.0 with 3 of 6 entries gives 0.75. Once it is cleared, the result is 1 only after
    	// m_Done is set.
    	if( m_WWW != null )
    	{
    		return (m_WWW.progress + GetAssetbundleLoadProgress() ) * 0.5f;
    	}else
    	{
    		if( m_Done )
    			return 1f;
    		return 0f;
    	}
    }
    
    public bool IsDone()
    {
    	return m_Done;
    }
    
    // 取得資料庫, 基本操作的資料集合
    public TableHolder GetDatabase()
    {
    	return m_Database;
    }

	// 內部儲存的 map, 可快速找到 object
	private Dictionary<string, Object> m_ObjectMap = new Dictionary<string, Object>();
	/// <summary>
	/// Starts at 1 so the entry fraction reads 0, not 1, before the table is loaded.
	/// </summary>
	private int m_TotalDownloadCount = 1;
	private int m_FinishDownloadCount = 0;

#region CreateGameObject
    
    public GameObject CreateGameObjectWithRefCount(string AssetName)
    {
    	// Returns null until Start has finished.
    	if( !IsDone() )
    		return null;
    
    	Object _Object = GetObject(AssetName, true);	// 自動增加 Ref Counter
    	if ( _Object == null )
    	{
    		Debug.LogError( "AssetBundleLoader.CreateGameObjectWithRefCount fail, asset not found in object map. AssetName = " + AssetName);
		    return null;
    	}
        // Instantiate clones the cached object. The as-cast yields null when the object is not a
        // GameObject, as it can be with ELT_OBJECT.
        return Instantiate( _Object ) as GameObject;
    }
    
    public GameObject CreateGameObject( string AssetName )
    {
    	return CreateGameObjectWithRefCount( AssetName ) ;
    }

    public int GetLoadedAssetCount()
    {
        return m_ObjectMap.Count;
    }
    
#endregion
    
#region GetObject

	// 取得成員，不啟動 Ref Counter
    public Object GetObject( string AssetName )
    {
    	return GetObject( AssetName, false );
    }
    
    // 取得成員，可以啟動 Ref Counter
    public Object GetObject( string AssetName, bool IncRef )
    {
    	if( IncRef )
    	{ 
    		_IncRefCounter( AssetName );
    	}

    	// Lookups through here never remove the object from the cache.
    	return _GetObject( AssetName, false);
    }

    // release 一個物件, 這個物件可以由 ClearAllUnUsedObject 來釋放
    public void ReleaseObject( string AssetName )
    {
    	// Only lowers the count. Eviction happens later in Update after the expiry time, or in
    	// ClearAllUnusedObject.
    	_DecRefCounter( AssetName );
    }
    
    private Object _GetObject( string AssetName, bool RemoveCache )
    {
    	Object _Object = null;
    	// TryGetValue leaves null on a miss, so a missing name and a stored null are treated the
    	// same way.
    	m_ObjectMap.TryGetValue ( AssetName, out _Object);
    	
    	
    	
    	if( _Object == null )
    	{
    		Debug.LogError( "AssetBundleLoader.GetObject fail, asset not found in object map. AssetName = " + AssetName);
		    return null;
    	}
    	
    	if( RemoveCache )
    	{
    		if( PreloadObject )
    			Debug.LogError("You can not remove cache object with preload object!");
    		else
    			m_ObjectMap.Remove(AssetName);
    	}
    	
    	return _Object;
    }
    
#endregion

#region ClearCacheObject

	// 沒有 Preload 時，清除所有快取物件
	public void ClearAllCacheObject()
	{
		if( PreloadObject )
		{
			Debug.LogError("You can not clear cache object with preload object!");
		}
		else
		{
			// Ref entries are dropped along with the objects so Update has nothing left to evict.
			m_AssetRefInfoContainer.Clear();
			m_ObjectMap.Clear();
			
			Resources.UnloadUnusedAssets();	// 強迫釋放舊資源
		}
	}
	
	// 沒有 Preload 時，清除一個快取物件
	private bool ClearCacheObject( string AssetName )
	{
		if( PreloadObject )
		{
			Debug.LogError("You can not remove cache object with preload object!");
			return false; 
		}
		else
		{
			// The ref entry is removed first so Update cannot try to evict this name again; the
			// log fires only when an entry was still there.
			if( _RemoveRefCounter( AssetName ) )
			{
				Debug.LogError("You try to clear asset with RefCounter != 0 " + AssetName + ", remove RefInfo!!!");
			}
			
			// Drops the map entry; UnloadUnusedAssets then frees the asset if nothing else refers
			// to it.
			Object _Object = _GetObject ( AssetName , true);
			if( _Object != null )
			{
				_Object = null;
				Resources.UnloadUnusedAssets();	// 強迫釋放舊資源
				return true;
			}
		}
		return false;
	}
	
#endregion

#region Reference Counter

	/// <summary>
	/// Tracks one cached name's reference count and the time left before it may be evicted.
	/// </summary>
	private class AssetRefInfo
	{
		public int m_RefCounter = 0;
        public string m_AssetName = string.Empty;
		/// <summary>
		/// This default is replaced with UnusedAssetExpiredTime whenever an entry is created.
		/// </summary>
		public float m_ExpiredTime = 10f;
		
		public bool IsExpire( float DeltaTime )
		{
			// The timer runs only while the count is zero or below. With an expiry of 5 and a
			// frame time of 0.02, eviction comes about 250 frames after the last release, and each
			// new reference resets the timer.
			if( m_RefCounter > 0 )
				return false;
			m_ExpiredTime -= DeltaTime;
			return m_ExpiredTime < 0f;
		}
	}
	
    public float UnusedAssetExpiredTime = 5f;
	private List<AssetRefInfo> m_AssetRefInfoContainer = new List<AssetRefInfo>();
	private AssetRefInfo _GetAssetRefInfo( string AssetName, bool CreateIfNotExist )
	{
		AssetRefInfo _Info = null;
		// Linear search; entries are only created when none is found, so each name has at most
		// one.
		for( int i=0; i<m_AssetRefInfoContainer.Count; ++i)
		{
			if( m_AssetRefInfoContainer[i].m_AssetName == AssetName )
			{
				_Info = m_AssetRefInfoContainer[i];
				break;
			}
		}
		
		if( _Info == null )
		{
			if(CreateIfNotExist)
			{
				_Info = new AssetRefInfo();
				_Info.m_AssetName = AssetName;
				_Info.m_RefCounter = 0;
				_Info.m_ExpiredTime = UnusedAssetExpiredTime;
				m_AssetRefInfoContainer.Add( _Info );
			}
		}
		
		return _Info;
	}

	private void _IncRefCounter( string AssetName )
	{
		AssetRefInfo _Info = _GetAssetRefInfo( AssetName, true );
		_Info.m_RefCounter ++;
		_Info.m_ExpiredTime = UnusedAssetExpiredTime;
	}
	
	private void _DecRefCounter( string AssetName )
	{
		// Releasing a name that was never referenced is silent while the list is empty and logged
		// otherwise.
		if( m_AssetRefInfoContainer.Count == 0 )
			return;
			
		AssetRefInfo _Info = _GetAssetRefInfo( AssetName, false ) ;
		if( _Info != null )
		{
			_Info.m_RefCounter --;
		}else{
			Debug.LogError("_DecRefCounter fail, RefInfo is not exist! asset = " + AssetName);
		}
	}

	private bool _RemoveRefCounter( string AssetName )
	{
		// Removes the first match found from the end; with unique names that is the only entry.
		for( int i=m_AssetRefInfoContainer.Count-1; i>=0; --i)
		{
			if( m_AssetRefInfoContainer[i].m_AssetName == AssetName )
			{
				m_AssetRefInfoContainer.RemoveAt( i ) ;
				return true;
			}
		}
		return false;
	}
	
	private void _UpdateRefCounter( float DeltaTime )
	{
		// Walks backward so RemoveAt does not skip entries. Removing first also makes
		// ClearCacheObject find no ref entry, so it logs nothing.
		for( int i=m_AssetRefInfoContainer.Count-1; i>=0; --i)
		{
			if( m_AssetRefInfoContainer[i].IsExpire( DeltaTime ) )
			{
				string AssetName = m_AssetRefInfoContainer[i].m_AssetName;
				m_AssetRefInfoContainer.RemoveAt( i ) ;
				ClearCacheObject(AssetName);
			}
		}
	}
	
	// 沒有 Preload 時，釋放一個物件 (沒有持有關係者)
	public void ClearAllUnusedObject()
	{
		if( PreloadObject )
		{
			return;
		}
		
		// Evicts every entry with no holders at once, without waiting for its expiry.
		for( int i=m_AssetRefInfoContainer.Count-1; i>=0; --i)
		{
			string AssetName = m_AssetRefInfoContainer[i].m_AssetName;
			if( m_AssetRefInfoContainer[i].m_RefCounter<=0 )
			{
				m_AssetRefInfoContainer.RemoveAt( i ) ;
				ClearCacheObject( AssetName ) ;
			}
		}
	}
#endregion

	private int   m_SinglefileDownBytes = 0;
    private int   m_DownloadBytes = 0;
    
    
#region non-block load
	
	/// <summary>
	/// Names whose on-demand load is in progress, used to keep duplicate requests from fetching the
	/// same bundle twice.
	/// </summary>
	private List<string> m_AsyncLoadingList = new List<string>();
	public int GetAsyncLoadingCount()
	{
		return m_AsyncLoadingList.Count;
	}
	
	private bool IsAsyncLoading( string AssetName )
	{
		return m_AsyncLoadingList.Contains( AssetName ) ;
	}
	
	private void TagAsyncLoading( string AssetName )
	{
		m_AsyncLoadingList.Add( AssetName );
	}
	
	private void UntagAsyncLoading( string AssetName )
	{
		m_AsyncLoadingList.Remove( AssetName );
	}

	public void DoAsyncLoadGameObject( string AssetName, GameObject CallbackObject, string CallbackSuccess, string CallbackFail, bool IsSendMsg = false)
	{	
		string _Scope = LOG_SCOPE + "DoAsyncLoadGameObject:";
		if( PreloadObject )
		{
			Debug.LogError("You can not do async load with a preload assetbundleloader!");
			return;
		}
		
		// Names missing from the CRC table are rejected at once, and the fail message is sent
		// without the asset name even when IsSendMsg is set.
		if( !CRCHolderLoader.GetInstance().HasCRC( AssetName ) )
		{
			Debug.LogWarning( _Scope + AssetName + " not found in " + MainAssetName );
			if( CallbackObject != null && CallbackObject.activeInHierarchy )
		       	CallbackObject.SendMessage (CallbackFail);
			return;
		}
		
		Object _Object = null;
    	m_ObjectMap.TryGetValue ( AssetName, out _Object);
    	if( _Object == null )
    	{
			// A name already in the map gets its success message at once; otherwise the load runs
			// as a coroutine.
			StartCoroutine( AsyncLoadGameObject( AssetName, CallbackObject, CallbackSuccess, CallbackFail, IsSendMsg ) );
	    }else{
			if( CallbackObject != null && CallbackObject.activeInHierarchy )
			{
				if(IsSendMsg)
		       		CallbackObject.SendMessage (CallbackSuccess, AssetName);
		       	else
		       		CallbackObject.SendMessage (CallbackSuccess);
		    }
    	}
	}
	
	IEnumerator AsyncLoadGameObject( string AssetName, GameObject CallbackObject, string CallbackSuccess, string CallbackFail, bool IsSendMsg = false)
	{
		// Waits for a free load slot, so queued requests start one after another.
		while( GetAsyncLoadingCount() >= MAX_ASYNC_COUNT )
		{
			yield return null;
		}
		
		// Checked again after waiting, since another load may have filled the map in the meantime.
		if( m_ObjectMap.ContainsKey( AssetName ) )
		{
			if( CallbackObject != null && CallbackObject.activeInHierarchy )
			{
				if(IsSendMsg)
					CallbackObject.SendMessage (CallbackSuccess, AssetName);
				else
					CallbackObject.SendMessage (CallbackSuccess);
			}
			yield break;
		}else{
			
			if( IsAsyncLoading( AssetName ) )
			{
				// Another coroutine is loading the same name, so this one waits for that load to
				// finish instead of fetching it again.
				while( IsAsyncLoading( AssetName ) )
				{
					yield return null;
				}
				
				if( CallbackObject != null && CallbackObject.activeInHierarchy )
				{
					if(IsSendMsg)
						CallbackObject.SendMessage (CallbackSuccess, AssetName);
					else
						CallbackObject.SendMessage (CallbackSuccess);
				}
			}else{
				
				Main.GetInstance().m_WaitAnimatUI.ShowUIForAbSprite (true);
				
				// Tagged before the first yield so later requests for this name see the load as in
				// progress.
				TagAsyncLoading( AssetName );
				
				WWWProxy _AsyncWWW = new WWWProxy( AssetName );
				yield return _AsyncWWW.GetWWW();
				
				_AsyncWWW.WriteAssetBundleToDisk();	// 寫檔
				
				_AsyncWWW.CreateAssetBundleCreateRequest();
				
				if( _AsyncWWW.GetCreateRequest() != null)
            	{
            		while ( !_AsyncWWW.GetCreateRequest().isDone )
            		{
            			yield return null ;
            		}
        		}  
				
				if ( !string.IsNullOrEmpty ( _AsyncWWW.error ) )
                {
                	Debug.LogError("AsyncLoadGameObject fail, asset = " + _AsyncWWW.error);
                	if( CallbackObject != null && CallbackObject.activeInHierarchy )
	       			{
	       				if(IsSendMsg)
	       					CallbackObject.SendMessage (CallbackFail, AssetName);
	       				else
	       					CallbackObject.SendMessage (CallbackFail);
	       			}
                }else{
                	// 載入 asset
					if( LoadType == ELoadType.ELT_GAMEOBJECT )
					{
						AssetBundleRequest _AsyncRes = _AsyncWWW.assetBundle.LoadAsync( AssetName, typeof(GameObject) ) ;
                		yield return _AsyncRes;
                		// The loaded asset is cached under its name, so DoAsyncLoadGameObject and
                		// GetObject can find it.
                		m_ObjectMap[AssetName] = _AsyncRes.asset;
					}
					else
					{
						AssetBundleRequest _AsyncRes = _AsyncWWW.assetBundle.LoadAsync( AssetName, typeof(Object) ) ;
                		yield return _AsyncRes;
                		m_ObjectMap[AssetName] = _AsyncRes.asset;
					}
                	
                	// unload bundle
            		_AsyncWWW.assetBundle.Unload( false ) ;
            		
            		if( CallbackObject != null && CallbackObject.activeInHierarchy )
		       		{
		       			if(IsSendMsg)
		       				CallbackObject.SendMessage (CallbackSuccess, AssetName);
		       			else
		       				CallbackObject.SendMessage (CallbackSuccess);
		       		}
                }
                
                // Untagged after both success and failure so any waiting requests for this name
                // can go on.
                UntagAsyncLoading( AssetName );
			}
		}
	}
#endregion
}
