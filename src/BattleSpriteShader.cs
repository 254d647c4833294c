/*
 * Runs two timed effects on this object's sprites: a shader swap that holds a custom shader for a
 * set time and then restores Sprites/Default, and a fade that lowers alpha from 1 towards 0.
 * ApplyCustomShader or ApplyFadeOut collect the renderers and arm a flag, and Update advances the
 * timer and applies the effect each frame. Both effects share one timer and one duration, so
 * arming one restarts the other's timing.
 */
using UnityEngine;

public class BattleSpriteShader : MonoBehaviour
{
    Shader SpriteWhiteShader;
    Shader DefaultShader;
    bool m_UseCustomShader;
    bool m_FadeOut;
    float m_Duration = 1.0f;
    float m_Timer = 0;
    Color m_Color = Color.white;
    SpriteRenderer m_SpriteRenderer;
    /// <summary>
    /// Filled only by the two Apply methods. GetComponentsInChildren also returns this object's own
    /// renderer, so the root sprite is set twice per pass.
    /// </summary>
    SpriteRenderer[] m_SpriteRendererList;
    public void ApplyCustomShader(float Duration)
    {
        m_Duration = Duration;
        m_Timer = 0;
        m_UseCustomShader = true;
        m_SpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        m_SpriteRendererList = gameObject.GetComponentsInChildren<SpriteRenderer>();
    }

    public void ApplyFadeOut(float Duration)
    {
        m_Color = Color.white;
        m_Duration = Duration;
        m_Timer = 0;
        m_FadeOut = true;
        m_SpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        m_SpriteRendererList = gameObject.GetComponentsInChildren<SpriteRenderer>();
    }

    public void ResetColor()
    {
        // Needs one Apply call first, since the renderer array is filled there; it sets every
        // material colour back to opaque white.
        UpdateAllSpriteAlpha(false);
    }

    // Use this for initialization
    void Start()
    {
        // Both shaders are looked up once here, and a missing one is only logged.
        SpriteWhiteShader = Shader.Find("QUAMEZO/Sprites/Invert");
        DefaultShader = Shader.Find("Sprites/Default");
        if( SpriteWhiteShader== null)
        {
            Debug.LogError("SpriteWhiteShader == null");
        }
        if (DefaultShader == null)
        {
            Debug.LogError("DefaultShader == null");
        }
    }

    void UpdateSprite(SpriteRenderer SRenderer,bool UseCustomShader)
    {
        if(SRenderer==null)
        {
            return;
        }
        if (UseCustomShader)
        {
            
            // Renderer.material gives this renderer its own material instance, so the shader
            // change does not reach other sprites sharing the asset.
            SRenderer.material.shader = SpriteWhiteShader;
        }
        else
        {
            
            SRenderer.material.shader = DefaultShader;
        }
    }

    void UpdateSpriteAlpha(SpriteRenderer SRenderer, bool UseAlpha)
    {
        if (SRenderer == null)
        {
            return;
        }
        if (UseAlpha)
        {

            SRenderer.material.color = m_Color;
        }
        else
        {

            SRenderer.material.color = Color.white;
        }
    }
    void UpdateAllShader(bool CusotmShader)
    {
        UpdateSprite(m_SpriteRenderer, CusotmShader);
        for (int i =0;i<m_SpriteRendererList.Length;i++)
        {
            UpdateSprite(m_SpriteRendererList[i], CusotmShader);
        }
    }

    void UpdateAllSpriteAlpha(bool UseAlpha)
    {
        UpdateSpriteAlpha(m_SpriteRenderer, UseAlpha);
        for (int i = 0; i < m_SpriteRendererList.Length; i++)
        {
            UpdateSpriteAlpha(m_SpriteRendererList[i], UseAlpha);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(m_UseCustomShader)
        {
            m_Timer += Time.deltaTime;
            // While the timer is under the duration the custom shader is applied; on the first
            // frame past it, the flag drops and the default shader is restored.
            m_UseCustomShader = m_Timer < m_Duration;
            UpdateAllShader(m_UseCustomShader);
            if (m_UseCustomShader == false)
            {
                UpdateAllShader(m_UseCustomShader);
            }
        }

        if(m_FadeOut)
        {
            m_Timer += Time.deltaTime;
            // Alpha falls linearly: with a 2 s duration, 0.5 s gives 0.75. The last frame can go
            // below zero, and the colour stays as set until ResetColor.
            m_Color.a = 1.0f - m_Timer / m_Duration;
            UpdateAllSpriteAlpha(m_FadeOut);
            m_FadeOut = m_Timer < m_Duration;
        }
    }

   
}
