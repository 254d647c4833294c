/*
 * A short-lived morale pickup that resolves once: if the pointer hovers its Text child within five
 * seconds it counts as collected, otherwise it shows the miss text when time runs out. Either way
 * it stops its physics, hides its sprite, straightens its rotation and pops its label, appending
 * m_Value when MoraleUI passed one in.
 */
using UnityEngine;

public class Morale : MonoBehaviour 
{
    private const float LEFE_TIME = 5f;
    private float m_MoraleTimer = 0;
    private UILabel m_Text;
    private UILabel m_DefaultText;
    private UILabel m_MissText;
    private PopTextEffect m_PopTextEffect;
    /// <summary>
    /// Set on the first resolution, so the hover and timeout paths each run at most once and never
    /// both for the same pickup.
    /// </summary>
    private bool m_Trigger = false;
    [HideInInspector]
    public string m_Value = string.Empty;

	void Start () 
    {
        m_MoraleTimer = LEFE_TIME;

        m_PopTextEffect = this.GetComponent<PopTextEffect>();
        m_Text = UIHelper.GetChildComponentWithName<UILabel>(this.gameObject, "Text");
        m_DefaultText = UIHelper.GetChildComponentWithName<UILabel>(this.gameObject, "DefaultText");
        m_MissText = UIHelper.GetChildComponentWithName<UILabel>(this.gameObject, "MissText");
        m_DefaultText.enabled = false;
        m_MissText.enabled = false;
        m_Text.text = string.Empty;
	}

	void Update () 
    {
        m_MoraleTimer -= Time.deltaTime;
        if (m_MoraleTimer < 0)
        {
            if (!m_Trigger)
            {
                m_Trigger = true;

                this.GetComponent<Rigidbody2D>().simulated = false;
                this.GetComponent<UI2DSprite>().enabled = false;
                this.transform.localRotation = Quaternion.identity;
                m_Text.text = m_MissText.text;
                m_Text.MakePixelPerfect();
                m_PopTextEffect.Pop();
                if (m_Value != string.Empty)
                {
                    m_Text.text += m_Value;
                }
            }
        }
        else
        {
            if (UICamera.hoveredObject == m_Text.gameObject && !m_Trigger)
            {
                m_Trigger = true;

                this.GetComponent<Rigidbody2D>().simulated = false;
                this.GetComponent<UI2DSprite>().enabled = false;
                this.transform.localRotation = Quaternion.identity;
                m_Text.text = m_DefaultText.text;
                m_Text.MakePixelPerfect();
                m_PopTextEffect.Pop();
                // Only a hover collection adds to ForgeStage's MoraleCount; a timeout does not.
                ForgeStage.GetInstance().MoraleCount++;

                // The parent's name picks the sound; a name containing both words plays the morale
                // sound, and one containing neither plays no sound.
                if (this.gameObject.transform.parent.gameObject.name.Contains("Morale"))
                    SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BTN_GET_MORALE);
                else if (this.gameObject.transform.parent.gameObject.name.Contains("Money"))
                    SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BTN_GET_GOLE);

                if (m_Value != string.Empty)
                {
                    m_Text.text += m_Value;
                }
            }          
        }
    }

}
