/*
 * Pause menu for the forge. Each time it opens it copies the sound manager's music and sound
 * volumes into two scroll bars, and moving a bar writes its value back. Return unpauses and hides
 * the menu, Exit does the same and also leaves the forge, and an accepted virtual back press acts
 * like Return.
 */
using UnityEngine;

public class ForgePauseUI : MonoBehaviour
{
    public const string LOG_SCOPE = "ForgePauseUI:";

	static bool	m_IsShowLog 		= false;
	
    public UIScrollBar MusicVolumnScrollBar;
    public UIScrollBar SoundVolumnScrollBar;
    void OnEnable()
    {
        // Reading the volumes in OnEnable lines the bars up with the current settings every time
        // the menu is shown.
        MusicVolumnScrollBar.value = Main.GetSoundManager().MusicVolume;
        SoundVolumnScrollBar.value = Main.GetSoundManager().SoundVolume;
    }
    void Start()
    {

    }
    void Update()
	{
		_HandleVirtualBackKey();
	}
	
    public void Return()
    {
        ForgeStage.GetInstance().Pause = false;
        gameObject.SetActive(false);
    }
    public void Exit()
    {
        ForgeStage.GetInstance().Pause = false;
        gameObject.SetActive(false);
        // The pause flag is cleared and the menu hidden before leaving the forge.
        ForgeStage.GetInstance().ExitForge();
    }
    public void OnSoundValueChange()
    {
        Main.GetSoundManager().SoundVolume = SoundVolumnScrollBar.value;
    }
    public void OnMusicValueChange()
    {
        Main.GetSoundManager().MusicVolume = MusicVolumnScrollBar.value;
    }
    void _HandleVirtualBackKey()
	{
		string strLogTitle = LOG_SCOPE + "_HandleVirtualBackKey:";
		if( !QuamezoHelper.IsUIAcceptVirtualBackBtn( this ) )
		{
			return ;
		}
		
		if( m_IsShowLog )
		{
			Debug.Log( strLogTitle + "press" );
		}
		Return();
	}
}
