/*
 * Plays one-shot sound effects and background music, and other code reaches it through the Main
 * object. Effects are looked up by asset name in the sound asset bundle loader and played on an
 * AudioSource added in Start, so PlaySound depends on Start having run. Each PlayMusic call
 * creates a new child GameObject with its own BGMPlayer. Only the latest player is kept for
 * StopMusic and IsMusicPlaying.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private AudioSource m_SoundSource;

    private BGMPlayer m_BGMPlayer = null;

    public float SoundVolume = 1.0f;
    public float MusicVolume = 1.0f;

    // Use this for initialization
    void Start()
    {
        m_SoundSource = gameObject.AddComponent<AudioSource>();
    }

    public static SoundManager GetInstance()
    {
        return Main.GetSoundManager();
    }

    public bool IsMusicPlaying()
    {
        if (m_BGMPlayer == null)
        {
            return false;
        }
        return m_BGMPlayer.IsPlaying();
    }

    public void PlaySound(QuamezoHelper.ESoundType SoundType)
    {
        PlaySound(QuamezoHelper.GetSoundFileName(SoundType));
    }

    public void PlayMusic(QuamezoHelper.EMusicType MusicType, bool Loop, bool FadeEffect)
    {
        PlayMusic(QuamezoHelper.GetMusicFileName(MusicType), Loop, FadeEffect);
    }

    //根據資源名稱播放音效檔。
    public void PlaySound(string AssetName)
    {
        // An empty asset name returns without logging, whereas a name that finds no AudioClip is
        // logged as an error.
        if (AssetName == string.Empty)
        {
            return;
        }

        //使用GetObject取得音效檔。
        AudioClip SoundFile = AssetBundleManager.GetInstance().
           GetSoundAssetBundleLoader().GetObject(AssetName) as AudioClip;

        if (SoundFile != null)
        {
            // PlayOneShot lets several effects overlap on the one AudioSource, each played at the
            // current SoundVolume.
            m_SoundSource.PlayOneShot(SoundFile, SoundVolume);
        }
        else
        {
            Debug.LogError("PlaySound fail, sound not found " + AssetName);
        }
    }

    public void StopMusic()
    {
        if (m_BGMPlayer != null)
        {
            m_BGMPlayer.Stop();
        }
    }

    //根據資源名稱播放 BGM。
    public BGMPlayer PlayMusic(string AssetName, bool Loop, bool FadeEffect)
    {
        // 延遲時間
        float fPlayDelay = 0.0f;
        // If a previous player exists, it is stopped and the new player waits 1.5 seconds before
        // it starts. The first call starts with no delay.
        if (m_BGMPlayer != null)
        {
            fPlayDelay = 1.5f;	//確保BGM不會在短時間切換時出問題。
            m_BGMPlayer.Stop();
        }

        GameObject BGMObject = new GameObject(AssetName);
        m_BGMPlayer = BGMObject.AddComponent<BGMPlayer>();
        m_BGMPlayer.AssetName = AssetName;
        m_BGMPlayer.Loop = Loop;
        m_BGMPlayer.FadeIn = FadeEffect;
        m_BGMPlayer.FadeOut = FadeEffect;
        m_BGMPlayer.PlayDelay =  fPlayDelay;
        // Parenting the player to this object groups every music object under the manager.
        BGMObject.transform.parent = this.gameObject.transform;
        return m_BGMPlayer;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
