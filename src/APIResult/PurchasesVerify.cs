using Newtonsoft.Json;

namespace APIResult
{
    /// <summary>
    /// Server reply for PurchasesVerify: the result code and the purchase state.
    /// </summary>
    public class PurchasesVerify {
        public PurchasesVerify() {}
        [JsonProperty("result")]
        public int Result { get; set; }
        [JsonProperty("state")]
        public int State { get; set; }

    }

}
