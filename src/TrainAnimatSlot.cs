/*
 * Holds one sprite reference assigned in the inspector and lets a loader check it before use.
 * CheckGameObject logs an error and returns false when m_Sprite is unassigned, and returns true
 * otherwise.
 */
using UnityEngine;

public class TrainAnimatSlot : MonoBehaviour
{
    //----------------------------------------------------
    // Log
    //----------------------------------------------------
    const string LOG_SCOPE = "TrainAnimatSlot:";
    /// <summary>
    /// Only enables the entry log in CheckGameObject; the error log is unconditional.
    /// </summary>
    bool m_IsShowLog = false;

    //----------------------------------------------------
    // build time
    //----------------------------------------------------
    public UISprite m_Sprite;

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

        // Unity's bool conversion on objects is false for a missing reference and for a destroyed
        // sprite, so both fail here.
        if (! m_Sprite)
        {
            Debug.LogError(_strMethodName + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }
}
