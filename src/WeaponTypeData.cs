/*
 * Holds one weapon type per GameObject, defaulting to EWT_AXE.
 */
using UnityEngine;

public class WeaponTypeData : MonoBehaviour
{
	public EWeaponType WeaponType = EWeaponType.EWT_AXE;
}
