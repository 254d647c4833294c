/*
 * Forwards Line message sending and local-notification permission requests from C# to native
 * functions linked into the iOS binary, and logs each call first.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class CallIOSSDK : MonoBehaviour {
	
	/// <summary>
	/// "__Internal" binds to symbols linked statically into the app, so these calls resolve only in
	/// an iOS player build.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void C_SendLineMessage(string message);
	
	public static void SendLineMessage(string message)
	{
		Debug.Log("message :" + message);
		C_SendLineMessage(message);
	}
	
	[DllImport ("__Internal")]
	private static extern void C_AskLocalNotify();
	
	public static void AskLocalNotify()
	{
		Debug.Log("AskLocalNotify:");
		C_AskLocalNotify();
	}
}
