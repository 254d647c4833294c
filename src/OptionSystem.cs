/*
 * Keeps one lazily created shared instance whose methods write straight to Unity's global
 * AudioListener, so volume and pause apply to the whole listener rather than single sources.
 */
using UnityEngine;

public class OptionSystem
{
    static OptionSystem m_Instance = null;

    private const string LOG_SCOPE = "OptionSystem ";

    public OptionSystem()
    {
    }

    public static OptionSystem GetInstance()
    {
        if (m_Instance == null)
            m_Instance = new OptionSystem();

        return m_Instance;
    }

    public void SetVolume(float Volume)
    {
        AudioListener.volume = Volume;
    }

    public void Mute(bool IsMute)
    {
        AudioListener.pause = IsMute;
    }

}
