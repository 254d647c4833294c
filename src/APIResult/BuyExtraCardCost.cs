/*
 * Holds the integer result code read from the JSON field "result".
 */
using Newtonsoft.Json;

namespace APIResult
{
    public class BuyExtraCardCost {
        public BuyExtraCardCost() {}
        [JsonProperty("result")]
        public int Result { get; set; }

    }

}
