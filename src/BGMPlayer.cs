/*
 * Plays one background music clip on its own game object. Start adds an AudioSource and asks the
 * BGM asset bundle loader to load AssetName, and the loader calls OnAsyncLoadSuccess or
 * OnAsyncLoadFail by name. While the clip plays, Update sets the volume each frame to the sound
 * manager's music volume times a fade multiplier. When playback ends, or when a fade-out started
 * by Stop completes, the object stops the source, destroys itself and releases the asset.
 */
using UnityEngine;

//-------------------------------------------------------------------------------
public class BGMPlayer : MonoBehaviour {

    public enum EFadeState
    {
        EFE_PLAYING,
        EFE_FADE_IN,
        EFE_FADE_OUT,
    }

    /// <summary>
    /// The number of seconds a fade in or a fade out takes to go from one volume end to the other.
    /// </summary>
    public const float FadeTime = 1.5f;          
    EFadeState m_FadeState = EFadeState.EFE_FADE_IN;

    public bool FadeIn = true;          //淡入
    public bool FadeOut = true;         //淡出
    public bool Loop = true;            //是否循环


    public float PlayDelay = 0f;                //延迟播放

    public string CallbackFunction = string.Empty;          //回调函数
    public GameObject CallbackObject = null;                //回调对象

    public string AssetName = string.Empty;

    /// <summary>
    /// Counts the seconds since the fade began. PlayDelay is subtracted before use, so the delay
    /// counts as silent time.
    /// </summary>
    float m_FadeInTimer = 0f;                   //淡入淡出计时

    /// <summary>
    /// A multiplier from 0 to 1 on the music volume. It starts at 0, so nothing is heard until the
    /// fade raises it.
    /// </summary>
    float m_VolumeMod = 0f;              //音量调节器
    AudioSource m_AudioSource = null;



    bool m_AsyncLoadFinish = false;

    //-------------------------------------------------------------------------- 
    public bool IsPlaying()
    {
        if (null == m_AudioSource) {
            return false;
        }

        return m_AudioSource.isPlaying;
    }

    //-------------------------------------------------------------------------- 
    public void Stop()
    {
        if (FadeOut) {
            // Zeroing the delay and the timer makes the fade out start from this moment and last
            // FadeTime seconds.
            PlayDelay = 0f;
            m_FadeInTimer = 0f;
            m_FadeState = EFadeState.EFE_FADE_OUT;
        }
        else {
            ReleaseAudioSource();
        }
    }

    //--------------------------------------------------------------------------
    private void ReleaseAudioSource()
    {
        if (null == m_AudioSource) {
            Debug.LogError("m_AudioSource == null, Name:" + this.gameObject.name);
            return;
        }

        m_AudioSource.Stop();
        m_AudioSource.clip = null;

        // Destroy takes effect at the end of the frame, so the loader release below still runs.
        Destroy(this.gameObject);

        AssetBundleManager.GetInstance().GetBGMAssetBundleLoader().ReleaseObject(this.AssetName);
    }

    //-------------------------------------------------------------------------- 
    void Start () {

        m_AudioSource = this.gameObject.AddComponent<AudioSource>();

        AssetBundleManager.GetInstance().GetBGMAssetBundleLoader().DoAsyncLoadGameObject(AssetName, this.gameObject, "OnAsyncLoadSuccess", "OnAsyncLoadFail", false);
    }

    //--------------------------------------------------------------------------
    public void OnAsyncLoadFail()
    {
        Debug.LogError("PlaySound fail, sound not found " + this.AssetName);
    }

    //-------------------------------------------------------------------------- 
    public void OnAsyncLoadSuccess()
    {
        // The as cast gives null for an asset that is not an AudioClip, and that case goes to the
        // error branch.
        Object _Object = AssetBundleManager.GetInstance().GetBGMAssetBundleLoader().GetObject(this.AssetName, true) as AudioClip;

        if (_Object != null) {
            m_AudioSource.clip = _Object as AudioClip;
            m_AudioSource.loop = this.Loop ;
      
            m_AudioSource.PlayDelayed(this.PlayDelay);

            // Update drives volume and end-of-playback handling only after this flag is set. A
            // failed load leaves the object alive and silent.
            m_AsyncLoadFinish = true;
            if (this.FadeIn) {
                UpdateFade();
            }

        }
        else {
           
            Debug.LogError("PlaySound fail, sound not found " + AssetName);
        }
    }

    //--------------------------------------------------------------------------
    void Update () {
        
        if (m_AsyncLoadFinish) {

            if (m_AudioSource.isPlaying) {
                m_AudioSource.volume = Main.GetSoundManager().MusicVolume * m_VolumeMod;
                UpdateFade();
            }
            else {

                // This branch is reached when the clip has stopped. The callback receives
                // AssetName as its argument.
                if (null != this.CallbackObject) {
                    this.CallbackObject.SendMessage(this.CallbackFunction, this.AssetName);
                }
                ReleaseAudioSource();
            }
        }
	}

    //--------------------------------------------------------------------------
    public void UpdateFade()
    {
        if (m_AudioSource.clip != null && m_FadeState != EFadeState.EFE_PLAYING) {

            m_FadeInTimer += Time.deltaTime;

            // For example, PlayDelay 0.5 and a timer of 1.25 give t = (1.25 - 0.5) / 1.5 = 0.5,
            // which is half volume. t stays 0 during the delay and is clamped to 1 after the fade.
            float t = Mathf.Clamp01((m_FadeInTimer - this.PlayDelay) / FadeTime);

            if (m_FadeState == EFadeState.EFE_FADE_IN ) {
                m_VolumeMod = Mathf.Lerp(0f, 1f, t);
            }
            else {
                m_VolumeMod = Mathf.Lerp(1f, 0f, t);
            }
            
            // A finished fade out releases the source. A finished fade in switches to playing,
            // which ends further fade updates.
            if (t >= 1f ) {
                if (m_FadeState == EFadeState.EFE_FADE_OUT) {
                    ReleaseAudioSource();
                }
                else {
                    m_FadeState = EFadeState.EFE_PLAYING;
                }
            }
        }
    }
}
