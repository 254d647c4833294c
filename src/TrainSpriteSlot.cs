/*
 * Holds one sprite reference from the inspector. CheckGameObject logs an error and returns false
 * when m_Sprite is unassigned or destroyed, and returns true otherwise.
 */
using UnityEngine;

public class TrainSpriteSlot : MonoBehaviour
{
    //----------------------------------------------------
    // Log
    //----------------------------------------------------
    const string LOG_SCOPE = "TrainSpriteSlot:";
    /// <summary>
    /// Only gates the entry log; the error log is always written.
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

        // Unity's bool conversion makes this true for both a missing and a destroyed sprite. The
        // error text is shared with the other slot classes.
        if (! m_Sprite)
        {
            Debug.LogError(_strMethodName + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }
}
