/*
 * Keeps a foreground image hidden while a slider reads exactly zero and shown for any other value,
 * checked every frame in Update; Start only reports missing references.
 */
using UnityEngine;

public class AutoHideEmptySlider : MonoBehaviour {

    private const string LOG_SCOPE = "AutoHideEmptySlider:";
    private bool m_IsShowLog = false;

    public UISlider m_Slider;
    public GameObject m_ForegroundPic;

	// Use this for initialization
	void Start () {
        if(!CheckGameObject()) { return; }
	}

    private bool CheckGameObject()
    {
        string _LOG_SCOPE = LOG_SCOPE + "CheckGameObject:";
        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE); }

        if (!m_Slider ||
            !m_ForegroundPic)
        {
            Debug.LogError(_LOG_SCOPE + "label null");
            return false;
        }

        return true;
    }

	// Update is called once per frame
	void Update () {
		// The exact comparison with 0 means any small positive value shows the image; SetActive is
		// called only when the state actually has to change.
		if(m_Slider.value == 0f)
        {
            if(m_ForegroundPic.activeSelf)
            {
                m_ForegroundPic.SetActive(false);
            }
        }
        else
        {
            if(!m_ForegroundPic.activeSelf)
            {
                m_ForegroundPic.SetActive(true);
            }
        }
	}
}
