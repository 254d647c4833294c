// Stand-in for the OpenIAB (OnePF) in-app billing plug-in: OpenIAB, Options, OptionsVerifyMode,
// OpenIAB_Android, OpenIAB_iOS. No store is reachable here, so billing is never paid for: init reports
// billing not supported, and inventory queries, purchases and consumes fail (through the
// OpenIABEventManager events).
using System.Collections.Generic;

namespace OnePF
{
    public enum OptionsVerifyMode
    {
        VERIFY_SKIP = 1,
    }

    public class Options
    {
        public OptionsVerifyMode verifyMode;
        public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
    }

    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public static class OpenIAB_iOS
    {
        public const string STORE = "appstore";
    }

    public static class OpenIAB
    {
        const string NotSupported = "Billing service unavailable on device";
        // Google Play's "billing unavailable" response code.
        const int BillingUnavailable = 3;

        public static void init(Options options)
        {
            OpenIABEventManager.RaiseBillingNotSupported(NotSupported);
        }

        /// <summary>Names a game item in a store's catalogue; with no store reachable nothing asks for it.</summary>
        public static void mapSku(string sku, string storeName, string storeSku)
        {
        }

        public static void queryInventory()
        {
            OpenIABEventManager.RaiseQueryInventoryFailed(NotSupported);
        }

        public static void purchaseProduct(string sku, string developerPayload = "")
        {
            OpenIABEventManager.RaisePurchaseFailed(BillingUnavailable, NotSupported);
        }

        public static void consumeProduct(Purchase purchase)
        {
            OpenIABEventManager.RaiseConsumePurchaseFailed(NotSupported);
        }

        /// <summary>Lets go of the store's billing service; none was bound.</summary>
        public static void unbindService()
        {
        }
    }
}
