/*
 * Shows a star rating by activating the first N sprites in m_StarList and hiding the rest.
 */
using UnityEngine;
using System.Collections.Generic;

using EntityLibrary;

public class MaterialStar : MonoBehaviour
{
	public const string LOG_SCOPE = "MaterialStar:";
	
	public List<UISprite> m_StarList;
	
	// [MaterialStar, bool]
	private static bool m_IsShowLog = false;
	
	// Use this for initialization
	void Start()
	{
		if (!_CheckGameObject())
		{
			return ;
		}
	}
	
	public bool _CheckGameObject()
	{
		string sScopeName = "MaterialStar:_CheckGameObject:";
		
		// An empty list fails the Start check; SetStar does not call it.
		if (m_StarList.Count == 0)
		{
			Debug.LogError(sScopeName + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		
		return true;
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	public void SetStar(int nCount)
	{
		string sScopeName = "MaterialStar:SetStar:";
		
		if (m_IsShowLog)
		{
			Debug.Log(sScopeName);
		}
		
		// Accepts 0 up to the list size inclusive. Out of range, it logs and leaves the stars
		// unchanged.
		if (nCount < 0 || nCount > m_StarList.Count)
		{
			Debug.LogError(sScopeName + "out of range, count=" + nCount);
			return ;
		}
		
		for (int i = 0; i < m_StarList.Count; ++i)
		{
			// With five sprites and a count of 3, the first three are shown and the last two
			// hidden.
			bool bShow = (i < nCount);
			m_StarList[i].gameObject.SetActive(bShow);
		}
	}
}
