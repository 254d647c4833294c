using UnityEngine;


public class IOSLocalNotifyPlugin : MonoBehaviour 
{
    public static void AskLocalNotify()
    {
#if UNITY_IPHONE && !UNITY_EDITOR
        NotificationServices.RegisterForLocalNotificationTypes(LocalNotificationType.Alert|LocalNotificationType.Badge|LocalNotificationType.Sound);
#endif
    }

    public static void CustomAwake()
    {
    }

    public static void CustomApplicationPause(bool paused)
    {
    }
}
