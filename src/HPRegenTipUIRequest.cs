/*
 * Carries where the HP regen tip should appear: a fixed world position or a followed object, plus
 * an offset.
 */
using UnityEngine;
using EntityLibrary;

///////////////////////////////////////////////////////////////////////////////
//
// Mog UI
// HPRegenTipUI.cs
//
///////////////////////////////////////////////////////////////////////////////
public class HPRegenTipUIRequest
{
    public bool m_IsFollow;
    public GameObject m_FollowObj;
    public Vector3 m_Position = Vector3.zero;
    public Vector3 m_Offset = Vector3.zero;
}
