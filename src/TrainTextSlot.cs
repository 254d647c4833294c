/*
 * Sits on each text child. TextList.InitChild calls CheckGameObject and stops building its list
 * with false when m_Label is unassigned or destroyed.
 */
using UnityEngine;

public class TrainTextSlot : MonoBehaviour
{
    //----------------------------------------------------
    // Log
    //----------------------------------------------------
    const string LOG_SCOPE = "TrainTextSlot:";
    /// <summary>
    /// Only gates the entry log; the error log is always written.
    /// </summary>
    bool m_IsShowLog = false;

    //----------------------------------------------------
    // build time
    //----------------------------------------------------
    public UILabel m_Label;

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

        // Only the presence of m_Label is checked here; TextList.Show writes to the anchor's first
        // child label instead of this field.
        if (!m_Label)
        {
            Debug.LogError(_strMethodName + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }
}
