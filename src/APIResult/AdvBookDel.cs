/*
 * Holds the integer result code read from the JSON field "result".
 */
using Newtonsoft.Json;

namespace APIResult
{
    public class AdvBookDel {
        public AdvBookDel() {}
        [JsonProperty("result")]
        public int Result { get; set; }

    }

}
