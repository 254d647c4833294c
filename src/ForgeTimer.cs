/*
 * Shows the forge countdown as a whole number and plays a warning sound once when it drops below 4
 * and once again below 2.
 */
using UnityEngine;

public class ForgeTimer : MonoBehaviour 
{
    private UILabel m_Lable;
    /// <summary>
    /// Both flags are reset only in Start, so each warning plays at most once per component
    /// lifetime.
    /// </summary>
    private bool m_PlaySoundInLastThreeRequest = false;
    private bool m_PlaySoundInLastOneRequest = false;

	void Start () 
    {
        m_Lable = this.GetComponent<UILabel>();
        m_PlaySoundInLastThreeRequest = false;
        m_PlaySoundInLastOneRequest = false;
	}

    void Update()
    {
        var tTimer = ForgeStage.GetInstance().GetForgeTimer();
        // At 0 or below the label is blanked; a reading of 3.7 shows 3 because the int cast
        // truncates.
        if (tTimer > 0)
        {
            if (tTimer < 4 && !m_PlaySoundInLastThreeRequest)
            {
                m_PlaySoundInLastThreeRequest = true;
                SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_FORGE_LAST_THREE);
            }
            else if (tTimer < 2 && !m_PlaySoundInLastOneRequest)
            {
                m_PlaySoundInLastOneRequest = true;
                SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_FORGE_LAST_ONE);
            }
            m_Lable.text = ((int)tTimer).ToString();
        }
        else
        {
            m_Lable.text = string.Empty;
        }     
    }
}
