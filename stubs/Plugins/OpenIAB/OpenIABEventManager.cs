// Stand-in for OpenIAB's (OnePF) OpenIABEventManager: the component on which the native store reports
// back, and the static events it raises for the game. There is no native store here: the stand-in's
// OpenIAB raises the failures, and nothing ever reports a purchase.
using System;
using UnityEngine;

namespace OnePF
{
    public class OpenIABEventManager : MonoBehaviour
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<Inventory> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<Purchase> purchaseSucceededEvent;
        public static event Action<int, string> purchaseFailedEvent;
        public static event Action<Purchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseSucceededEventByString;
        public static event Action<string> consumePurchaseFailedEvent;

        internal static void RaiseBillingNotSupported(string error)
        {
            if (billingNotSupportedEvent != null) billingNotSupportedEvent(error);
        }

        internal static void RaiseQueryInventoryFailed(string error)
        {
            if (queryInventoryFailedEvent != null) queryInventoryFailedEvent(error);
        }

        internal static void RaisePurchaseFailed(int errorCode, string error)
        {
            if (purchaseFailedEvent != null) purchaseFailedEvent(errorCode, error);
        }

        internal static void RaiseConsumePurchaseFailed(string error)
        {
            if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error);
        }
    }
}
