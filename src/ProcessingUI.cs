/*
 * Turns one of two busy indicators, the big group or the small group, on or off each time ShowUI
 * is called, and can print a trace of those calls. Start only checks that both group objects are
 * assigned, and logs an error when one is missing. The spinning indicator and blinking label
 * fields belong to an older display that runs only when ENABLE_OLD_UI is true, and that switch is
 * the constant false.
 */
using UnityEngine;

public class ProcessingUI : MonoBehaviour
{
    public const string LOG_SCOPE = "ProcessingUI:";
#region New UI
    public GameObject m_BigGroup;					// new ui
    public GameObject m_SmallGroup;					// new ui
#endregion
#region Old Animation
    // false 用新的,true 用舊有的
    private const bool m_bEnableOldUI = false;
    [HideInInspector]
    public UIWidget ProcessingIndecator;
    [HideInInspector]
    public UILabel ProcessingText;
    [HideInInspector]
    public float IndecatorRotatSpeed = 180;
    private Vector3 m_IndecatorAngle = new Vector3(0, 0, 0);
#endregion

    /// <summary>
    /// When set to true, CheckGameObject and ShowUI print a trace prefixed with LOG_SCOPE and the
    /// method name.
    /// </summary>
    private static bool m_IsShowLog = false;

    public static bool ENABLE_OLD_UI
    {
        get { return m_bEnableOldUI; }
    }

    // Use this for initialization
    void Start()
    {
        if (!CheckGameObject())
            return;
    }

    bool CheckGameObject()
    {
        string sLogTitle = LOG_SCOPE + "CheckGameObject:";

        if (m_IsShowLog)
            print(sLogTitle);

        // Both groups must be set, because ShowUI calls SetActive on the chosen group without a
        // null check.
        if (m_BigGroup == null ||
            m_SmallGroup == null)
        {
            Debug.LogError(sLogTitle + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }


    // Update is called once per frame
    void Update()
    {
    }

    // 舊的動畫
    void InitOldAnimat()
    {
        if (ENABLE_OLD_UI)
        {
            // 處理中文字
            if (ProcessingText != null)
            {
                ProcessingText.text = "處理中";
            }
        }
    }

    // 舊的動畫更新
    void UpdateOldAnimat()
    {
        if (ENABLE_OLD_UI)
        {
            // 處理中頭擺動
            if (ProcessingIndecator != null)
            {
                // The angle grows by IndecatorRotatSpeed degrees per second; at the default of
                // 180, a full turn takes two seconds.
                m_IndecatorAngle.z += Time.deltaTime * IndecatorRotatSpeed;
                ProcessingIndecator.transform.eulerAngles = m_IndecatorAngle;
            }

            // 處理中文字閃爍
            if (ProcessingText != null)
            {
                // PingPong makes alpha rise from 0 to 1 and fall back over each two seconds of
                // game time.
                ProcessingText.alpha = Mathf.PingPong(Time.time, 1);
            }
        }
    }

    // 顯示與否的UI
    public void ShowUI(bool bShow, bool bBig)
    {
        // Each call changes only the chosen group and leaves the other as it was, so hiding both,
        // as WebRequestProcessingUI.HideUI does, takes two calls.
        string sLogTitle = LOG_SCOPE + "ShowUI:";

        if (m_IsShowLog)
            print(sLogTitle + "show=" + bShow + ",big=" + bBig);

        // 大的或小的要顯示
        if (bBig == true)
        {
            // 顯示或隱藏更新字樣
            m_BigGroup.SetActive(bShow);
        }
        else
        {
            m_SmallGroup.SetActive(bShow);
        }
    }

};
