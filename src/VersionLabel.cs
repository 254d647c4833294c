using UnityEngine;

public class VersionLabel : MonoBehaviour
{
    private const string LOG_SCOPE = "VersionLabel:";               // log 的前綴文字
    private bool m_IsShowLog = false;                               // 是否顯示 log

    public UILabel m_Label;

    // Use this for initialization
    void Start()
    {
        // If the label is missing, nothing is written.
        if (CheckGameObject() == false)
        {
            return;
        } // if

        // 設置版號
        m_Label.text = "version:1.013.4";
    }

    // 初始化，Class 可在初始化函式中實作
    private bool CheckGameObject()
    {
        string strLogHead = LOG_SCOPE + "CheckGameObject:";

        // 是否顯示 log
        if (m_IsShowLog == true)
        {
            Debug.Log(strLogHead);
        } // if

        // checkComponet
        if (m_Label == null)
        {
            Debug.LogError(strLogHead + "label null");
            return false;
        } // if

        // success
        return true;
    }
}
