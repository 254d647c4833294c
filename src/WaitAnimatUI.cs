/*
 * Shows two loading indicators: a wait group toggled directly, and a second group that hides
 * itself a short time after being shown. Showing the second group enables a one-second timer, and
 * Update ticks it and hides that group when it fires.
 */
using UnityEngine;

public class WaitAnimatUI : MonoBehaviour
{
    public const string LOG_SCOPE = "WaitAnimatUI:";
	private static bool m_IsShowLog = false;

    /// <summary>
    /// One-second delay after ShowUIForAbSprite(true) before the group hides itself.
    /// </summary>
    private const float HIDE_ABSPRITE_INTERVAL = 1f;

    public const int MAX_AB_SPRITE = 10;

    public GameObject m_WaitGroup = null;
    public GameObject m_AbSpriteGroup = null;

    private UI.UITimer m_HideABSpriteTimer = new UI.UITimer();

    private void Start()
    {
        // Only logs a missing reference; Start does nothing else.
        if (!CheckGameObject()) { return; }
    }
    
    private bool CheckGameObject()
    {
        string Tag = LOG_SCOPE + "CheckGameObject:";
        if ( m_IsShowLog ) { Debug.Log(Tag);}
        if( !m_WaitGroup || !m_AbSpriteGroup )
        {
            Debug.LogError(Tag+ "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }

	private void Update()
	{
        OnTickHideABSpriteTimer();
	}

    private void OnTickHideABSpriteTimer()
    {
        if (m_HideABSpriteTimer.TickTimer())
        {
            ShowUIForAbSprite(false);
        }
    }
	/// <summary>
	/// Hides both groups at once.
	/// </summary>
	public void HideUI()
	{
		ShowUIForWait(false);
        ShowUIForAbSprite(false);
	}
	
	public void ShowUIForWait(bool bShow)
	{
        string Tag = LOG_SCOPE + "ShowUIForWait:";
        if ( m_IsShowLog ) { Debug.Log(Tag + "show="+bShow);}
		m_WaitGroup.SetActive(bShow);
	}
	
	public void ShowUIForAbSprite(bool bShow)
    {
        string Tag = LOG_SCOPE + "ShowUIForAbSprite:";
        if (m_IsShowLog) { Debug.Log(Tag + "show=" + bShow); }
		if (bShow) {
            // Each show enables the timer again with the one-second delay, so it auto-hides
            // without any hide call.
            m_HideABSpriteTimer.EnableTimer(true, HIDE_ABSPRITE_INTERVAL, false);
			m_AbSpriteGroup.SetActive(true);
		}
		else {
			m_AbSpriteGroup.SetActive(false);
		}
	}
}
