/*
 * Provides static helpers that build message URLs and open them with Application.OpenURL for LINE,
 * e-mail and SMS. Two replace functions percent-encode spaces and line breaks for use in those
 * URLs.
 */
using UnityEngine;

public class SMSPlugin  {
	private const string LOG_SCOPE = "SMSPlugin:";
	private const string ORIGIN_SPACE_STRING = " ";
	private const string URL_SPACE_STRING = "%20";

	public const string ORIGIN_NEW_LINE = "\n";
	public const string LINE_NEW_LINE = "%0D%0A";

	private static bool m_IsShowLog = false;

	public SMSPlugin () {
	}
	public static string ReplaceURLSpaceString(string sOrigin)
	{
		string _LOG_SCOPE = "SMSPlugin:ReplaceNewLineChar";
		if (m_IsShowLog)
			Debug.Log (_LOG_SCOPE + "sOrigin=" + sOrigin);
		// Only spaces are encoded; other reserved characters pass through unchanged.
		string _URL = sOrigin.Replace (ORIGIN_SPACE_STRING, URL_SPACE_STRING);
		return _URL;		
	}
	public static string ReplaceURLNewLineChar(string sOrigin)
	{
		string _LOG_SCOPE = "SMSPlugin:ReplaceURLNewLineChar";
		if (m_IsShowLog)
			Debug.Log (_LOG_SCOPE + "sOrigin=" + sOrigin);
		// Each "\n" becomes "%0D%0A", a percent-encoded CR LF pair.
		string _URL = sOrigin.Replace (ORIGIN_NEW_LINE, LINE_NEW_LINE);
		return _URL;		
	}
	
	public static void SendLineMessage(string sContent)
	{

		Debug.Log("SMSPlugin:SendLineMessage:" + sContent);

		//msg/{type}/{text}
		string _LINE_MESSAGE = "text";
		// Content is appended as given, so callers apply the replace helpers first.
		Application.OpenURL("line://msg/" + _LINE_MESSAGE + "/" + sContent);
		
	}
	
	public static void SendEMail(string sSubject, string sBody)
	{
		Debug.Log("SMSPlugin:mail: sSubject=" + sSubject + "sBody=" + sBody);

		string _EMAIL_ADDRESS = string.Empty;
		// The address part is empty, so the URL carries only the subject and body.
		Application.OpenURL("mailto:" + _EMAIL_ADDRESS + "?subject=" + sSubject + "&body=" + sBody);
	}

	public static void SendSMS(string sContent)
	{
		Debug.Log("SMSPlugin:sms:");

		string _PHONE_NUMBER = string.Empty;
		Application.OpenURL("sms:" + _PHONE_NUMBER + "?body=" + sContent);
	}
}
