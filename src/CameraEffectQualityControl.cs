/*
 * Each frame, turns the Bloom component on this object off while the quality level is below
 * MinFastBloomQualityID, and back on otherwise.
 */
using UnityEngine;

//--------------------------------------------------------------------------------------------------
public class CameraEffectQualityControl : MonoBehaviour {

    public int MinFastBloomQualityID = 2;

    Bloom m_GlowEffect;

   


    //--------------------------------------------------------------------------------------------------
    void Start () {

        m_GlowEffect = this.GetComponent<Bloom>();


    }
	
    //--------------------------------------------------------------------------------------------------
    
	void Update () {
	
        // Without a Bloom component on the object, the script does nothing.
        if (null != m_GlowEffect ) {

            // For example, with the default of 2, quality levels 0 and 1 turn bloom off, and
            // levels 2 and up turn it on.
            if (QualitySettings.GetQualityLevel() < MinFastBloomQualityID) {
                if (m_GlowEffect.enabled ) {
                    m_GlowEffect.enabled = false;
                }
            }
            else {
                if (!m_GlowEffect.enabled) {
                    m_GlowEffect.enabled = true;
                }
            }
        }

	}
}
