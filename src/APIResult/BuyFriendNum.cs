/*
 * Holds the integer result code read from the JSON field "result".
 */
using Newtonsoft.Json;

namespace APIResult
{
    public class BuyFriendNum {
        public BuyFriendNum() {}
        [JsonProperty("result")]
        public int Result { get; set; }

    }

}
