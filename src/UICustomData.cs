/*
 * Attaches an index and an ID to a UI GameObject and offers static helpers to read or write them,
 * either on a given object or on the object under NGUI's current touch. The helpers log an error
 * when the object or the component is missing; the getters then return -1 and SetID does nothing.
 * A result of -1 can therefore mean either an unset value or a missing component.
 */
using UnityEngine;

public class UICustomData : MonoBehaviour 
{
    private const string LOG_SCOPE = "UICustomData:";               // log 的前綴文字

    /// <summary>
    /// m_Index is set in the inspector or by other code; none of the helpers here writes it.
    /// </summary>
    public int m_Index = -1;                                        // 編號
    private int m_ID = -1;                                          // ID

    public int ID
    {
        get { return m_ID; }
        set { m_ID = value; }
    }

    // 取得 UID
    public static int GetID(GameObject Obj)
    {
        string strLogHead = LOG_SCOPE + "GetID:";

        // 檢查參數是否存在
        if (Obj == null)
        {
            Debug.LogError(strLogHead + "!Obj");

            return -1;
        } // if

        // 取得自訂參數，檢查元件是否存在
        UICustomData _Data = Obj.GetComponent<UICustomData>();
        if (_Data == null)
        {
            Debug.LogError(strLogHead + "!_Data");

            return -1;
        } // if

        return _Data.ID;
    }

    // 設定 UID
    public static void SetID(GameObject Obj, int nID)
    {
        string strLogHead = LOG_SCOPE + "SetID:";

        // 檢查參數是否存在
        if (Obj == null)
        {
            Debug.LogError(strLogHead + "!Obj");

            return;
        } // if

        // 取得自訂參數，檢查元件是否存在
        UICustomData _Data = Obj.GetComponent<UICustomData>();
        if (_Data == null)
        {
            Debug.LogError(strLogHead + "!_Data");

            return;
        } // if

        _Data.ID = nID;
    }

    // 取得 UID，當前點擊的物件
    public static int GetTouchObjID()
    {
        string strLogHead = LOG_SCOPE + "GetTouchObjID:";

        // 取得自訂參數，檢查元件是否存在
        UICustomData _Data = UICamera.currentTouch.current.GetComponent<UICustomData>();
        // This reads the object under UICamera.currentTouch, so it is meant to be called from NGUI
        // touch handlers such as OnClick.
        if (_Data == null)
        {
            Debug.LogError(strLogHead + "!_Data");

            return -1;
        } // if

        return _Data.ID;
    }

    // 取得 index，當前點擊的物件
    public static int GetTouchObjIndex()
    {
        string strLogHead = LOG_SCOPE + "GetTouchObjIndex:";

        // 取得自訂參數，檢查元件是否存在
        UICustomData _Data = UICamera.currentTouch.current.GetComponent<UICustomData>();
        if (_Data == null)
        {
            Debug.LogError(strLogHead + "!_Data");

            return -1;
        } // if

        return _Data.m_Index;
    }
}
