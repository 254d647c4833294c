using UnityEngine;

/// <summary>
/// Matches the sprite's size to the label every frame, so a background grows and shrinks with the
/// text.
/// </summary>
public class AutoSizeUI2DScriptFollowUILabel : MonoBehaviour
{
    public UILabel m_UILabel;
    public UI2DSprite m_UI2DSprite;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (m_UI2DSprite != null && m_UILabel != null)
        {
            m_UI2DSprite.width = m_UILabel.width;
            m_UI2DSprite.height = m_UILabel.height;
        }
    }
}
