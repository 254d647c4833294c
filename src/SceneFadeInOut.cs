/*
 * Drives a full-screen fade for scene changes. FadeIn and FadeOut reset a ratio to 0 and choose a
 * direction, and Update advances the ratio by frame time over FadeDuration and turns it into an
 * alpha. With USE_NGUI_FADE set, SetAlpha shows or hides an NGUI texture. Otherwise it stores the
 * alpha, and OnGUI paints a 1x1 black texture over the screen. A fade-in pauses while asset
 * bundles load asynchronously and ends itself at ratio 1, whereas a fade-out keeps advancing until
 * another call replaces it.
 */
using UnityEngine;

public class SceneFadeInOut : MonoBehaviour
{
    private const string LOG_SCOPE = "SceneFadeInOut:";
    public static bool m_IsShowLog = false;

    public GameObject SceneFaderUI;
    public UITexture SceneFaderTexture;

    float m_Ratio;
    float m_fLogTime;
    bool m_FadeIn;
    bool m_FadeOut;
    public float FadeDuration = 1.0f;

    bool USE_NGUI_FADE = true;	//使用NGUI做Fade
    float m_Alpha;
    Texture2D m_GUITexture;
    Rect m_Rect = new Rect(0, 0, Screen.width, Screen.height);
    Color m_GUIColor = Color.black;

    public bool IsFadeIn()
    {
       return m_FadeIn;
    }

    public bool IsFadeOut()
    {
        // A fade-out only counts as running until its ratio reaches 1, even though Update keeps
        // increasing the ratio after that.
        return m_FadeOut && m_Ratio < 1.0f;
    }

    // 全螢幕畫長方形
    public void DrawFullScreenRectangle()
    {
        if (m_GUITexture == null)
        {
            m_GUITexture = new Texture2D( 1, 1);

            m_Rect = new Rect(0, 0, Screen.width, Screen.height);
        }

        if (m_Alpha > 0)
        {
            m_GUIColor.a = m_Alpha;
            m_GUITexture.SetPixel(1, 1, m_GUIColor);
            m_GUITexture.Apply();
            GUI.DrawTexture(m_Rect, m_GUITexture);
        }
    }

    // 設定 Fade Alpha
    private void SetAlpha(float Alpha)
    {
        if (USE_NGUI_FADE)
        {
            if (Alpha > 0)
            {
                SceneFaderUI.SetActive(true);
                // The alpha is squared, so the fade is not linear. During a fade-in at ratio 0.5,
                // SetAlpha gets 0.5 and the texture alpha becomes 0.25.
                SceneFaderTexture.alpha = Alpha * Alpha;
            }
            else
            {
                SceneFaderUI.SetActive(false);

                if (m_IsShowLog)
                {
                    Debug.Log(LOG_SCOPE + "end, Time=" + (Time.time - m_fLogTime));
                }
            }
        }
        else
        {
            if (Alpha > 0)
            {
                m_Alpha = Alpha;
            }
        }
    }

    // OnGUI
    void OnGUI()
    {
        if (!USE_NGUI_FADE)
        {
            DrawFullScreenRectangle();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_FadeIn)
        {
            // 讀取中
            if (AssetBundleManager.GetInstance().IsAsyncLoading())
            {
                return;
            }

            // With FadeDuration 1.0 and 0.02-second frames, each frame adds 0.02, so the fade-in
            // finishes after about 50 frames without loading.
            m_Ratio += Time.deltaTime / FadeDuration;

            if (m_Ratio >= 1.0f)
            {
                SetAlpha(0);

                m_FadeIn = false;
            }
            else
            {
                SetAlpha(1 - m_Ratio);
            }
        }
        else if (m_FadeOut)
        {
            m_Ratio += Time.deltaTime / FadeDuration;
            SetAlpha( m_Ratio);
        }
    }


    // 淡入
    public void FadeIn()
    {
        // Unused assets are cleared on the next frame as the fade-in starts. The start time is
        // saved so the end log can report how long the fade took.
        AssetBundleManager.GetInstance().ClearAllUnusedObjectNextFrame();

        m_Ratio = 0;
        m_FadeIn = true;
        m_FadeOut = false;
        m_fLogTime = Time.time;

        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + "start");
        }
    }

    // 淡出
    public void FadeOut()
    {
        m_Ratio = 0;
        m_FadeOut = true;
        m_FadeIn = false;
    }
}
