/*
 * Downloads an asset bundle whose main asset lists file names with CRC strings, and turns that
 * list into a lookup from name to CRC. CRCHolderLoader is created lazily on the Main object, and
 * its Start coroutine does the download. Callers should wait for IsReady, then check IsError,
 * before relying on HasCRC or GetCRC.
 */
using UnityEngine;
using System.Collections.Generic;

//--------------------------------------------------------------------------------------------------
public class CRCHolder : ScriptableObject 
{
	public List<CRCRecord> m_Content = new List<CRCRecord>();
}

//--------------------------------------------------------------------------------------------------
public class CRCHolderLoader : MonoBehaviour
{
	private static CRCHolderLoader	s_Instance	= null;
	
	public static CRCHolderLoader GetInstance()
	{
		if (s_Instance == null) {
			s_Instance = Main.GetInstance().gameObject.AddComponent<CRCHolderLoader>();
		}
		return s_Instance; 
	}
	
	/// <summary>
	/// SendMessage calls this object and method name when the download fails.
	/// </summary>
	public GameObject FailCallbackObject;
	public string     FaillCallbackFunction = "CRCHolderLoadFail";
	

	private bool	m_Ready 	= false;
	private bool	m_Error		= false;
	
	private Dictionary<string, uint>	m_CRCTable	= new Dictionary<string, uint>();
	

	
	//--------------------------------
	public bool IsReady()
	{
		return m_Ready;
	}
	public bool IsError()
	{
		return m_Error;
	}
	
	public bool HasCRC( string AssetName )
	{
		return m_CRCTable.ContainsKey( AssetName );
	}
	 
	public uint GetCRC( string AssetName )
	{
		// A missing name returns 0, so HasCRC is the only way to tell a missing entry from a real
		// zero CRC.
		uint RetVal = 0;
		
		m_CRCTable.TryGetValue( AssetName, out RetVal );
		
		return RetVal;
	}
	
	// Use this for initialization
	System.Collections.IEnumerator Start () {
		
		// The asset version is appended directly to the bundle URL.
		string _URL = AssetBundleConfig.GetAssetBundleUrl(AssetBundleConfig.CRC_HOLDER_ASSETBUNDLE_FILENAME) + AssetBundleConfig.GetAssetVersion();
		
		Debug.Log ("CRCHolderLoader begin load " + _URL);
		
		WWW _WWW = new WWW(_URL);
		
		yield return _WWW;
		
		if (string.IsNullOrEmpty(_WWW.error )) {
			m_Ready		= true;
			
			CRCHolder _CRCHolder = (CRCHolder)_WWW.assetBundle.mainAsset;
			
			for (int i=0; i<_CRCHolder.m_Content.Count; ++i) {
				
				uint CRC = 0;
				
				// An entry whose CRC text is not a valid unsigned integer is skipped. A repeated
				// file name keeps its last value.
				if (uint.TryParse( _CRCHolder.m_Content[i].CRC, out CRC ) ) { 
					m_CRCTable[_CRCHolder.m_Content[i].Filename] = CRC;
				}
			}
			
			_WWW.assetBundle.Unload( false );
			_WWW	= null;
		}
		else{
			if ( FailCallbackObject != null) {
				FailCallbackObject.SendMessage(FaillCallbackFunction);
            }
			
			Debug.LogError("CRCHolder load fail, error = " + _WWW.error);
			// Ready is set on failure too, so code that waits for it stops waiting and must then
			// check IsError.
			m_Ready	= true;
			m_Error = true;
		}
	}
	
}
