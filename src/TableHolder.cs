/*
 * Asset holding a string list and a flag for asset-bundle database use.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableHolder : ScriptableObject {
	public bool			m_IsAssetBundleDB = false;
	public List<string>	m_Content = null;
}
