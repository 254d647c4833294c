using UnityEngine;

/// <summary>
/// 武器選取按鈕
/// </summary>
public class WeaponSwitchBtn : MonoBehaviour
{
	private const string LOG_SCOPE = "WeaponSwitchBtn:";

	/// <summary>
	/// 初始化
	/// </summary>
	void Start()
	{
	}

	/// <summary>
	/// 按下按鈕時
	/// </summary>
	void OnClick()
	{
		// Any click clears the collection's new-weapon data, whatever weapon the button stands
		// for.
		Debug.Log("WeaponSwitchBtn:OnClick:");

		WeaponCollectionUI.ClearNewWeaponData();
	}
}
