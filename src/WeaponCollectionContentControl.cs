/*
 * Shows its WeaponCollectionContent once per enable. OnEnable arms m_IsShowUI, and Update waits
 * until the content's widget check succeeded and WeaponCollectionTab holds a type other than
 * EWT_OTHER.
 */
using UnityEngine;

using EntityLibrary;

public class WeaponCollectionContentControl : MonoBehaviour {	
	public const string LOG_SCOPE = "WeaponCollectionContentControl:";	//Log池
	public int m_ArmStar;
	public WeaponCollectionContent m_WeaponCollectionContent;
	
	private static bool m_IsShowLog = false;				///是否显示Log
	
	private bool m_IsShowUI;
	
	void OnEnable() {
		if(this.m_WeaponCollectionContent == null) {
			Debug.LogError("WeaponCollectionContentControl:OnEnable, m_WeaponCollectionContent == null");
			 return;
		}
		
		m_IsShowUI = true;
	}

	// Update is called once per frame
	void Update () {
		if(m_IsShowUI == true && m_WeaponCollectionContent.m_IsCheckGameObjectSuccess == true && WeaponCollectionTab.m_EWeaponType != EWeaponType.EWT_OTHER) {
			
			if(m_IsShowLog) { Debug.Log("WeaponCollectionContentControl:最後武器類型(EWeaponType):" + WeaponCollectionTab.m_EWeaponType + ",最後選擇Tab:" + (m_ArmStar - 1) + ",武器星等(ArmStar):" + m_ArmStar); }
			// Writes the tab index for m_ArmStar into WeaponCollectionTab, then requests this type
			// and star; clearing the flag stops a rebuild every frame.
			WeaponCollectionTab.m_TabNum = WeaponCollectionTab.ArmStarTranslateTabIndex(m_ArmStar);	
			WeaponCollectionContentRequest _Msg = new WeaponCollectionContentRequest(WeaponCollectionTab.m_EWeaponType, (uint)m_ArmStar);
        	this.m_WeaponCollectionContent.OnShowWeaponCollectionContentUI(_Msg);
			
			m_IsShowUI = false;
		}
	}
}
