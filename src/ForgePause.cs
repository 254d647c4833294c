/*
 * Toggles the forge stage's pause flag on click or on an accepted virtual back press. It ignores
 * both during a training forge.
 */
using UnityEngine;

public class ForgePause : MonoBehaviour
{
    public const string LOG_SCOPE = "ForgePause:";

	static bool	m_IsShowLog 		= false;

    void OnClick()
    {

        if (ForgeResultPrefs.GetInstance().GetForgeTrain())
        {
            return;
        }

        ForgeStage.GetInstance().Pause = !ForgeStage.GetInstance().Pause;
    }

	void Update()
	{
		_HandleVirtualBackKey();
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
		OnClick();
	}
}
