/*
 * Plays a click sound and a button animation, and puts back the scale recorded in Awake when the
 * object is disabled or destroyed.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour
{
    private Animation m_Animation;

    public QuamezoHelper.ESoundType m_SoundType = QuamezoHelper.ESoundType.EST_BTN_CLICK;
    public bool m_PlayButtonAnimation = true;
    private Vector3 m_Scale = new Vector3(1f, 1f, 1f);

    private void Awake()
    {
        // Captured before any animation runs; OnDisable and OnDestroy write this value back,
        // undoing any scale left when the object is disabled mid-animation.
        m_Scale = gameObject.transform.localScale;
        if (m_Animation == null)
        {
            m_Animation = gameObject.GetComponent<Animation>();
            // An existing Animation is used as it is; only a newly added one gets the shared clip
            // named Button and is set not to play on its own.
            if (m_Animation == null)
            {
                m_Animation = gameObject.AddComponent<Animation>();
                string _AnimationName = "Button";
                m_Animation.clip = Main.GetInstance().GetAnimationClip(_AnimationName);
                m_Animation.AddClip(m_Animation.clip, _AnimationName);
                m_Animation.playAutomatically = false;
            }
        }
    }

    private void OnClick()
    {
        SoundManager.GetInstance().PlaySound(m_SoundType);
        if (m_PlayButtonAnimation)
        {
            m_Animation.Play();
        }
    }

    private void OnDisable()
    {
        gameObject.transform.localScale = m_Scale;
    }

    private void OnDestroy()
    {
        gameObject.transform.localScale = m_Scale;
    }
}
