/*
 * Has no references to validate. CheckGameObject only logs its name when m_IsShowLog is on and
 * always returns true, so the validation step always passes for any object carrying this
 * component.
 */
using UnityEngine;

public class TrainCommonObjectSlot : MonoBehaviour
{
    //----------------------------------------------------
    // Log
    //----------------------------------------------------
    const string LOG_SCOPE = "TrainCommonObjectSlot:";
    bool m_IsShowLog = false;

    //----------------------------------------------------
    // build time
    //----------------------------------------------------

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

        // There are no fields to check, so this is the only possible result.
        return true;
    }
}
