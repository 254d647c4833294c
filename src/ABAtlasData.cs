/*
 * Builds a lookup from each card and icon atlas bundle to the sprite names it holds, so other code
 * can find which atlas holds a given sprite. Awake registers the component with Main and queues an
 * async load for each atlas index that has a CRC entry. Each success callback copies that atlas's
 * sprite names and releases it at once. IsDone reports when every queued load has answered.
 */
using UnityEngine;
using System.Collections.Generic;

public class ABAtlasData : MonoBehaviour {
	private const string LOG_SCOPE = "ABAtlasData ";
	private bool m_IsShowLog = false;

	private int m_AllAtlasCount = 0;
	private int m_LoadSuccessCount = 0;
	private int m_ABAtlasMax = 100;
	private Dictionary<string, List<string>> _AtlasMap = new Dictionary<string, List<string>>();
	
	#region  property
	#endregion
	#region public function
	/// <summary>
	/// Scans the atlases in dictionary order and returns the first one that lists the sprite. It
	/// gives an empty string if none does or if the atlases are not loaded yet.
	/// </summary>
	public string GetAtlasName (string SpriteName )
	{
		foreach (KeyValuePair<string, List<string> > var in _AtlasMap) {
			if (var.Value.Contains(SpriteName)) {
				return var.Key;
			}
		}
		return string.Empty;
	}

	public bool IsDone() {
		// A failed load also bumps m_LoadSuccessCount, so this turns true once every queued atlas
		// has answered, loaded or not. With no atlas queued, both counts stay zero and it never
		// does.
		if (m_LoadSuccessCount == m_AllAtlasCount && m_AllAtlasCount != 0 && m_LoadSuccessCount != 0) {
			return true;
		}
		return false;
	}
	#endregion
	#region private function
	private void Awake () {
		Main.GetInstance().m_ABAtlasData = this;
        _AtlasMap.Clear();
		m_AllAtlasCount = 0;
		m_LoadSuccessCount = 0;
		//目前只有載cardAtlas,IconAtlas
        for (int i = 0; i < m_ABAtlasMax; i++)
        {
            string _AtlasName = QuamezoHelper.GetCardBraveAtlasString(i);
            // Indexes with no CRC entry are skipped, so m_AllAtlasCount counts only the loads
            // actually requested.
            if (!CRCHolderLoader.GetInstance().HasCRC(_AtlasName)) continue;

            m_AllAtlasCount++;
            AssetBundleManager.GetInstance().GetAtlasAssetBundleLoader().DoAsyncLoadGameObject(_AtlasName , gameObject , "OnAtlasLoadSuccess" , "OnAtlasLoadFail" , true );
		}
        for (int i = 0; i < m_ABAtlasMax; i++)
        {
            string _AtlasName = QuamezoHelper.GetIconBraveAtlasString(i);
            if (!CRCHolderLoader.GetInstance().HasCRC(_AtlasName))   continue;
            Debug.Log("_AtlasName:" + _AtlasName);
            m_AllAtlasCount++;
            AssetBundleManager.GetInstance().GetAtlasAssetBundleLoader().DoAsyncLoadGameObject(_AtlasName, gameObject, "OnAtlasLoadSuccess", "OnAtlasLoadFail", true);
        }

	}
	private void OnAtlasLoadSuccess ( string AtlasName  ){
		if ( m_IsShowLog ) { Debug.Log ( "ABAtlasData OnAtlasLoadSuccess" ) ; }
		m_LoadSuccessCount++;
		GameObject obj = AssetBundleManager.GetInstance().GetAtlasAssetBundleLoader().GetObject( AtlasName , true ) as GameObject;
        UIAtlas _Atlas = obj.GetComponent<UIAtlas>();
        if (!_AtlasMap.ContainsKey(AtlasName))
        {
            List<string> _SpriteNameList=new List<string>();
            for (int i = 0; i < _Atlas.spriteList.Count; i++)
            {
                _SpriteNameList.Add(_Atlas.spriteList[i].name);	
            }
            _AtlasMap.Add(AtlasName, _SpriteNameList);
        }

        // Only the names are needed, so the atlas is released right after they are copied.
        AssetBundleManager.GetInstance().GetAtlasAssetBundleLoader().ReleaseObject(AtlasName);
    }
	private void OnAtlasLoadFail (){
		Debug.LogError("ABAtlasData OnTextureLoadFail" ); 
		m_LoadSuccessCount++;
    }

    #endregion
    #region common function
    #endregion
}
