/*
 * Supplies loading-screen tips from the "LOADING" list returned by StringTranslatorByLoading. Init
 * loads the list and starts a repeating 15-second timer. Update ticks it, and each firing picks a
 * new random index that GetRandomTipString reads. Until the first firing, the index stays 0, so
 * the first list entry is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UI;
using Random = UnityEngine.Random;

public class StringManager
{
	public StringManager()
	{
	}

	public const string LOG_SCOPE = "StringManager:";

	private static bool m_IsShowLog = false;

	private static StringManager m_Instance = new StringManager();

	public static StringManager Instance
	{
		get
		{
			return m_Instance;
		}
	}

	private const float UPDATE_TIP_INTERVAL = 15f;
    //current tip的index
	private int m_nTipIndex = 0;
    //tip文字列表
	private List<string> m_TipStringList = new List<string>();
    //tip更新timer
	private UITimer m_UpdateTipTimer = new UITimer();

	public void Init()
	{
		m_UpdateTipTimer.EnableTimer(true, UPDATE_TIP_INTERVAL, true);

		InitTipString();
	}

	public void Update()
	{
		OnTickUpdateTipTimer();
	}

	private void OnTickUpdateTipTimer()
	{
		if (m_UpdateTipTimer.TickTimer())
		{
			CalcTipRandomIndex();
		}
	}

	private void InitTipString()
	{
		//读表
		m_TipStringList = StringTranslatorByLoading.GetSameNameList("LOADING");
	}

	public void CalcTipRandomIndex()
	{
		string strDebugScope = LOG_SCOPE + "CalcTipRandomIndex:";

		int nCount = m_TipStringList.Count;
		if (nCount <= 0)
		{
			Debug.LogError("m_TipStringList.Count <= 0");
			return;
		}

		//随机一个数字
		m_nTipIndex = Random.Range(0, nCount);

		if (m_IsShowLog)
		{
			Debug.Log(strDebugScope + "index=" + m_nTipIndex);
		}
	}

	//得到tip文字
	public string GetRandomTipString()
	{
		string strDebugScope = LOG_SCOPE + "_UpdateTipString:";

		int nCount = m_TipStringList.Count;
		if (nCount <= 0)
		{
			Debug.LogError(strDebugScope + "Count=" + nCount);
			return string.Empty;
		}

		// A later Init can reload a shorter list after an index was chosen, so the index is
		// range-checked before use.
		if (m_nTipIndex < 0
			|| m_nTipIndex >= nCount)
		{
			Debug.LogError(strDebugScope + "TipIndex=" + m_nTipIndex);
			return string.Empty;
		}

		string strTipString = m_TipStringList[m_nTipIndex];
		if (m_IsShowLog)
		{
			Debug.Log(strDebugScope + "Index:" + m_nTipIndex
				+ ", Count:" + nCount
				+ ", Result:" + strTipString);
		}
		
		return strTipString;
	}
}
