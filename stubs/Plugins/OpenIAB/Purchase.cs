// Stand-in for OpenIAB's (OnePF) Purchase and Inventory: a store's record of a bought item, read from
// the store's JSON ("sku", "developerPayload", "token"), and the purchases a user owns.
using System.Collections.Generic;
using System.Text.Json;

namespace OnePF
{
    public class Purchase
    {
        public Purchase(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                Sku = Read(doc.RootElement, "sku");
                DeveloperPayload = Read(doc.RootElement, "developerPayload");
                Token = Read(doc.RootElement, "token");
            }
        }

        public string Sku { get; private set; }
        public string DeveloperPayload { get; private set; }
        public string Token { get; private set; }

        static string Read(JsonElement e, string key)
        {
            JsonElement v;
            return e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : "";
        }

        public override string ToString()
        {
            return "SKU:" + Sku + ";developerPayload:" + DeveloperPayload + ";token:" + Token;
        }
    }

    public class Inventory
    {
        Dictionary<string, Purchase> mPurchases = new Dictionary<string, Purchase>();

        public Inventory(IEnumerable<Purchase> purchases)
        {
            foreach (Purchase p in purchases) mPurchases[p.Sku] = p;
        }

        /// <summary>Null when the item is not owned.</summary>
        public Purchase GetPurchase(string sku)
        {
            Purchase p;
            return mPurchases.TryGetValue(sku, out p) ? p : null;
        }
    }
}
