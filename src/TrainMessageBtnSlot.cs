/*
 * Sits on each message-button child. MessageBtnList.InitChild calls CheckGameObject and stops
 * building its list with false when m_Btn is unassigned.
 */
using UnityEngine;

public class TrainMessageBtnSlot : MonoBehaviour
{
    //----------------------------------------------------
    // Log
    //----------------------------------------------------
    const string LOG_SCOPE = "TrainMessageBtnSlot:";
    /// <summary>
    /// Only gates the entry log; the error log is always written.
    /// </summary>
    bool m_IsShowLog = false;

    //----------------------------------------------------
    // build time
    //----------------------------------------------------
    public UIButton m_Btn;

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

        // A missing or destroyed button makes this true, which fails the check and stops
        // MessageBtnList.InitChild.
        if (! m_Btn)
        {
            Debug.LogError(_strMethodName + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }
}
