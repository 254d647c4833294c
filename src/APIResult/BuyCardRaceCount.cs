/*
 * Holds the integer result code read from the JSON field "result".
 */
using Newtonsoft.Json;

namespace APIResult
{
    public class BuyCardRaceCount {
        public BuyCardRaceCount() {}
        [JsonProperty("result")]
        public int Result { get; set; }

    }

}
