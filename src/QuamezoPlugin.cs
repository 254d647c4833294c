/*
 * Static helpers that quit the app, send the Android task to the background, open store and
 * Facebook page links, read the system language and vibrate the device.
 */
using UnityEngine;

public class QuamezoPlugin
{
	public static string LOG_SCOPE = "QuamezoPlugin:";

	//QuamezoPlugin.QuitAndRestart()
	public static bool m_IsShowLog = false;
	public static void QuitAndRestart()
	{
		string sLog = "QuitAndRestart:";
		if (m_IsShowLog)	Debug.Log(sLog);
		Application.Quit();
	}
	
	//只進入背景, 不退出程式
	//QuamezoPlugin.MoveTaskToBack()
	public static void MoveTaskToBack()
	{
		string sLog = "MoveTaskToBack:";
		if (m_IsShowLog)	Debug.Log(sLog);
	
		// Gets the current activity from UnityPlayer's static currentActivity field and calls
		// moveTaskToBack(true), which moves the task behind others instead of finishing it. This
		// needs an Android runtime.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
 
		jo.Call<bool>("moveTaskToBack", true);
	}

	//退出程式並回到背景
	//QuamezoPlugin.QuitAndGoBack()
	public static void QuitAndGoBack()
	{
		string sLog = "MoveTaskToBack:";
		if (m_IsShowLog)	Debug.Log(sLog);

		Application.Quit();
		MoveTaskToBack();
	}

	public static void ShowStorePage()
	{
		string sLog = LOG_SCOPE + "ShowStorePage:";
		
		// The store link comes from UICommonConst and the Facebook page link from the localized
		// key "FBOfficialLink", and Application.OpenURL opens each.
		string _sLink = UICommonConst.GetStoreLink();
		if (m_IsShowLog)	Debug.Log(sLog + "_sLink=" + _sLink);
		Application.OpenURL(_sLink);
	}

	public static void ShowFBOfficialPage()
	{

		string sLog = LOG_SCOPE + "ShowStorePage:";
		
		string _sLink = StringTranslatorByLoading.GetText("FBOfficialLink");
		if (m_IsShowLog)	Debug.Log(sLog + "_sLink=" + _sLink);
		Application.OpenURL(_sLink);
	}

	public static SystemLanguage GetMobileLanguage()
	{
		return Application.systemLanguage;
	}
	public static void MobileVibrate()
	{
		Handheld.Vibrate();
	}

}
