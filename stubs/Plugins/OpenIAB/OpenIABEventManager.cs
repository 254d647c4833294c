// Stand-in for OpenIAB's (OnePF) OpenIABEventManager: the component on which the native store reports
// back, and the static events it raises for the game. The stand-in's OpenIAB raises the failures; a
// purchase is only ever reported when a caller sends this component's object the store's message
// "OnPurchaseSucceeded" with the purchase JSON, as the native store would (a test does this).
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

        void OnPurchaseSucceeded(string json)
        {
            if (purchaseSucceededEvent != null) purchaseSucceededEvent(new Purchase(json));
        }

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
