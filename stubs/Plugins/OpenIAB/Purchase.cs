// Stand-in for OpenIAB's (OnePF) Purchase and Inventory: a store's record of a bought item, and the
// purchases a user owns. Only a store makes them, and no store is reachable here (see OpenIAB.cs), so
// nothing ever hands the game one.
namespace OnePF
{
    public class Purchase
    {
        public string Sku { get; private set; }
        public string DeveloperPayload { get; private set; }
        public string Token { get; private set; }

        public override string ToString()
        {
            return "SKU:" + Sku + ";developerPayload:" + DeveloperPayload + ";token:" + Token;
        }
    }

    public class Inventory
    {
        /// <summary>Null when the item is not owned; nothing is owned without a store.</summary>
        public Purchase GetPurchase(string sku)
        {
            return null;
        }
    }
}
