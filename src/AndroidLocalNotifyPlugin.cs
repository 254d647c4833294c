/*
 * Holds an Android receiver class name as a constant, and its lifecycle hooks do nothing.
 */
using UnityEngine;


public class AndroidLocalNotifyPlugin : MonoBehaviour 
{
    private const string ANDROID_JAVA_OBJECT_NAME = "com.SELVANOR.WeaponShop.AlarmReceiver";

    public static void Awake()
    {
    }

    public static void OnApplicationPause(bool paused)
    {
    }
}
