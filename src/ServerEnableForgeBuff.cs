/*
 * Turns a server-supplied int array into per-step on/off flags and answers lookups by step index.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServerEnableForgeBuff
{
    public List<bool> m_EnableBuff = new List<bool>();

    public void LoadBuff(int[] SourceData)
    {
        // Clearing first makes each call replace the earlier flags rather than append to them.
        m_EnableBuff.Clear();

        for (int i = 0; i < SourceData.Length; i++)
        {
            int nData = SourceData[i];
            bool bEnable = NumberFunction.ToBool(nData);
            m_EnableBuff.Add(bEnable);
        }
    }

    /// <summary>
    /// An out-of-range step logs an error and returns false; with three flags, steps 0 to 2 are
    /// valid and 3 is not.
    /// </summary>
    public bool IsEnable(int nStep)
    {
        string sLogHeader = "IsEnable:";
        if (nStep < 0 || nStep >= m_EnableBuff.Count)
        {
            Debug.LogError(sLogHeader + "out of range, nStep=" + nStep);
            return false;
        }

        bool bResult = m_EnableBuff[nStep];
        return bResult;
    }
}
