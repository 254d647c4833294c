/*
 * Holds one tween event reference, m_ITweenIcon, from the inspector. CheckGameObject logs an error
 * and returns false when it is unassigned, and returns true otherwise.
 */
using UnityEngine;

public class TrainITweenSlot : MonoBehaviour
{
    //----------------------------------------------------
    // Log
    //----------------------------------------------------
    const string LOG_SCOPE = "TrainITweenSlot:";
    /// <summary>
    /// Only enables the entry log; the error log below is unconditional.
    /// </summary>
    bool m_IsShowLog = false;

    //----------------------------------------------------
    // build time
    //----------------------------------------------------
    public iTweenEvent m_ITweenIcon;

    //----------------------------------------------------
    // count
    //----------------------------------------------------

    //----------------------------------------------------
    // inspector time
    //----------------------------------------------------

    //----------------------------------------------------
    // run time
    //----------------------------------------------------

    //----------------------------------------------------
    // method
    //----------------------------------------------------
    public bool CheckGameObject()
    {
        string _strMethodName = LOG_SCOPE + "CheckGameObject";
        if (m_IsShowLog) Debug.Log(_strMethodName);

        // Unity's bool conversion is false for both an unassigned and a destroyed component, so
        // either case fails the check. The error text is the same one the other slot classes use.
        if (!m_ITweenIcon)
        {
            Debug.LogError(_strMethodName + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }
}
