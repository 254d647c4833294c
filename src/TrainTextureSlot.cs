/*
 * Holds a renderer and a 2D sprite reference from the inspector, and both are required.
 * CheckGameObject logs an error and returns false if either is unassigned or destroyed, and
 * returns true otherwise.
 */
using UnityEngine;

public class TrainTextureSlot : MonoBehaviour
{
    //----------------------------------------------------
    // Log
    //----------------------------------------------------
    const string LOG_SCOPE = "TrainTextureSlot:";
    /// <summary>
    /// Only gates the entry log; the error log is always written.
    /// </summary>
    bool m_IsShowLog = false;

    //----------------------------------------------------
    // build time
    //----------------------------------------------------
    public ABUI2DSpriteRenderer m_Renderer;
    public UI2DSprite m_Sprite;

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

        // Either reference missing fails the check, and the shared error text does not say which
        // one it was.
        if (!m_Renderer || !m_Sprite)
        {
            Debug.LogError(_strMethodName + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }
}
