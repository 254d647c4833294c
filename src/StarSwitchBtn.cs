/*
 * On click, logs and clears WeaponCollectionUI's new-weapon data.
 */
using UnityEngine;

public class StarSwitchBtn : MonoBehaviour {
	private const string LOG_SCOPE = "StarSwitchBtn:";

	// Use this for initialization
	void Start () {
	}
	
	void OnClick(){
		Debug.Log(LOG_SCOPE + "OnClick:");
		WeaponCollectionUI.ClearNewWeaponData();
	}
}
